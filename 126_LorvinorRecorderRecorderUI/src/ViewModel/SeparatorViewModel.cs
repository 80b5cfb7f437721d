/*
 * Pairs a separator character with its display text, which defaults to the character itself and is
 * what ToString returns.
 */
namespace Lorvinor.Recorder.RecorderUI.ViewModel;

public class SeparatorViewModel
{
    private readonly string _display;
    public SeparatorViewModel(char separator, string? display = null)
    {
        Separator = separator;
        _display = display ?? new string(separator, 1);
    }

    public char Separator { get; }

    public override string ToString() => _display;
}
