/*
 * Hosts the scene parameter lists and marks a mouse press on a combo box as user interaction on
 * the view model.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaldeMex.Omega.UI.Design.Scene.Parameters
{
	public partial class SceneParametersView : UserControl
	{
		public SceneParametersView()
		{
			InitializeComponent();
		}

		private void ComboBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			((SceneParametersViewModel)base.DataContext).IsUserInteraction = true;
		}
	}
}
