namespace Cyteza.Ets5.Setup
{
    /// <summary>
    /// The setup page shown in state InstallationDetected (see InstallationStateToControlConverter); bound to the root view model.
    /// </summary>
    public partial class InstallationDetectedControl
    {
        public InstallationDetectedControl()
        {
            InitializeComponent();
        }
    }
}
