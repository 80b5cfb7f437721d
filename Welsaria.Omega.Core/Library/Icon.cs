namespace Welsaria.Omega.Core.Library
{
    /// <summary>
    /// The icon of a product or preset: its encoded picture at medium and at large size.
    /// </summary>
    public class Icon
    {
        public byte[] ImageMedium { get; set; }
        public byte[] ImageLarge { get; set; }
    }
}
