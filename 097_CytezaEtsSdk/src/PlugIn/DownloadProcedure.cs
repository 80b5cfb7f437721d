namespace Cyteza.Ets.Sdk.PlugIn
{
    using Cyteza.Ets.Sdk.LoadControls;
    using Cyteza.Ets.Sdk.Network;

    /// <summary>
    /// What a download writes into a device: the memory image segments and the load controls that
    /// run around them, for the mask version of the device's (or the given) application program.
    /// </summary>
    public sealed class DownloadProcedure
    {
        private readonly ImageSegments _imageSegments = new ImageSegments();
        private readonly LoadControls _loadControls;

        internal DownloadProcedure(Project.Device device)
            : this(device.Hardware2Program.ApplicationProgram)
        {
        }

        internal DownloadProcedure(Product.ApplicationProgram applicationProgram)
        {
            _loadControls = new LoadControls(applicationProgram.MaskVersion.Id);
        }

        public ImageSegments ImageSegments
        {
            get { return _imageSegments; }
        }

        public LoadControls LoadControls
        {
            get { return _loadControls; }
        }
    }

    /// <summary>
    /// One pass of a multi-pass read: the procedure to run next, whether it is the last one and how
    /// far the read has come in percent.
    /// </summary>
    public sealed class MultiPassResult
    {
        public MultiPassResult(DownloadProcedure downloadProcedure, bool lastCall, ushort percentage)
        {
            DownloadProcedure = downloadProcedure;
            LastCall = lastCall;
            Percentage = percentage;
        }

        public DownloadProcedure DownloadProcedure { get; private set; }

        public bool LastCall { get; private set; }

        public ushort Percentage { get; private set; }
    }
}
