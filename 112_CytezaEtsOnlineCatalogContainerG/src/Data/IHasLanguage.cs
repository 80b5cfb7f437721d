/*
 * Exposes the language code of an entry that carries one.
 */
namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data
{
    public interface IHasLanguage
    {
        string Language { get; }
    }
}
