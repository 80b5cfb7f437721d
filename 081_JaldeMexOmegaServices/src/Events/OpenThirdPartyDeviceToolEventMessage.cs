/*
 * A message that carries the catalog product its subscribers act on.
 */
using Welsaria.Omega.Core.Library.Catalog;

namespace JaldeMex.Omega.Services.Events
{
    public class OpenThirdPartyDeviceToolEventMessage
    {
        public CatalogProduct Product { get; set; }
    }
}
