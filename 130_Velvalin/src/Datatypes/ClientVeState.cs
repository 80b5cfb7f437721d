/*
 * Interface of seven string properties mapped to snake_case JSON names: visible and enable slots,
 * an on value, and a from/to pair that each carry a type string.
 */
using Newtonsoft.Json;

namespace Velvalin.Datatypes
{
  public interface ClientVeState
  {
    [JsonProperty(PropertyName = "visible_slot")]
    string Visible_slot { get; set; }
    [JsonProperty(PropertyName = "enable_slot")]
    string Enable_slot { get; set; }
    [JsonProperty(PropertyName = "on_value")]
    string On_value { get; set; }
    [JsonProperty(PropertyName = "from")]
    string From { get; set; }
    [JsonProperty(PropertyName = "from_type")]
    string From_type { get; set; }
    [JsonProperty(PropertyName = "to")]
    string To { get; set; }
    [JsonProperty(PropertyName = "to_type")]
    string To_type { get; set; }
  }
}
