/// <summary>
/// Mutable static strings: DefaultText starts as the read-only EmptyStrings.Empty, and NullValue
/// starts null.
/// </summary>
internal struct StringConstants
{
    #region ClassFields
    public static string DefaultText = StringConstants.EmptyStrings.Empty;
    
    public static string NullValue = null;

    public struct EmptyStrings
    {
        public static readonly string Empty = "";
    }
    #endregion
}
