namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// Horizontal alignment of a picture in the parameter dialog.
    /// </summary>
    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right
    }
}
