/*
 * Two product kinds: Bus is 0 and Power is 1.
 */
namespace JaldeMex.Omega.Common.Controls.OmegaProduct
{
    public enum ProductType
    {
        Bus = 0,
        Power,
        Device = Bus,
        Load = Power,
        Module = Bus,
        Breaker = Power,
        PowerSupply,
    }
}
