/*
 * Gives each unicast group name a stable colour. The first request for a name takes the next
 * colour from the shared ColorSequence, and later requests return the cached colour.
 */
using System.Collections.Generic;
using System.Windows.Media;
using lanleLor.Utils;

namespace lanleLor.Ip.Helpers
{
  public class UnicastGroupNameToColorMapper : IUnicastGroupNameToColorMapper
  {
    private readonly ColorSequence _colorSequence;
    private readonly Dictionary<string, Color> _mapping = new Dictionary<string, Color>();

    public UnicastGroupNameToColorMapper(ColorSequence colorSequence)
    {
      _colorSequence = colorSequence;
    }

    public Color Map(string groupName)
    {
      // A null or empty name always gets the transparent colour and never consumes a colour from
      // the sequence.
      if (string.IsNullOrEmpty(groupName))
      {
        return TransparentColor;
      }

      if (_mapping.TryGetValue(groupName, out var color))
      {
        return color;
      }

      // Each distinct, case-sensitive name uses up exactly one colour from the sequence.
      color = _colorSequence.GetNextColor();
      _mapping.Add(groupName, color);
      return color;
    }

    /// <summary>
    /// Alpha is 0 and the other channels keep their default of 0, which gives fully transparent
    /// black.
    /// </summary>
    private static readonly Color TransparentColor = new Color()
    {
      A = 0
    };
  }
}
