/*
 * Interface for a single content_type JSON string, plus a static class of eight string constants
 * for that value: text, text_dyn, icon, icon_dyn, button, edit, slider and click.
 */
using Newtonsoft.Json;

namespace Velvalin.Datatypes
{
  public interface ClientPopupContent
  {
    [JsonProperty(PropertyName = "content_type")]
    string ContentType { get; set; }
  }

  static class ClientPopupContentType
  {
    public const string Text    = "text";
    public const string TextDyn = "text_dyn";
    public const string Icon    = "icon";
    public const string IconDyn = "icon_dyn";
    public const string Button  = "button";
    public const string Edit    = "edit";
    public const string Slider  = "slider";
    public const string Click   = "click";
  }
}
