/*
 * Lists the products of the catalog view model set as DataContext, with its search text.
 */
using System.Windows.Controls;

namespace JaldeMex.Omega.Common.Controls.Catalog
{
    public partial class CatalogControl : UserControl
    {
        public CatalogControl()
        {
            InitializeComponent();
        }
    }
}
