namespace Welsaria.Omega.Core.Library.Products.SMode
{
    /// <summary>
    /// The S-mode part of a catalog product: its application program version.
    /// </summary>
    public class SModeCatalogEntry
    {
        public string AppVersion { get; set; }
    }
}
