/*
 * Builds the location choice for one widget group of a product: a ComboInput listing a common area
 * plus every Area-type domain of the installation, preselected from the value stored for that
 * product and group. The constructor then writes the chosen location straight back through
 * DeviceCustomParameterHelper, so creating a ProductWidget also persists a location even when none
 * was stored before.
 */
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Controls.Parameters;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace JaldeMex.Omega.UI.Design.Widgets
{
    /// <summary>
    /// Used to represent the group on a product
    /// </summary>
    public class ProductWidget
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the parameters.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        public ObservableCollection<ProductWidgetParameter> Parameters { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductWidget" /> class.
        /// </summary>
        /// <param name="parentDomainId">The parent domain identifier.</param>
        /// <param name="productId">The product identifier.</param>
        /// <param name="productName">Name of the product.</param>
        /// <param name="group">The group.</param>
        public ProductWidget(int? parentDomainId, int productId, string productName, SelectedWidgetGroup group)
        {
            this.Name = group.FinalName;
            Parameters = new ObservableCollection<ProductWidgetParameter>();

            var installation = InstallationDesigner.GetInstallation();

            var domains = new List<ComboItem>();
            // The value "0" is the common area entry, and it is the last fallback for the
            // selection.
            domains.Add(new ComboItem("0", "Common area", "Common area"));

            foreach (var domain in installation.GetAllDomains())
            {
                if (domain.DomainType == DomainType.Area)
                {
                    // Each entry's value is the domain Id as text, and its label is prefixed with
                    // the parent domain's name, so every area domain needs a Parent.
                    domains.Add(new ComboItem(string.Format("{0}", domain.Id), domain.Parent.Name + " - " + domain.Name, domain.Name));
                }
            }

            var widgetLocation = new ComboInput(JaldeMex.Omega.UI.Design.Resources.Resources_Design.txtWidgetsLocation, domains, string.Format(JaldeMex.Omega.UI.Design.Resources.Resources_Design.txtWidgetsToolTip, group.FinalName));

            DeviceCustomParameterHelper parameters = new DeviceCustomParameterHelper();
            int parameterValue;
            string additionalInfo;
            parameters.GetParameter(productId, group.WidgetGroupId, out parameterValue, out additionalInfo);

            // Selection order is the stored value first, then the parent domain, then the common
            // area. Example: if the stored value is 12, no area 12 exists and parentDomainId is 5,
            // area 5 is selected if listed, otherwise Common area. A null parentDomainId never
            // matches.
            widgetLocation.SelectedItem = domains.FirstOrDefault(id => id.Value == parameterValue.ToString());

            if (widgetLocation.SelectedItem == null)
            {
                widgetLocation.SelectedItem = domains.FirstOrDefault(id => id.Value == parentDomainId?.ToString());
                // If still null
                if (widgetLocation.SelectedItem == null)
                {
                    widgetLocation.SelectedItem = domains[0];
                }
            }


            var parameter = new ProductWidgetParameter()
            {
                ProductId = productId,
                ProductName = productName,
                WidgetGroupId = group.WidgetGroupId,
                InputParam = widgetLocation,
                Description = group.FinalName,
            };
            Parameters.Add(parameter);

            // int.Parse succeeds because every combo value is "0" or a domain Id formatted from an
            // int.
            parameterValue = int.Parse(parameter.InputParam.SelectedItem.Value);
            additionalInfo = parameter.InputParam.SelectedItem.AdditionalValue;
            // Writing back replaces the stored value with the selected item, including when the
            // old value pointed to no listed area.
            parameters.SetParameter(parameter.ProductId, parameter.ProductName, parameter.WidgetGroupId, parameterValue, additionalInfo, parameter.Description);
        }
    }

}
