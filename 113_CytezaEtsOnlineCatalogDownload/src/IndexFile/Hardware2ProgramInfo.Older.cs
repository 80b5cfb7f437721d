/*
 * Describes how a hardware item is linked to an application program: the medium types it supports,
 * its bus current and whether it may be downloaded without a plugin. One constructor sets the link
 * id and the program id; the other leaves both as empty strings from the field initializers. The
 * medium type sequence is stored as given, not copied.
 */
using System.Collections.Generic;

namespace Cyteza.Ets.OnlineCatalog.Download.IndexFile
{
    public class Hardware2ProgramInfo
    {
        /// <summary>
        /// These initializers give empty strings to the constructor that takes no ids; the other
        /// constructor may replace them with null.
        /// </summary>
        private readonly string _id = string.Empty;
        private readonly string _applicationProgramId = string.Empty;
        private readonly IEnumerable<string> _mediumTypes;
        private readonly bool _noDownloadWithoutPlugin;
        private readonly float _busCurrent;

        public Hardware2ProgramInfo(string id, IEnumerable<string> mediumType, string applicationProgramId, bool noDownloadWithoutPlugin, float busCurrent)
        {
            _id = id;
            _mediumTypes = mediumType;
            _applicationProgramId = applicationProgramId;
            _noDownloadWithoutPlugin =  noDownloadWithoutPlugin;
            _busCurrent =  busCurrent;
        }

        public Hardware2ProgramInfo(IEnumerable<string> mediumType, bool noDownloadWithoutPlugin, float busCurrent)
        {
            _mediumTypes = mediumType;
            _noDownloadWithoutPlugin = noDownloadWithoutPlugin;
            _busCurrent = busCurrent;
        }

        public bool NoDownloadWithoutPlugin
        {
            get
            {
                return _noDownloadWithoutPlugin;
            }
        }

        public string ApplicationProgramId
        {
            get
            {
                return _applicationProgramId;
            }
        }

        internal float BusCurrent
		{
			get { return _busCurrent; }
		}

        internal IEnumerable<string> MediumTypeIds
        {
            get
            {
                return _mediumTypes;
            }
        }

        internal string Id
        {
            get
            {
                return _id;
            }
        }
    }
}
