/*
 * Creates the device, load and virtual-device catalog view models for one installation and offers
 * a single call that resets the filters of all three.
 */
using Welsaria.Omega.Core.Model;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Design.Catalog
{
	/// <summary>
	/// Interaction logic for CatalogView.xaml
	/// </summary>
	public partial class CatalogView : UserControl
	{
		public CatalogView(Installation installation)
		{
			// These are created before InitializeComponent so the get-only properties already hold
			// them while the markup loads.
			DeviceCatalog = new DeviceCatalogViewModel(installation);
			LoadCatalog = new LoadCatalogViewModel(installation);
			VirtualDeviceCatalog = new VirtualDeviceCatalogViewModel(installation);

			InitializeComponent();
		}

		public VirtualDeviceCatalogViewModel VirtualDeviceCatalog { get; }

		public DeviceCatalogViewModel DeviceCatalog { get; }

		public LoadCatalogViewModel LoadCatalog { get; }

		internal void ResetAllFilters()
		{
			// Only these three catalogs are reset, and each command runs with a null parameter.
			DeviceCatalog.ResetFiltersCommand.Execute(null);
			LoadCatalog.ResetFiltersCommand.Execute(null);
			VirtualDeviceCatalog.ResetFiltersCommand.Execute(null);
		}
	}
}
