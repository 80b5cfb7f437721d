/*
 * Wraps one installation's device collection from the object model as SDK Device objects, and
 * sends every change through operation objects. Lookups read the wrapped devices held in
 * InnerList, either by position or by a linear search on the individual address. Each Add, Delete
 * and Copy overload follows the same order: check write access, optionally build an address
 * strategy from a line, build a create, delete or copy operation on the underlying model objects,
 * validate it, and only then execute it. Created model objects are mapped back to their SDK
 * wrappers through the base indexer, and each is returned as a fully built list. A failed
 * validation is raised as a ValidationResultException that carries the validation result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.Common.Types.Exceptions;
using Cyteza.Ets.Common.Types.Strategies;
using Cyteza.Ets.ObjectModel.Operations;
using Cyteza.Ets.ObjectModel.Operations.DeviceOperations;
using Cyteza.Ets.ObjectModel.Operations.Strategies;
using Cyteza.Ets.Sdk.Product;

namespace Cyteza.Ets.Sdk.Project
{
    /// <summary>
    /// A sealed SDK view over one installation's devices. It also implements
    /// IEnumerable&lt;Device&gt;, so LINQ queries and foreach over this collection yield typed
    /// devices rather than base DomObjects.
    /// </summary>
    public sealed class DeviceCollection : DomCollection, IEnumerable<Device>
    {
        #region internals

        /// <summary>
        /// Only SDK code can construct it. The Parent property later casts the base's
        /// ParentInternal back to Installation, so parentObject must be the Installation that owns
        /// these devices, or that cast throws.
        /// </summary>
        internal DeviceCollection(Cyteza.Ets.ObjectModel.Project.DeviceCollection deagleCollection, Installation parentObject)
            : base(deagleCollection, parentObject)
        {
        }

        /// <summary>
        /// Factory that turns one model object into an SDK Device tied to this collection as its
        /// owner.
        /// </summary>
        internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            // The `as` cast yields null for anything that is not a project Device, and that null
            // reaches the Device constructor unchanged.
            return new Device(deagleObject as Cyteza.Ets.ObjectModel.Project.Device, this);
        }

        #endregion

        #region IEnumerable<Device> Members

        /// <summary>
        /// Non-generic enumeration forwards to the typed enumerator, so both interfaces walk
        /// exactly the same sequence.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Hides the base enumerator with a typed one, so foreach over a DeviceCollection variable
        /// yields Device without casts.
        /// </summary>
        public new IEnumerator<Device> GetEnumerator()
        {
            // Walks the values of InnerList in that list's own order. OfType skips any entry that
            // is not a Device instead of throwing, so a mixed list simply yields fewer items and
            // an empty one yields none.
            return InnerList.Values.OfType<Device>().GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Returns the parent object.
        /// </summary>
        public new Installation Parent { get { return (Installation) ParentInternal; } }

        #region Get Item Property

        /// <summary>
        /// Returns the object with requested Individual Address.
        /// </summary>
        /// <param name="individualAddress">Individual Address of requested device.</param>
        public Device this[ushort individualAddress]
        {
            // Runs a linear search over the typed enumerator, so the cost grows with the number of
            // devices. If two devices share an address, the first one in InnerList order is
            // returned.
            get
            {
                var device = this.Where(d => d.IndividualAddress == individualAddress).FirstOrDefault();

                // A missing address is treated as an error, not as a null result. To only test
                // whether an address exists, search the collection with LINQ instead of using this
                // indexer.
                if (device == null)
                {
                    throw new ArgumentOutOfRangeException("individualAddress", string.Format("No device with address '{0}' exists", individualAddress));
                }

                return device;
            }
        }

        /// <summary>
        /// Returns the object by its index.
        /// </summary>
        /// <param name="index">Index (starting from 0) of requested object.</param>
        /// <returns></returns>
        public new Device this[int index]
        {
            // Positional access casts the base item, so the index range and the out-of-range
            // behaviour are those of the base indexer.
            get
            {
                // This direct cast throws InvalidCastException if the base item at that index is
                // not a Device, unlike the enumerator, which skips such items.
                return (Device)base[index];
            }
        }

        #endregion

        #region Add Functions

        /// <summary>
        /// Adds new Devices.
        /// </summary>
        /// <param name="buildingPart">Building part object.</param>
        /// <param name="catalogItem">CatalogItem where the devices are created from.</param>
        /// <param name="count">How manny Devices should be created.</param>
        /// <param name="addressAllocations">How the addresses should be allocated (first free address or by offset).</param>
        /// <param name="startAddressOrOffset">Based on addressAllocations this is the first free address or the offset for the physical address. If it is "0" it will be ignored.</param>
        /// <returns>List of created devices with </returns>
        public IEnumerable<Device> Add(BuildingPart buildingPart, CatalogItem catalogItem, ushort count, AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            // Every mutating method runs this check first. If it throws, no strategy or operation
            // is built and nothing below runs.
            Root.ValidateWriteAccess(this);

            // Stays null when no line is found anywhere, and CreateDeviceOperation then receives
            // no address strategy at all.
            IAddressStrategy addressStrategy = null;

            // Find default Line in BuildingStructure:
            Line currentLine = DefaultLineOfBuildingStructure(buildingPart);

            // The line search can end at the installation's CurrentLine, which may itself be null,
            // so this check is still needed after the walk.
            if (currentLine != null)
            {
                // The strategy is built for the found line with the project's group address style.
                // A startAddressOrOffset of 0 is passed through unchanged, and the strategy
                // decides how to treat it.
                addressStrategy = AddressStrategy.CreateStrategy(currentLine, Parent.ParentProject.GroupAddressStyle, addressAllocations, startAddressOrOffset);
            }

            // The owning installation is taken from the model collection's Parent, not from this
            // wrapper's Parent. The building part and the catalog item are unwrapped with `as`, so
            // a model object of another type arrives at the operation as null.
            var operation = new CreateDeviceOperation((DeagleCollection as Cyteza.Ets.ObjectModel.Project.DeviceCollection).Parent, buildingPart.DeagleObject as Cyteza.Ets.ObjectModel.Project.BuildingPart, catalogItem.DeagleObject as Cyteza.Ets.ObjectModel.Product.CatalogItem, count, addressStrategy, null);
            // Validation comes before execution, so a refused request creates nothing. The cast
            // assumes that Validate returns a DeviceOperationValidationResult for this operation
            // type.
            DeviceOperationValidationResult valResult = (DeviceOperationValidationResult)operation.Validate();
            if (valResult.Succeeded)
            {
                // ExecuteReturnCreated yields the new model objects, and each is mapped back to
                // its SDK wrapper. The list is built at once, so later changes to the collection
                // do not alter what was returned.
                return ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
            }
            // The validation result is the only item in the exception's argument array, so callers
            // can inspect why the request was refused.
            throw new ValidationResultException(typeof(DeviceCollection), "AddADeviceValidationFailed", new object[] { valResult });
        }

        /// <summary>
        /// Adds new Devices.
        /// </summary>
        /// <param name="trade">Trade where the devices should be added.</param>
        /// <param name="catalogItem">CatalogItem where the devices are created from.</param>
        /// <param name="count">How manny Devices should be created.</param>
        /// <param name="addressAllocations">How the addresses should be allocated (first free address or by offset).</param>
        /// <param name="startAddressOrOffset">Based on addressAllocations this is the first free address or the offset for the physical address. If it is "0" it will be ignored.</param>
        /// <returns>List of created devices with </returns>
        public IEnumerable<Device> Add(Trade trade, CatalogItem catalogItem, ushort count, AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            // Same access check as the other mutators, which keeps a read-only project from
            // reaching the operation.
            Root.ValidateWriteAccess(this);

            AddressStrategy addressStrategy = null;

            // Unlike the building-part overload, only the trade's installation CurrentLine is
            // consulted; there is no walk through parent objects.
            if (trade.ParentInstallation.CurrentLine != null)
            {
                addressStrategy = AddressStrategy.CreateStrategy(trade.ParentInstallation.CurrentLine, Parent.ParentProject.GroupAddressStyle, addressAllocations, startAddressOrOffset);
            }

            // Here the SDK strategy is unwrapped to its TypedDeagleObject before it goes to the
            // operation. When no current line exists, the strategy stays null and null is passed
            // instead.
            var operation = new CreateDeviceOperation((DeagleCollection as Cyteza.Ets.ObjectModel.Project.DeviceCollection).Parent, trade.TypedDeagleObject, catalogItem.DeagleObject as Cyteza.Ets.ObjectModel.Product.CatalogItem, count, addressStrategy != null ? addressStrategy.TypedDeagleObject : null, null);
            // Validated first, so an invalid trade or catalog item leaves the collection
            // untouched.
            var valResult = (DeviceOperationValidationResult)operation.Validate();
            if (valResult.Succeeded)
            {
                // Each created model device comes back as its SDK wrapper, in the order the
                // operation returns them.
                return ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
            }
            // A refusal is reported with the validation result, so no partial list is ever
            // returned.
            throw new ValidationResultException(typeof(DeviceCollection), "AddDeviceValidationFailed", new object[] { valResult });
        }

        /// <summary>
        /// Adds new Devices.
        /// </summary>
        /// <param name="catalogItem">CatalogItem where the devices are created from.</param>
        /// <param name="count">How manny Devices should be created.</param>
        /// <param name="addressAllocations">How the addresses should be allocated (first free address or by offset).</param>
        /// <param name="startAddressOrOffset">Based on addressAllocations this is the first free address or the offset for the physical address. If it is "0" it will be ignored.</param>
        /// <returns>List of created devices with </returns>
        public IEnumerable<Device> Add(CatalogItem catalogItem, ushort count, AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            // The overload without a target places devices directly under the owning installation.
            Root.ValidateWriteAccess(this);

            IAddressStrategy addressStrategy = null;

            // Uses the owning installation's CurrentLine. With none set, devices are created
            // without an address strategy.
            if (Parent.CurrentLine != null)
            {
                addressStrategy = AddressStrategy.CreateStrategy(Parent.CurrentLine, Parent.ParentProject.GroupAddressStyle, addressAllocations, startAddressOrOffset);
            }

            // Parent.TypedDeagleObject is the installation itself, so it serves as both the owner
            // and the placement target of the new devices.
            var operation = new CreateDeviceOperation((DeagleCollection as Cyteza.Ets.ObjectModel.Project.DeviceCollection).Parent, Parent.TypedDeagleObject, catalogItem.DeagleObject as Cyteza.Ets.ObjectModel.Product.CatalogItem, count, addressStrategy, null);
            var valResult = (DeviceOperationValidationResult)operation.Validate();
            if (valResult.Succeeded)
            {
                return ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
            }
            throw new ValidationResultException(typeof(DeviceCollection), "AddDeviceValidationFailed", new object[] { valResult });
        }

        /// <summary>
        /// Adds new Devices.
        /// </summary>
        /// <param name="line">Line where the devices should be added.</param>
        /// <param name="catalogItem">CatalogItem where the devices are created from.</param>
        /// <param name="count">How manny Devices should be created.</param>
        /// <param name="addressAllocations">How the addresses should be allocated (first free address or by offset).</param>
        /// <param name="startAddressOrOffset">Based on addressAllocations this is the first free address or the offset for the physical address. If it is "0" it will be ignored.</param>
        /// <returns>List of created devices with </returns>
        public IEnumerable<Device> Add(Line line, CatalogItem catalogItem, ushort count, AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            // Write access is checked before the caller's line is touched.
            Root.ValidateWriteAccess(this);

            // The caller names the line, so the strategy always comes from that line and no
            // fallback search is made.
            var addressStrategy = AddressStrategy.CreateStrategy(line, Parent.ParentProject.GroupAddressStyle, addressAllocations, startAddressOrOffset);

            // The model line is unwrapped with `as`; a line whose model object has another type
            // would arrive as null.
            var operation = new CreateDeviceOperation((DeagleCollection as Cyteza.Ets.ObjectModel.Project.DeviceCollection).Parent, line.DeagleObject as Cyteza.Ets.ObjectModel.Project.Line, catalogItem.DeagleObject as Cyteza.Ets.ObjectModel.Product.CatalogItem, count, addressStrategy, null);
            var valResult = (DeviceOperationValidationResult)operation.Validate();
            if (valResult.Succeeded)
            {
                // The new devices are returned as wrappers, built at once from the operation's
                // result.
                return ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
            }
            throw new ValidationResultException(typeof(DeviceCollection), "AddDeviceValidationFailed", new object[] { valResult });
        }

        /// <summary>
        /// Adds new Devices of a product found in the catalog (see UnifiedCatalog); the product must
        /// be available locally.
        /// </summary>
        public IEnumerable<Device> Add(Line line, UnifiedCatalog.UnifiedCatalogItem catalogItem, ushort count, AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            return Add(line, catalogItem.CatalogItem, count, addressAllocations, startAddressOrOffset);
        }

        /// <summary>
        /// Adds new Devices.
        /// </summary>
        /// <param name="line">Line where the devices should be added.</param>
        /// <param name="product">Product where the Hardware2Program is used. If Hardware2Program is null this Product will be used.</param>
        /// <param name="hardware2Program">Hardware2Program where the devices are created from. Hardware2Program are part of the Product object.</param>
        /// <param name="count">How manny Devices should be created.</param>
        /// <param name="addressAllocations">How the addresses should be allocated (first free address or by offset).</param>
        /// <param name="startAddressOrOffset">Based on addressAllocations this is the first free address or the offset for the physical address. If it is "0" it will be ignored.</param>
        /// <returns>List of created devices with </returns>
        public IEnumerable<Device> Add(Line line, Product.Product product, Hardware2Program hardware2Program, ushort count, AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            // The product-based overload applies the same access check before its own argument
            // checks.
            Root.ValidateWriteAccess(this);

            // Mixing parts of different hardware is refused before any operation exists. Example:
            // a product and a hardware2Program whose Parent values compare equal with != pass this
            // check. When hardware2Program is null, only the product is used.
            if (hardware2Program != null && product.Parent != hardware2Program.Parent)
            {
                throw new NotSupportedException("Product and Hardware2Program must be from the same Hardware");
            }

            // The address strategy is always built from the explicit line, as in the catalog-item
            // line overload.
            var addressStrategy = AddressStrategy.CreateStrategy(line, Parent.ParentProject.GroupAddressStyle, addressAllocations, startAddressOrOffset);

            // The product is unwrapped with a direct cast, so a mismatched model type throws
            // InvalidCastException. A missing hardware2Program is passed as null to the operation.
            var operation = new CreateDeviceOperation((DeagleCollection as Cyteza.Ets.ObjectModel.Project.DeviceCollection).Parent, line.DeagleObject as Cyteza.Ets.ObjectModel.Project.Line, (Cyteza.Ets.ObjectModel.Product.Product)product.DeagleObject, hardware2Program != null ? (Cyteza.Ets.ObjectModel.Product.Hardware2Program)hardware2Program.DeagleObject : null, count, addressStrategy, null);
            // As elsewhere, nothing is created unless validation succeeds.
            var valResult = (DeviceOperationValidationResult)operation.Validate();
            if (valResult.Succeeded)
            {
                return ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
            }
            throw new ValidationResultException(typeof(DeviceCollection), "AddDeviceValidationFailed", new object[] { valResult });
        }

        #endregion

        /// <summary>
        /// Deletes a given device.
        /// </summary>
        /// <param name="device">Device which should be deleted.</param>
        public void Delete(Device device)
        {
            // The access check comes first, so a read-only project never reaches the delete
            // operation.
            Root.ValidateWriteAccess(this);

            // The single device is unwrapped with `as`; a model object of another type arrives at
            // the operation as null.
            var operation = new DeleteDevicesOperation(device.DeagleObject as Cyteza.Ets.ObjectModel.Project.Device, null);
            // Delete uses the plain validation result without casting it. Execute returns nothing,
            // so the caller gets no list back.
            var valResult = operation.Validate();
            if (valResult.Succeeded)
            {
                operation.Execute();
            }
            else
            {
                // A refused delete leaves the device in place and raises the validation result to
                // the caller.
                throw new ValidationResultException(typeof(DeviceCollection), "DeleteDeviceValidationFailed", new object[] { valResult });
            }
        }

        /// <summary>
        /// Deletes a list of given devices.
        /// </summary>
        /// <param name="devices">List of devices which should be deleted.</param>
        public void Delete(IEnumerable<Device> devices)
        {
            // The same access check guards the delete of a batch.
            Root.ValidateWriteAccess(this);

            // Select followed by OfType drops entries whose model object is not a project Device
            // instead of failing. ToList fixes the set before validation, so the caller's sequence
            // is read only once. An empty input gives an empty list, which is still validated.
            var operation = new DeleteDevicesOperation(devices.Select(p => p.DeagleObject).OfType<Cyteza.Ets.ObjectModel.Project.Device>().ToList(), null);
            var valResult = operation.Validate();
            if (valResult.Succeeded)
            {
                // All devices in the batch go through one operation, so they are validated
                // together before any of them is removed.
                operation.Execute();
            }
            else
            {
                throw new ValidationResultException(typeof(DeviceCollection), "DeleteDeviceValidationFailed", new object[] { valResult });
            }
        }

        #region CopyFunctions

        /// <summary>
        /// Copy a list of given devices into current installation.
        /// </summary>
        /// <param name="sourceDevices">List of devices which should be copied.</param>
        /// <param name="copyCount">How many times the source devices should be copied.</param>
        /// <returns>List of created devices.</returns>
        public IEnumerable<Device> Copy(IEnumerable<Device> sourceDevices, ushort copyCount)
        {
            // Copy overloads share the same order: access check, conversion of the sources,
            // optional strategies, validation, then execution.
            Root.ValidateWriteAccess(this);

            // No address strategy and no group address strategy are supplied. copyCount is how
            // many times the whole source set is copied: with two sources and copyCount 3, the
            // pair is copied three times.
            var operation = new CopyDevicesOperation(ConvertSdkToDeagleList(sourceDevices), Parent.TypedDeagleObject, copyCount, null, null);
            var valResult = (DeviceOperationValidationResult)operation.Validate();
            if (valResult.Succeeded)
            {
                // The copies are mapped back to SDK wrappers and returned as a ready-built list.
                return ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
            }
            throw new ValidationResultException(typeof(DeviceCollection), "CopyDeviceValidationFailed", new object[] { valResult });
        }

        /// <summary>
        /// Copy a list of given devices into the given Line.
        /// </summary>
        /// <param name="sourceDevices">List of devices which should be copied.</param>
        /// <param name="targetLine">Targetline where the devices should be copied.</param>
        /// <param name="copyCount">How many times the source devices should be copied.</param>
        /// <returns>List of created devices.</returns>
        public IEnumerable<Device> Copy(IEnumerable<Device> sourceDevices, Line targetLine, ushort copyCount)
        {
            Root.ValidateWriteAccess(this);

            // The target is the model line, unwrapped with `as`. Addressing is again left to the
            // operation, because both strategies are null.
            var operation = new CopyDevicesOperation(ConvertSdkToDeagleList(sourceDevices), targetLine.DeagleObject as Cyteza.Ets.ObjectModel.Project.Line, copyCount, null, null);
            var valResult = (DeviceOperationValidationResult)operation.Validate();
            if (valResult.Succeeded)
            {
                return ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
            }
            throw new ValidationResultException(typeof(DeviceCollection), "CopyDeviceValidationFailed", new object[] { valResult });
        }

        /// <summary>
        /// Copy a list of given devices into the given Trade.
        /// </summary>
        /// <param name="sourceDevices">List of devices which should be copied.</param>
        /// <param name="targetTrade">Trade where the devices should be copied.</param>
        /// <param name="copyCount">How many times the source devices should be copied.</param>
        /// <returns>List of created devices.</returns>
        public IEnumerable<Device> Copy(IEnumerable<Device> sourceDevices, Trade targetTrade, ushort copyCount)
        {
            Root.ValidateWriteAccess(this);

            // The copies go into the trade's model object, with no address or group address
            // strategy.
            var operation = new CopyDevicesOperation(ConvertSdkToDeagleList(sourceDevices), targetTrade.DeagleObject as Cyteza.Ets.ObjectModel.Project.Trade, copyCount, null, null);
            var valResult = (DeviceOperationValidationResult)operation.Validate();
            if (valResult.Succeeded)
            {
                return ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
            }
            throw new ValidationResultException(typeof(DeviceCollection), "CopyDeviceValidationFailed", new object[] { valResult });
        }

        /// <summary>
        /// Copy a list of given devices into the given building part.
        /// </summary>
        /// <param name="sourceDevices">List of devices which should be copied.</param>
        /// <param name="targetBuildingPart">BuildingPart where the devices should be copied.</param>
        /// <param name="copyCount">How many times the source devices should be copied.</param>
        /// <returns>List of created devices.</returns>
        public IEnumerable<Device> Copy(IEnumerable<Device> sourceDevices, BuildingPart targetBuildingPart, ushort copyCount)
        {
            Root.ValidateWriteAccess(this);

            // The copies go into the building part's model object, again without strategies.
            var operation = new CopyDevicesOperation(ConvertSdkToDeagleList(sourceDevices), targetBuildingPart.DeagleObject as Cyteza.Ets.ObjectModel.Project.BuildingPart, copyCount, null, null);
            var valResult = (DeviceOperationValidationResult)operation.Validate();
            if (valResult.Succeeded)
            {
                return ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
            }
            throw new ValidationResultException(typeof(DeviceCollection), "CopyDeviceValidationFailed", new object[] { valResult });
        }

        /// <summary>
        /// Copy a list of given devices into current installation.
        /// </summary>
        /// <param name="sourceDevices">List of devices which should be copied.</param>
        /// <param name="copyCount">How many times the source devices should be copied.</param>
        /// <param name="addressAllocations">How the addresses should be allocated (first free address or by offset).</param>
        /// <param name="startAddressOrOffset">Based on addressAllocations this is the first free address or the offset for the physical address. If it is "0" it will be ignored.</param>
        /// <returns>List of created devices.</returns>
        public IEnumerable<Device> Copy(IEnumerable<Device> sourceDevices, ushort copyCount, AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            Root.ValidateWriteAccess(this);

            // The strategy comes from the source devices' installation, not from the target. It is
            // null when the source list is empty or no line can be found.
            IAddressStrategy addressStrategy = GetAddressStrategy(sourceDevices, addressAllocations, startAddressOrOffset);

            // The owning installation is the target, and the strategy from the sources' line,
            // possibly null, goes to the operation.
            var operation = new CopyDevicesOperation(ConvertSdkToDeagleList(sourceDevices), Parent.TypedDeagleObject, copyCount, addressStrategy, null);
            var valResult = (DeviceOperationValidationResult)operation.Validate();
            if (valResult.Succeeded)
            {
                return ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
            }
            throw new ValidationResultException(typeof(DeviceCollection), "CopyDeviceValidationFailed", new object[] { valResult });
        }

        /// <summary>
        /// Copy a list of given devices into target line.
        /// </summary>
        /// <param name="sourceDevices">List of devices which should be copied.</param>
        /// <param name="targetLine">Targetline where the devices should be copied.</param>
        /// <param name="copyCount">How many times the source devices should be copied.</param>
        /// <param name="addressAllocations">How the addresses should be allocated (first free address or by offset).</param>
        /// <param name="startAddressOrOffset">Based on addressAllocations this is the first free address or the offset for the physical address. If it is "0" it will be ignored.</param>
        /// <returns>List of created devices.</returns>
        public IEnumerable<Device> Copy(IEnumerable<Device> sourceDevices, Line targetLine, ushort copyCount, AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            Root.ValidateWriteAccess(this);

            // With an explicit target line, the strategy is built for that line directly and
            // GetAddressStrategy is skipped.
            IAddressStrategy addressStrategy = AddressStrategy.CreateStrategy(targetLine, Parent.ParentProject.GroupAddressStyle, addressAllocations, startAddressOrOffset);

            // The SDK strategy is passed through the IAddressStrategy interface here, not as its
            // TypedDeagleObject.
            var operation = new CopyDevicesOperation(ConvertSdkToDeagleList(sourceDevices), targetLine.DeagleObject as Cyteza.Ets.ObjectModel.Project.Line, copyCount, addressStrategy, null);
            var valResult = (DeviceOperationValidationResult)operation.Validate();
            if (valResult.Succeeded)
            {
                return ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
            }
            throw new ValidationResultException(typeof(DeviceCollection), "CopyDeviceValidationFailed", new object[] { valResult });
        }

        /// <summary>
        /// Copy a list of given devices into target trade.
        /// </summary>
        /// <param name="sourceDevices">List of devices which should be copied.</param>
        /// <param name="targetTrade">Trade where the devices should be copied.</param>
        /// <param name="copyCount">How many times the source devices should be copied.</param>
        /// <param name="addressAllocations">How the addresses should be allocated (first free address or by offset).</param>
        /// <param name="startAddressOrOffset">Based on addressAllocations this is the first free address or the offset for the physical address. If it is "0" it will be ignored.</param>
        /// <returns>List of created devices.</returns>
        public IEnumerable<Device> Copy(IEnumerable<Device> sourceDevices, Trade targetTrade, ushort copyCount, AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            Root.ValidateWriteAccess(this);

            // For a trade target, the addressing line is derived from the sources' installation
            // through GetAddressStrategy.
            IAddressStrategy addressStrategy = GetAddressStrategy(sourceDevices, addressAllocations, startAddressOrOffset);

            // The operation receives the trade target and the strategy, which may be null, from
            // the sources.
            var operation = new CopyDevicesOperation(ConvertSdkToDeagleList(sourceDevices), targetTrade.DeagleObject as Cyteza.Ets.ObjectModel.Project.Trade, copyCount, addressStrategy, null);
            var valResult = (DeviceOperationValidationResult)operation.Validate();
            if (valResult.Succeeded)
            {
                return ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
            }
            throw new ValidationResultException(typeof(DeviceCollection), "CopyDeviceValidationFailed", new object[] { valResult });
        }

        /// <summary>
        /// Copy a list of given devices into target building part.
        /// </summary>
        /// <param name="sourceDevices">List of devices which should be copied.</param>
        /// <param name="targetBuildingPart">Target BuildingPart where the devices should be copied.</param>
        /// <param name="copyCount">How many times the source devices should be copied.</param>
        /// <param name="addressAllocations">How the addresses should be allocated (first free address or by offset).</param>
        /// <param name="startAddressOrOffset">Based on addressAllocations this is the first free address or the offset for the physical address. If it is "0" it will be ignored.</param>
        /// <returns>List of created devices.</returns>
        public IEnumerable<Device> Copy(IEnumerable<Device> sourceDevices, BuildingPart targetBuildingPart, ushort copyCount, AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            Root.ValidateWriteAccess(this);

            // Unlike Add with a building part, no search up the building structure is made here;
            // the source devices decide the line.
            IAddressStrategy addressStrategy = GetAddressStrategy(sourceDevices, addressAllocations, startAddressOrOffset);

            // Copies are placed in the building part, while addresses follow the line taken from
            // the sources.
            var operation = new CopyDevicesOperation(ConvertSdkToDeagleList(sourceDevices), targetBuildingPart.DeagleObject as Cyteza.Ets.ObjectModel.Project.BuildingPart, copyCount, addressStrategy, null);
            var valResult = (DeviceOperationValidationResult)operation.Validate();
            if (valResult.Succeeded)
            {
                return ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
            }
            throw new ValidationResultException(typeof(DeviceCollection), "CopyDeviceValidationFailed", new object[] { valResult });
        }

        /// <summary>
        /// Copy a list of given devices into current installation.
        /// </summary>
        /// <param name="sourceDevices">List of devices which should be copied.</param>
        /// <param name="copyCount">How many times the source devices should be copied.</param>
        /// <param name="addressAllocations">How the addresses should be allocated (first free address or by offset).</param>
        /// <param name="groupAddressStrategy">How the group addresses should be copied.</param>
        /// <param name="startAddressOrOffset">Based on addressAllocations this is the first free address or the offset for the physical address. If it is "0" it will be ignored.</param>
        /// <returns>List of created devices.</returns>
        public IEnumerable<Device> Copy(IEnumerable<Device> sourceDevices, ushort copyCount, GroupAddressStrategy groupAddressStrategy, AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            Root.ValidateWriteAccess(this);

            // Same line choice from the sources as the overload without a group address strategy.
            IAddressStrategy addressStrategy = GetAddressStrategy(sourceDevices, addressAllocations, startAddressOrOffset);

            // Convert() supplies the model form of the group address choice, which is passed next
            // to the address strategy.
            var operation = new CopyDevicesOperation(ConvertSdkToDeagleList(sourceDevices), Parent.TypedDeagleObject, copyCount, addressStrategy, groupAddressStrategy.Convert(), null);
            var valResult = (DeviceOperationValidationResult)operation.Validate();
            if (valResult.Succeeded)
            {
                return ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
            }
            throw new ValidationResultException(typeof(DeviceCollection), "CopyDeviceValidationFailed", new object[] { valResult });
        }

        /// <summary>
        /// Copy a list of given devices into target line.
        /// </summary>
        /// <param name="sourceDevices">List of devices which should be copied.</param>
        /// <param name="targetLine">Targetline where the devices should be copied.</param>
        /// <param name="copyCount">How many times the source devices should be copied.</param>
        /// <param name="addressAllocations">How the addresses should be allocated (first free address or by offset).</param>
        /// <param name="groupAddressStrategy">How the group addresses should be copied.</param>
        /// <param name="startAddressOrOffset">Based on addressAllocations this is the first free address or the offset for the physical address. If it is "0" it will be ignored.</param>
        /// <returns>List of created devices.</returns>
        public IEnumerable<Device> Copy(IEnumerable<Device> sourceDevices, Line targetLine, ushort copyCount, GroupAddressStrategy groupAddressStrategy, AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            Root.ValidateWriteAccess(this);

            // Declared as AddressStrategy, not IAddressStrategy, because TypedDeagleObject is read
            // from it when the operation is built.
            AddressStrategy addressStrategy = AddressStrategy.CreateStrategy(targetLine, Parent.ParentProject.GroupAddressStyle, addressAllocations, startAddressOrOffset);

            // The model strategy object, not the SDK wrapper, is handed to the operation, together
            // with the converted group address choice.
            var operation = new CopyDevicesOperation(ConvertSdkToDeagleList(sourceDevices), targetLine.DeagleObject as Cyteza.Ets.ObjectModel.Project.Line, copyCount, addressStrategy.TypedDeagleObject, groupAddressStrategy.Convert(), null);
            var valResult = (DeviceOperationValidationResult)operation.Validate();
            if (valResult.Succeeded)
            {
                return ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
            }
            throw new ValidationResultException(typeof(DeviceCollection), "CopyDeviceValidationFailed", new object[] { valResult });
        }

        /// <summary>
        /// Copy a list of given devices into target trade.
        /// </summary>
        /// <param name="sourceDevices">List of devices which should be copied.</param>
        /// <param name="targetTrade">Trade where the devices should be copied.</param>
        /// <param name="copyCount">How many times the source devices should be copied.</param>
        /// <param name="addressAllocations">How the addresses should be allocated (first free address or by offset).</param>
        /// <param name="groupAddressStrategy">How the group addresses should be copied.</param>
        /// <param name="startAddressOrOffset">Based on addressAllocations this is the first free address or the offset for the physical address. If it is "0" it will be ignored.</param>
        /// <returns>List of created devices.</returns>
        public IEnumerable<Device> Copy(IEnumerable<Device> sourceDevices, Trade targetTrade, ushort copyCount, GroupAddressStrategy groupAddressStrategy, AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            Root.ValidateWriteAccess(this);

            // The addressing line again comes from the sources, not from the trade.
            IAddressStrategy addressStrategy = GetAddressStrategy(sourceDevices, addressAllocations, startAddressOrOffset);

            // The trade target, the address strategy and the converted group address choice go to
            // one copy operation.
            var operation = new CopyDevicesOperation(ConvertSdkToDeagleList(sourceDevices), targetTrade.DeagleObject as Cyteza.Ets.ObjectModel.Project.Trade, copyCount, addressStrategy, groupAddressStrategy.Convert(), null);
            var valResult = (DeviceOperationValidationResult)operation.Validate();
            if (valResult.Succeeded)
            {
                return ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
            }
            throw new ValidationResultException(typeof(DeviceCollection), "CopyDeviceValidationFailed", new object[] { valResult });
        }

        /// <summary>
        /// Copy a list of given devices into target building part.
        /// </summary>
        /// <param name="sourceDevices">List of devices which should be copied.</param>
        /// <param name="targetBuildingPart">BuildingPart where the devices should be copied.</param>
        /// <param name="copyCount">How many times the source devices should be copied.</param>
        /// <param name="addressAllocations">How the addresses should be allocated (first free address or by offset).</param>
        /// <param name="groupAddressStrategy">How the group addresses should be copied.</param>
        /// <param name="startAddressOrOffset">Based on addressAllocations this is the first free address or the offset for the physical address. If it is "0" it will be ignored.</param>
        /// <returns>List of created devices.</returns>
        public IEnumerable<Device> Copy(IEnumerable<Device> sourceDevices, BuildingPart targetBuildingPart, ushort copyCount, GroupAddressStrategy groupAddressStrategy, AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            Root.ValidateWriteAccess(this);

            // The addressing line comes from the sources; the building part only decides the
            // placement of the copies.
            IAddressStrategy addressStrategy = GetAddressStrategy(sourceDevices, addressAllocations, startAddressOrOffset);

            // Same operation shape as the trade overload, with the building part's model object as
            // the target.
            var operation = new CopyDevicesOperation(ConvertSdkToDeagleList(sourceDevices), targetBuildingPart.DeagleObject as Cyteza.Ets.ObjectModel.Project.BuildingPart, copyCount, addressStrategy, groupAddressStrategy.Convert(), null);
            var valResult = (DeviceOperationValidationResult)operation.Validate();
            if (valResult.Succeeded)
            {
                return ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
            }
            throw new ValidationResultException(typeof(DeviceCollection), "CopyDeviceValidationFailed", new object[] { valResult });
        }

        /// <summary>
        /// Returns a <see cref="Cyteza.Ets.ObjectModel.Operations.Strategies.IAddressStrategy"/> based on a list of devices.
        /// </summary>
        /// <param name="sourceDeviceList"></param>
        /// <param name="addressAllocations"></param>
        /// <param name="startAddressOrOffset"></param>
        private IAddressStrategy GetAddressStrategy(IEnumerable<Device> sourceDeviceList, AddressAllocations addressAllocations, int startAddressOrOffset)
        {
            // Starts as null so that an empty source list or a failed line search leads to no
            // strategy.
            IAddressStrategy addressStrategy = null;
            // Count() walks the whole sequence and First() starts it again, so a lazily computed
            // input is evaluated more than once. An empty input returns null.
            if (sourceDeviceList.Count() > 0)
            {
                // Only the first source device decides which installation's line is used; the
                // other sources are not consulted.
                Line currentLine = sourceDeviceList.First().Installation.CurrentLine;
                //If there is not current line we could get from installation we take the current line from the first Area that has address 1
                //If this is not available neither no address strategy is used.
                if (currentLine == null)
                {
                    // Fallback: the area whose Address is 1, then within it the line whose Address
                    // is 1. If either one is missing, currentLine stays null.
                    var area = sourceDeviceList.First().Installation.Areas.Where(p => p.Address == 1).FirstOrDefault();
                    if (area != null)
                    {
                        currentLine = area.Lines.Where(p => p.Address == 1).FirstOrDefault();
                    }
                }

                if (currentLine != null)
                {
                    // startAddressOrOffset arrives here as int, because the callers' ushort widens
                    // implicitly, so values 0 to 65535 pass unchanged.
                    addressStrategy = AddressStrategy.CreateStrategy(currentLine, Parent.ParentProject.GroupAddressStyle, addressAllocations, startAddressOrOffset);
                }
            }
            // A null return means no address strategy; the copy operations receive it as is.
            return addressStrategy;
        }

        #endregion

        #region private functions

        /// <summary>
        /// Convert a list od SdkObjects into DeagleObjects (DomObject).
        /// </summary>
        /// <param name="sdkObjectList">List of object which should be converted.</param>
        /// <returns>List of DomObjects.</returns>
        private IList<Cyteza.Ets.ObjectModel.Project.Device> ConvertSdkToDeagleList(IEnumerable<Device> sdkObjectList)
        {
            // Builds a new list, so the operations get an IList that does not depend on the
            // caller's sequence.
            IList<Cyteza.Ets.ObjectModel.Project.Device> resultList = new List<Cyteza.Ets.ObjectModel.Project.Device>();
            foreach (var obj in sdkObjectList)
            {
                // TypedDeagleObject gives the model device that each wrapper stands for. A null
                // entry in the input throws here.
                resultList.Add(obj.TypedDeagleObject);
            }

            return resultList;
        }

        /// <summary>
        /// Convert a list of DeagleObjects (DomObject) into SdkObjects.
        /// </summary>
        /// <param name="deagleObjectList">List of object which should be converted.</param>
        /// <returns>List of SdkObjects.</returns>
        private IList<Device> ConvertDeagleToSdkObjectList(IEnumerable<Cyteza.Ets.ObjectModel.DomObject> deagleObjectList)
        {
            // The output keeps the order of the model objects returned by the operation.
            IList<Device> resultList = new List<Device>();
            foreach (var obj in deagleObjectList)
            {
                // The base indexer finds the SDK wrapper for a model object. Because of `as`, a
                // non-Device result becomes null, so the list can contain nulls.
                resultList.Add(base[obj] as Device);
            }

            return resultList;
        }

        /// <summary>
        /// Finds the current line.
        /// </summary>
        /// <param name="buildingPart">BuildingPart.</param>
        /// <returns>Current Line object.</returns>
        private Line DefaultLineOfBuildingStructure(BuildingPart buildingPart)
        {
            // Only delegates to FindDefaultLineInParents; the recursive walk lives there.
            return FindDefaultLineInParents(buildingPart);
        }

        /// <summary>
        /// Recusivly checks BuildingParts and searches for a CurrentLine.
        /// </summary>
        /// <param name="buildingPart">BuildingPart.</param>
        /// <returns>Current Line object or null.</returns>
        private Line FindDefaultLineInParents(BuildingPart buildingPart)
        {
            // A building part's own CurrentLine takes priority over any ancestor's. Example: a
            // room with no line inside a floor whose CurrentLine is set returns the floor's line.
            if (buildingPart.CurrentLine != null)
            {
                return buildingPart.CurrentLine;
            }

            // Each call climbs one level, so the recursion depth equals how deeply the building
            // parts are nested.
            if (buildingPart.ParentBuildingPart != null)
            {
                return FindDefaultLineInParents(buildingPart.ParentBuildingPart);
            }

            // Once the top is reached without a line, it falls back to the installation's
            // CurrentLine, which may be null.
            return buildingPart.ParentInstallation.CurrentLine;
        }
        #endregion
    }
}
