/*
 * Rebuilds the product library in one pass. It clears it, reloads the device and load catalogs
 * from the configured folders, and reapplies the country filter for the open project's region, or
 * Europe when no project is open. It then adds the user-defined device packages.
 */
using JaldeMex.Omega.AppPreferences.AppSettings;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services.ProjectManagement;
using Welsaria.Omega.Core.Library.Catalog;

namespace JaldeMex.Omega.Services.AppSettings
{
    public class CatalogHelper
    {
        public static void ReloadCatalog()
        {
            var ConfigSettings = DIHelper.GetRequiredService<IConfigSettings>() as JaldeMex.Omega.Configuration.IConfigSettings;
            RegionCode regionCode = RegionCode.Europe;
            if (ProjectManagerService.CurrentProject != null)
            {
                regionCode = Region.GetRegionByCode(ProjectManagerService.CurrentProject.Project.ProjectPreferences.Catalog).AsRegionCode;
            }
            LibraryManager.Clear();
            LibraryManager.LoadDirectory(ConfigSettings.DevicesCatalogFolderPath);
            LibraryManager.LoadGlobalLibraries(ConfigSettings.LoadsCatalogFolderPath);
            // The country filter works on what LibraryManager already holds, so it runs after the
            // loads above. Third-party packages added next pass that filter through IsThirdParty.
            JaldeMex.Omega.Services.AppSettings.CountryCatalog.ReloadCatalogFromFile(regionCode);
            JaldeMex.Omega.Services.AppSettings.ThirdPartyCatalog.Initialize();
        }
    }
}
