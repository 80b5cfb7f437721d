/*
 * Returns a value of type T for an identifier.
 */
namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.ExcelFile
{
    public interface IInfoProvider<T>
    {
        T GetFor(string id);
    }
}
