namespace Cyteza.Ets5.Setup
{
    /// <summary>
    /// The setup page shown in state InstallationComplete (see InstallationStateToControlConverter); bound to the root view model.
    /// </summary>
    public partial class InstallationCompleteControl
    {
        public InstallationCompleteControl()
        {
            InitializeComponent();
        }
    }
}
