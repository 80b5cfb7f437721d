namespace Cyteza.Ets5.Setup
{
    /// <summary>
    /// The setup page shown in state Applying (see InstallationStateToControlConverter); bound to the root view model.
    /// </summary>
    public partial class ApplyingControl
    {
        public ApplyingControl()
        {
            InitializeComponent();
        }
    }
}
