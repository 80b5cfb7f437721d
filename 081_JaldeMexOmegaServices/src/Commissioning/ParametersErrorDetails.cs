/*
 * An out-of-range parameter, located from panel down to parameter, with the bounds it was checked
 * against stored as objects.
 */
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.Services.Commissioning
{
    public class ParametersErrorDetails : CommonErrorDetails
    {
        public Domain Domain { get; set; }
        public BusDevice Device { get; set; }
        public IFunction Function { get; set; }
        public BusParameter Parameter { get; set; }
        public object Min { get; set; }
        public object Max { get; set; }
    }
}
