/*
 * A link finding; Function is set for incompatible links and null for incomplete ones.
 */
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.Services.Commissioning
{
    public class LinksErrorDetails : CommonErrorDetails
    {
        public IFunction Function { get; set; }
        public Link Link { get; set; }
    }
}
