namespace Cyteza.Ets5.Setup
{
    /// <summary>
    /// The setup page shown in state Welcome (see InstallationStateToControlConverter); bound to the root view model.
    /// </summary>
    public partial class WelcomeControl
    {
        public WelcomeControl()
        {
            InitializeComponent();
        }
    }
}
