/*
 * Hosts a scene catalog control with a new-scene button below it.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Design.Scene.Catalog
{
	public partial class SceneCatalogControl : UserControl
	{
		public SceneCatalogControl()
		{
			InitializeComponent();
		}
	}
}
