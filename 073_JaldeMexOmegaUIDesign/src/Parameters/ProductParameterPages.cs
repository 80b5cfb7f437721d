/*
 * The parameter pages of the design screen: the basic and advanced pages of a product (device or
 * load) and of each of its channels.
 */
using JaldeMex.Omega.Common.Controls.Parameters;
using JaldeMex.Omega.UI.Design.OmegaProduct;

namespace JaldeMex.Omega.UI.Design.Parameters
{
    public class DeviceBasicParams : ProductBasicParameters
    {
        public DeviceBasicParams(ProductViewModel product)
        {
            Product = product;
        }

        public ProductViewModel Product { get; }
    }

    public class ChannelBasicParams : ProductBasicParameters
    {
        public ChannelBasicParams(ChannelViewModel channel)
        {
            Channel = channel;
        }

        public ChannelViewModel Channel { get; }
    }

    public class DeviceAdvancedParams : ProductAdvancedParameters
    {
        public DeviceAdvancedParams(ProductViewModel product)
        {
            Product = product;
        }

        public ProductViewModel Product { get; }
    }

    public class ChannelAdvancedParams : ProductAdvancedParameters
    {
        public ChannelAdvancedParams(ChannelViewModel channel, bool isParamsEnabled)
        {
            Channel = channel;
            IsParamsEnabled = isParamsEnabled;
        }

        public ChannelViewModel Channel { get; }
    }
}
