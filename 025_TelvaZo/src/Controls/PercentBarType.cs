/*
 * Enumerates the two kinds of percent bar, falling and rising.
 */
namespace TelvaZo.Controls;

public enum PercentBarType
{
    Falling,
    Rising
}
