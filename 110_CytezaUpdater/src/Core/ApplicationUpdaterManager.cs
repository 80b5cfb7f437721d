/*
 * The updater of one patch, used by PostActivation after the application has exited. The patch id
 * is the id of the main manifest that was downloaded. ResumePendingUpdates reads the main manifest
 * of the configured application from the update server again, and if it is still this patch and
 * not yet applied, it copies the files of every pending application manifest from the manifest's
 * base location into the application folder and commits each manifest, then the main manifest.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using Cyteza.Updater;

namespace Core
{
    public class ApplicationUpdaterManager
    {
        private const string ActualMainManifestIdFile = "ActualMainManifestId.txt";

        private readonly string patchId;

        private ApplicationUpdaterManager(string patchId)
        {
            this.patchId = patchId;
        }

        public static ApplicationUpdaterManager GetUpdater(string patchId)
        {
            if (string.IsNullOrEmpty(patchId))
            {
                throw new ArgumentException("A patch id is required.", "patchId");
            }
            return new ApplicationUpdaterManager(patchId);
        }

        public void ResumePendingUpdates()
        {
            MgmtAppConfiguration configuration = MgmtFactory.MgmtAppConfiguration;
            ManifestManager manager = new ManifestManager();
            MgmtManifestBase[] manifests = manager.GetManifests(configuration.MainManifestServerUri, configuration.ApplicationId);

            MgmtMainManifest mainManifest = manifests.OfType<MgmtMainManifest>().FirstOrDefault();
            if (mainManifest == null)
            {
                Logger.LogInformation("No pending updates for application {0}.", configuration.ApplicationId);
                return;
            }
            if (string.Compare(mainManifest.ManifestId, patchId, StringComparison.OrdinalIgnoreCase) != 0)
            {
                Logger.LogWarning("Pending updates belong to patch {0}, not to patch {1}.", mainManifest.ManifestId, patchId);
                return;
            }

            foreach (MgmtManifest manifest in manifests.OfType<MgmtManifest>())
            {
                FilesCollection files = manifest.Files;
                foreach (FileManifest file in files)
                {
                    string target = Path.Combine(configuration.ApplicationLocation, file.Source);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    using (WebClient client = new WebClient())
                    {
                        client.DownloadFile(new Uri(files.Base + file.Source), target);
                    }
                    Logger.LogInformation("Updated {0}.", target);
                }
                manager.CommitUpdate(manifest);
            }
            manager.CommitUpdate(mainManifest);
            File.WriteAllText(Path.Combine(configuration.BaseDir, ActualMainManifestIdFile), mainManifest.ManifestId);
            Logger.LogInformation("Patch {0} applied.", patchId);
        }
    }
}
