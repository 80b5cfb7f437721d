/*
 * Holds the converted project model: a project keeps a list of devices, each device collects the
 * ComObjectInstance entries attached to it, and each instance points at its group addresses.
 * Callers build it by adding devices and appending instances, and read the lists back through
 * read-only enumerables. Group addresses compare by address plus their linked-address sequence, so
 * they behave consistently as set or dictionary keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.HomeServerObjectModel
{
    internal class HomeServerProject
    {
        /// <summary>
        /// Devices exposes this same list rather than a copy, so enumerating Devices while
        /// AddDevice runs fails with the list enumerator's InvalidOperationException.
        /// </summary>
        private List<HomeServerProject.Device> _devices = new List<HomeServerProject.Device>();

        public IEnumerable<HomeServerProject.Device> Devices
        {
            get { return _devices; }
        }

        public void AddDevice(HomeServerProject.Device deviceInstance)
        {
            _devices.Add(deviceInstance);
        }

        internal class Device
        {
            private readonly List<ComObjectInstance> _comObjectInstanceRefs = new List<ComObjectInstance>();

            public string Name { get; set; }
            public string Address { get; set; }
            public string LineAddress { get; set; }
            public string AreaAddress { get; set; }
            public string Description { get; set; }
            public IEnumerable<ComObjectInstance> ComObjectInstanceReferences
            {
                get { return _comObjectInstanceRefs; }
            }
            public string OrderNumber { get; set; }
            public string ManufacturerName { get; set; }
            public ushort ManufacturerCytezaId { get; set; }
            public ushort? AppPrgVersion { get; set; }
            public ushort? AppPrgDeviceType { get; set; }
            public string AppPrgName { get; set; }
            public bool HasProgram { get; set; }

            /// <summary>
            /// Appends to the references already held, so repeated calls keep duplicates; a null
            /// sequence makes AddRange throw ArgumentNullException.
            /// </summary>
            public void AddComobjectInstanceReference(IEnumerable<ComObjectInstance> comObjectInstanceRef)
            {
                _comObjectInstanceRefs.AddRange(comObjectInstanceRef);
            }
        }

        internal class GroupAddress : IEquatable<GroupAddress>
        {
            /// <summary>
            /// {0:X} prints the address in hexadecimal: Address 2305 with Name "Light" gives "901 -
            /// Light".
            /// </summary>
            public override string ToString()
            {
                return string.Format("{0:X} - {1}", this.Address, this.Name);
            }

            public ushort Address { get; set; }

            public string Id { get; set; }

            public string Name { get; set; }

            public bool Central { get; set; }

            public string Description { get; set; }

            public string Comment { get; set; }

            public bool Sending { get; set; }

            public bool Unused { get; set; }

            public string ParentGroupRangeId { get; set; }

            /// <summary>
            /// A public field that starts as an empty list; its elements are Shared.GroupAddress,
            /// not this nested type, and Equals compares them in order.
            /// </summary>
            public IEnumerable<Shared.GroupAddress> LinkedGroupAddresses = new List<Shared.GroupAddress>();

            public string ObjectLength { get; set; }

            public bool Equals(GroupAddress other)
            {
                if (other is null)
                    return false;

                if (ReferenceEquals(this, other)) return true;

                // Two addresses match when Address is equal and the linked lists are the same
                // reference, both null, or hold equal elements in the same order; Id, Name and the
                // other properties are ignored.
                return (Equals(LinkedGroupAddresses, other.LinkedGroupAddresses)
                        || (LinkedGroupAddresses != null && other.LinkedGroupAddresses != null
                            && LinkedGroupAddresses.SequenceEqual(other.LinkedGroupAddresses)))
                       && Address == other.Address;
            }

            public override bool Equals(object obj)
            {
                if (obj is null)
                    return false;

                if (ReferenceEquals(this, obj))
                    return true;

                // An exact type check, so an instance of a derived type never equals a base
                // instance.
                if (obj.GetType() != this.GetType())
                    return false;

                return Equals((GroupAddress)obj);
            }

            public override int GetHashCode()
            {
                // Hashing only Address keeps the hash consistent with Equals, since equal
                // instances always share Address.
                return this.Address.GetHashCode();
            }
        }

        internal class ComObjectInstance
        {
            /// <summary>
            /// Has no initializer, so it stays null until a caller assigns it.
            /// </summary>
            public IEnumerable<GroupAddress> GroupAddresses { get; set; }

            public ulong Number { get; set; }

            public string Description { get; set; }

            public bool WriteFlag { get; set; }

            public bool UpdateFlag { get; set; }

            public ushort SizeInBit { get; set; }

            public bool ReadOnInitFlag { get; set; }

            public bool ReadFlag { get; set; }

            public short ObjectLength { get; set; }

            public string Name { get; set; }

            public bool ComFlag { get; set; }

            public bool TransmitFlag { get; set; }
        }
    }
}
