/*
 * Distinguishes the four kinds of file handled by path resolving and reading.
 */
namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Container
{
    public enum FileType
    {
        Product,
        ExtraInfo,
        TechnicalInfo,
        Picture
    }
}
