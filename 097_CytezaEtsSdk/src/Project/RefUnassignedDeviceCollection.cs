/*
 * Lists and moves devices in a project's collection of unassigned devices. Enumeration reads the
 * inherited InnerList and keeps only its Device values. Both Move overloads end in the list
 * version. It converts each SDK device to its object-model device and builds a
 * MoveDevicesOperation aimed at this collection's underlying UnassignedDevices, with no address
 * strategy and no progress callback. It then validates the operation and executes it only when
 * validation succeeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.Common;
using Cyteza.Ets.Common.Types.Exceptions;
using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Operations;
using Cyteza.Ets.ObjectModel.Operations.DeviceOperations;
using Cyteza.Ets.ObjectModel.Operations.Strategies;
using Cyteza.Ets.ObjectModel.Project;

namespace Cyteza.Ets.Sdk.Project
{
    /// <summary>
    /// Represents a collection of <see cref="UnassignedDevices"/> in a project.
    /// </summary>
    public sealed class RefUnassignedDeviceCollection : RefCollection, IEnumerable<Device>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RefUnassignedDeviceCollection"/> class.
        /// </summary>
        /// <param name="deagleRefCollection">The Deagle object to create the collection around.</param>
        /// <param name="parent">The <see cref="Cyteza.Ets.Sdk.DomObject"/>that contains the collection.</param>
        /// <param name="primaryCollection">The primary collection that contains the same object as this collection.</param>
        internal RefUnassignedDeviceCollection(ReadOnlyDomCollection deagleRefCollection, DomObject parent, DomCollection primaryCollection) :
            base(deagleRefCollection, parent, primaryCollection)
        {
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.Generic.IEnumerator`1"/> object that can be
        /// used to iterate through the collection.
        /// </returns>
        public IEnumerator<Device> GetEnumerator()
        {
            // OfType drops any value that is not a Device, nulls included, so the enumerator
            // yields only Device wrappers, in InnerList's value order.
            return InnerList.Values.OfType<Device>().GetEnumerator();
        }

        /// <summary>
        /// Moves the specified <see cref="Device"/> objects
        /// to the current instance of <see cref="RefUnassignedDeviceCollection"/>.
        /// </summary>
        /// <param name="sourceDevices">The source devices.</param>
        public void Move(IEnumerable<Device> sourceDevices)
        {
            // The check must come first: without it, the foreach in ConvertSdkToDeagleList would
            // fail with a NullReferenceException instead of a clear argument error.
            if (sourceDevices == null)
            {
                throw new ArgumentNullException("sourceDevices");
            }

            // Execute a move operation
            MoveDevicesOperation moveDevicesOperation = new MoveDevicesOperation(
                ConvertSdkToDeagleList(sourceDevices),
                this.DeagleCollection as UnassignedDevices,
                (IAddressStrategy)null,
                (IProgressCallback)null);

            // Validation runs before anything is changed, so a rejected move leaves every device
            // where it was.
            ValidationResult validationResult = moveDevicesOperation.Validate();

            if (!validationResult.Succeeded)
            {
                // The exception carries this type, the key "MoveDeviceValidationFailed" and the
                // full validation result, so callers can inspect why the move was refused.
                throw new ValidationResultException(GetType(), "MoveDeviceValidationFailed", validationResult);
            }

            // Reached only after validation succeeded.
            moveDevicesOperation.Execute();
        }

        /// <summary>
        /// Move a single <see cref="Device"/> object
        /// to the current instance of <see cref="RefUnassignedDeviceCollection"/>.
        /// </summary>
        /// <param name="sourceDevice">The source device.</param>
        public void Move(Device sourceDevice)
        {
            if(sourceDevice == null)
            {
                throw new ArgumentNullException("sourceDevice");
            }

            // Wrapping the device in a one-element list means a single move follows exactly the
            // same validation and exception rules as a batch move.
            this.Move(
                new List<Device>
                {
                    sourceDevice,
                });
        }

        /// <summary>
        /// Converts a list of SDK objects to a list of deagle objects
        /// </summary>
        /// <param name="sdkObjectList">The list of SDK objects to convert.</param>
        /// <returns>The list of deagle objects to return.</returns>
        private IList<Cyteza.Ets.ObjectModel.Project.Device> ConvertSdkToDeagleList(IEnumerable<Device> sdkObjectList)
        {
            // The result keeps the input's order and any duplicates. An empty input gives an empty
            // list, which is passed to the operation as it is. A null element throws a
            // NullReferenceException when its TypedDeagleObject is read.
            var deagleDevice = new List<Cyteza.Ets.ObjectModel.Project.Device>();

            foreach(var testObject in sdkObjectList)
            {
                deagleDevice.Add(testObject.TypedDeagleObject);
            }

            return deagleDevice;
        }
    }
}
