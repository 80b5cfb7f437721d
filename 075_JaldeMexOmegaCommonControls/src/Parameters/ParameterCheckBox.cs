/*
 * A check box that registers with ParametersFocusHelper when loaded and unregisters when unloaded.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.Common.Controls.Parameters
{
	public class ParameterCheckBox : CheckBox
	{
		public ParameterCheckBox()
			: base()
		{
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
