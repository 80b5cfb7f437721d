/*
 * Resolves the product image helper from the dependency container at construction and keeps it as
 * its only state.
 */
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Model;
using Welsaria.Omega.Core.Model;

using JaldeMex.Omega.UI.Diagnostics.Cyteza.Event;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Helpers
{
    /// <summary>
    /// This class contains all operations related to translation between Omega and Module's devices' objects.
    /// </summary>
    public partial class DevicesHelper : IDevicesHelper
    {
        private readonly IProductImageHelper productImageHelper;

        /// <summary>
        /// Class Constructor
        /// </summary>
        public DevicesHelper()
        {
            // Resolved per instance, so each new DevicesHelper asks the container again.
            productImageHelper = DIHelper.GetRequiredService<IProductImageHelper>() as IProductImageHelper;
        }
    }
}
