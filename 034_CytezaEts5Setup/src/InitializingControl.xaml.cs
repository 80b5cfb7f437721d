namespace Cyteza.Ets5.Setup
{
    /// <summary>
    /// The setup page shown in state Initializing (see InstallationStateToControlConverter); bound to the root view model.
    /// </summary>
    public partial class InitializingControl
    {
        public InitializingControl()
        {
            InitializeComponent();
        }
    }
}
