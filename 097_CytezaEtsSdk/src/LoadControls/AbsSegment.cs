/*
 * Wraps an LdCtrlAbsSegment XML element as a LoadControl describing an absolute segment: start
 * address, size, access, memory type, segment type and segment flags. The segment is tied either
 * to an LSM index or to an object type plus occurrence. Each public constructor fills one of these
 * and sets the matching Specified flag, and the getters for those identity fields throw
 * NotSupportedException when the other form was used. Every property reads through
 * TypedXmlLoadControl, which casts the element held by the base class.
 */
namespace Cyteza.Ets.Sdk.LoadControls
{
    using System;
    
    using Cyteza.Ets.Xml.ObjectModel;

    public sealed class AbsSegment : LoadControl
    {
        /// <summary>
        /// Wraps an element that already exists; the explicit cast throws InvalidCastException if
        /// the object is not an Element.
        /// </summary>
        internal AbsSegment(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
        {
        }

        /// <summary>
        /// LSM-index form: LsmIdxSpecified is set so InitializedByLsmIndex reports true, and
        /// ObjType and Occurrence are never assigned, so their getters throw.
        /// </summary>
        public AbsSegment(byte lsmIndex, ushort startAddress, ushort size, byte access, byte memoryType, byte segmentType, byte segmentFlags)
            : base(new LdCtrlAbsSegment())
        {
            TypedXmlLoadControl.LsmIdx = lsmIndex;
            TypedXmlLoadControl.LsmIdxSpecified = true;
            TypedXmlLoadControl.MemType = memoryType;
            TypedXmlLoadControl.Access = access;
            TypedXmlLoadControl.Address = startAddress;
            TypedXmlLoadControl.Size = size;
            TypedXmlLoadControl.SegFlags = segmentFlags;
            TypedXmlLoadControl.SegType = segmentType;
        }

        /// <summary>
        /// Object-type form: ObjTypeSpecified marks it, LsmIdx is never assigned so LsmIndex
        /// throws, and Occurrence has no flag of its own.
        /// </summary>
        public AbsSegment(ushort objectType, byte occurrence, ushort startAddress, ushort size, byte access, byte memoryType, byte segmentType, byte segmentFlags)
            : base(new LdCtrlAbsSegment())
        {
            TypedXmlLoadControl.ObjType = objectType;
            TypedXmlLoadControl.ObjTypeSpecified = true;
            TypedXmlLoadControl.Occurrence = occurrence;
            TypedXmlLoadControl.MemType = memoryType;
            TypedXmlLoadControl.Access = access;
            TypedXmlLoadControl.Address = startAddress;
            TypedXmlLoadControl.Size = size;
            TypedXmlLoadControl.SegFlags = segmentFlags;
            TypedXmlLoadControl.SegType = segmentType;
        }

        /// <summary>
        /// Each public constructor sets only one of the two Specified flags; for a wrapped element
        /// the flags are whatever that element holds, so check them before reading the guarded
        /// getters.
        /// </summary>
        public bool InitializedByLsmIndex
        {
            get
            {
                return TypedXmlLoadControl.LsmIdxSpecified;
            }
        }

        public bool InitializedByObjectType
        {
            get
            {
                return TypedXmlLoadControl.ObjTypeSpecified;
            }
        }
        
        /// <summary>
        /// Guarded by LsmIdxSpecified because the object-type constructor never assigns LsmIdx.
        /// </summary>
        public byte LsmIndex
        {
            get
            {
                if (!TypedXmlLoadControl.LsmIdxSpecified)
                {
                    throw new NotSupportedException("This property is only valid if the object is initialized by LsmIndex");
                }

                return TypedXmlLoadControl.LsmIdx;
            }
        }
        
        public ushort ObjectType
        {
            get
            {
                if (!TypedXmlLoadControl.ObjTypeSpecified)
                {
                    throw new NotSupportedException("This property is only valid if the object is initialized by ObjectType and Occurrence");
                }

                return TypedXmlLoadControl.ObjType;
            }
        }
        
        /// <summary>
        /// Shares the ObjTypeSpecified guard with ObjectType, since the object-type constructor is
        /// the only one here that sets Occurrence.
        /// </summary>
        public byte Occurrence
        {
            get
            {
                if (!TypedXmlLoadControl.ObjTypeSpecified)
                {
                    throw new NotSupportedException("This property is only valid if the object is initialized by ObjectType and Occurrence");
                }

                return TypedXmlLoadControl.Occurrence;
            }
        }

        public byte MemoryType
        {
            get
            {
                return TypedXmlLoadControl.MemType;
            }
        }

        public byte Access
        {
            get
            {
                return TypedXmlLoadControl.Access;
            }
        }
        
        public ushort Address
        {
            get
            {
                return TypedXmlLoadControl.Address;
            }
        }
        
        public ushort Size
        {
            get
            {
                return TypedXmlLoadControl.Size;
            }
        }
        
        public byte SegmentFlags
        {
            get
            {
                return TypedXmlLoadControl.SegFlags;
            }
        }
        
        public byte SegmentType
        {
            get
            {
                return TypedXmlLoadControl.SegType;
            }
        }

        /// <summary>
        /// Casts the base's stored element on every access; an element of another type throws
        /// InvalidCastException here.
        /// </summary>
        private LdCtrlAbsSegment TypedXmlLoadControl
        {
            get
            {
                return (LdCtrlAbsSegment)XmlObjectModelLoadControl;
            }
        }
    }
}
