namespace Cyteza.Ets5.Setup
{
    /// <summary>
    /// The setup page shown in state DifferentVersionDetected (see InstallationStateToControlConverter); bound to the root view model.
    /// </summary>
    public partial class DifferentVersionDetectedControl
    {
        public DifferentVersionDetectedControl()
        {
            InitializeComponent();
        }
    }
}
