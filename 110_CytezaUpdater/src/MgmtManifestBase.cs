/*
 * The manifests the ManifestManager hands out: the main manifest of an application and the
 * application manifests it includes. Each keeps the deserialized xsd object, so CommitUpdate can
 * store it with BinaryFormatter.
 */
using System;
using System.Collections.ObjectModel;

namespace Cyteza.Updater
{
    [Serializable]
    public abstract class MgmtManifestBase
    {
        public abstract string ManifestId { get; }

        public abstract string ApplicationId { get; }
    }

    [Serializable]
    public class MgmtMainManifest : MgmtManifestBase
    {
        private readonly Xsd.MainManifest.MainManifest manifest;

        public MgmtMainManifest(Xsd.MainManifest.MainManifest manifest)
        {
            this.manifest = manifest;
        }

        public override string ManifestId
        {
            get { return manifest.manifestId; }
        }

        public override string ApplicationId
        {
            get { return manifest.application == null ? string.Empty : manifest.application.applicationId; }
        }

        public ApplicationManifest Application
        {
            get { return new ApplicationManifest(manifest.application); }
        }

        public ReadOnlyCollection<Xsd.MainManifest.manifest> IncludedManifests
        {
            get { return Array.AsReadOnly(manifest.includedManifests ?? new Xsd.MainManifest.manifest[0]); }
        }
    }

    [Serializable]
    public class MgmtManifest : MgmtManifestBase
    {
        private readonly Xsd.Manifest.Manifest manifest;

        public MgmtManifest(Xsd.Manifest.Manifest manifest)
        {
            this.manifest = manifest;
        }

        public override string ManifestId
        {
            get { return manifest.manifestId; }
        }

        public override string ApplicationId
        {
            get { return manifest.applicationId; }
        }

        public FilesCollection Files
        {
            get { return new FilesCollection(manifest.files); }
        }

        public Configuration.ActivationProcessorProviderData[] Tasks
        {
            get { return Array.ConvertAll(manifest.tasks ?? new Xsd.Manifest.task[0], task => new Configuration.ActivationProcessorProviderData(task)); }
        }
    }
}
