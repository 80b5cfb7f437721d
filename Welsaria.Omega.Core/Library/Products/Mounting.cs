namespace Welsaria.Omega.Core.Library.Products
{
    /// <summary>
    /// Where a product is mounted.
    /// </summary>
    public enum Mounting
    {
        Wall,
        Ceiling,
        DIN_Distribution,
    }
}
