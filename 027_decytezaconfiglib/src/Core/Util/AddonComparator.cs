/*
 * Orders addon identifiers of the form developer-id numerically, first by developer number and
 * then by addon number, with null sorting before any string.
 */
using System;

namespace de.cyteza.config_lib.Core.Util
{
  /// <summary>
  /// Methods for comparing addon identifiers
  /// </summary>
  public static class AddonComparator
  {

    /// <summary>
    /// identifiers have the format {developer}-{id}, e.g. 91-0, 386-21
    /// </summary>
    /// <param name="x">first identifier</param>
    /// <param name="y">second identifier</param>
    /// <returns>negative value of this instance is less than identifier, 0 this instance is equal to identifier or
    /// positive value of this instance is greater than value</returns>
    public static int CompareIdentifier(string x, string y)
    {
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
          // Returns the raw difference, e.g. "91-0" against "386-21" gives 91 - 386 = -295.
          return xDeveloperID - yDeveloperID;
        }
        else
        {
          return xAddonID - yAddonID;
        }
      }
    }

    /// <summary>
    /// Reads only the first two hyphen-separated parts, so "91-0-5" gives 91 and 0; with no hyphen
    /// both stay -1, and a non-numeric part becomes 0 because TryParse sets 0 on failure.
    /// </summary>
    private static void Split(string identifier, out int developerID, out int addonID)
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
