/*
 * Forwards every text edit in a parameter box to the view model's parameter command, passing the
 * parameter item that the box is bound to.
 */
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Panels.ActuatorParameters
{
    public partial class ActuatorParametersControl : UserControl
    {
        public ActuatorParametersControl()
        {
            InitializeComponent();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!(sender is TextBox textbox))
                return;
            (DataContext as ActuatorParameterViewModel).ParamSelectionChanged.Execute(textbox.DataContext);
        }
    }
}
