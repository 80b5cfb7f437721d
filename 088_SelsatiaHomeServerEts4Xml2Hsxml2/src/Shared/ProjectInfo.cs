/*
 * Holds the name, id, password flag and group address structure of one project.
 */
namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared
{
    /// <summary>
    /// Contains information extracted from the specified node of a CYTEZA project file.
    /// </summary>
    internal class ProjectInfo
    {
        private bool _passwordProtected;
        private string _name;
        private string _id;
        private GroupAddressStructure _gaStructure;

        /// <summary>
        /// With these defaults a project counts as unprotected with an unknown structure until a
        /// reader sets them, while Name and Id stay null.
        /// </summary>
        internal ProjectInfo()
        {
            _passwordProtected = false;
            _gaStructure = GroupAddressStructure.UnknownStructure;
        }

        internal bool PasswordProtected
        {
            get => _passwordProtected;
            set => _passwordProtected = value;
        }

        internal string Name
        {
            get => _name;
            set => _name = value;
        }

        internal string Id
        {
            get => _id;
            set => _id = value;
        }

        /// <summary>
        /// ConvertValue.GaStructureToString turns this value into its text label.
        /// </summary>
        internal GroupAddressStructure GaStructure
        {
            get => _gaStructure;
            set => _gaStructure = value;
        }
    }
}
