/*
 * The group address symbol file of the report package.
 */
using System.IO;
using System.Text;
using JaldeMex.Omega.Services.ProjectManagement;

namespace JaldeMex.Omega.UI.Design.Bom.Report
{
    public partial class ReportCreatorHelper
    {
        /// <summary>
        /// Writes the project's group addresses as an ESF symbol file into the folder.
        /// </summary>
        private void GroupAddressExportInEsf(string folderPath, OmegaProject project)
        {
            var addresses = GroupAddressExportFile.For(project.Installation, GetGroupAddressNames(project.Installation));
            File.WriteAllText(Path.Combine(folderPath, project.Project.ProjectName + "_GroupAddresses.esf"),
                GroupAddressExportFile.ToEsf(project.Project.ProjectName, addresses), Encoding.UTF8);
        }
    }
}
