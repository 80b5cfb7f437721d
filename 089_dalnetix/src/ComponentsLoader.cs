/*
 * Reads a zip archive from a stream and passes each .xaml entry to ComponentFactory. Entries
 * ending in .styles.xaml are merged as styles, and the others are stored under a key built from
 * their path. Only invalid-cast and zip errors are caught and logged; other exceptions reach the
 * caller.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using dalnetix.UI.Components;

namespace dalnetix {
  static public class ComponentsLoader {
    public static void LoadContent(Stream stream) {
      try {
        using(ZipFile zip = new ZipFile(stream)) {
          foreach(ZipEntry file in zip) {
            if(file.IsFile && file.Name.EndsWith(".xaml")) {
              using(XmlReader fileReader = XmlReader.Create(zip.GetInputStream(file))) {
                if(file.Name.EndsWith(".styles.xaml")) {
                  ComponentFactory.MergeStyle(fileReader);
                }
                else {
                  // Example: the entry "a/b.xaml" is stored under the key "a.b".
                  ComponentFactory.Store(file.Name.Replace(".xaml", null).Replace('/', '.'), fileReader);
                }
              }
            }
          }
        }
      }
      catch(InvalidCastException err) {
        CLog.logError(typeof(ComponentsLoader).FullName, err);
      }
      catch(ZipException err) {
        CLog.logError(typeof(ComponentsLoader).FullName, err);
      }
    }
  }
}
