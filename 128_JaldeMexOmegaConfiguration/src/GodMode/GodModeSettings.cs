/*
 * Holds one support flag, which is read from JSON by property name; if the file omits it, it stays
 * false.
 */
namespace JaldeMex.Omega.Configuration.GodMode
{
	public class GodModeSettings
	{
		public bool ShowAllCatalogProducts
		{
			get
			{
				return this.showAllCatalogProducts;
			}
			set
			{
				this.showAllCatalogProducts = value;
			}
		}

		private bool showAllCatalogProducts;
	}
}
