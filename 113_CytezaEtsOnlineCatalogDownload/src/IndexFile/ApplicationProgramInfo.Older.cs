/*
 * Holds the description of one application program read from an index file: name, version,
 * application number, flags and per-language translations. It can be built either from a string id
 * together with translations, or from a fingerprint without an id. FingerPrint derives its value
 * from the id when one is present and otherwise falls back to the stored number, so the two
 * construction paths report it differently.
 */
using System.Collections.Generic;
using System;

namespace Cyteza.Ets.OnlineCatalog.Download.IndexFile
{
    public class ApplicationProgramInfo
    {
        private readonly string _id;
        /// <summary>
        /// The empty default survives only the fingerprint constructor; the id constructor
        /// overwrites it with whatever it is given, including null.
        /// </summary>
        private readonly string _broken = string.Empty;
        private readonly ushort _fingerprint;
        private readonly string _name ;
        private readonly byte _version ;
        private readonly bool _requiresExternalSoftware;
        private readonly bool _downloadInfoIncomplete;
        private readonly ushort _applicationNumber ;
        /// <summary>
        /// Stays null when the fingerprint constructor is used.
        /// </summary>
        private IDictionary<string, TranslationElements> _translations;

        public ApplicationProgramInfo(string id, string name, byte version, string broken, bool downloadInfoIncomplete, ushort applicationNumber, bool requiresExternalSoftware, IDictionary<string, TranslationElements> translations)
        {
            _id = id;
            _name = name;
            _version = version;
            _requiresExternalSoftware = requiresExternalSoftware;
            _broken = broken;
            _downloadInfoIncomplete = downloadInfoIncomplete;
            _applicationNumber = applicationNumber;
            _translations = translations;
        }

        /// <summary>
        /// Leaves the id null, so FingerPrint returns the value passed here; Broken stays empty and
        /// Translations null.
        /// </summary>
        public ApplicationProgramInfo(ushort fingerprint, string name, byte version, bool downloadInfoIncomplete, ushort applicationNumber, bool requiresExternalSoftware)
        {
            _fingerprint = fingerprint;
            _name = name;
            _version = version;
            _requiresExternalSoftware = requiresExternalSoftware;
            _downloadInfoIncomplete = downloadInfoIncomplete;
            _applicationNumber = applicationNumber;
        }

        public ushort FingerPrint
        {
            get
            {
                if (String.IsNullOrEmpty(_id))
                {
                    // Returns the stored fingerprint, which is 0 when the id constructor received
                    // a null or empty id.
                    return _fingerprint != 0 ? _fingerprint : (ushort)0;
                }
                else
                {
                    // Four characters from index 17 are parsed as hexadecimal, e.g. "1A2B" gives
                    // 0x1A2B = 6699; an id shorter than 21 characters throws
                    // ArgumentOutOfRangeException and non-hex text throws FormatException.
                    return  Convert.ToUInt16(_id.Substring(17,4), 16);
                }

            }
        }

        public bool DownloadInfoIncomplete
        {
            get
            {
                return _downloadInfoIncomplete;
            }
        }

        public string Broken
        {
            get
            {
                return _broken;
            }
        }

        internal bool RequiresExternalSoftware
        {
            get
            {
                return _requiresExternalSoftware;
            }
        }

        internal byte Version
        {
            get { return _version; }
        }

        internal string Name
        {
            get { return _name; }
        }

        internal ushort ApplicationNumber
        {
            get
            {
                return _applicationNumber;
            }
        }

        internal string Id
        {
            get {return _id; }
        }

        public IDictionary<string, TranslationElements> Translations
        {
            get { return _translations; }
        }
    }
}
