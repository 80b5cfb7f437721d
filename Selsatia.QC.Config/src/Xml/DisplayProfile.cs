namespace Selsatia.QC.Config.Xml
{
    /// <summary>
    /// Display profile of a quad client panel, as stored in the id attribute of the
    /// displayProfile element of the client's config.xml.
    /// </summary>
    public enum DisplayProfile : byte
    {
        None = 0,
        C19_1,
        C19_2,
        C9_1,
        C9_2,
        C9_1_Portrait,
        C9_2_Portrait
    }
}
