namespace Cyteza.Ets.Sdk.LoadControls
{
    using Cyteza.Ets.Xml.ObjectModel;

    public sealed class TaskSegment : LoadControl
    {
        internal TaskSegment(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
        {
        }

        private readonly byte[] _adm1Record;

        internal TaskSegment(object xmlObjectModelLoadControl, byte[] adm1Record) : this(xmlObjectModelLoadControl)
        {
            _adm1Record = (byte[])adm1Record.Clone();
        }

        public TaskSegment(byte lsmIndex, ushort address) : base(new LdCtrlTaskSegment())
        {
            TypedXmlLoadControl.LsmIdx = lsmIndex;
            TypedXmlLoadControl.LsmIdxSpecified = true;
            TypedXmlLoadControl.Address = address;
        }

        public TaskSegment(ushort objectType, byte occurrence, ushort address) : base(new LdCtrlTaskSegment())
        {
            TypedXmlLoadControl.ObjType = objectType;
            TypedXmlLoadControl.ObjTypeSpecified = true;
            TypedXmlLoadControl.Occurrence = occurrence;
            TypedXmlLoadControl.Address = address;
        }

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

        public byte LsmIndex
        {
            get
            {
                return TypedXmlLoadControl.LsmIdx;
            }
        }

        public ushort ObjectType
        {
            get
            {
                return TypedXmlLoadControl.ObjType;
            }
        }

        public byte Occurrence
        {
            get
            {
                return TypedXmlLoadControl.Occurrence;
            }
        }

        public ushort Address
        {
            get
            {
                return TypedXmlLoadControl.Address;
            }
        }

        /// <summary>
        /// A task segment read back from a procedure keeps the record it was read from.
        /// </summary>
        internal override byte[] PatchRecord(byte[] adm1Record)
        {
            return _adm1Record ?? adm1Record;
        }

        private LdCtrlTaskSegment TypedXmlLoadControl
        {
            get
            {
                return (LdCtrlTaskSegment)XmlObjectModelLoadControl;
            }
        }
    }
}
