/*
 * Returns the canvas that CIconVector.IconArchive.getDepotIcon finds for the name.
 */
using System.Windows;
using System.Windows.Controls;

using dalnetix.UI;

namespace dalnetix {
  static public class GraphicsLoader {
    static public Canvas Load(string name) {
      return CIconVector.IconArchive.getDepotIcon(name);
    }
  }
}
