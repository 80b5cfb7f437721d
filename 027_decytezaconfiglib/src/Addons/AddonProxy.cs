/*
 * Plain Addon that only records the file path it was created from, for addons without their own
 * behavior.
 */
namespace de.cyteza.config_lib.Addons
{
  /// <summary>
  /// Generic proxy for addons with no special implementation
  /// </summary>
  public class AddonProxy : Addon
  {
    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="filePath"></param>
    public AddonProxy(string filePath)
    {
      this.FilePath = filePath;
    }
  }
}
