/*
 * Interface for a single content_type JSON string, plus a static class of six string constants for
 * that value: text, text_dyn, icon, icon_dyn, group and shape.
 */
using Newtonsoft.Json;

namespace Velvalin.Datatypes
{
  public interface ClientIconText
  {
    [JsonProperty(PropertyName = "content_type")]
    string ContentType { get; set; }
  }

  static class ClientIconTextType
  {
    public const string Text    = "text";
    public const string TextDyn = "text_dyn";
    public const string Icon    = "icon";
    public const string IconDyn = "icon_dyn";
    public const string Group   = "group";
    public const string Shape   = "shape";
  }
}
