namespace Welsaria.Omega.Core.Library
{
    /// <summary>
    /// The icon of a product or preset: its encoded picture at medium size.
    /// </summary>
    public class Icon
    {
        public byte[] ImageMedium { get; set; }
    }
}
