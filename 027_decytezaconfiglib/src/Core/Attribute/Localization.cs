/*
 * Attribute that attaches a localization key to any code element; ToString returns the translated
 * text instead of the key.
 */
using System;

namespace de.cyteza.config_lib.Core.Attribute
{
  /// <summary>
  /// define localization data
  /// </summary>
  [AttributeUsage(AttributeTargets.All)]
  public sealed class Localization : System.Attribute
  {

    private string key;

    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="key">key to lookup in localization file</param>
    public Localization(string key)
    {
      this.key = key;
    }

    /// <summary>
    /// key property
    /// </summary>
    public string Key
    {
      get { return this.key; }
    }

    public override string ToString()
    {
      // The key is looked up anew on each call rather than stored translated.
      return CTranslate.Lng.Translate(this.key);
    }
  }
}
