/*
 * Links a hardware entry to an application program, with its medium types, its bus current and
 * whether it can be downloaded without a plug-in. The second constructor carries no id or program
 * id.
 */
using System.Collections.Generic;

namespace Cyteza.Ets.OnlineCatalog.Download.IndexFile
{
    public class Hardware2ProgramInfo
    {
        /// <summary>
        /// Stored as the reference given, without copying; it may be null.
        /// </summary>
        private readonly IEnumerable<string> _mediumTypes;

        public Hardware2ProgramInfo(string id, IEnumerable<string> mediumType, string applicationProgramId, bool noDownloadWithoutPlugin, float busCurrent)
        {
            _id = id;
            _mediumTypes = mediumType;
            _applicationProgramId = applicationProgramId;
            _noDownloadWithoutPlugin = noDownloadWithoutPlugin;
            _busCurrent = busCurrent;
        }

        public Hardware2ProgramInfo(IEnumerable<string> mediumType, bool noDownloadWithoutPlugin, float busCurrent)
        {
            _mediumTypes = mediumType;
            _noDownloadWithoutPlugin = noDownloadWithoutPlugin;
            _busCurrent = busCurrent;
        }

        #region fields

        /// <summary>
        /// These empty-string initializers give instances from the second constructor an empty Id
        /// and ApplicationProgramId instead of null. The first constructor may still store null.
        /// </summary>
        private readonly string _id = string.Empty;
        private readonly bool _noDownloadWithoutPlugin;
        private readonly string _applicationProgramId = string.Empty;
        private readonly float _busCurrent;

        #endregion

        public bool NoDownloadWithoutPlugin
        {
            get { return _noDownloadWithoutPlugin; }
        }

        public string ApplicationProgramId
        {
            get { return _applicationProgramId; }
        }

        internal float BusCurrent
        {
            get { return _busCurrent; }
        }

        internal IEnumerable<string> MediumTypeIds
        {
            get { return _mediumTypes; }
        }

        internal string Id
        {
            get { return _id; }
        }
    }
}
