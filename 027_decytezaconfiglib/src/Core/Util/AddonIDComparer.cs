/*
 * Provides the same developer-then-addon ordering as AddonComparator.CompareIdentifier as an
 * IComparer<string>, so identifier lists can be sorted, e.g. with List.Sort.
 */
using System;
using System.Collections.Generic;

namespace de.cyteza.config_lib.Core.Util
{
  /// <summary>
  /// Comparer for given addon identifiers
  /// identifiers have the format {developer}-{id}, e.g. 91-0, 386-21
  /// </summary>
  public sealed class AddonIDComparer : IComparer<string>
  {

    public int Compare(string x, string y)
    {
      // Null identifiers sort first; two nulls are equal.
      if ((x == null) && (y == null))
      {
        return 0;
      }
      if (x == null)
      {
        return -1;
      }
      else if (y == null)
      {
        return 1;
      }
      else
      {
        int xDeveloperID = -1;
        int xAddonID = -1;
        int yDeveloperID = -1;
        int yAddonID = -1;
        Split(x, out xDeveloperID, out xAddonID);
        Split(y, out yDeveloperID, out yAddonID);
        if (xDeveloperID != yDeveloperID)
        {
          return xDeveloperID - yDeveloperID;
        }
        else
        {
          return xAddonID - yAddonID;
        }
      }
    }

    /// <summary>
    /// A missing hyphen leaves both numbers -1, so such strings sort before any identifier with a
    /// non-negative developer number; parts after the second are ignored.
    /// </summary>
    private void Split(string identifier, out int developerID, out int addonID)
    {
      developerID = -1;
      addonID = -1;
      string[] items = identifier.Split('-');
      if (items.Length > 1)
      {
        Int32.TryParse(items[0], out developerID);
        Int32.TryParse(items[1], out addonID);
      }
    }
  }
}
