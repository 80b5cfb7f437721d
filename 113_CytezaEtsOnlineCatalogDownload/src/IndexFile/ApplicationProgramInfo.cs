/*
 * Describes one application program for the index file types, with read-only values. The first
 * constructor takes the program's string id, translations and broken marker, and FingerPrint is
 * then derived from characters of that id. The second constructor takes the fingerprint directly
 * and leaves the id, translations and broken marker unset. Most values are exposed only inside the
 * assembly; FingerPrint, DownloadInfoIncomplete, Broken, Translations and
 * NonRegRelevantDataVersion are public.
 */
using System;
using System.Collections.Generic;

namespace Cyteza.Ets.OnlineCatalog.Download.IndexFile
{
    public class ApplicationProgramInfo
    {
        public ApplicationProgramInfo(string id, string name, byte version, string broken, bool downloadInfoIncomplete, ushort applicationNumber, bool requiresExternalSoftware, bool hasPlugIn, bool supportsSecurity, string replacesVersions, int nonRegRelevantDataVersion, IDictionary<string, TranslationElements> translations)
        {
            _id = id;
            _name = name;
            _version = version;
            _requiresExternalSoftware = requiresExternalSoftware;
            _hasPlugIn = hasPlugIn;
            _supportsSecurity = supportsSecurity;
            _broken = broken;
            _downloadInfoIncomplete = downloadInfoIncomplete;
            _applicationNumber = applicationNumber;
            _translations = translations;
            _replacesVersions = replacesVersions;
            _nonRegRelevantDataVersion = nonRegRelevantDataVersion;
        }

        /// <summary>
        /// Leaves _id null, so FingerPrint returns the fingerprint given here. Broken keeps the
        /// empty string from its initializer, and Translations stays null.
        /// </summary>
        public ApplicationProgramInfo(ushort fingerprint, string name, byte version, bool downloadInfoIncomplete, ushort applicationNumber, bool requiresExternalSoftware, bool hasPlugIn, bool supportsSecurity, string replacesVersions, int nonRegRelevantDataVersion)
        {
            _fingerprint = fingerprint;
            _name = name;
            _version = version;
            _requiresExternalSoftware = requiresExternalSoftware;
            _downloadInfoIncomplete = downloadInfoIncomplete;
            _applicationNumber = applicationNumber;
            _hasPlugIn = hasPlugIn;
            _supportsSecurity = supportsSecurity;
            _replacesVersions = replacesVersions;
            _nonRegRelevantDataVersion = nonRegRelevantDataVersion;
        }

        /// <summary>
        /// When an id is present, the four characters starting at index 17 are parsed as
        /// hexadecimal: if they are 1A2B, the result is 6699. An id shorter than 21 characters
        /// throws ArgumentOutOfRangeException, and non-hex characters throw FormatException.
        /// Without an id, the stored fingerprint is returned, which is zero for instances built by
        /// the first constructor.
        /// </summary>
        public ushort FingerPrint
        {
            get
            {
                if (!string.IsNullOrEmpty(_id))
                    return Convert.ToUInt16(_id.Substring(17, 4), 16);
                return _fingerprint != default(ushort) ? _fingerprint : default(ushort);
            }
        }

        public bool DownloadInfoIncomplete
        {
            get { return _downloadInfoIncomplete; }
        }

        public string Broken
        {
            get { return _broken; }
        }

        #region fields

        private readonly string _id;
        private readonly ushort _fingerprint;
        private readonly string _name;
        private readonly byte _version;
        private readonly bool _requiresExternalSoftware;
        private readonly bool _downloadInfoIncomplete;
        private readonly ushort _applicationNumber;
        private IDictionary<string, TranslationElements> _translations;
        private readonly bool _hasPlugIn;
        private readonly bool _supportsSecurity;
        private readonly string _replacesVersions;
        /// <summary>
        /// The initializer matters only for the second constructor; the first overwrites it,
        /// possibly with null.
        /// </summary>
        private readonly string _broken = string.Empty;
        private readonly int _nonRegRelevantDataVersion;

        #endregion

        internal bool SupportsSecurity
        {
            get { return _supportsSecurity; }
        }

        internal bool HasPlugIn
        {
            get { return _hasPlugIn; }
        }

        internal bool RequiresExternalSoftware
        {
            get { return _requiresExternalSoftware; }
        }

        internal string ReplacesVersions
        {
            get { return _replacesVersions; }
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
            get { return _applicationNumber; }
        }

        internal string Id
        {
            get { return _id; }
        }

        public IDictionary<string, TranslationElements> Translations
        {
            get { return _translations; }
        }

        public int NonRegRelevantDataVersion
        {
            get { return _nonRegRelevantDataVersion; }
        }
    }
}
