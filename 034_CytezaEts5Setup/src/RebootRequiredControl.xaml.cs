namespace Cyteza.Ets5.Setup
{
    /// <summary>
    /// The setup page shown in state RebootRequired (see InstallationStateToControlConverter); bound to the root view model.
    /// </summary>
    public partial class RebootRequiredControl
    {
        public RebootRequiredControl()
        {
            InitializeComponent();
        }
    }
}
