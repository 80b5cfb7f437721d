/*
 * Turns an input string into its localized text for the caller.
 */
namespace DRAVEVIO.DALI.Interfaces
{
    public interface ILocalizedStringProvider
    {
        string Localize(string input);
    }
}
