/*
 * Contract for building the temporary log archive that the preferences screen exports.
 */
namespace JaldeMex.Omega.Services.AppSettings.PreferencesView
{
    public interface ISaveLogHelper
    {
        string ExportLogs();

        void CopyProjectFolderFiles(string tempDirectory);
    }
}
