/*
 * Picks the tooltip description template for a catalog item by checking, in order, whether it is a
 * solution, a bus device, or carries a LoadModel.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.Common.Controls.Catalog
{
    /// <summary>
    /// Chooses the tooltip with a data template providing the description tooltip to use for a product in the toolbox. 
    /// </summary>
    public class DescriptionTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gets or sets the data template to use for bus devices that includes references.
        /// </summary>
        public DataTemplate BusDeviceTemplate { get; set; }

        /// <summary>
        /// Gets or sets the data template to use for power devices and loads.
        /// </summary>
        public DataTemplate PowerDeviceTemplate { get; set; }

        public DataTemplate SolutionTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var catalogProductViewModel = item as CatalogProductViewModel;

            if (catalogProductViewModel == null)
                return null;

            // Checked first, so a solution that is also flagged as a bus device still gets
            // SolutionTemplate.
            if (catalogProductViewModel.IsSolution)
                return SolutionTemplate;

            if (catalogProductViewModel.IsBusDevice)
                return BusDeviceTemplate;

            if (catalogProductViewModel.LoadModel != null)
                return PowerDeviceTemplate;

            // Anything else, including an item that is not a CatalogProductViewModel, gets no
            // template from this selector.
            return null;
        }
    }
}
