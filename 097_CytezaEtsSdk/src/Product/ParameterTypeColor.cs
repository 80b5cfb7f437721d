/*
 * Wraps a colour parameter type; its values are System.Drawing.Color.
 */
namespace Cyteza.Ets.Sdk.Product
{
    public sealed class ParameterTypeColor : ParameterType
    {
        internal ParameterTypeColor(Cyteza.Ets.ObjectModel.Product.ParameterTypeColor deagleObject, ParameterTypeCollection parentCollection)
            : base(deagleObject, parentCollection)
        {
        }
    }
}
