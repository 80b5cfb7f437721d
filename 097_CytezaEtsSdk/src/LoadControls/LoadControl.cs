/*
 * Wraps an XML load-control element and turns it into a fixed-length binary record.
 * LoadControlsProcessor builds the record using the mask version stored by SetMaskVersion, and
 * subclasses may adjust it through PatchRecord. ToString embeds that record in a Procedure,
 * formats it with Util.Format and returns the first line.
 */
namespace Cyteza.Ets.Sdk.LoadControls
{
    using Cyteza.Ets.Hawk;
    using Cyteza.Ets.Hawk.TypeDefinitions;
    using Cyteza.Ets.Xml.ObjectModel;
    using System;

    public abstract class LoadControl
    {
        private readonly Element _xmlObjectModelLoadControl;
        /// <summary>
        /// Stays null until SetMaskVersion is called, and AsAdm1Record passes whatever value is
        /// current, so the version must be set before reading the record.
        /// </summary>
        private string _maskVersion;
        private static Guid s_adm1InterpreterClsid = new Guid("A708ADE0-C76F-11D3-B261-00104B091E6B");

        protected internal LoadControl(Element xmlObjectModelLoadControl)
        {
            if (xmlObjectModelLoadControl == null)
            {
                throw new ArgumentNullException("xmlObjectModelLoadControl");
            }
            this._xmlObjectModelLoadControl = xmlObjectModelLoadControl;
        }

        internal static int Adm1RecordLength
        {
            get
            {
                return 0x10;
            }
        }

        internal static Guid Adm1InterpreterClsid
        {
            get
            {
                return s_adm1InterpreterClsid;
            }
        }

        /// <summary>
        /// Rebuilt on every read; nothing is cached.
        /// </summary>
        internal byte[] AsAdm1Record
        {
            get
            {
                LoadControlsProcessor processor = new LoadControlsProcessor(this._maskVersion);
                return this.PatchRecord(processor.ProcessLoadControl(this._xmlObjectModelLoadControl));
            }
        }

        internal Element XmlObjectModelLoadControl
        {
            get
            {
                return this._xmlObjectModelLoadControl;
            }
        }

        internal virtual byte[] PatchRecord(byte[] adm1Record)
        {
            return adm1Record;
        }

        internal void SetMaskVersion(string maskVersion)
        {
            this._maskVersion = maskVersion;
        }

        public override string ToString()
        {
            // 32-byte buffer: the first 16 bytes come from the record, byte 16 is set to 0xff and
            // the rest stay zero. Array.Copy throws if the record is shorter than 16 bytes.
            byte[] record = new byte[0x20];
            record[0x10] = 0xff;
            Array.Copy(this.AsAdm1Record, record, 0x10);
            Procedure procedure = new Procedure {
                Data = record,
                Interpreter = s_adm1InterpreterClsid
            };
            string formatted = Util.Format(procedure);
            if (string.IsNullOrEmpty(formatted))
            {
                return "<invalid load control>";
            }
            // Splits on CR and LF separately, which can leave empty entries, but only the trimmed
            // first entry is returned.
            string[] lines = formatted.Split(Environment.NewLine.ToCharArray());
            return lines[0].Trim();
        }
    }
}
