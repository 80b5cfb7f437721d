/*
 * A combo box that uses the default ComboBox and ComboBoxItem styles and, like ParameterCheckBox,
 * joins ParametersFocusHelper on load and leaves it on unload.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.Common.Controls.Parameters
{
	public class ParameterComboBox : ComboBox
	{
		public ParameterComboBox()
			: base()
		{
			// An implicit style keyed by ComboBox would not otherwise apply to this derived type,
			// so both style references are set here by hand.
			SetResourceReference(StyleProperty, typeof(ComboBox));
			SetResourceReference(ItemContainerStyleProperty, typeof(ComboBoxItem));

			Loaded += ParameterCheckBox_Loaded;
			Unloaded += ParameterCheckBox_Unloaded;
		}

		private void ParameterCheckBox_Loaded(object sender, RoutedEventArgs e)
		{
			ParametersFocusHelper.AddControl(this);
		}

		private void ParameterCheckBox_Unloaded(object sender, RoutedEventArgs e)
		{
			ParametersFocusHelper.RemoveControl(this);
		}
	}
}
