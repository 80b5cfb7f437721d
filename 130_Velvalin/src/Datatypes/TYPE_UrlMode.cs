namespace Velvalin.Datatypes
{
    /// <summary>
    /// URL mode of a menu entry, myTouch button or browser ("urlmode" attribute).
    /// </summary>
    public enum TYPE_UrlMode
    {
        NONE = 0,
        /// <summary>One URL (url0) opened in the internet browser.</summary>
        INTERNETBROWSER = 1
    }
}
