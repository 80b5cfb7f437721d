/*
 * Builds one large JSON document in memory from string literals and parses it with Json.NET into
 * the gateway response model, then returns its data part as though a device listing had been
 * fetched. Each device is a separate string variable holding one JSON object. The devices variable
 * splices those objects, in its own order, into a data.devices array alongside tags, time,
 * groupdevices, groups and success. Four device fields, eps, nodedesc, mapping and attributes, are
 * themselves JSON text stored as string values, so they carry a second layer of escaping. Nothing
 * is kept between calls: every call rebuilds and reparses the whole text.
 */
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using NLog;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

namespace JaldeMex.Omega.Zigbee.ZigbeeHttp
{
  /// <summary>
  /// Implements IZigbeeHttpClient through a single listing method and declares no fields, so
  /// instances hold no state and every instance returns equal content. Code written against
  /// IZigbeeHttpClient gets GetDevicesData in the same model types whichever implementation
  /// supplies it; only the source of the text differs. To change the device set, edit the string
  /// variables and the devices template together. A variable that is declared but not spliced into
  /// the template never reaches the result, and a variable spliced twice appears twice.
  /// </summary>
  public partial class ZigbeeHttpClientTest : IZigbeeHttpClient
  {
    /// <summary>
    /// Works in three stages: declare one string per device, interpolate them into the response
    /// envelope, then parse once and hand back the Data property through a task. There is no
    /// earlier await, so everything before the final await runs synchronously on the caller's
    /// thread, including the whole parse. Because the method is async, a parse failure does not
    /// throw at the call site; it surfaces when the returned task is awaited. Each call
    /// deserializes afresh, so a caller that mutates the returned object never changes what the
    /// next call sees.
    /// </summary>
    public async Task<GetDevicesData> GetDevicesAsync(CancellationToken token)
    {
      // First device: one endpoint, 1, whose mapping holds attr_batterylow_addr,
      // attr_batterylevel_addr and attr_detection_addr, plus attr_detection_invert as a JSON
      // boolean rather than a string. Mapping values pass through three rounds of unescaping. The
      // C# literal 32\\\\/1\\\\/2 becomes 32\\/1\\/2 at run time. The outer JSON parse turns that
      // string value into 32\/1\/2, and parsing the mapping text as JSON yields 32/1/2. In the
      // same way, \\\" in source becomes \" at run time and a bare quote after the outer parse.
      // Here attributes is the two-character text [], an empty array rather than an object.
      string value = "      {\r\n" +
                     "        \"linkquality\": 105,\r\n" +
                     "        \"updatetime\": 1688206175,\r\n" +
                     "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":1026,\\\"OutClusterList\\\":[0,25],\\\"InClusterList\\\":[0,1,3,32,1280,2821],\\\"Endpoint\\\":1}]\",\r\n" +
                     "        \"manufacturer\": \"JaldeMex\",\r\n" +
                     "        \"profileversion\": 0,\r\n" +
                     "        \"model\": \"CCT591011_AS\",\r\n" +
                     "        \"hwversion\": 0,\r\n" +
                     "        \"firmwareversion\": \"WD.B.05.01.06\",\r\n" +
                     "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":128,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":6793,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":6793,\\\"Flags\\\":\\\"LogicalTypeEndDevice\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                     "        \"nwkaddr\": 6793,\r\n" +
                     "        \"mapping\": \"{\\\"attr_batterylow_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"attr_batterylevel_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"attr_detection_invert\\\":false,\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"attr_detection_addr\\\":\\\"32\\\\/1\\\\/1\\\"}\",\r\n" +
                     "        \"leave\": 0,\r\n" +
                     "        \"location\": \"TestLocation\",\r\n" +
                     "        \"ieeeaddr\": \"84ba20fffec7dd6d\",\r\n" +
                     "        \"name\": \"TestName\",\r\n" +
                     "        \"attributes\": \"[]\"\r\n" +
                     "      }";

      // Same endpoint layout and the same mapping text as the first entry, but its top-level keys
      // come in a different order. It also adds a top-level batterylevel number, 92, which the
      // first entry lacks. The order of members in a JSON object has no meaning to the parser, so
      // reordering keys never changes the parsed values. A key that is absent, such as
      // batterylevel in the first entry, leaves the matching model member at whatever default the
      // model gives it. DeviceVersion inside eps is 0 here instead of 1, and the model and
      // firmware strings differ.
      string value2 =
        "      {\r\n" +
        "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":1026,\\\"OutClusterList\\\":[0,25],\\\"InClusterList\\\":[0,1,3,32,1280,2821],\\\"Endpoint\\\":1}]\",\r\n" +
        "        \"batterylevel\": 92,\r\n" +
        "        \"leave\": 0,\r\n" +
        "        \"mapping\": \"{\\\"attr_batterylow_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"attr_batterylevel_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"attr_detection_invert\\\":false,\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"attr_detection_addr\\\":\\\"32\\\\/1\\\\/1\\\"}\",\r\n" +
        "        \"updatetime\": 1688101736,\r\n" +
        "        \"profileversion\": 0,\r\n" +
        "        \"model\": \"CCT592011_AS\",\r\n" +
        "        \"attributes\": \"[]\",\r\n" +
        "        \"firmwareversion\": \"WL.R.04.03.03\",\r\n" +
        "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":128,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":11438,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":11438,\\\"Flags\\\":\\\"LogicalTypeEndDevice\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
        "        \"ieeeaddr\": \"000d6ffffec1178a\",\r\n" +
        "        \"location\": \"TestLocation\",\r\n" +
        "        \"nwkaddr\": 11438,\r\n" +
        "        \"manufacturer\": \"JaldeMex\",\r\n" +
        "        \"hwversion\": 0,\r\n" +
        "        \"name\": \"TestName\",\r\n" +
        "        \"linkquality\": 112\r\n" +
        "      }";

      // Adds id 1024 to InClusterList and an attr_illuminance_addr mapping key, which moves the
      // other addresses along: illuminance takes 32/1/1, detection 32/1/2, batterylow 32/1/3 and
      // batterylevel 32/1/4. In these entries each mapping numbers its own addresses from 1 with
      // no gaps. The attributes text is an object whose keys, detection and illuminance, are the
      // mapping keys with the attr_ prefix and _addr suffix removed: attr_detection_addr pairs
      // with detection true, and attr_illuminance_addr with illuminance 180. There is again a
      // top-level batterylevel, 93.
      string value3 =
        "      {\r\n" +
        "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":1026,\\\"OutClusterList\\\":[0,25],\\\"InClusterList\\\":[0,1,3,32,1024,1280,2821],\\\"Endpoint\\\":1}]\",\r\n" +
        "        \"batterylevel\": 93,\r\n" +
        "        \"leave\": 0,\r\n" +
        "        \"mapping\": \"{\\\"attr_batterylow_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"attr_batterylevel_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"location\\\":\\\"TestLocation\\\",\\\"attr_detection_invert\\\":false,\\\"attr_illuminance_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"attr_detection_addr\\\":\\\"32\\\\/1\\\\/2\\\"}\",\r\n" +
        "        \"updatetime\": 1688196838,\r\n" +
        "        \"profileversion\": 0,\r\n" +
        "        \"model\": \"CCT595011_AS\",\r\n" +
        "        \"attributes\": \"{\\\"detection\\\":true,\\\"illuminance\\\":180}\",\r\n" +
        "        \"firmwareversion\": \"MS.R.05.01.03\",\r\n" +
        "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":128,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":15836,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":15836,\\\"Flags\\\":\\\"LogicalTypeEndDevice\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
        "        \"ieeeaddr\": \"000d6ffffeba5f95\",\r\n" +
        "        \"location\": \"TestLocation\",\r\n" +
        "        \"nwkaddr\": 27912,\r\n" +
        "        \"manufacturer\": \"JaldeMex\",\r\n" +
        "        \"hwversion\": 0,\r\n" +
        "        \"name\": \"TestName\",\r\n" +
        "        \"linkquality\": 98\r\n" +
        "      }";

      // Endpoint 1 with DeviceId 770. The mapping holds attr_temperature_addr (32/1/1),
      // attr_humidity_addr (32/1/2) and attr_batterylevel_addr (32/1/3). Unlike the detection
      // entries, the attributes give temperature and humidity as quoted strings, "31.43" and
      // "47.8", not as JSON numbers. Once the attributes text is parsed those values are strings
      // and have to be converted before any arithmetic. The entry has no top-level batterylevel
      // even though its mapping names an address for one, so mapping keys and top-level fields
      // vary independently from entry to entry.
      string value4 =
        "      {\r\n" +
        "        \"linkquality\": 131,\r\n" +
        "        \"updatetime\": 1688202582,\r\n" +
        "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":770,\\\"OutClusterList\\\":[0,3,25],\\\"InClusterList\\\":[0,1,3,32,1026,1029,2821],\\\"Endpoint\\\":1}]\",\r\n" +
        "        \"manufacturer\": \"JaldeMex\",\r\n" +
        "        \"profileversion\": 0,\r\n" +
        "        \"model\": \"CCT593011_AS\",\r\n" +
        "        \"hwversion\": 0,\r\n" +
        "        \"firmwareversion\": \"TH.R.04.03.03\",\r\n" +
        "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":128,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":55373,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":55373,\\\"Flags\\\":\\\"LogicalTypeEndDevice\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
        "        \"nwkaddr\": 55373,\r\n" +
        "        \"mapping\": \"{\\\"attr_batterylevel_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"attr_humidity_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"attr_temperature_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"]}\",\r\n" +
        "        \"leave\": 0,\r\n" +
        "        \"location\": \"TestLocation\",\r\n" +
        "        \"ieeeaddr\": \"000d6ffffec3cc2a\",\r\n" +
        "        \"name\": \"TestName\",\r\n" +
        "        \"attributes\": \"{\\\"temperature\\\":\\\"31.43\\\",\\\"humidity\\\":\\\"47.8\\\"}\"\r\n" +
        "      }";

      // Endpoint 10. The mapping keys carry no endpoint suffix: out_onoff_addr,
      // out_levelctrl_move_addr, out_levelctrl_level_addr, out_scene_addr and
      // attr_batterylevel_addr take 32/1/1 to 32/1/5. out_levelctrl_step_size is the string "3",
      // not a number. The suffix is therefore no fixed rule of this data. Some single-endpoint
      // entries use bare keys, as here, while others such as value7 append the endpoint number
      // even with only one application endpoint. The OutClusterList here is longer than the
      // InClusterList, the reverse of the sensor entries above.
      string value5 =
        "      {\r\n" +
        "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":6,\\\"OutClusterList\\\":[3,4,5,6,8,25],\\\"InClusterList\\\":[0,1,3,2821,64516],\\\"Endpoint\\\":10}]\",\r\n" +
        "        \"batterylevel\": 64,\r\n" +
        "        \"leave\": 0,\r\n" +
        "        \"mapping\": \"{\\\"out_scene_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"out_onoff_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"attr_batterylevel_addr\\\":\\\"32\\\\/1\\\\/5\\\",\\\"out_levelctrl_step_size\\\":\\\"3\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"out_levelctrl_level_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"out_levelctrl_move_addr\\\":\\\"32\\\\/1\\\\/2\\\"}\",\r\n" +
        "        \"updatetime\": 1688209815,\r\n" +
        "        \"profileversion\": 0,\r\n" +
        "        \"model\": \"E8332RWMZB\",\r\n" +
        "        \"attributes\": \"[]\",\r\n" +
        "        \"firmwareversion\": \"FL2.R.04.03.02\",\r\n" +
        "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":128,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":32852,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":32852,\\\"Flags\\\":\\\"LogicalTypeEndDevice\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
        "        \"ieeeaddr\": \"000d6ffffecbf2d2\",\r\n" +
        "        \"location\": \"TestLocation\",\r\n" +
        "        \"nwkaddr\": 32852,\r\n" +
        "        \"manufacturer\": \"JaldeMex\",\r\n" +
        "        \"hwversion\": 0,\r\n" +
        "        \"name\": \"TestName\",\r\n" +
        "        \"linkquality\": 120\r\n" +
        "      }";

      // Same endpoint list and identical mapping text as the previous entry, with a different
      // model string, firmware, ieeeaddr and nwkaddr, and no top-level batterylevel. Inside its
      // nodedesc text, SrcAddr, MaxInTransferSize and MaxOutTransferSize come in a different order
      // from most entries; as with any JSON object, this has no effect on the parsed values.
      // NwkAddrOfInterest and SrcAddr inside nodedesc repeat the top-level nwkaddr, 53030. Editing
      // one of these three copies without the others leaves them disagreeing.
      string value6 =
        "      {\r\n" +
        "        \"linkquality\": 120,\r\n" +
        "        \"updatetime\": 1688271884,\r\n" +
        "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":6,\\\"OutClusterList\\\":[3,4,5,6,8,25],\\\"InClusterList\\\":[0,1,3,2821,64516],\\\"Endpoint\\\":10}]\",\r\n" +
        "        \"manufacturer\": \"JaldeMex\",\r\n" +
        "        \"profileversion\": 0,\r\n" +
        "        \"model\": \"E8334RWMZB\",\r\n" +
        "        \"hwversion\": 0,\r\n" +
        "        \"firmwareversion\": \"FL4.R.04.03.02\",\r\n" +
        "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":128,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":53030,\\\"SrcAddr\\\":53030,\\\"MaxInTransferSize\\\":82,\\\"Flags\\\":\\\"LogicalTypeEndDevice\\\",\\\"MaxOutTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
        "        \"nwkaddr\": 53030,\r\n" +
        "        \"mapping\": \"{\\\"out_scene_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"out_onoff_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"attr_batterylevel_addr\\\":\\\"32\\\\/1\\\\/5\\\",\\\"out_levelctrl_step_size\\\":\\\"3\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"out_levelctrl_level_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"out_levelctrl_move_addr\\\":\\\"32\\\\/1\\\\/2\\\"}\",\r\n" +
        "        \"leave\": 0,\r\n" +
        "        \"location\": \"TestLocation\",\r\n" +
        "        \"ieeeaddr\": \"000d6ffffec13598\",\r\n" +
        "        \"name\": \"TestName\",\r\n" +
        "        \"attributes\": \"[]\"\r\n" +
        "      }";

      // Four endpoints, 21 to 24, all with ProfileId 260 and DeviceId 260. Only endpoint 21 lists
      // 25 in OutClusterList and 32 in InClusterList. The mapping names only out_onoff_addr_21 and
      // attr_batterylevel_addr; the _21 suffix matches the Endpoint value 21 in eps. The
      // attributes hold one switchaction key per endpoint, suffixed the same way: 21 carries 0,
      // and 22, 23 and 24 carry 127. This object is indented less than the first entries; the
      // whitespace and \r\n between tokens are ignored by the parser.
      string value11 = "{\r\n" +
                       "    \"linkquality\": 116,\r\n" +
                       "    \"updatetime\": 1691661194,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,25,258],\\\"InClusterList\\\":[0,1,3,32,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":22},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":23},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":24}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"FLS/SYSTEM-M/4\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.009.001 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":128,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":25788,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":25788,\\\"Flags\\\":\\\"LogicalTypeEndDevice\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 25788,\r\n" +
                       "    \"mapping\": \"{\\\"location\\\":\\\"TestLocation\\\",\\\"out_onoff_addr_21\\\":\\\"32\\\\/1\\\\/1\\\",\\\"attr_batterylevel_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"]}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"04cd15fffec0cffa\",\r\n" +
                       "    \"name\": \"Light\",\r\n" +
                       "    \"attributes\": \"{\\\"switchaction_21\\\":0,\\\"switchaction_22\\\":127,\\\"switchaction_24\\\":127,\\\"switchaction_23\\\":127}\"\r\n" +
                       "}";

      // Same four-endpoint shape and the same mapping text as value11, with a different model
      // string and nwkaddr 24305. Its attributes list the switchaction keys in another order,
      // which does not change their values. Entries value11 to value20 form two families of five.
      // The odd-numbered ones share nwkaddr 25788 and one nodedesc, and the even-numbered ones
      // share 24305. Within a family the members differ in ieeeaddr, name, mapping and attributes.
      // The devices template lists value11, 13, 15, 17 and 19 first, then 12, 14, 16, 18 and 20.
      string value12 = "{\r\n" +
                       "    \"linkquality\": 80,\r\n" +
                       "    \"updatetime\": 1688471957,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,25,258],\\\"InClusterList\\\":[0,1,3,32,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":22},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":23},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":24}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"FLS/AIRLINK/4\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.009.001 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":128,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":24305,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":24305,\\\"Flags\\\":\\\"LogicalTypeEndDevice\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 24305,\r\n" +
                       "    \"mapping\": \"{\\\"location\\\":\\\"TestLocation\\\",\\\"out_onoff_addr_21\\\":\\\"32\\\\/1\\\\/1\\\",\\\"attr_batterylevel_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"]}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"680ae2fffe117517\",\r\n" +
                       "    \"name\": \"Light\",\r\n" +
                       "    \"attributes\": \"{\\\"switchaction_24\\\":127,\\\"switchaction_22\\\":127,\\\"switchaction_23\\\":127,\\\"switchaction_21\\\":0}\"\r\n" +
                       "}";

      // Same endpoints and nwkaddr as value11. Its mapping adds out_levelctrl_level_addr_21
      // (32/1/3), out_levelctrl_move_addr_21 (32/1/2) and out_levelctrl_step_size_21 "6" to
      // out_onoff_addr_21, and moves batterylevel to 32/1/4. Its switchaction_21 is 1. Across
      // every entry here, switchaction and the mapping key family are paired the same way: 0 goes
      // with out_onoff only, 1 with out_levelctrl, 2 with out_windowcovering, 4 with out_scene,
      // and 127 with an endpoint that has no out_ keys. Changing one side alone breaks that
      // pairing.
      string value13 = "{\r\n" +
                       "    \"linkquality\": 138,\r\n" +
                       "    \"updatetime\": 1691661534,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,25,258],\\\"InClusterList\\\":[0,1,3,32,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":22},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":23},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":24}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"FLS/SYSTEM-M/4\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.009.001 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":128,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":25788,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":25788,\\\"Flags\\\":\\\"LogicalTypeEndDevice\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 25788,\r\n" +
                       "    \"mapping\": \"{\\\"out_onoff_addr_21\\\":\\\"32\\\\/1\\\\/1\\\",\\\"out_levelctrl_level_addr_21\\\":\\\"32\\\\/1\\\\/3\\\",\\\"attr_batterylevel_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"out_levelctrl_step_size_21\\\":\\\"6\\\",\\\"out_levelctrl_move_addr_21\\\":\\\"32\\\\/1\\\\/2\\\"}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"04cd15fffec0cffb\",\r\n" +
                       "    \"name\": \"Dimmer\",\r\n" +
                       "    \"attributes\": \"{\\\"switchaction_23\\\":127,\\\"switchaction_22\\\":127,\\\"switchaction_24\\\":127,\\\"switchaction_21\\\":1}\"\r\n" +
                       "}";

      // Shares the mapping text of value13 exactly. Like value13 it carries switchaction_21 1 and
      // 127 on the other three endpoints, and it differs only in model string, nwkaddr, ieeeaddr,
      // linkquality, updatetime and attribute key order. Within each family, an edit to one
      // entry's mapping has a twin that usually needs the same change to keep the pair parallel.
      // The two entries have different ieeeaddr values, so code that keys devices by ieeeaddr
      // treats them as distinct devices even though their network address matches their family's.
      string value14 = "{\r\n" +
                       "    \"linkquality\": 72,\r\n" +
                       "    \"updatetime\": 1688466616,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,25,258],\\\"InClusterList\\\":[0,1,3,32,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":22},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":23},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":24}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"FLS/AIRLINK/4\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.009.001 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":128,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":24305,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":24305,\\\"Flags\\\":\\\"LogicalTypeEndDevice\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 24305,\r\n" +
                       "    \"mapping\": \"{\\\"out_onoff_addr_21\\\":\\\"32\\\\/1\\\\/1\\\",\\\"out_levelctrl_level_addr_21\\\":\\\"32\\\\/1\\\\/3\\\",\\\"attr_batterylevel_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"out_levelctrl_step_size_21\\\":\\\"6\\\",\\\"out_levelctrl_move_addr_21\\\":\\\"32\\\\/1\\\\/2\\\"}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"680ae2fffe117518\",\r\n" +
                       "    \"name\": \"Dimmer\",\r\n" +
                       "    \"attributes\": \"{\\\"switchaction_21\\\":1,\\\"switchaction_22\\\":127,\\\"switchaction_24\\\":127,\\\"switchaction_23\\\":127}\"\r\n" +
                       "}";

      // The mapping uses three window-covering keys for endpoint 21:
      // out_windowcovering_updown_addr_21 at 32/1/1, out_windowcovering_bool_updown_addr_21 at
      // 32/1/2 and out_windowcovering_bool_stop_addr_21 at 32/1/3, with batterylevel at 32/1/4.
      // The matching switchaction_21 is 2, which keeps the pairing described at value13. Endpoints
      // 22 to 24 stay at 127 and have no mapping keys. The device name here is the two-word string
      // "Standard Shutter"; names are free text and play no part in parsing.
      string value15 = "{\r\n" +
                       "    \"linkquality\": 138,\r\n" +
                       "    \"updatetime\": 1691661629,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,25,258],\\\"InClusterList\\\":[0,1,3,32,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":22},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":23},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":24}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"FLS/SYSTEM-M/4\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.009.001 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":128,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":25788,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":25788,\\\"Flags\\\":\\\"LogicalTypeEndDevice\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 25788,\r\n" +
                       "    \"mapping\": \"{\\\"out_windowcovering_bool_updown_addr_21\\\":\\\"32\\\\/1\\\\/2\\\",\\\"out_windowcovering_bool_stop_addr_21\\\":\\\"32\\\\/1\\\\/3\\\",\\\"out_windowcovering_updown_addr_21\\\":\\\"32\\\\/1\\\\/1\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"attr_batterylevel_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"]}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"04cd15fffec0cffc\",\r\n" +
                       "    \"name\": \"Standard Shutter\",\r\n" +
                       "    \"attributes\": \"{\\\"switchaction_21\\\":2,\\\"switchaction_22\\\":127,\\\"switchaction_24\\\":127,\\\"switchaction_23\\\":127}\"\r\n" +
                       "}";

      // Counterpart of value15 in the 24305 family, with identical mapping text and
      // switchaction_21 2. The source line holding attributes has no leading indentation, unlike
      // its neighbours. Whitespace outside string values is ignored by JSON, so only the comma
      // that ends the preceding name line and the \r\n breaks matter for parsing. When entries are
      // edited by hand, the comma after the second-to-last member must stay and the last member
      // must not gain one.
      string value16 = "{\r\n" +
                       "    \"linkquality\": 105,\r\n" +
                       "    \"updatetime\": 1688467409,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,25,258],\\\"InClusterList\\\":[0,1,3,32,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":22},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":23},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":24}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"FLS/AIRLINK/4\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.009.001 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":128,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":24305,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":24305,\\\"Flags\\\":\\\"LogicalTypeEndDevice\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 24305,\r\n" +
                       "    \"mapping\": \"{\\\"out_windowcovering_bool_updown_addr_21\\\":\\\"32\\\\/1\\\\/2\\\",\\\"out_windowcovering_bool_stop_addr_21\\\":\\\"32\\\\/1\\\\/3\\\",\\\"out_windowcovering_updown_addr_21\\\":\\\"32\\\\/1\\\\/1\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"attr_batterylevel_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"]}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"680ae2fffe117519\",\r\n" +
                       "    \"name\": \"Standard Shutter\",\r\n" +
                       "\"attributes\": \"{\\\"switchaction_23\\\":127,\\\"switchaction_22\\\":127,\\\"switchaction_24\\\":127,\\\"switchaction_21\\\":2}\"\r\n" +
                       "}";

      // The mapping holds only out_scene_addr_21 at 32/1/1 and attr_batterylevel_addr at 32/1/2.
      // The matching switchaction_21 is 4. The value11, 13, 15 and 17 family thus covers the four
      // switchaction values 0, 1, 2 and 4, each with the key family described at value13. Every
      // one of those entries gives endpoints 22 to 24 the value 127 and leaves them unmapped.
      // value19 then maps all four endpoints at once.
      string value17 = "{\r\n" +
                       "    \"linkquality\": 102,\r\n" +
                       "    \"updatetime\": 1691662358,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,25,258],\\\"InClusterList\\\":[0,1,3,32,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":22},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":23},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":24}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"FLS/SYSTEM-M/4\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.009.001 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":128,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":25788,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":25788,\\\"Flags\\\":\\\"LogicalTypeEndDevice\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 25788,\r\n" +
                       "    \"mapping\": \"{\\\"location\\\":\\\"TestLocation\\\",\\\"out_scene_addr_21\\\":\\\"32\\\\/1\\\\/1\\\",\\\"attr_batterylevel_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"]}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"04cd15fffec0cffd\",\r\n" +
                       "    \"name\": \"Scene\",\r\n" +
                       "    \"attributes\": \"{\\\"switchaction_23\\\":127,\\\"switchaction_22\\\":127,\\\"switchaction_24\\\":127,\\\"switchaction_21\\\":4}\"\r\n" +
                       "}";

      // Counterpart of value17 in the 24305 family, with the same single out_scene_addr_21 mapping
      // and switchaction_21 4. Its ieeeaddr ends in an uppercase hex letter, while most addresses
      // in this document are lowercase. Nothing in this method changes letter case, so the string
      // reaches the model exactly as written. The same holds for value20 and value60. Any
      // comparison against these addresses sees them with their case as given.
      string value18 = "{\r\n" +
                       "    \"linkquality\": 43,\r\n" +
                       "    \"updatetime\": 1688468098,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,25,258],\\\"InClusterList\\\":[0,1,3,32,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":22},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":23},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":24}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"FLS/AIRLINK/4\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.009.001 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":128,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":24305,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":24305,\\\"Flags\\\":\\\"LogicalTypeEndDevice\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 24305,\r\n" +
                       "    \"mapping\": \"{\\\"location\\\":\\\"TestLocation\\\",\\\"out_scene_addr_21\\\":\\\"32\\\\/1\\\\/1\\\",\\\"attr_batterylevel_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"]}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"680ae2fffe11751A\",\r\n" +
                       "    \"name\": \"Scene\",\r\n" +
                       "    \"attributes\": \"{\\\"switchaction_21\\\":4,\\\"switchaction_22\\\":127,\\\"switchaction_24\\\":127,\\\"switchaction_23\\\":127}\"\r\n" +
                       "}";

      // Maps all four endpoints: out_onoff_addr_21 to out_onoff_addr_24 take 32/1/1 to 32/1/4, and
      // attr_batterylevel_addr follows at 32/1/5. All four switchaction values are 0. In this data
      // every endpoint that has an out_ mapping key carries a switchaction other than 127. For
      // example, value11 maps only endpoint 21 and only endpoint 21 is 0, while here four keys go
      // with four zeros. The name "Light 4x" is free text.
      string value19 = "{\r\n" +
                       "    \"linkquality\": 65,\r\n" +
                       "    \"updatetime\": 1691662474,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,25,258],\\\"InClusterList\\\":[0,1,3,32,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":22},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":23},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":24}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"FLS/SYSTEM-M/4\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.009.001 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":128,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":25788,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":25788,\\\"Flags\\\":\\\"LogicalTypeEndDevice\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 25788,\r\n" +
                       "    \"mapping\": \"{\\\"out_onoff_addr_21\\\":\\\"32\\\\/1\\\\/1\\\",\\\"out_onoff_addr_22\\\":\\\"32\\\\/1\\\\/2\\\",\\\"attr_batterylevel_addr\\\":\\\"32\\\\/1\\\\/5\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"out_onoff_addr_23\\\":\\\"32\\\\/1\\\\/3\\\",\\\"out_onoff_addr_24\\\":\\\"32\\\\/1\\\\/4\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"]}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"04cd15fffec0cffe\",\r\n" +
                       "    \"name\": \"Light 4x\",\r\n" +
                       "    \"attributes\": \"{\\\"switchaction_21\\\":0,\\\"switchaction_22\\\":0,\\\"switchaction_24\\\":0,\\\"switchaction_23\\\":0}\"\r\n" +
                       "}";

      // Counterpart of value19 in the 24305 family, with the same four out_onoff keys at 32/1/1 to
      // 32/1/4, batterylevel at 32/1/5 and all switchaction values 0. It closes the ten
      // four-endpoint entries. Declaration order and template order are independent: the template
      // decides each entry's position in the devices array, and declaring a variable has no effect
      // on the result until the template references it.
      string value20 = "{\r\n" +
                       "    \"linkquality\": 105,\r\n" +
                       "    \"updatetime\": 1688468378,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,25,258],\\\"InClusterList\\\":[0,1,3,32,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":22},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":23},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,1,3,65303],\\\"Endpoint\\\":24}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"FLS/AIRLINK/4\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.009.001 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":128,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":24305,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":24305,\\\"Flags\\\":\\\"LogicalTypeEndDevice\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 24305,\r\n" +
                       "    \"mapping\": \"{\\\"out_onoff_addr_21\\\":\\\"32\\\\/1\\\\/1\\\",\\\"out_onoff_addr_22\\\":\\\"32\\\\/1\\\\/2\\\",\\\"attr_batterylevel_addr\\\":\\\"32\\\\/1\\\\/5\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"out_onoff_addr_23\\\":\\\"32\\\\/1\\\\/3\\\",\\\"out_onoff_addr_24\\\":\\\"32\\\\/1\\\\/4\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"]}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"680ae2fffe11751B\",\r\n" +
                       "    \"name\": \"Light 4x\",\r\n" +
                       "    \"attributes\": \"{\\\"switchaction_23\\\":0,\\\"switchaction_22\\\":0,\\\"switchaction_24\\\":0,\\\"switchaction_21\\\":0}\"\r\n" +
                       "}";
      // First entry of the router group: endpoint 6 plus endpoint 242, which has ProfileId 41440,
      // DeviceId 97, OutClusterList [33] and an empty InClusterList. Most later entries repeat
      // that 242 block. Its nodedesc Flags reads LogicalTypeRouter and MacCapabilitiesFlags is
      // 142, while the earlier entries have LogicalTypeEndDevice and 128. The mapping names six
      // addresses, 32/1/1 to 32/1/6. The attributes pair each measurement with multiplier and
      // divisor numbers and keep float tails such as 0.03800000000000001 exactly as written.
      // value24 repeats this object.
      string value21 =
        "      {\r\n" +
        "        \"linkquality\": 160,\r\n" +
        "        \"updatetime\": 1688647232,\r\n" +
        "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":9,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,1794,1800,2820,2821,64516],\\\"Endpoint\\\":6},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
        "        \"manufacturer\": \"JaldeMex\",\r\n" +
        "        \"profileversion\": 0,\r\n" +
        "        \"model\": \"SOCKET/OUTLET/1\",\r\n" +
        "        \"hwversion\": 1,\r\n" +
        "        \"firmwareversion\": \"002.009.001 R\",\r\n" +
        "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":5947,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":5947,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
        "        \"nwkaddr\": 5947,\r\n" +
        "        \"mapping\": \"{\\\"attr_onoff_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"in_onoff_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"attr_rmscurrent_addr\\\":\\\"32\\\\/1\\\\/5\\\",\\\"attr_rmsvoltage_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"attr_seactivepower_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"attr_currentsummdelivered_addr\\\":\\\"32\\\\/1\\\\/6\\\"}\",\r\n" +
        "        \"leave\": 0,\r\n" +
        "        \"location\": \"TestLocation\",\r\n" +
        "        \"ieeeaddr\": \"385b44fffe1af4b1\",\r\n" +
        "        \"name\": \"TestName\",\r\n" +
        "        \"attributes\": \"{\\\"rmscurrent\\\":0.03800000000000001,\\\"sepowermultiplier\\\":1,\\\"currentsummdelivered\\\":0,\\\"rmsvoltage\\\":250,\\\"currentmultiplier\\\":1,\\\"currentdivisor\\\":1000,\\\"sepowerdivisor\\\":1000,\\\"seactivepower\\\":5.428000000000001}\"\r\n" +
        "      }";

      // Same endpoints and the same mapping text as value21, with a different model string,
      // nwkaddr, ieeeaddr and timestamps. In its attributes rmscurrent, seactivepower and
      // currentsummdelivered are all 0, and rmsvoltage is 254. The multiplier and divisor fields
      // keep the values of value21, so both entries have the same attribute key set. value25
      // repeats this object, so the device appears twice in the array.
      string value22 =
        "      {\r\n" +
        "        \"linkquality\": 149,\r\n" +
        "        \"updatetime\": 1688638821,\r\n" +
        "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":9,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,1794,1800,2820,2821,64516],\\\"Endpoint\\\":6},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
        "        \"manufacturer\": \"JaldeMex\",\r\n" +
        "        \"profileversion\": 0,\r\n" +
        "        \"model\": \"SOCKET/OUTLET/2\",\r\n" +
        "        \"hwversion\": 1,\r\n" +
        "        \"firmwareversion\": \"002.009.001 R\",\r\n" +
        "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":48942,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":48942,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
        "        \"nwkaddr\": 48942,\r\n" +
        "        \"mapping\": \"{\\\"attr_onoff_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"in_onoff_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"attr_rmscurrent_addr\\\":\\\"32\\\\/1\\\\/5\\\",\\\"attr_rmsvoltage_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"attr_seactivepower_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"attr_currentsummdelivered_addr\\\":\\\"32\\\\/1\\\\/6\\\"}\",\r\n" +
        "        \"leave\": 0,\r\n" +
        "        \"location\": \"TestLocation\",\r\n" +
        "        \"ieeeaddr\": \"804b50fffeb11cb7\",\r\n" +
        "        \"name\": \"TestName\",\r\n" +
        "        \"attributes\": \"{\\\"rmscurrent\\\":0,\\\"sepowermultiplier\\\":1,\\\"currentsummdelivered\\\":0,\\\"rmsvoltage\\\":254,\\\"currentmultiplier\\\":1,\\\"currentdivisor\\\":1000,\\\"sepowerdivisor\\\":1000,\\\"seactivepower\\\":0}\"\r\n" +
        "      }";

      // Endpoint 1, DeviceId 81, plus the common 242 block. The mapping uses
      // attr_haactivepower_addr instead of the seactivepower, rmsvoltage and rmscurrent keys of
      // the previous two entries: in_onoff 32/1/1, attr_onoff 32/1/2, haactivepower 32/1/3,
      // currentsummdelivered 32/1/4. The attributes carry both se and ha multiplier and divisor
      // pairs, sepowerdivisor 100 and hapowerdivisor 1, even though the mapping names only the ha
      // power address. value69 has identical content, including the ieeeaddr.
      string value23 =
        "      {\r\n" +
        "        \"linkquality\": 145,\r\n" +
        "        \"updatetime\": 1688630372,\r\n" +
        "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":81,\\\"OutClusterList\\\":[3,25],\\\"InClusterList\\\":[0,3,4,5,6,1794,2820,2821],\\\"Endpoint\\\":1},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
        "        \"manufacturer\": \"JaldeMex\",\r\n" +
        "        \"profileversion\": 0,\r\n" +
        "        \"model\": \"SMARTPLUG/1\",\r\n" +
        "        \"hwversion\": 1,\r\n" +
        "        \"firmwareversion\": \"002.002.004.R\",\r\n" +
        "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":49593,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":49593,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
        "        \"nwkaddr\": 49593,\r\n" +
        "        \"mapping\": \"{\\\"attr_onoff_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"attr_haactivepower_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"in_onoff_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"attr_currentsummdelivered_addr\\\":\\\"32\\\\/1\\\\/4\\\"}\",\r\n" +
        "        \"leave\": 0,\r\n" +
        "        \"location\": \"TestLocation\",\r\n" +
        "        \"ieeeaddr\": \"0c4314fffeaa9c60\",\r\n" +
        "        \"name\": \"TestName\",\r\n" +
        "        \"attributes\": \"{\\\"sepowermultiplier\\\":1,\\\"sepowerdivisor\\\":100,\\\"haactivepower\\\":0,\\\"currentsummdelivered\\\":0,\\\"hapowerdivisor\\\":1,\\\"hapowermultiplier\\\":1}\"\r\n" +
        "      }";

      // Endpoint 1 plus the 242 block. Both mapping keys carry the _1 suffix even though there is
      // only one application endpoint: in_onoff_addr_1 at 32/1/1 and attr_onoff_addr_1 at 32/1/2.
      // The attributes key follows the same convention as onoff_1 with value false. Within this
      // entry the suffix in mapping keys and in attribute keys is the same Endpoint number, so a
      // reader splitting a key on its last underscore gets 1 from both.
      string value7 = "{\r\n" +
                      "    \"linkquality\": 153,\r\n" +
                      "    \"updatetime\": 1695738221,\r\n" +
                      "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":256,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,2821],\\\"Endpoint\\\":1},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                      "    \"manufacturer\": \"JaldeMex\",\r\n" +
                      "    \"profileversion\": 0,\r\n" +
                      "    \"model\": \"PUCK/SWITCH/1\",\r\n" +
                      "    \"hwversion\": 1,\r\n" +
                      "    \"firmwareversion\": \"002.012.001 R\",\r\n" +
                      "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":35303,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":35303,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                      "    \"nwkaddr\": 35303,\r\n" +
                      "    \"mapping\": \"{\\\"location\\\":\\\"TestLocation\\\",\\\"attr_onoff_addr_1\\\":\\\"32\\\\/1\\\\/2\\\",\\\"in_onoff_addr_1\\\":\\\"32\\\\/1\\\\/1\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"]}\",\r\n" +
                      "    \"leave\": 0,\r\n" +
                      "    \"location\": \"TestLocation\",\r\n" +
                      "    \"ieeeaddr\": \"90395efffed36fc1\",\r\n" +
                      "    \"name\": \"TestName\",\r\n" +
                      "    \"attributes\": \"{\\\"onoff_1\\\":false}\"\r\n" +
                      "}";

      // Endpoint 3 with DeviceId 257, whose InClusterList adds 8 and 769 to the switch-style list.
      // The seven _3 keys lay out as follows: in_onoff 32/1/1, in_levelctrl_move 32/1/2, moveup
      // 32/1/3, movedown 32/1/4, level 32/1/5, attr_onoff 32/1/6, attr_level 32/1/7.
      // in_levelctrl_move_rate_3 "51" and in_levelctrl_level_trans_3 "3" are strings, not
      // addresses. The three entries of the top-level tags array all point at this entry's
      // ieeeaddr.
      string value8 = "      {\r\n" +
                      "        \"linkquality\": 142,\r\n" +
                      "        \"updatetime\": 1688739132,\r\n" +
                      "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":257,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,8,769,2821],\\\"Endpoint\\\":3},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                      "        \"manufacturer\": \"JaldeMex\",\r\n" +
                      "        \"profileversion\": 0,\r\n" +
                      "        \"model\": \"PUCK/DIMMER/1\",\r\n" +
                      "        \"hwversion\": 1,\r\n" +
                      "        \"firmwareversion\": \"002.010.000 R\",\r\n" +
                      "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":30474,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":30474,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                      "        \"nwkaddr\": 30474,\r\n" +
                      "        \"mapping\": \"{\\\"in_levelctrl_level_trans_3\\\":\\\"3\\\",\\\"in_levelctrl_move_addr_3\\\":\\\"32\\\\/1\\\\/2\\\",\\\"attr_level_addr_3\\\":\\\"32\\\\/1\\\\/7\\\",\\\"in_levelctrl_movedown_addr_3\\\":\\\"32\\\\/1\\\\/4\\\",\\\"in_onoff_addr_3\\\":\\\"32\\\\/1\\\\/1\\\",\\\"in_levelctrl_move_rate_3\\\":\\\"51\\\",\\\"in_levelctrl_level_addr_3\\\":\\\"32\\\\/1\\\\/5\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"attr_onoff_addr_3\\\":\\\"32\\\\/1\\\\/6\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"in_levelctrl_moveup_addr_3\\\":\\\"32\\\\/1\\\\/3\\\"}\",\r\n" +
                      "        \"leave\": 0,\r\n" +
                      "        \"location\": \"TestLocation\",\r\n" +
                      "        \"ieeeaddr\": \"000d6ffffe658409\",\r\n" +
                      "        \"name\": \"TestName\",\r\n" +
                      "        \"attributes\": \"[]\"\r\n" +
                      "      }";

      // Endpoint 5, DeviceId 514, with 258 in its InClusterList. The mapping keys are unsuffixed.
      // Inputs come first: in_windowcoverlift 32/1/1, in_windowcovertilt 32/1/2, in_windowcoverup
      // 32/1/3, in_windowcoverdown 32/1/4, in_windowcoverupdownstop 32/1/5. The two readbacks
      // follow: attr_windowcoverlift 32/1/6 and attr_windowcovertilt 32/1/7. The attributes give
      // windowcovertilt 75 and windowcoverlift 100 as JSON numbers, keyed by the attr_ names
      // without prefix and suffix.
      string value9 = "      {\r\n" +
                      "        \"linkquality\": 207,\r\n" +
                      "        \"updatetime\": 1692336624,\r\n" +
                      "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":514,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,258,2821],\\\"Endpoint\\\":5},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                      "        \"manufacturer\": \"JaldeMex\",\r\n" +
                      "        \"profileversion\": 0,\r\n" +
                      "        \"model\": \"PUCK/SHUTTER/1\",\r\n" +
                      "        \"hwversion\": 1,\r\n" +
                      "        \"firmwareversion\": \"002.010.000 R\",\r\n" +
                      "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":2519,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":2519,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                      "        \"nwkaddr\": 2519,\r\n" +
                      "        \"mapping\": \"{\\\"in_windowcoverup_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"in_windowcoverupdownstop_addr\\\":\\\"32\\\\/1\\\\/5\\\",\\\"in_windowcoverlift_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"attr_windowcovertilt_addr\\\":\\\"32\\\\/1\\\\/7\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"location\\\":\\\"TestLocation\\\",\\\"in_windowcovertilt_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"in_windowcoverdown_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"attr_windowcoverlift_addr\\\":\\\"32\\\\/1\\\\/6\\\"}\",\r\n" +
                      "        \"leave\": 0,\r\n" +
                      "        \"location\": \"TestLocation\",\r\n" +
                      "        \"ieeeaddr\": \"cc86ecfffea923dc\",\r\n" +
                      "        \"name\": \"TestName\",\r\n" +
                      "        \"attributes\": \"{\\\"windowcovertilt\\\":75,\\\"windowcoverlift\\\":100}\"\r\n" +
                      "      }";

      // Endpoint 10 plus the 242 block. This entry has no profileversion key at all, so the
      // matching model member keeps its default, while every other entry supplies one. Its
      // InClusterList ends in 64513 where the similar entries have 64516. The mapping pairs
      // in_onoff_addr_10 at 32/1/1 with attr_onoff_addr_10 at 32/1/2, and attributes is the
      // empty-array text []. The indentation is four spaces instead of eight, which has no effect
      // on parsing.
      string value10 = "    {\r\n" +
                       "      \"updatetime\": 1670002658,\r\n" +
                       "      \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":256,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,2821,64513],\\\"Endpoint\\\":10},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "      \"manufacturer\": \"JaldeMex\",\r\n" +
                       "      \"linkquality\": 120,\r\n" +
                       "      \"model\": \"E8331SRY800ZB\",\r\n" +
                       "      \"hwversion\": 0,\r\n" +
                       "      \"firmwareversion\": \"SW1.R.03.03.01\",\r\n" +
                       "      \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":50932,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":50932,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "      \"nwkaddr\": 50932,\r\n" +
                       "      \"mapping\": \"{\\\"location\\\":\\\"TestLocation\\\",\\\"attr_onoff_addr_10\\\":\\\"32\\\\/1\\\\/2\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"in_onoff_addr_10\\\":\\\"32\\\\/1\\\\/1\\\"}\",\r\n" +
                       "      \"leave\": 0,\r\n" +
                       "      \"location\": \"TestLocation\",\r\n" +
                       "      \"ieeeaddr\": \"000d6ffffebf6e92\",\r\n" +
                       "      \"name\": \"TestName\",\r\n" +
                       "      \"attributes\": \"[]\"\r\n" +
                       "    }";

      // Endpoints 10 and 11 plus 242. Endpoint 11 has an empty OutClusterList and lacks 64516 in
      // its InClusterList. Each endpoint gets an in and an attr address: 10 takes 32/1/1 and
      // 32/1/2, and 11 takes 32/1/3 and 32/1/4. The attributes hold only onoff_10 false. An
      // attributes object can therefore cover just some of the mapped endpoints, and a reader
      // looking up onoff_11 here finds nothing.
      string value43 = "    {\r\n" +
                       "        \"linkquality\": 185,\r\n" +
                       "        \"updatetime\": 1688470781,\r\n" +
                       "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":256,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,2821,64516],\\\"Endpoint\\\":10},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":256,\\\"OutClusterList\\\":[],\\\"InClusterList\\\":[0,3,4,5,6,2821],\\\"Endpoint\\\":11},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "        \"manufacturer\": \"JaldeMex\",\r\n" +
                       "        \"profileversion\": 0,\r\n" +
                       "        \"model\": \"E8332SRY800ZB\",\r\n" +
                       "        \"hwversion\": 0,\r\n" +
                       "        \"firmwareversion\": \"SW2.R.04.03.02\",\r\n" +
                       "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":12582,\\\"SrcAddr\\\":12582,\\\"MaxInTransferSize\\\":82,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxOutTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "        \"nwkaddr\": 12582,\r\n" +
                       "        \"mapping\": \"{\\\"attr_onoff_addr_10\\\":\\\"32\\\\/1\\\\/2\\\",\\\"attr_onoff_addr_11\\\":\\\"32\\\\/1\\\\/4\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"in_onoff_addr_11\\\":\\\"32\\\\/1\\\\/3\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"in_onoff_addr_10\\\":\\\"32\\\\/1\\\\/1\\\"}\",\r\n" +
                       "        \"leave\": 0,\r\n" +
                       "        \"location\": \"TestLocation\",\r\n" +
                       "        \"ieeeaddr\": \"804b50fffec848f9\",\r\n" +
                       "        \"name\": \"TestName\",\r\n" +
                       "        \"attributes\": \"{\\\"onoff_10\\\":false}\"\r\n" +
                       "      }";

      // Three endpoints, 10, 11 and 12. DeviceVersion is 1 on every block, including 242.
      // Addresses follow a two-per-endpoint pattern: for the k-th endpoint, counting from 0,
      // in_onoff is 2k+1 and attr_onoff is 2k+2. That gives 10 → 32/1/1 and 32/1/2, 11 → 32/1/3
      // and 32/1/4, and 12 → 32/1/5 and 32/1/6, matching the keys even though they are listed out
      // of order. attributes is [].
      string value44 = "    {\r\n" +
                       "        \"linkquality\": 167,\r\n" +
                       "        \"updatetime\": 1691059692,\r\n" +
                       "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":256,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,2821,64516],\\\"Endpoint\\\":10},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":256,\\\"OutClusterList\\\":[],\\\"InClusterList\\\":[0,3,4,5,6,2821],\\\"Endpoint\\\":11},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":256,\\\"OutClusterList\\\":[],\\\"InClusterList\\\":[0,3,4,5,6,2821],\\\"Endpoint\\\":12},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "        \"manufacturer\": \"JaldeMex\",\r\n" +
                       "        \"profileversion\": 0,\r\n" +
                       "        \"model\": \"E8333SRY800ZB\",\r\n" +
                       "        \"hwversion\": 0,\r\n" +
                       "        \"firmwareversion\": \"SW3.R.05.05.03\",\r\n" +
                       "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":35445,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":35445,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "        \"nwkaddr\": 35445,\r\n" +
                       "        \"mapping\": \"{\\\"in_onoff_addr_11\\\":\\\"32\\\\/1\\\\/3\\\",\\\"attr_onoff_addr_10\\\":\\\"32\\\\/1\\\\/2\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"attr_onoff_addr_11\\\":\\\"32\\\\/1\\\\/4\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"attr_onoff_addr_12\\\":\\\"32\\\\/1\\\\/6\\\",\\\"in_onoff_addr_12\\\":\\\"32\\\\/1\\\\/5\\\",\\\"in_onoff_addr_10\\\":\\\"32\\\\/1\\\\/1\\\"}\",\r\n" +
                       "        \"leave\": 0,\r\n" +
                       "        \"location\": \"TestLocation\",\r\n" +
                       "        \"ieeeaddr\": \"cc86ecfffea94367\",\r\n" +
                       "        \"name\": \"TestName\",\r\n" +
                       "        \"attributes\": \"[]\"\r\n" +
                       "      }";

      // Endpoint 10 with DeviceId 257 and the dimming cluster list, plus 242. The seven _10 keys
      // use the layout of value8: in_onoff 32/1/1, move 32/1/2, moveup 32/1/3, movedown 32/1/4,
      // level 32/1/5, attr_onoff 32/1/6, attr_level 32/1/7. The move rate is "51" and the level
      // transition "3". Top-level hwversion is 242 here and in value46, while most entries give 0,
      // 1 or 2. The attributes report level_10 254.
      string value45 = "    {\r\n" +
                       "        \"linkquality\": 160,\r\n" +
                       "        \"updatetime\": 1688738974,\r\n" +
                       "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":257,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,8,769,2821,64516],\\\"Endpoint\\\":10},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "        \"manufacturer\": \"JaldeMex\",\r\n" +
                       "        \"profileversion\": 0,\r\n" +
                       "        \"model\": \"E8331DST300ZB\",\r\n" +
                       "        \"hwversion\": 242,\r\n" +
                       "        \"firmwareversion\": \"DM1.R.05.05.01\",\r\n" +
                       "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":19855,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":19855,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "        \"nwkaddr\": 19855,\r\n" +
                       "        \"mapping\": \"{\\\"attr_onoff_addr_10\\\":\\\"32\\\\/1\\\\/6\\\",\\\"in_levelctrl_level_addr_10\\\":\\\"32\\\\/1\\\\/5\\\",\\\"in_levelctrl_move_rate_10\\\":\\\"51\\\",\\\"in_levelctrl_movedown_addr_10\\\":\\\"32\\\\/1\\\\/4\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"in_levelctrl_level_trans_10\\\":\\\"3\\\",\\\"attr_level_addr_10\\\":\\\"32\\\\/1\\\\/7\\\",\\\"in_levelctrl_move_addr_10\\\":\\\"32\\\\/1\\\\/2\\\",\\\"in_levelctrl_moveup_addr_10\\\":\\\"32\\\\/1\\\\/3\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"in_onoff_addr_10\\\":\\\"32\\\\/1\\\\/1\\\"}\",\r\n" +
                       "        \"leave\": 0,\r\n" +
                       "        \"location\": \"TestLocation\",\r\n" +
                       "        \"ieeeaddr\": \"804b50fffedd4780\",\r\n" +
                       "        \"name\": \"TestName\",\r\n" +
                       "        \"attributes\": \"{\\\"level_10\\\":254}\"\r\n" +
                       "      }";

      // Two dimming endpoints, 10 and 11. Each has the seven-key block of value45, and endpoint
      // 11's addresses are endpoint 10's plus 7: in_onoff 1→8, move 2→9, moveup 3→10, movedown
      // 4→11, level 5→12, attr_onoff 6→13, attr_level 7→14. The two endpoints are tuned
      // separately. Endpoint 11 uses move_rate "52" and level_trans "4", while endpoint 10 keeps
      // "51" and "3". The attributes report level_10 and level_11 both as 254.
      string value46 = "    {\r\n" +
                       "        \"linkquality\": 160,\r\n" +
                       "        \"updatetime\": 1688618826,\r\n" +
                       "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":257,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,8,769,2821,64516],\\\"Endpoint\\\":10},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":257,\\\"OutClusterList\\\":[],\\\"InClusterList\\\":[0,3,4,5,6,8,769,2821,64516],\\\"Endpoint\\\":11},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "        \"manufacturer\": \"JaldeMex\",\r\n" +
                       "        \"profileversion\": 0,\r\n" +
                       "        \"model\": \"E8332DST350ZB\",\r\n" +
                       "        \"hwversion\": 242,\r\n" +
                       "        \"firmwareversion\": \"DM2.R.05.05.01\",\r\n" +
                       "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":946,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":946,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "        \"nwkaddr\": 946,\r\n" +
                       "        \"mapping\": \"{\\\"attr_onoff_addr_10\\\":\\\"32\\\\/1\\\\/6\\\",\\\"in_levelctrl_movedown_addr_11\\\":\\\"32\\\\/1\\\\/11\\\",\\\"in_levelctrl_level_addr_10\\\":\\\"32\\\\/1\\\\/5\\\",\\\"in_levelctrl_move_rate_10\\\":\\\"51\\\",\\\"attr_onoff_addr_11\\\":\\\"32\\\\/1\\\\/13\\\",\\\"attr_level_addr_10\\\":\\\"32\\\\/1\\\\/7\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"attr_level_addr_11\\\":\\\"32\\\\/1\\\\/14\\\",\\\"in_levelctrl_moveup_addr_11\\\":\\\"32\\\\/1\\\\/10\\\",\\\"in_levelctrl_level_trans_11\\\":\\\"4\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"in_levelctrl_move_addr_11\\\":\\\"32\\\\/1\\\\/9\\\",\\\"in_levelctrl_movedown_addr_10\\\":\\\"32\\\\/1\\\\/4\\\",\\\"in_onoff_addr_11\\\":\\\"32\\\\/1\\\\/8\\\",\\\"in_levelctrl_level_addr_11\\\":\\\"32\\\\/1\\\\/12\\\",\\\"in_levelctrl_move_addr_10\\\":\\\"32\\\\/1\\\\/2\\\",\\\"in_levelctrl_move_rate_11\\\":\\\"52\\\",\\\"in_levelctrl_moveup_addr_10\\\":\\\"32\\\\/1\\\\/3\\\",\\\"in_levelctrl_level_trans_10\\\":\\\"3\\\",\\\"in_onoff_addr_10\\\":\\\"32\\\\/1\\\\/1\\\"}\",\r\n" +
                       "        \"leave\": 0,\r\n" +
                       "        \"location\": \"TestLocation\",\r\n" +
                       "        \"ieeeaddr\": \"84b4dbfffee45e8b\",\r\n" +
                       "        \"name\": \"TestName\",\r\n" +
                       "        \"attributes\": \"{\\\"level_10\\\":254,\\\"level_11\\\":254}\"\r\n" +
                       "      }";

      // Endpoint 10 with DeviceId 3 and an InClusterList that has 8 but not 769, plus 242. The
      // mapping is the same seven-key _10 block as value45, with identical addresses and rates. So
      // DeviceId and the cluster lists can differ while the mapping text stays the same. The
      // attributes give both onoff_10 false and level_10 127; value45 gave only a level.
      string value47 = "    {\r\n" +
                       "        \"linkquality\": 120,\r\n" +
                       "        \"updatetime\": 1691064254,\r\n" +
                       "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":3,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,8,2821,64516],\\\"Endpoint\\\":10},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "        \"manufacturer\": \"JaldeMex\",\r\n" +
                       "        \"profileversion\": 0,\r\n" +
                       "        \"model\": \"E8331SCN200ZB\",\r\n" +
                       "        \"hwversion\": 0,\r\n" +
                       "        \"firmwareversion\": \"CS1.R.05.05.20\",\r\n" +
                       "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":11927,\\\"SrcAddr\\\":11927,\\\"MaxInTransferSize\\\":82,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxOutTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "        \"nwkaddr\": 11927,\r\n" +
                       "        \"mapping\": \"{\\\"attr_onoff_addr_10\\\":\\\"32\\\\/1\\\\/6\\\",\\\"in_levelctrl_level_addr_10\\\":\\\"32\\\\/1\\\\/5\\\",\\\"in_levelctrl_move_rate_10\\\":\\\"51\\\",\\\"in_levelctrl_movedown_addr_10\\\":\\\"32\\\\/1\\\\/4\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"in_levelctrl_level_trans_10\\\":\\\"3\\\",\\\"attr_level_addr_10\\\":\\\"32\\\\/1\\\\/7\\\",\\\"in_levelctrl_move_addr_10\\\":\\\"32\\\\/1\\\\/2\\\",\\\"in_levelctrl_moveup_addr_10\\\":\\\"32\\\\/1\\\\/3\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"in_onoff_addr_10\\\":\\\"32\\\\/1\\\\/1\\\"}\",\r\n" +
                       "        \"leave\": 0,\r\n" +
                       "        \"location\": \"TestLocation\",\r\n" +
                       "        \"ieeeaddr\": \"000d6ffffec9d1cb\",\r\n" +
                       "        \"name\": \"TestName\",\r\n" +
                       "        \"attributes\": \"{\\\"onoff_10\\\":false,\\\"level_10\\\":127}\"\r\n" +
                       "      }";

      // Two endpoints, 10 and 11, both DeviceId 3. Endpoint 11 has an empty OutClusterList and a
      // shorter InClusterList. The mapping has the same plus-7 layout as value46, 32/1/1 to 32/1/7
      // for 10 and 32/1/8 to 32/1/14 for 11. Here endpoint 11 uses "3" and "51", the same values
      // as endpoint 10. The attributes carry onoff and level for both endpoints: onoff_11 false,
      // level_11 1, onoff_10 false, level_10 127.
      string value48 = "    {\r\n" +
                       "        \"linkquality\": 167,\r\n" +
                       "        \"updatetime\": 1691066067,\r\n" +
                       "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":3,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,8,2821,64516],\\\"Endpoint\\\":10},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":3,\\\"OutClusterList\\\":[],\\\"InClusterList\\\":[0,3,4,5,6,8],\\\"Endpoint\\\":11},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "        \"manufacturer\": \"JaldeMex\",\r\n" +
                       "        \"profileversion\": 0,\r\n" +
                       "        \"model\": \"E8332SCN300ZB\",\r\n" +
                       "        \"hwversion\": 0,\r\n" +
                       "        \"firmwareversion\": \"CS2.R.05.05.20\",\r\n" +
                       "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":42245,\\\"SrcAddr\\\":42245,\\\"MaxInTransferSize\\\":82,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxOutTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "        \"nwkaddr\": 42245,\r\n" +
                       "        \"mapping\": \"{\\\"attr_onoff_addr_10\\\":\\\"32\\\\/1\\\\/6\\\",\\\"in_levelctrl_movedown_addr_11\\\":\\\"32\\\\/1\\\\/11\\\",\\\"in_levelctrl_level_addr_10\\\":\\\"32\\\\/1\\\\/5\\\",\\\"in_levelctrl_move_rate_10\\\":\\\"51\\\",\\\"attr_onoff_addr_11\\\":\\\"32\\\\/1\\\\/13\\\",\\\"attr_level_addr_10\\\":\\\"32\\\\/1\\\\/7\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"attr_level_addr_11\\\":\\\"32\\\\/1\\\\/14\\\",\\\"in_levelctrl_moveup_addr_11\\\":\\\"32\\\\/1\\\\/10\\\",\\\"in_levelctrl_level_trans_11\\\":\\\"3\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"in_levelctrl_move_addr_11\\\":\\\"32\\\\/1\\\\/9\\\",\\\"in_levelctrl_movedown_addr_10\\\":\\\"32\\\\/1\\\\/4\\\",\\\"in_onoff_addr_11\\\":\\\"32\\\\/1\\\\/8\\\",\\\"in_levelctrl_level_addr_11\\\":\\\"32\\\\/1\\\\/12\\\",\\\"in_levelctrl_move_addr_10\\\":\\\"32\\\\/1\\\\/2\\\",\\\"in_levelctrl_move_rate_11\\\":\\\"51\\\",\\\"in_levelctrl_moveup_addr_10\\\":\\\"32\\\\/1\\\\/3\\\",\\\"in_levelctrl_level_trans_10\\\":\\\"3\\\",\\\"in_onoff_addr_10\\\":\\\"32\\\\/1\\\\/1\\\"}\",\r\n" +
                       "        \"leave\": 0,\r\n" +
                       "        \"location\": \"TestLocation\",\r\n" +
                       "        \"ieeeaddr\": \"60a423fffe73a9a4\",\r\n" +
                       "        \"name\": \"TestName\",\r\n" +
                       "        \"attributes\": \"{\\\"onoff_11\\\":false,\\\"level_11\\\":1,\\\"onoff_10\\\":false,\\\"level_10\\\":127}\"\r\n" +
                       "      }";

      // Endpoints 1 and 2 switch-style, 21 and 22 paired, plus 242. The mapping interleaves them:
      // in_onoff_1 32/1/1, attr_onoff_1 32/1/2, out_onoff_21 32/1/3, in_onoff_2 32/1/4,
      // attr_onoff_2 32/1/5, out_onoff_22 32/1/6. Endpoint 21 follows endpoint 1's pair, and 22
      // follows endpoint 2's. Its mapping tags is a JSON null rather than an array, so readers of
      // the mapping text must handle null, an array, and no key at all. attributes is [].
      string value49 = "      {\r\n" +
                       "        \"linkquality\": 156,\r\n" +
                       "        \"updatetime\": 1692700232,\r\n" +
                       "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":256,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,2821],\\\"Endpoint\\\":1},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":256,\\\"OutClusterList\\\":[],\\\"InClusterList\\\":[0,3,4,5,6,2821],\\\"Endpoint\\\":2},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":22},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "        \"manufacturer\": \"JaldeMex\",\r\n" +
                       "        \"profileversion\": 0,\r\n" +
                       "        \"model\": \"2GANG/SWITCH/2\",\r\n" +
                       "        \"hwversion\": 2,\r\n" +
                       "        \"firmwareversion\": \"002.010.001 R\",\r\n" +
                       "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":39896,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":39896,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "        \"nwkaddr\": 39896,\r\n" +
                       "        \"mapping\": \"{\\\"out_onoff_addr_21\\\":\\\"32\\\\/1\\\\/3\\\",\\\"attr_onoff_addr_1\\\":\\\"32\\\\/1\\\\/2\\\",\\\"in_onoff_addr_1\\\":\\\"32\\\\/1\\\\/1\\\",\\\"attr_onoff_addr_2\\\":\\\"32\\\\/1\\\\/5\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"out_onoff_addr_22\\\":\\\"32\\\\/1\\\\/6\\\",\\\"in_onoff_addr_2\\\":\\\"32\\\\/1\\\\/4\\\",\\\"tags\\\":null}\",\r\n" +
                       "        \"leave\": 0,\r\n" +
                       "        \"location\": \"TestLocation\",\r\n" +
                       "        \"ieeeaddr\": \"540f57fffe373d63\",\r\n" +
                       "        \"name\": \"TestName - Light\",\r\n" +
                       "        \"attributes\": \"[]\"\r\n" +
                       "      }";

      // Same endpoints, nwkaddr and nodedesc as value49; value49 to value52 all share nwkaddr
      // 39896 and differ in ieeeaddr. Each paired endpoint now takes three addresses: 1 → 32/1/1
      // and 32/1/2; 21 → onoff 32/1/3, move 32/1/4, level 32/1/5; 2 → 32/1/6 and 32/1/7; 22 →
      // onoff 32/1/8, move 32/1/9, level 32/1/10. Step sizes differ, "1" for 21 and "2" for 22.
      // Both switchaction values are 1, and onoff_1 is true.
      string value50 = "      {\r\n" +
                       "        \"linkquality\": 116,\r\n" +
                       "        \"updatetime\": 1692786048,\r\n" +
                       "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":256,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,2821],\\\"Endpoint\\\":1},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":256,\\\"OutClusterList\\\":[],\\\"InClusterList\\\":[0,3,4,5,6,2821],\\\"Endpoint\\\":2},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":22},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "        \"manufacturer\": \"JaldeMex\",\r\n" +
                       "        \"profileversion\": 0,\r\n" +
                       "        \"model\": \"2GANG/SWITCH/2\",\r\n" +
                       "        \"hwversion\": 2,\r\n" +
                       "        \"firmwareversion\": \"002.010.001 R\",\r\n" +
                       "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":39896,\\\"SrcAddr\\\":39896,\\\"MaxInTransferSize\\\":82,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxOutTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "        \"nwkaddr\": 39896,\r\n" +
                       "        \"mapping\": \"{\\\"in_onoff_addr_1\\\":\\\"32\\\\/1\\\\/1\\\",\\\"attr_onoff_addr_2\\\":\\\"32\\\\/1\\\\/7\\\",\\\"out_levelctrl_step_size_22\\\":\\\"2\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"out_levelctrl_move_addr_22\\\":\\\"32\\\\/1\\\\/9\\\",\\\"out_onoff_addr_22\\\":\\\"32\\\\/1\\\\/8\\\",\\\"out_onoff_addr_21\\\":\\\"32\\\\/1\\\\/3\\\",\\\"attr_onoff_addr_1\\\":\\\"32\\\\/1\\\\/2\\\",\\\"in_onoff_addr_2\\\":\\\"32\\\\/1\\\\/6\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"out_levelctrl_move_addr_21\\\":\\\"32\\\\/1\\\\/4\\\",\\\"out_levelctrl_level_addr_21\\\":\\\"32\\\\/1\\\\/5\\\",\\\"out_levelctrl_step_size_21\\\":\\\"1\\\",\\\"out_levelctrl_level_addr_22\\\":\\\"32\\\\/1\\\\/10\\\"}\",\r\n" +
                       "        \"leave\": 0,\r\n" +
                       "        \"location\": \"TestLocation\",\r\n" +
                       "        \"ieeeaddr\": \"540f57fffe373d64\",\r\n" +
                       "        \"name\": \"TestName - Dimmer\",\r\n" +
                       "        \"attributes\": \"{\\\"onoff_2\\\":false,\\\"switchaction_22\\\":1,\\\"onoff_1\\\":true,\\\"switchaction_21\\\":1}\"\r\n" +
                       "      }";

      // Window-covering version of the same two-switch layout. Endpoint 21 takes updown 32/1/3,
      // bool_updown 32/1/4 and bool_stop 32/1/5. Endpoint 2's in and attr move to 32/1/6 and
      // 32/1/7, and endpoint 22 takes 32/1/8, 32/1/9 and 32/1/10. The layout is therefore the same
      // as value50 with window-covering keys in place of on-off and level keys. Both switchaction
      // values are 2, matching the pairing at value13.
      string value51 = "      {\r\n" +
                       "        \"linkquality\": 120,\r\n" +
                       "        \"updatetime\": 1692784753,\r\n" +
                       "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":256,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,2821],\\\"Endpoint\\\":1},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":256,\\\"OutClusterList\\\":[],\\\"InClusterList\\\":[0,3,4,5,6,2821],\\\"Endpoint\\\":2},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":22},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "        \"manufacturer\": \"JaldeMex\",\r\n" +
                       "        \"profileversion\": 0,\r\n" +
                       "        \"model\": \"2GANG/SWITCH/2\",\r\n" +
                       "        \"hwversion\": 2,\r\n" +
                       "        \"firmwareversion\": \"002.010.001 R\",\r\n" +
                       "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":39896,\\\"SrcAddr\\\":39896,\\\"MaxInTransferSize\\\":82,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxOutTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "        \"nwkaddr\": 39896,\r\n" +
                       "        \"mapping\": \"{\\\"out_windowcovering_bool_updown_addr_21\\\":\\\"32\\\\/1\\\\/4\\\",\\\"in_onoff_addr_1\\\":\\\"32\\\\/1\\\\/1\\\",\\\"out_windowcovering_updown_addr_21\\\":\\\"32\\\\/1\\\\/3\\\",\\\"out_windowcovering_bool_updown_addr_22\\\":\\\"32\\\\/1\\\\/9\\\",\\\"out_windowcovering_bool_stop_addr_22\\\":\\\"32\\\\/1\\\\/10\\\",\\\"attr_onoff_addr_1\\\":\\\"32\\\\/1\\\\/2\\\",\\\"out_windowcovering_bool_stop_addr_21\\\":\\\"32\\\\/1\\\\/5\\\",\\\"attr_onoff_addr_2\\\":\\\"32\\\\/1\\\\/7\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"out_windowcovering_updown_addr_22\\\":\\\"32\\\\/1\\\\/8\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"in_onoff_addr_2\\\":\\\"32\\\\/1\\\\/6\\\"}\",\r\n" +
                       "        \"leave\": 0,\r\n" +
                       "        \"location\": \"TestLocation\",\r\n" +
                       "        \"ieeeaddr\": \"540f57fffe373d65\",\r\n" +
                       "        \"name\": \"TestName - Standard Shutter\",\r\n" +
                       "        \"attributes\": \"{\\\"onoff_2\\\":false,\\\"switchaction_22\\\":2,\\\"onoff_1\\\":true,\\\"switchaction_21\\\":2}\"\r\n" +
                       "      }";

      // Scene version of the two-switch layout. Each paired endpoint needs only one address, so
      // endpoint 21's out_scene takes 32/1/3 and endpoint 22's takes 32/1/6, and the in and attr
      // pairs keep 32/1/1, 32/1/2, 32/1/4 and 32/1/5, exactly the positions value49 used for
      // out_onoff. In this mapping tags is the first key; key position inside the mapping text has
      // no effect. Both switchaction values are 4.
      string value52 = "      {\r\n" +
                       "        \"linkquality\": 120,\r\n" +
                       "        \"updatetime\": 1692785183,\r\n" +
                       "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":256,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,2821],\\\"Endpoint\\\":1},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":256,\\\"OutClusterList\\\":[],\\\"InClusterList\\\":[0,3,4,5,6,2821],\\\"Endpoint\\\":2},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":22},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "        \"manufacturer\": \"JaldeMex\",\r\n" +
                       "        \"profileversion\": 0,\r\n" +
                       "        \"model\": \"2GANG/SWITCH/2\",\r\n" +
                       "        \"hwversion\": 2,\r\n" +
                       "        \"firmwareversion\": \"002.010.001 R\",\r\n" +
                       "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":39896,\\\"SrcAddr\\\":39896,\\\"MaxInTransferSize\\\":82,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxOutTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "        \"nwkaddr\": 39896,\r\n" +
                       "        \"mapping\": \"{\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"attr_onoff_addr_1\\\":\\\"32\\\\/1\\\\/2\\\",\\\"in_onoff_addr_1\\\":\\\"32\\\\/1\\\\/1\\\",\\\"attr_onoff_addr_2\\\":\\\"32\\\\/1\\\\/5\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"out_scene_addr_21\\\":\\\"32\\\\/1\\\\/3\\\",\\\"in_onoff_addr_2\\\":\\\"32\\\\/1\\\\/4\\\",\\\"out_scene_addr_22\\\":\\\"32\\\\/1\\\\/6\\\"}\",\r\n" +
                       "        \"leave\": 0,\r\n" +
                       "        \"location\": \"TestLocation\",\r\n" +
                       "        \"ieeeaddr\": \"540f57fffe373d66\",\r\n" +
                       "        \"name\": \"TestName - Scene\",\r\n" +
                       "        \"attributes\": \"{\\\"onoff_2\\\":false,\\\"switchaction_22\\\":4,\\\"onoff_1\\\":true,\\\"switchaction_21\\\":4}\"\r\n" +
                       "      }";

      // Endpoint 3 dimming, plus paired 21 and 22, plus 242. Endpoint 3 takes the seven-address
      // block 32/1/1 to 32/1/7 described at value8. out_onoff_21 and out_onoff_22 then follow at
      // 32/1/8 and 32/1/9. value53 to value56 all use this prefix, so only their out_ keys after
      // 32/1/7 differ. The attributes mix endpoint 3's state, level_3 254 and onoff_3 true, with
      // switchaction 0 for both paired endpoints.
      string value53 = "      {\r\n" +
                       "        \"linkquality\": 200,\r\n" +
                       "        \"updatetime\": 1692368968,\r\n" +
                       "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":257,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,8,769,2821],\\\"Endpoint\\\":3},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":22},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "        \"manufacturer\": \"JaldeMex\",\r\n" +
                       "        \"profileversion\": 0,\r\n" +
                       "        \"model\": \"2GANG/DALI/1\",\r\n" +
                       "        \"hwversion\": 2,\r\n" +
                       "        \"firmwareversion\": \"002.010.001 R\",\r\n" +
                       "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":15250,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":15250,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "        \"nwkaddr\": 15250,\r\n" +
                       "        \"mapping\": \"{\\\"in_levelctrl_level_trans_3\\\":\\\"3\\\",\\\"in_levelctrl_move_addr_3\\\":\\\"32\\\\/1\\\\/2\\\",\\\"attr_level_addr_3\\\":\\\"32\\\\/1\\\\/7\\\",\\\"in_levelctrl_movedown_addr_3\\\":\\\"32\\\\/1\\\\/4\\\",\\\"in_onoff_addr_3\\\":\\\"32\\\\/1\\\\/1\\\",\\\"in_levelctrl_move_rate_3\\\":\\\"51\\\",\\\"out_onoff_addr_22\\\":\\\"32\\\\/1\\\\/9\\\",\\\"out_onoff_addr_21\\\":\\\"32\\\\/1\\\\/8\\\",\\\"in_levelctrl_level_addr_3\\\":\\\"32\\\\/1\\\\/5\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"attr_onoff_addr_3\\\":\\\"32\\\\/1\\\\/6\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"in_levelctrl_moveup_addr_3\\\":\\\"32\\\\/1\\\\/3\\\"}\",\r\n" +
                       "        \"leave\": 0,\r\n" +
                       "        \"location\": \"TestLocation\",\r\n" +
                       "        \"ieeeaddr\": \"540f57fffe373d73\",\r\n" +
                       "        \"name\": \"TestName - Light\",\r\n" +
                       "        \"attributes\": \"{\\\"level_3\\\":254,\\\"switchaction_22\\\":0,\\\"onoff_3\\\":true,\\\"switchaction_21\\\":0}\"\r\n" +
                       "      }";

      // Dimming version of the value53 layout. After endpoint 3's block, endpoint 21 takes onoff
      // 32/1/8, move 32/1/9 and level 32/1/10 with step size "4". Endpoint 22 takes onoff 32/1/11,
      // move 32/1/12 and level 32/1/13 with step size "5". So each paired dimming endpoint uses
      // three consecutive addresses, starting right after the local block. Both switchaction
      // values are 1, and onoff_3 is false here.
      string value54 = "      {\r\n" +
                       "        \"linkquality\": 112,\r\n" +
                       "        \"updatetime\": 1692426921,\r\n" +
                       "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":257,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,8,769,2821],\\\"Endpoint\\\":3},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":22},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "        \"manufacturer\": \"JaldeMex\",\r\n" +
                       "        \"profileversion\": 0,\r\n" +
                       "        \"model\": \"2GANG/DALI/1\",\r\n" +
                       "        \"hwversion\": 2,\r\n" +
                       "        \"firmwareversion\": \"002.010.001 R\",\r\n" +
                       "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":15250,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":15250,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "        \"nwkaddr\": 15250,\r\n" +
                       "        \"mapping\": \"{\\\"in_levelctrl_level_trans_3\\\":\\\"3\\\",\\\"attr_level_addr_3\\\":\\\"32\\\\/1\\\\/7\\\",\\\"in_onoff_addr_3\\\":\\\"32\\\\/1\\\\/1\\\",\\\"out_levelctrl_level_addr_21\\\":\\\"32\\\\/1\\\\/10\\\",\\\"in_levelctrl_level_addr_3\\\":\\\"32\\\\/1\\\\/5\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"out_levelctrl_step_size_21\\\":\\\"4\\\",\\\"out_onoff_addr_22\\\":\\\"32\\\\/1\\\\/11\\\",\\\"in_levelctrl_movedown_addr_3\\\":\\\"32\\\\/1\\\\/4\\\",\\\"out_levelctrl_step_size_22\\\":\\\"5\\\",\\\"out_levelctrl_level_addr_22\\\":\\\"32\\\\/1\\\\/13\\\",\\\"in_levelctrl_move_rate_3\\\":\\\"51\\\",\\\"out_onoff_addr_21\\\":\\\"32\\\\/1\\\\/8\\\",\\\"in_levelctrl_move_addr_3\\\":\\\"32\\\\/1\\\\/2\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"out_levelctrl_move_addr_21\\\":\\\"32\\\\/1\\\\/9\\\",\\\"attr_onoff_addr_3\\\":\\\"32\\\\/1\\\\/6\\\",\\\"out_levelctrl_move_addr_22\\\":\\\"32\\\\/1\\\\/12\\\",\\\"in_levelctrl_moveup_addr_3\\\":\\\"32\\\\/1\\\\/3\\\"}\",\r\n" +
                       "        \"leave\": 0,\r\n" +
                       "        \"location\": \"TestLocation\",\r\n" +
                       "        \"ieeeaddr\": \"540f57fffe373d74\",\r\n" +
                       "        \"name\": \"TestName - Dimmer\",\r\n" +
                       "        \"attributes\": \"{\\\"level_3\\\":254,\\\"switchaction_22\\\":1,\\\"onoff_3\\\":false,\\\"switchaction_21\\\":1}\"\r\n" +
                       "      }";

      // Window-covering version of the value53 layout. Endpoint 21 takes updown 32/1/8,
      // bool_updown 32/1/9 and bool_stop 32/1/10. Endpoint 22 takes updown 32/1/11, bool_updown
      // 32/1/12 and bool_stop 32/1/13. This entry moves to nwkaddr 41336, which it shares with
      // value56, while value53 and value54 share 15250. The attributes report level_3 254, onoff_3
      // true and switchaction 2 for both paired endpoints.
      string value55 = "      {\r\n" +
                       "        \"linkquality\": 182,\r\n" +
                       "        \"updatetime\": 1692699410,\r\n" +
                       "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":257,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,8,769,2821],\\\"Endpoint\\\":3},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":22},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "        \"manufacturer\": \"JaldeMex\",\r\n" +
                       "        \"profileversion\": 0,\r\n" +
                       "        \"model\": \"2GANG/DALI/1\",\r\n" +
                       "        \"hwversion\": 2,\r\n" +
                       "        \"firmwareversion\": \"002.010.001 R\",\r\n" +
                       "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":41336,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":41336,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "        \"nwkaddr\": 41336,\r\n" +
                       "        \"mapping\": \"{\\\"in_levelctrl_level_trans_3\\\":\\\"3\\\",\\\"attr_level_addr_3\\\":\\\"32\\\\/1\\\\/7\\\",\\\"in_onoff_addr_3\\\":\\\"32\\\\/1\\\\/1\\\",\\\"out_windowcovering_bool_stop_addr_21\\\":\\\"32\\\\/1\\\\/10\\\",\\\"in_levelctrl_level_addr_3\\\":\\\"32\\\\/1\\\\/5\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"in_levelctrl_move_addr_3\\\":\\\"32\\\\/1\\\\/2\\\",\\\"out_windowcovering_updown_addr_21\\\":\\\"32\\\\/1\\\\/8\\\",\\\"in_levelctrl_movedown_addr_3\\\":\\\"32\\\\/1\\\\/4\\\",\\\"in_levelctrl_move_rate_3\\\":\\\"51\\\",\\\"out_windowcovering_bool_stop_addr_22\\\":\\\"32\\\\/1\\\\/13\\\",\\\"out_windowcovering_bool_updown_addr_22\\\":\\\"32\\\\/1\\\\/12\\\",\\\"out_windowcovering_bool_updown_addr_21\\\":\\\"32\\\\/1\\\\/9\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"out_windowcovering_updown_addr_22\\\":\\\"32\\\\/1\\\\/11\\\",\\\"attr_onoff_addr_3\\\":\\\"32\\\\/1\\\\/6\\\",\\\"in_levelctrl_moveup_addr_3\\\":\\\"32\\\\/1\\\\/3\\\"}\",\r\n" +
                       "        \"leave\": 0,\r\n" +
                       "        \"location\": \"TestLocation\",\r\n" +
                       "        \"ieeeaddr\": \"540f57fffe373d75\",\r\n" +
                       "        \"name\": \"TestName - Standard Shutter\",\r\n" +
                       "        \"attributes\": \"{\\\"level_3\\\":254,\\\"switchaction_22\\\":2,\\\"onoff_3\\\":true,\\\"switchaction_21\\\":2}\"\r\n" +
                       "      }";

      // Scene version of the value53 layout, sharing nwkaddr 41336 with value55. Endpoint 21's
      // out_scene takes 32/1/8 and endpoint 22's takes 32/1/9, the same positions value53 gives
      // out_onoff. The attributes list onoff_3 before the other keys; order inside the attributes
      // text, like order anywhere in JSON objects, does not matter. Both switchaction values are
      // 4, and endpoint 3 reports level 254.
      string value56 = "      {\r\n" +
                       "        \"linkquality\": 178,\r\n" +
                       "        \"updatetime\": 1692699645,\r\n" +
                       "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":257,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,8,769,2821],\\\"Endpoint\\\":3},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":22},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "        \"manufacturer\": \"JaldeMex\",\r\n" +
                       "        \"profileversion\": 0,\r\n" +
                       "        \"model\": \"2GANG/DALI/1\",\r\n" +
                       "        \"hwversion\": 2,\r\n" +
                       "        \"firmwareversion\": \"002.010.001 R\",\r\n" +
                       "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":41336,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":41336,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "        \"nwkaddr\": 41336,\r\n" +
                       "        \"mapping\": \"{\\\"in_levelctrl_level_trans_3\\\":\\\"3\\\",\\\"in_levelctrl_move_addr_3\\\":\\\"32\\\\/1\\\\/2\\\",\\\"attr_level_addr_3\\\":\\\"32\\\\/1\\\\/7\\\",\\\"in_levelctrl_movedown_addr_3\\\":\\\"32\\\\/1\\\\/4\\\",\\\"in_onoff_addr_3\\\":\\\"32\\\\/1\\\\/1\\\",\\\"in_levelctrl_move_rate_3\\\":\\\"51\\\",\\\"out_scene_addr_22\\\":\\\"32\\\\/1\\\\/9\\\",\\\"out_scene_addr_21\\\":\\\"32\\\\/1\\\\/8\\\",\\\"in_levelctrl_level_addr_3\\\":\\\"32\\\\/1\\\\/5\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"attr_onoff_addr_3\\\":\\\"32\\\\/1\\\\/6\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"in_levelctrl_moveup_addr_3\\\":\\\"32\\\\/1\\\\/3\\\"}\",\r\n" +
                       "        \"leave\": 0,\r\n" +
                       "        \"location\": \"TestLocation\",\r\n" +
                       "        \"ieeeaddr\": \"540f57fffe373d76\",\r\n" +
                       "        \"name\": \"TestName - Scene\",\r\n" +
                       "        \"attributes\": \"{\\\"onoff_3\\\":true,\\\"switchaction_22\\\":4,\\\"level_3\\\":254,\\\"switchaction_21\\\":4}\"\r\n" +
                       "      }";

      // Endpoint 3 dimming, one paired endpoint 21, and 242; value57 to value60 share this shape
      // and nwkaddr 37950. Endpoint 3 keeps the 32/1/1 to 32/1/7 block, and out_onoff_addr_21
      // follows at 32/1/8. With only one paired endpoint the attributes have only switchaction_21,
      // here 0, next to level_3 254, and there is no onoff_3. The name is the plain string
      // "Light", without the "TestName - " prefix of the value49 group.
      string value57 = "{\r\n" +
                       "    \"linkquality\": 142,\r\n" +
                       "    \"updatetime\": 1691051721,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":257,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,8,769,2821],\\\"Endpoint\\\":3},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"1GANG/1-10V/1\",\r\n" +
                       "    \"hwversion\": 2,\r\n" +
                       "    \"firmwareversion\": \"002.010.001 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":37950,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":37950,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 37950,\r\n" +
                       "    \"mapping\": \"{\\\"in_levelctrl_level_trans_3\\\":\\\"3\\\",\\\"in_levelctrl_move_addr_3\\\":\\\"32\\\\/1\\\\/2\\\",\\\"attr_level_addr_3\\\":\\\"32\\\\/1\\\\/7\\\",\\\"in_levelctrl_movedown_addr_3\\\":\\\"32\\\\/1\\\\/4\\\",\\\"in_onoff_addr_3\\\":\\\"32\\\\/1\\\\/1\\\",\\\"in_levelctrl_move_rate_3\\\":\\\"51\\\",\\\"out_onoff_addr_21\\\":\\\"32\\\\/1\\\\/8\\\",\\\"in_levelctrl_level_addr_3\\\":\\\"32\\\\/1\\\\/5\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"attr_onoff_addr_3\\\":\\\"32\\\\/1\\\\/6\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"in_levelctrl_moveup_addr_3\\\":\\\"32\\\\/1\\\\/3\\\"}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"04cd15fffeb98507\",\r\n" +
                       "    \"name\": \"Light\",\r\n" +
                       "    \"attributes\": \"{\\\"level_3\\\":254,\\\"switchaction_21\\\":0}\"\r\n" +
                       "}";

      // Dimming counterpart of value57. Endpoint 21 takes onoff 32/1/8, move 32/1/9 and level
      // 32/1/10, with out_levelctrl_step_size_21 "4". The pattern matches value54's endpoint 21
      // exactly; there is just no endpoint 22 block after it. The attributes give level_3 254 and
      // switchaction_21 1, in line with the pairing described at value13.
      string value58 = "{\r\n" +
                       "    \"linkquality\": 160,\r\n" +
                       "    \"updatetime\": 1691053751,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":257,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,8,769,2821],\\\"Endpoint\\\":3},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"1GANG/1-10V/1\",\r\n" +
                       "    \"hwversion\": 2,\r\n" +
                       "    \"firmwareversion\": \"002.010.001 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":37950,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":37950,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 37950,\r\n" +
                       "    \"mapping\": \"{\\\"in_levelctrl_level_trans_3\\\":\\\"3\\\",\\\"in_levelctrl_move_addr_3\\\":\\\"32\\\\/1\\\\/2\\\",\\\"attr_level_addr_3\\\":\\\"32\\\\/1\\\\/7\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"in_levelctrl_movedown_addr_3\\\":\\\"32\\\\/1\\\\/4\\\",\\\"in_onoff_addr_3\\\":\\\"32\\\\/1\\\\/1\\\",\\\"out_levelctrl_move_addr_21\\\":\\\"32\\\\/1\\\\/9\\\",\\\"in_levelctrl_move_rate_3\\\":\\\"51\\\",\\\"out_levelctrl_level_addr_21\\\":\\\"32\\\\/1\\\\/10\\\",\\\"out_onoff_addr_21\\\":\\\"32\\\\/1\\\\/8\\\",\\\"in_levelctrl_level_addr_3\\\":\\\"32\\\\/1\\\\/5\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"attr_onoff_addr_3\\\":\\\"32\\\\/1\\\\/6\\\",\\\"out_levelctrl_step_size_21\\\":\\\"4\\\",\\\"in_levelctrl_moveup_addr_3\\\":\\\"32\\\\/1\\\\/3\\\"}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"04cd15fffeb98508\",\r\n" +
                       "    \"name\": \"Dimmer\",\r\n" +
                       "    \"attributes\": \"{\\\"level_3\\\":254,\\\"switchaction_21\\\":1}\"\r\n" +
                       "}";

      // Window-covering counterpart of value57. Endpoint 21 takes updown 32/1/8, bool_updown
      // 32/1/9 and bool_stop 32/1/10, mirroring value55's endpoint 21 with no endpoint 22. The
      // attributes give level_3 254 and switchaction_21 2. The mapping keys come in a different
      // order from value55, but the parsed mapping pairs each key with the same kind of address.
      string value59 = "{\r\n" +
                       "    \"linkquality\": 156,\r\n" +
                       "    \"updatetime\": 1691053842,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":257,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,8,769,2821],\\\"Endpoint\\\":3},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"1GANG/1-10V/1\",\r\n" +
                       "    \"hwversion\": 2,\r\n" +
                       "    \"firmwareversion\": \"002.010.001 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":37950,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":37950,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 37950,\r\n" +
                       "    \"mapping\": \"{\\\"in_levelctrl_level_trans_3\\\":\\\"3\\\",\\\"in_levelctrl_move_addr_3\\\":\\\"32\\\\/1\\\\/2\\\",\\\"attr_level_addr_3\\\":\\\"32\\\\/1\\\\/7\\\",\\\"in_levelctrl_movedown_addr_3\\\":\\\"32\\\\/1\\\\/4\\\",\\\"in_onoff_addr_3\\\":\\\"32\\\\/1\\\\/1\\\",\\\"out_windowcovering_updown_addr_21\\\":\\\"32\\\\/1\\\\/8\\\",\\\"in_levelctrl_move_rate_3\\\":\\\"51\\\",\\\"out_windowcovering_bool_updown_addr_21\\\":\\\"32\\\\/1\\\\/9\\\",\\\"out_windowcovering_bool_stop_addr_21\\\":\\\"32\\\\/1\\\\/10\\\",\\\"in_levelctrl_level_addr_3\\\":\\\"32\\\\/1\\\\/5\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"attr_onoff_addr_3\\\":\\\"32\\\\/1\\\\/6\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"in_levelctrl_moveup_addr_3\\\":\\\"32\\\\/1\\\\/3\\\"}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"04cd15fffeb98509\",\r\n" +
                       "    \"name\": \"Standard Shutter\",\r\n" +
                       "    \"attributes\": \"{\\\"level_3\\\":254,\\\"switchaction_21\\\":2}\"\r\n" +
                       "}";

      // Scene counterpart of value57. The single out_scene_addr_21 sits at 32/1/8, after endpoint
      // 3's seven addresses. The attributes give level_3 254 and switchaction_21 4. The ieeeaddr
      // ends in an uppercase hex letter and is passed on exactly as written. value57 to value60
      // differ from each other only in mapping out_ keys, switchaction, name, ieeeaddr and
      // timestamps.
      string value60 = "{\r\n" +
                       "    \"linkquality\": 156,\r\n" +
                       "    \"updatetime\": 1691054007,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":257,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,8,769,2821],\\\"Endpoint\\\":3},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"1GANG/1-10V/1\",\r\n" +
                       "    \"hwversion\": 2,\r\n" +
                       "    \"firmwareversion\": \"002.010.001 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":37950,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":37950,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 37950,\r\n" +
                       "    \"mapping\": \"{\\\"in_levelctrl_level_trans_3\\\":\\\"3\\\",\\\"in_levelctrl_move_addr_3\\\":\\\"32\\\\/1\\\\/2\\\",\\\"attr_level_addr_3\\\":\\\"32\\\\/1\\\\/7\\\",\\\"in_levelctrl_movedown_addr_3\\\":\\\"32\\\\/1\\\\/4\\\",\\\"in_onoff_addr_3\\\":\\\"32\\\\/1\\\\/1\\\",\\\"in_levelctrl_move_rate_3\\\":\\\"51\\\",\\\"out_scene_addr_21\\\":\\\"32\\\\/1\\\\/8\\\",\\\"in_levelctrl_level_addr_3\\\":\\\"32\\\\/1\\\\/5\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"attr_onoff_addr_3\\\":\\\"32\\\\/1\\\\/6\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"in_levelctrl_moveup_addr_3\\\":\\\"32\\\\/1\\\\/3\\\"}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"04cd15fffeb9850A\",\r\n" +
                       "    \"name\": \"Scene\",\r\n" +
                       "    \"attributes\": \"{\\\"level_3\\\":254,\\\"switchaction_21\\\":4}\"\r\n" +
                       "}";

      // Same endpoints and address layout as value53: endpoint 3 at 32/1/1 to 32/1/7, out_onoff_21
      // at 32/1/8 and out_onoff_22 at 32/1/9. The mapping's tags is null rather than an array.
      // value61 to value64 all have null tags and share nwkaddr 13506. Code reading tags from the
      // mapping text has to accept a null in these four entries and in value49, and an array of
      // strings everywhere else.
      string value61 = "      {\r\n" +
                       "        \"linkquality\": 149,\r\n" +
                       "        \"updatetime\": 1692793117,\r\n" +
                       "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":257,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,8,769,2821],\\\"Endpoint\\\":3},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":22},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "        \"manufacturer\": \"JaldeMex\",\r\n" +
                       "        \"profileversion\": 0,\r\n" +
                       "        \"model\": \"2GANG/1-10V/1\",\r\n" +
                       "        \"hwversion\": 2,\r\n" +
                       "        \"firmwareversion\": \"002.010.001 R\",\r\n" +
                       "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":13506,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":13506,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "        \"nwkaddr\": 13506,\r\n" +
                       "        \"mapping\": \"{\\\"in_levelctrl_level_trans_3\\\":\\\"3\\\",\\\"in_levelctrl_move_addr_3\\\":\\\"32\\\\/1\\\\/2\\\",\\\"attr_level_addr_3\\\":\\\"32\\\\/1\\\\/7\\\",\\\"in_levelctrl_movedown_addr_3\\\":\\\"32\\\\/1\\\\/4\\\",\\\"in_onoff_addr_3\\\":\\\"32\\\\/1\\\\/1\\\",\\\"in_levelctrl_move_rate_3\\\":\\\"51\\\",\\\"out_onoff_addr_22\\\":\\\"32\\\\/1\\\\/9\\\",\\\"out_onoff_addr_21\\\":\\\"32\\\\/1\\\\/8\\\",\\\"in_levelctrl_level_addr_3\\\":\\\"32\\\\/1\\\\/5\\\",\\\"tags\\\":null,\\\"attr_onoff_addr_3\\\":\\\"32\\\\/1\\\\/6\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"in_levelctrl_moveup_addr_3\\\":\\\"32\\\\/1\\\\/3\\\"}\",\r\n" +
                       "        \"leave\": 0,\r\n" +
                       "        \"location\": \"TestLocation\",\r\n" +
                       "        \"ieeeaddr\": \"540f57fffe373d83\",\r\n" +
                       "        \"name\": \"TestName\",\r\n" +
                       "        \"attributes\": \"{\\\"level_3\\\":254,\\\"switchaction_22\\\":0,\\\"onoff_3\\\":true,\\\"switchaction_21\\\":0}\"\r\n" +
                       "      }";

      // Same dimming layout as value54: endpoint 21 at 32/1/8 to 32/1/10 and endpoint 22 at
      // 32/1/11 to 32/1/13. The step sizes are "1" and "2" here rather than "4" and "5". The
      // mapping tags is null. The literal lines are indented by one extra space, which JSON
      // ignores. The attributes give level_3 254, onoff_3 false and switchaction 1 for both paired
      // endpoints.
      string value62 = "      {\r\n" +
                       "         \"linkquality\": 218,\r\n" +
                       "         \"updatetime\": 1692793879,\r\n" +
                       "         \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":257,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,8,769,2821],\\\"Endpoint\\\":3},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":22},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "         \"manufacturer\": \"JaldeMex\",\r\n" +
                       "         \"profileversion\": 0,\r\n" +
                       "         \"model\": \"2GANG/1-10V/1\",\r\n" +
                       "         \"hwversion\": 2,\r\n" +
                       "         \"firmwareversion\": \"002.010.001 R\",\r\n" +
                       "         \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":13506,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":13506,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "         \"nwkaddr\": 13506,\r\n" +
                       "         \"mapping\": \"{\\\"in_levelctrl_level_trans_3\\\":\\\"3\\\",\\\"attr_level_addr_3\\\":\\\"32\\\\/1\\\\/7\\\",\\\"in_onoff_addr_3\\\":\\\"32\\\\/1\\\\/1\\\",\\\"out_levelctrl_level_addr_21\\\":\\\"32\\\\/1\\\\/10\\\",\\\"in_levelctrl_level_addr_3\\\":\\\"32\\\\/1\\\\/5\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"out_levelctrl_step_size_21\\\":\\\"1\\\",\\\"out_onoff_addr_22\\\":\\\"32\\\\/1\\\\/11\\\",\\\"in_levelctrl_movedown_addr_3\\\":\\\"32\\\\/1\\\\/4\\\",\\\"out_levelctrl_step_size_22\\\":\\\"2\\\",\\\"out_levelctrl_level_addr_22\\\":\\\"32\\\\/1\\\\/13\\\",\\\"in_levelctrl_move_rate_3\\\":\\\"51\\\",\\\"out_onoff_addr_21\\\":\\\"32\\\\/1\\\\/8\\\",\\\"in_levelctrl_move_addr_3\\\":\\\"32\\\\/1\\\\/2\\\",\\\"tags\\\":null,\\\"out_levelctrl_move_addr_21\\\":\\\"32\\\\/1\\\\/9\\\",\\\"attr_onoff_addr_3\\\":\\\"32\\\\/1\\\\/6\\\",\\\"out_levelctrl_move_addr_22\\\":\\\"32\\\\/1\\\\/12\\\",\\\"in_levelctrl_moveup_addr_3\\\":\\\"32\\\\/1\\\\/3\\\"}\",\r\n" +
                       "         \"leave\": 0,\r\n" +
                       "         \"location\": \"TestLocation\",\r\n" +
                       "         \"ieeeaddr\": \"540f57fffe373d84\",\r\n" +
                       "         \"name\": \"TestName\",\r\n" +
                       "         \"attributes\": \"{\\\"level_3\\\":254,\\\"switchaction_22\\\":1,\\\"onoff_3\\\":false,\\\"switchaction_21\\\":1}\"\r\n" +
                       "       }";

      // Same window-covering layout as value55: endpoint 21 at 32/1/8 to 32/1/10 and endpoint 22
      // at 32/1/11 to 32/1/13, with tags null. The attributes begin with onoff_3 false and carry
      // switchaction 2 on both paired endpoints. Beside value55, it shows that the same address
      // layout can sit under a different nwkaddr and ieeeaddr without any other change.
      string value63 = "      {\r\n" +
                       "        \"linkquality\": 218,\r\n" +
                       "        \"updatetime\": 1692794173,\r\n" +
                       "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":257,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,8,769,2821],\\\"Endpoint\\\":3},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":22},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "        \"manufacturer\": \"JaldeMex\",\r\n" +
                       "        \"profileversion\": 0,\r\n" +
                       "        \"model\": \"2GANG/1-10V/1\",\r\n" +
                       "        \"hwversion\": 2,\r\n" +
                       "        \"firmwareversion\": \"002.010.001 R\",\r\n" +
                       "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":13506,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":13506,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "        \"nwkaddr\": 13506,\r\n" +
                       "        \"mapping\": \"{\\\"in_levelctrl_level_trans_3\\\":\\\"3\\\",\\\"attr_level_addr_3\\\":\\\"32\\\\/1\\\\/7\\\",\\\"in_onoff_addr_3\\\":\\\"32\\\\/1\\\\/1\\\",\\\"out_windowcovering_bool_stop_addr_21\\\":\\\"32\\\\/1\\\\/10\\\",\\\"in_levelctrl_level_addr_3\\\":\\\"32\\\\/1\\\\/5\\\",\\\"tags\\\":null,\\\"in_levelctrl_move_addr_3\\\":\\\"32\\\\/1\\\\/2\\\",\\\"out_windowcovering_updown_addr_21\\\":\\\"32\\\\/1\\\\/8\\\",\\\"in_levelctrl_movedown_addr_3\\\":\\\"32\\\\/1\\\\/4\\\",\\\"in_levelctrl_move_rate_3\\\":\\\"51\\\",\\\"out_windowcovering_bool_stop_addr_22\\\":\\\"32\\\\/1\\\\/13\\\",\\\"out_windowcovering_bool_updown_addr_22\\\":\\\"32\\\\/1\\\\/12\\\",\\\"out_windowcovering_bool_updown_addr_21\\\":\\\"32\\\\/1\\\\/9\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"out_windowcovering_updown_addr_22\\\":\\\"32\\\\/1\\\\/11\\\",\\\"attr_onoff_addr_3\\\":\\\"32\\\\/1\\\\/6\\\",\\\"in_levelctrl_moveup_addr_3\\\":\\\"32\\\\/1\\\\/3\\\"}\",\r\n" +
                       "        \"leave\": 0,\r\n" +
                       "        \"location\": \"TestLocation\",\r\n" +
                       "        \"ieeeaddr\": \"540f57fffe373d85\",\r\n" +
                       "        \"name\": \"TestName\",\r\n" +
                       "        \"attributes\": \"{\\\"onoff_3\\\":false,\\\"switchaction_22\\\":2,\\\"level_3\\\":254,\\\"switchaction_21\\\":2}\"\r\n" +
                       "      }";

      // Same scene layout as value56: out_scene_addr_21 at 32/1/8 and out_scene_addr_22 at 32/1/9,
      // with tags null. The attributes give level_3 254, onoff_3 false and switchaction 4 on both
      // paired endpoints. This closes the four-entry family sharing nwkaddr 13506, whose members
      // differ in ieeeaddr, mapping out_ keys and attributes.
      string value64 = "      {\r\n" +
                       "        \"linkquality\": 218,\r\n" +
                       "        \"updatetime\": 1692794475,\r\n" +
                       "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":257,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,8,769,2821],\\\"Endpoint\\\":3},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":22},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "        \"manufacturer\": \"JaldeMex\",\r\n" +
                       "        \"profileversion\": 0,\r\n" +
                       "        \"model\": \"2GANG/1-10V/1\",\r\n" +
                       "        \"hwversion\": 2,\r\n" +
                       "        \"firmwareversion\": \"002.010.001 R\",\r\n" +
                       "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":13506,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":13506,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "        \"nwkaddr\": 13506,\r\n" +
                       "        \"mapping\": \"{\\\"in_levelctrl_level_trans_3\\\":\\\"3\\\",\\\"in_levelctrl_move_addr_3\\\":\\\"32\\\\/1\\\\/2\\\",\\\"attr_level_addr_3\\\":\\\"32\\\\/1\\\\/7\\\",\\\"in_levelctrl_movedown_addr_3\\\":\\\"32\\\\/1\\\\/4\\\",\\\"in_onoff_addr_3\\\":\\\"32\\\\/1\\\\/1\\\",\\\"in_levelctrl_move_rate_3\\\":\\\"51\\\",\\\"out_scene_addr_22\\\":\\\"32\\\\/1\\\\/9\\\",\\\"out_scene_addr_21\\\":\\\"32\\\\/1\\\\/8\\\",\\\"in_levelctrl_level_addr_3\\\":\\\"32\\\\/1\\\\/5\\\",\\\"tags\\\":null,\\\"attr_onoff_addr_3\\\":\\\"32\\\\/1\\\\/6\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"in_levelctrl_moveup_addr_3\\\":\\\"32\\\\/1\\\\/3\\\"}\",\r\n" +
                       "        \"leave\": 0,\r\n" +
                       "        \"location\": \"TestLocation\",\r\n" +
                       "        \"ieeeaddr\": \"540f57fffe373d86\",\r\n" +
                       "        \"name\": \"TestName\",\r\n" +
                       "        \"attributes\": \"{\\\"level_3\\\":254,\\\"switchaction_22\\\":4,\\\"onoff_3\\\":false,\\\"switchaction_21\\\":4}\"\r\n" +
                       "      }";

      // Endpoint 1 with DeviceId 769 and 513 in its OutClusterList. The mapping adds
      // out_setpoint_addr at 32/1/3 between the humidity and battery addresses: temperature
      // 32/1/1, humidity 32/1/2, setpoint 32/1/3, batterylevel 32/1/4. In the attributes, humidity
      // and temperature are quoted strings, and uievent is the text "Leave". A top-level
      // batteryvoltage of 2.3 is a JSON float, not an integer. This object is spliced into the
      // template twice, so the array holds it twice with the same ieeeaddr.
      string value65 = "    {\r\n" +
                       "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":769,\\\"OutClusterList\\\":[0,25,513],\\\"InClusterList\\\":[0,1,3,32,516,1026,1029,2821,65027],\\\"Endpoint\\\":1}]\",\r\n" +
                       "        \"leave\": 0,\r\n" +
                       "        \"mapping\": \"{\\\"out_setpoint_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"attr_batterylevel_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"attr_humidity_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"attr_temperature_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"]}\",\r\n" +
                       "        \"updatetime\": 1689241539,\r\n" +
                       "        \"attributes\": \"{\\\"humidity\\\":\\\"53.4\\\",\\\"temperature\\\":\\\"31.01\\\",\\\"uievent\\\":\\\"Leave\\\"}\",\r\n" +
                       "        \"profileversion\": 0,\r\n" +
                       "        \"model\": \"Thermostat\",\r\n" +
                       "        \"linkquality\": 185,\r\n" +
                       "        \"firmwareversion\": \"04E1000900058010\",\r\n" +
                       "        \"ieeeaddr\": \"8cf681fffea3d4c2\",\r\n" +
                       "        \"location\": \"TestLocation\",\r\n" +
                       "        \"nwkaddr\": 26574,\r\n" +
                       "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":128,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":26574,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":26574,\\\"Flags\\\":\\\"LogicalTypeEndDevice\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "        \"manufacturer\": \"JaldeMex\",\r\n" +
                       "        \"hwversion\": 1,\r\n" +
                       "        \"name\": \"TestName\",\r\n" +
                       "        \"batteryvoltage\": 2.3\r\n" +
                       "      }";

      // Two endpoints. Endpoint 1 carries 513 in its InClusterList. Endpoint 2 has DeviceId 7, an
      // empty InClusterList and OutClusterList [513]. The mapping has three in_ keys, for
      // occupiedheatingsetpoint, heatingcontrol and remotetemperature at 32/1/1 to 32/1/3, and
      // five attr_ keys at 32/1/4 to 32/1/8. The attributes mix types: heatingstatus is a boolean,
      // systemmode and piheatingdemand are integers, and the setpoint and local temperature are
      // quoted strings. nodedesc ServerMask is 0 here where other entries have 11264.
      string value66 = "    {\r\n" +
                       "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":769,\\\"OutClusterList\\\":[0,25],\\\"InClusterList\\\":[0,1,3,32,513,516,2821,65027],\\\"Endpoint\\\":1},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":7,\\\"OutClusterList\\\":[513],\\\"InClusterList\\\":[],\\\"Endpoint\\\":2}]\",\r\n" +
                       "        \"batterylevel\": 66,\r\n" +
                       "        \"leave\": 0,\r\n" +
                       "        \"mapping\": \"{\\\"in_occupiedheatingsetpoint_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"attr_piheatingdemand_addr\\\":\\\"32\\\\/1\\\\/6\\\",\\\"attr_occupiedheatingsetpoint_addr\\\":\\\"32\\\\/1\\\\/5\\\",\\\"attr_localtemperature_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"attr_batterylevel_addr\\\":\\\"32\\\\/1\\\\/8\\\",\\\"attr_heatingstatus_addr\\\":\\\"32\\\\/1\\\\/7\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"in_remotetemperature_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"in_heatingcontrol_addr\\\":\\\"32\\\\/1\\\\/2\\\"}\",\r\n" +
                       "        \"updatetime\": 1688723551,\r\n" +
                       "        \"attributes\": \"{\\\"heatingstatus\\\":true,\\\"systemmode\\\":1,\\\"occupiedheatingsetpoint\\\":\\\"29.00\\\",\\\"uievent\\\":\\\"BoostUp\\\",\\\"localtemperature\\\":\\\"26.80\\\",\\\"piheatingdemand\\\":99}\",\r\n" +
                       "        \"profileversion\": 0,\r\n" +
                       "        \"model\": \"iTRV\",\r\n" +
                       "        \"linkquality\": 160,\r\n" +
                       "        \"firmwareversion\": \"0201000000056000\",\r\n" +
                       "        \"ieeeaddr\": \"b4e3f9fffe59271b\",\r\n" +
                       "        \"location\": \"TestLocation\",\r\n" +
                       "        \"nwkaddr\": 576,\r\n" +
                       "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":128,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":0,\\\"NwkAddrOfInterest\\\":576,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":576,\\\"Flags\\\":\\\"LogicalTypeEndDevice\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "        \"manufacturer\": \"JaldeMex\",\r\n" +
                       "        \"hwversion\": 0,\r\n" +
                       "        \"name\": \"TestName\",\r\n" +
                       "        \"batteryvoltage\": 2.8\r\n" +
                       "      }";

      // Endpoint 20 with thirteen attr_ mapping keys at 32/1/1 to 32/1/13, plus
      // attr_detection_invert false. The attributes also hold thirteen keys, but the two sets are
      // not the same. tamper appears in the attributes with no attr_tamper_addr in the mapping,
      // and batterylevel is mapped with no batterylevel attribute. So matching attributes to
      // mapping keys by name finds twelve pairs and one loose key on each side. temperature is the
      // string "0.00". This object appears twice in the array.
      string value67 = "    {\r\n" +
                       "        \"linkquality\": 109,\r\n" +
                       "        \"updatetime\": 1688204839,\r\n" +
                       "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":1026,\\\"OutClusterList\\\":[3,25],\\\"InClusterList\\\":[0,1,3,32,1026,1280,2821,64516],\\\"Endpoint\\\":20}]\",\r\n" +
                       "        \"manufacturer\": \"JaldeMex\",\r\n" +
                       "        \"profileversion\": 0,\r\n" +
                       "        \"model\": \"W599001\",\r\n" +
                       "        \"hwversion\": 1,\r\n" +
                       "        \"firmwareversion\": \"002.005.006 R\",\r\n" +
                       "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":128,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":8029,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":8029,\\\"Flags\\\":\\\"LogicalTypeEndDevice\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "        \"nwkaddr\": 8029,\r\n" +
                       "        \"mapping\": \"{\\\"attr_batterylow_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"attr_detection_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"attr_batterydefect_addr\\\":\\\"32\\\\/1\\\\/10\\\",\\\"attr_temperature_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"attr_supervisionnotify_addr\\\":\\\"32\\\\/1\\\\/5\\\",\\\"attr_hushmode_addr\\\":\\\"32\\\\/1\\\\/12\\\",\\\"attr_restorenotify_addr\\\":\\\"32\\\\/1\\\\/6\\\",\\\"attr_testmodelocal_addr\\\":\\\"32\\\\/1\\\\/9\\\",\\\"attr_acmains_addr\\\":\\\"32\\\\/1\\\\/8\\\",\\\"attr_faultwarning_addr\\\":\\\"32\\\\/1\\\\/7\\\",\\\"attr_batterylevel_addr\\\":\\\"32\\\\/1\\\\/13\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"attr_detection_invert\\\":false,\\\"attr_heat_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"attr_remotealarm_addr\\\":\\\"32\\\\/1\\\\/11\\\"}\",\r\n" +
                       "        \"leave\": 0,\r\n" +
                       "        \"location\": \"TestLocation\",\r\n" +
                       "        \"ieeeaddr\": \"2c1165fffee68d13\",\r\n" +
                       "        \"name\": \"TestName\",\r\n" +
                       "        \"attributes\": \"{\\\"remotealarm\\\":false,\\\"acmains\\\":false,\\\"faultwarning\\\":false,\\\"temperature\\\":\\\"0.00\\\",\\\"restorenotify\\\":true,\\\"detection\\\":false,\\\"heat\\\":false,\\\"testmodelocal\\\":false,\\\"batterydefect\\\":false,\\\"batterylow\\\":false,\\\"hushmode\\\":false,\\\"supervisionnotify\\\":true,\\\"tamper\\\":false}\"\r\n" +
                       "      }";

      // Same endpoint list and mapping text as value67, with a different model string, ieeeaddr
      // and firmware. This entry has no attributes key at all, which differs from the empty-array
      // text [] used elsewhere. After parsing, the model's attributes member keeps whatever
      // default the model gives it, so code that parses attributes must handle that default as
      // well as [] and an object. hwversion is the first key here; position does not matter. The
      // object is spliced in twice.
      string value68 = "    {\r\n" +
                       "        \"hwversion\": 1,\r\n" +
                       "        \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":1026,\\\"OutClusterList\\\":[3,25],\\\"InClusterList\\\":[0,1,3,32,1026,1280,2821,64516],\\\"Endpoint\\\":20}]\",\r\n" +
                       "        \"mapping\": \"{\\\"attr_batterylow_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"attr_detection_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"attr_batterydefect_addr\\\":\\\"32\\\\/1\\\\/10\\\",\\\"attr_temperature_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"attr_supervisionnotify_addr\\\":\\\"32\\\\/1\\\\/5\\\",\\\"attr_hushmode_addr\\\":\\\"32\\\\/1\\\\/12\\\",\\\"attr_restorenotify_addr\\\":\\\"32\\\\/1\\\\/6\\\",\\\"attr_testmodelocal_addr\\\":\\\"32\\\\/1\\\\/9\\\",\\\"attr_acmains_addr\\\":\\\"32\\\\/1\\\\/8\\\",\\\"attr_faultwarning_addr\\\":\\\"32\\\\/1\\\\/7\\\",\\\"attr_batterylevel_addr\\\":\\\"32\\\\/1\\\\/13\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"attr_detection_invert\\\":false,\\\"attr_heat_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"attr_remotealarm_addr\\\":\\\"32\\\\/1\\\\/11\\\"}\",\r\n" +
                       "        \"profileversion\": 0,\r\n" +
                       "        \"model\": \"W599501\",\r\n" +
                       "        \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":128,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":37884,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":37884,\\\"Flags\\\":\\\"LogicalTypeEndDevice\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "        \"firmwareversion\": \"002.007.006 R\",\r\n" +
                       "        \"manufacturer\": \"JaldeMex\",\r\n" +
                       "        \"updatetime\": 1688209169,\r\n" +
                       "        \"nwkaddr\": 5137,\r\n" +
                       "        \"leave\": 0,\r\n" +
                       "        \"location\": \"TestLocation\",\r\n" +
                       "        \"ieeeaddr\": \"842e14fffec6e9db\",\r\n" +
                       "        \"name\": \"TestName\",\r\n" +
                       "        \"linkquality\": 167\r\n" +
                       "      }";

      // Textually the same device as value23, with the same ieeeaddr, nwkaddr, mapping and
      // attributes; only indentation differs. value23 sits in the first template group and value69
      // in the third, so the devices array carries this ieeeaddr twice. Code that builds a
      // dictionary keyed by ieeeaddr from the result meets a duplicate key here. A lookup that
      // takes the first or last match gets one of two identical records.
      string value69 = "{\r\n" +
                       "    \"linkquality\": 145,\r\n" +
                       "    \"updatetime\": 1688630372,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":81,\\\"OutClusterList\\\":[3,25],\\\"InClusterList\\\":[0,3,4,5,6,1794,2820,2821],\\\"Endpoint\\\":1},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"SMARTPLUG/1\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.002.004.R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":49593,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":49593,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 49593,\r\n" +
                       "    \"mapping\": \"{\\\"attr_onoff_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"attr_haactivepower_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"in_onoff_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"attr_currentsummdelivered_addr\\\":\\\"32\\\\/1\\\\/4\\\"}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"0c4314fffeaa9c60\",\r\n" +
                       "    \"name\": \"TestName\",\r\n" +
                       "    \"attributes\": \"{\\\"sepowermultiplier\\\":1,\\\"sepowerdivisor\\\":100,\\\"haactivepower\\\":0,\\\"currentsummdelivered\\\":0,\\\"hapowerdivisor\\\":1,\\\"hapowermultiplier\\\":1}\"\r\n" +
                       "}";

      // Repeats value21's content, including ieeeaddr, nwkaddr and attributes, with four-space
      // indentation. value21 is in the first group of the template and value24 in the third, so
      // this device occurs twice. value25 likewise repeats value22, and value69 repeats value23.
      // The third group therefore repeats all three energy-reporting devices of the first group,
      // and adds value65 to value68 again as well.
      string value24 = "{\r\n" +
                       "    \"linkquality\": 160,\r\n" +
                       "    \"updatetime\": 1688647232,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":9,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,1794,1800,2820,2821,64516],\\\"Endpoint\\\":6},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"SOCKET/OUTLET/1\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.009.001 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":5947,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":5947,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 5947,\r\n" +
                       "    \"mapping\": \"{\\\"attr_onoff_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"in_onoff_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"attr_rmscurrent_addr\\\":\\\"32\\\\/1\\\\/5\\\",\\\"attr_rmsvoltage_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"attr_seactivepower_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"attr_currentsummdelivered_addr\\\":\\\"32\\\\/1\\\\/6\\\"}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"385b44fffe1af4b1\",\r\n" +
                       "    \"name\": \"TestName\",\r\n" +
                       "    \"attributes\": \"{\\\"rmscurrent\\\":0.03800000000000001,\\\"sepowermultiplier\\\":1,\\\"currentsummdelivered\\\":0,\\\"rmsvoltage\\\":250,\\\"currentmultiplier\\\":1,\\\"currentdivisor\\\":1000,\\\"sepowerdivisor\\\":1000,\\\"seactivepower\\\":5.428000000000001}\"\r\n" +
                       "}";

      // Repeats value22's content, including zero readings and rmsvoltage 254. Because the two
      // copies are spliced at different template positions, the parsed devices array holds two
      // equal records for this ieeeaddr. Changing one copy and not the other produces two records
      // with the same ieeeaddr but different values, and which one a caller sees depends on how it
      // searches the list.
      string value25 = "{\r\n" +
                       "    \"linkquality\": 149,\r\n" +
                       "    \"updatetime\": 1688638821,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":9,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,1794,1800,2820,2821,64516],\\\"Endpoint\\\":6},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"SOCKET/OUTLET/2\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.009.001 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":48942,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":48942,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 48942,\r\n" +
                       "    \"mapping\": \"{\\\"attr_onoff_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"in_onoff_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"attr_rmscurrent_addr\\\":\\\"32\\\\/1\\\\/5\\\",\\\"attr_rmsvoltage_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"attr_seactivepower_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"attr_currentsummdelivered_addr\\\":\\\"32\\\\/1\\\\/6\\\"}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"804b50fffeb11cb7\",\r\n" +
                       "    \"name\": \"TestName\",\r\n" +
                       "    \"attributes\": \"{\\\"rmscurrent\\\":0,\\\"sepowermultiplier\\\":1,\\\"currentsummdelivered\\\":0,\\\"rmsvoltage\\\":254,\\\"currentmultiplier\\\":1,\\\"currentdivisor\\\":1000,\\\"sepowerdivisor\\\":1000,\\\"seactivepower\\\":0}\"\r\n" +
                       "}";

      // Endpoint 3 dimming, one paired endpoint 21, and 242, with bare mapping keys although the
      // device has two application endpoints. in_onoff 32/1/1, in_levelctrl move, moveup, movedown
      // and level 32/1/2 to 32/1/5, attr_onoff 32/1/6, attr_level 32/1/7, out_onoff 32/1/8,
      // out_levelctrl_move 32/1/9, out_levelctrl_level 32/1/10, step size "6". The layout is
      // value58's, without suffixes. The attributes key is the bare level 254, with no
      // switchaction at all.
      string value26 = "{\r\n" +
                       "    \"linkquality\": 149,\r\n" +
                       "    \"updatetime\": 1688712796,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":257,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,8,769,2821],\\\"Endpoint\\\":3},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"NHROTARY/DIMMER/1\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.010.000 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":53494,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":53494,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 53494,\r\n" +
                       "    \"mapping\": \"{\\\"attr_onoff_addr\\\":\\\"32\\\\/1\\\\/6\\\",\\\"out_onoff_addr\\\":\\\"32\\\\/1\\\\/8\\\",\\\"in_levelctrl_move_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"in_onoff_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"out_levelctrl_step_size\\\":\\\"6\\\",\\\"in_levelctrl_level_trans\\\":\\\"3\\\",\\\"in_levelctrl_level_addr\\\":\\\"32\\\\/1\\\\/5\\\",\\\"out_levelctrl_level_addr\\\":\\\"32\\\\/1\\\\/10\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"in_levelctrl_moveup_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"attr_level_addr\\\":\\\"32\\\\/1\\\\/7\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"in_levelctrl_movedown_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"in_levelctrl_move_rate\\\":\\\"51\\\",\\\"out_levelctrl_move_addr\\\":\\\"32\\\\/1\\\\/9\\\"}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"04cd15fffe9931ea\",\r\n" +
                       "    \"name\": \"TestName\",\r\n" +
                       "    \"attributes\": \"{\\\"level\\\":254}\"\r\n" +
                       "}";

      // Endpoint 1 switch-style, endpoint 37 with DeviceId 2080 and clusters including 1024 and
      // 1030, plus 242. Endpoint 1 takes in_onoff_1 32/1/1 and attr_onoff_1 32/1/2. Endpoint 37
      // takes attr_illuminance_37 32/1/3, attr_occupancy_37 32/1/4 and out_onoff_37 32/1/5, with
      // attr_occupancy_invert_37 false. The attributes use the same suffixes: illuminance_37 185,
      // occupancy_37 true and onoff_1 true.
      string value27 = "{\r\n" +
                       "    \"linkquality\": 163,\r\n" +
                       "    \"updatetime\": 1688742926,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":256,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,2821],\\\"Endpoint\\\":1},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":2080,\\\"OutClusterList\\\":[3,6,8,1030],\\\"InClusterList\\\":[0,3,1024,1030,2821,65305],\\\"Endpoint\\\":37},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"NHMOTION/SWITCH/1\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.010.000 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":32920,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":32920,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 32920,\r\n" +
                       "    \"mapping\": \"{\\\"out_onoff_addr_37\\\":\\\"32\\\\/1\\\\/5\\\",\\\"attr_onoff_addr_1\\\":\\\"32\\\\/1\\\\/2\\\",\\\"in_onoff_addr_1\\\":\\\"32\\\\/1\\\\/1\\\",\\\"attr_illuminance_addr_37\\\":\\\"32\\\\/1\\\\/3\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"attr_occupancy_addr_37\\\":\\\"32\\\\/1\\\\/4\\\",\\\"attr_occupancy_invert_37\\\":false,\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"]}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"ec1bbdfffe980dd1\",\r\n" +
                       "    \"name\": \"TestName\",\r\n" +
                       "    \"attributes\": \"{\\\"illuminance_37\\\":185,\\\"onoff_1\\\":true,\\\"occupancy_37\\\":true}\"\r\n" +
                       "}";

      // Endpoint 3 dimming block at 32/1/1 to 32/1/7, then endpoint 37's attr_illuminance_37 at
      // 32/1/8, attr_occupancy_37 at 32/1/9 and out_onoff_37 at 32/1/10. The attributes add
      // occupancyaction_37 1 to the illuminance, occupancy, level_3 and onoff_3 values. Its
      // nodedesc lists SrcAddr before MaxInTransferSize, unlike value29 with the same nwkaddr
      // 10122. Parsed, the two nodedesc texts give the same fields.
      string value28 = "{\r\n" +
                       "    \"linkquality\": 123,\r\n" +
                       "    \"updatetime\": 1691050382,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":257,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,8,769,2821],\\\"Endpoint\\\":3},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":2080,\\\"OutClusterList\\\":[3,6,8,1030],\\\"InClusterList\\\":[0,3,1024,1030,2821,65305],\\\"Endpoint\\\":37},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"NHMOTION/DIMMER/1\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.010.000 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":10122,\\\"SrcAddr\\\":10122,\\\"MaxInTransferSize\\\":82,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxOutTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 10122,\r\n" +
                       "    \"mapping\": \"{\\\"in_levelctrl_level_trans_3\\\":\\\"3\\\",\\\"in_levelctrl_move_addr_3\\\":\\\"32\\\\/1\\\\/2\\\",\\\"attr_level_addr_3\\\":\\\"32\\\\/1\\\\/7\\\",\\\"out_onoff_addr_37\\\":\\\"32\\\\/1\\\\/10\\\",\\\"in_levelctrl_movedown_addr_3\\\":\\\"32\\\\/1\\\\/4\\\",\\\"in_onoff_addr_3\\\":\\\"32\\\\/1\\\\/1\\\",\\\"attr_occupancy_invert_37\\\":false,\\\"in_levelctrl_move_rate_3\\\":\\\"51\\\",\\\"attr_occupancy_addr_37\\\":\\\"32\\\\/1\\\\/9\\\",\\\"attr_illuminance_addr_37\\\":\\\"32\\\\/1\\\\/8\\\",\\\"in_levelctrl_level_addr_3\\\":\\\"32\\\\/1\\\\/5\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"attr_onoff_addr_3\\\":\\\"32\\\\/1\\\\/6\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"in_levelctrl_moveup_addr_3\\\":\\\"32\\\\/1\\\\/3\\\"}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"04cd15fffeb91d51\",\r\n" +
                       "    \"name\": \"TestName - Switch\",\r\n" +
                       "    \"attributes\": \"{\\\"illuminance_37\\\":109,\\\"occupancyaction_37\\\":1,\\\"level_3\\\":254,\\\"onoff_3\\\":true,\\\"occupancy_37\\\":true}\"\r\n" +
                       "}";

      // Same endpoints and nwkaddr as value28. Endpoint 37 adds out_levelctrl_move_addr_37 at
      // 32/1/11 and out_levelctrl_level_addr_37 at 32/1/12 after out_onoff_37 at 32/1/10, with
      // step size "5". Its occupancyaction_37 is 2, where value28, mapping only out_onoff_37, has
      // 1. The closing brace is indented; whitespace after the last member is ignored.
      string value29 = "{\r\n" +
                       "    \"linkquality\": 120,\r\n" +
                       "    \"updatetime\": 1691049048,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":257,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,8,769,2821],\\\"Endpoint\\\":3},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":2080,\\\"OutClusterList\\\":[3,6,8,1030],\\\"InClusterList\\\":[0,3,1024,1030,2821,65305],\\\"Endpoint\\\":37},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"NHMOTION/DIMMER/1\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.010.000 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":10122,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":10122,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 10122,\r\n" +
                       "    \"mapping\": \"{\\\"in_levelctrl_level_trans_3\\\":\\\"3\\\",\\\"attr_level_addr_3\\\":\\\"32\\\\/1\\\\/7\\\",\\\"in_onoff_addr_3\\\":\\\"32\\\\/1\\\\/1\\\",\\\"out_levelctrl_move_addr_37\\\":\\\"32\\\\/1\\\\/11\\\",\\\"in_levelctrl_level_addr_3\\\":\\\"32\\\\/1\\\\/5\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"out_levelctrl_level_addr_37\\\":\\\"32\\\\/1\\\\/12\\\",\\\"in_levelctrl_move_addr_3\\\":\\\"32\\\\/1\\\\/2\\\",\\\"attr_illuminance_addr_37\\\":\\\"32\\\\/1\\\\/8\\\",\\\"in_levelctrl_movedown_addr_3\\\":\\\"32\\\\/1\\\\/4\\\",\\\"in_levelctrl_move_rate_3\\\":\\\"51\\\",\\\"attr_occupancy_addr_37\\\":\\\"32\\\\/1\\\\/9\\\",\\\"out_levelctrl_step_size_37\\\":\\\"5\\\",\\\"out_onoff_addr_37\\\":\\\"32\\\\/1\\\\/10\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"attr_onoff_addr_3\\\":\\\"32\\\\/1\\\\/6\\\",\\\"attr_occupancy_invert_37\\\":false,\\\"in_levelctrl_moveup_addr_3\\\":\\\"32\\\\/1\\\\/3\\\"}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"04cd15fffeb91d52\",\r\n" +
                       "    \"name\": \"TestName - Dimmer\",\r\n" +
                       "    \"attributes\": \"{\\\"illuminance_37\\\":112,\\\"occupancyaction_37\\\":2,\\\"level_3\\\":254,\\\"onoff_3\\\":true,\\\"occupancy_37\\\":true}\"\r\n" +
                       "    }";

      // Seven endpoints, 1, 2, 21 to 24 and 242. Endpoints 21 to 24 have OutClusterLists without
      // 258, unlike the paired endpoints elsewhere. profileversion is -1, the only negative value
      // in the document, so the model member it binds to must accept a negative integer or the
      // parse of the whole envelope fails. The mapping uses bare keys at 32/1/1 to 32/1/5 for one
      // in, one attr, one out_onoff and two levelctrl addresses. attributes is [].
      string value30 = "{\r\n" +
                       "    \"linkquality\": 127,\r\n" +
                       "    \"updatetime\": 1688743146,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":256,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,2821],\\\"Endpoint\\\":1},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":256,\\\"OutClusterList\\\":[],\\\"InClusterList\\\":[0,3,4,5,6,2821],\\\"Endpoint\\\":2},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":22},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":23},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":24},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": -1,\r\n" +
                       "    \"model\": \"LK Switch\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"001.002.020.R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":28057,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":28057,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 28057,\r\n" +
                       "    \"mapping\": \"{\\\"attr_onoff_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"out_onoff_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"out_levelctrl_step_size\\\":\\\"6\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"location\\\":\\\"TestLocation\\\",\\\"in_onoff_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"out_levelctrl_level_addr\\\":\\\"32\\\\/1\\\\/5\\\",\\\"out_levelctrl_move_addr\\\":\\\"32\\\\/1\\\\/4\\\"}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"60a423fffe5014bf\",\r\n" +
                       "    \"name\": \"TestName\",\r\n" +
                       "    \"attributes\": \"[]\"\r\n" +
                       "}";

      // Endpoint 1 switch-style, one paired endpoint 21, and 242; value31 to value34 share nwkaddr
      // 57865. The bare keys give in_onoff 32/1/1, attr_onoff 32/1/2 and out_onoff 32/1/3. The
      // attributes are unsuffixed too: switchaction 0 and onoff false. The same endpoint layout in
      // value49 used _1 and _21 suffixes, so one endpoint layout can appear with either naming
      // style.
      string value31 = "{\r\n" +
                       "    \"linkquality\": 160,\r\n" +
                       "    \"updatetime\": 1688659612,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":256,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,2821],\\\"Endpoint\\\":1},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"NHPB/SWITCH/1\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.010.000 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":57865,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":57865,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 57865,\r\n" +
                       "    \"mapping\": \"{\\\"attr_onoff_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"out_onoff_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"in_onoff_addr\\\":\\\"32\\\\/1\\\\/1\\\"}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"003c84fffe01a3f5\",\r\n" +
                       "    \"name\": \"Light\",\r\n" +
                       "    \"attributes\": \"{\\\"switchaction\\\":0,\\\"onoff\\\":false}\"\r\n" +
                       "}";

      // Dimming counterpart of value31. After in_onoff 32/1/1 and attr_onoff 32/1/2, the bare
      // out_onoff takes 32/1/3, out_levelctrl_move 32/1/4 and out_levelctrl_level 32/1/5, with
      // step size "6". This is the same three-address out block value50 gave endpoint 21, without
      // the suffix. The attributes give switchaction 1 and onoff false, following the pairing
      // described at value13.
      string value32 = "{\r\n" +
                       "    \"linkquality\": 163,\r\n" +
                       "    \"updatetime\": 1688659774,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":256,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,2821],\\\"Endpoint\\\":1},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"NHPB/SWITCH/1\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.010.000 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":57865,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":57865,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 57865,\r\n" +
                       "    \"mapping\": \"{\\\"attr_onoff_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"out_onoff_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"out_levelctrl_step_size\\\":\\\"6\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"location\\\":\\\"TestLocation\\\",\\\"in_onoff_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"out_levelctrl_level_addr\\\":\\\"32\\\\/1\\\\/5\\\",\\\"out_levelctrl_move_addr\\\":\\\"32\\\\/1\\\\/4\\\"}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"003c84fffe01a3f6\",\r\n" +
                       "    \"name\": \"Dimmer\",\r\n" +
                       "    \"attributes\": \"{\\\"switchaction\\\":1,\\\"onoff\\\":false}\"\r\n" +
                       "}";

      // Window-covering counterpart of value31. After the in and attr addresses,
      // out_windowcovering_updown takes 32/1/3, bool_updown 32/1/4 and bool_stop 32/1/5, all
      // unsuffixed. The attributes give switchaction 2 and onoff false. Within the 57865 family
      // only the mapping out_ keys, name, ieeeaddr, linkquality and updatetime vary; the endpoint
      // lists and nodedesc are identical.
      string value33 = "{\r\n" +
                       "    \"linkquality\": 160,\r\n" +
                       "    \"updatetime\": 1688660203,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":256,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,2821],\\\"Endpoint\\\":1},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"NHPB/SWITCH/1\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.010.000 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":57865,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":57865,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 57865,\r\n" +
                       "    \"mapping\": \"{\\\"attr_onoff_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"out_windowcovering_bool_updown_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"in_onoff_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"out_windowcovering_updown_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"out_windowcovering_bool_stop_addr\\\":\\\"32\\\\/1\\\\/5\\\"}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"003c84fffe01a3f7\",\r\n" +
                       "    \"name\": \"Shutter\",\r\n" +
                       "    \"attributes\": \"{\\\"switchaction\\\":2,\\\"onoff\\\":false}\"\r\n" +
                       "}";

      // Scene counterpart of value31. A single bare out_scene_addr takes 32/1/3 after in_onoff
      // 32/1/1 and attr_onoff 32/1/2. The attributes give switchaction 4 and onoff false. This
      // closes the 57865 family, whose four entries cover switchaction 0, 1, 2 and 4 with one
      // unsuffixed mapping each.
      string value34 = "{\r\n" +
                       "    \"linkquality\": 160,\r\n" +
                       "    \"updatetime\": 1688660434,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":256,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,2821],\\\"Endpoint\\\":1},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"NHPB/SWITCH/1\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.010.000 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":57865,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":57865,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 57865,\r\n" +
                       "    \"mapping\": \"{\\\"attr_onoff_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"out_scene_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"in_onoff_addr\\\":\\\"32\\\\/1\\\\/1\\\"}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"003c84fffe01a3f8\",\r\n" +
                       "    \"name\": \"Scene\",\r\n" +
                       "    \"attributes\": \"{\\\"switchaction\\\":4,\\\"onoff\\\":false}\"\r\n" +
                       "}";

      // Endpoint 3 dimming, paired endpoint 21, and 242; value35 to value38 share nwkaddr 35479.
      // The bare keys put endpoint 3's seven addresses at 32/1/1 to 32/1/7 and out_onoff at
      // 32/1/8, with move rate "51" and level transition "3". The attributes hold only
      // switchaction 0, with no level or onoff. The closing brace is indented, which JSON ignores.
      string value35 = "{\r\n" +
                       "    \"linkquality\": 153,\r\n" +
                       "    \"updatetime\": 1688705930,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":257,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,8,769,2821],\\\"Endpoint\\\":3},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"NHPB/DIMMER/1\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.010.000 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":35479,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":35479,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 35479,\r\n" +
                       "    \"mapping\": \"{\\\"attr_onoff_addr\\\":\\\"32\\\\/1\\\\/6\\\",\\\"out_onoff_addr\\\":\\\"32\\\\/1\\\\/8\\\",\\\"in_levelctrl_move_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"in_onoff_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"in_levelctrl_level_trans\\\":\\\"3\\\",\\\"in_levelctrl_level_addr\\\":\\\"32\\\\/1\\\\/5\\\",\\\"in_levelctrl_moveup_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"attr_level_addr\\\":\\\"32\\\\/1\\\\/7\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"in_levelctrl_movedown_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"in_levelctrl_move_rate\\\":\\\"51\\\",\\\"location\\\":\\\"TestLocation\\\"}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"680ae2fffe385f43\",\r\n" +
                       "    \"name\": \"Light\",\r\n" +
                       "    \"attributes\": \"{\\\"switchaction\\\":0}\"\r\n" +
                       "    }";

      // Dimming counterpart of value35. out_onoff stays at 32/1/8, and out_levelctrl_move and
      // out_levelctrl_level take 32/1/9 and 32/1/10, with step size "7". in_levelctrl_move_rate is
      // "50" here, against "51" in value35; the rates and step sizes are per-entry strings, not
      // shared constants. The attributes give level 254, onoff false and switchaction 1.
      string value36 = "{\r\n" +
                       "    \"linkquality\": 163,\r\n" +
                       "    \"updatetime\": 1688707211,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":257,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,8,769,2821],\\\"Endpoint\\\":3},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"NHPB/DIMMER/1\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.010.000 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":35479,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":35479,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 35479,\r\n" +
                       "    \"mapping\": \"{\\\"attr_onoff_addr\\\":\\\"32\\\\/1\\\\/6\\\",\\\"out_onoff_addr\\\":\\\"32\\\\/1\\\\/8\\\",\\\"in_levelctrl_move_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"in_onoff_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"out_levelctrl_step_size\\\":\\\"7\\\",\\\"in_levelctrl_level_trans\\\":\\\"3\\\",\\\"in_levelctrl_level_addr\\\":\\\"32\\\\/1\\\\/5\\\",\\\"out_levelctrl_level_addr\\\":\\\"32\\\\/1\\\\/10\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"in_levelctrl_moveup_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"attr_level_addr\\\":\\\"32\\\\/1\\\\/7\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"in_levelctrl_movedown_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"in_levelctrl_move_rate\\\":\\\"50\\\",\\\"out_levelctrl_move_addr\\\":\\\"32\\\\/1\\\\/9\\\"}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"680ae2fffe385f44\",\r\n" +
                       "    \"name\": \"Dimmer\",\r\n" +
                       "    \"attributes\": \"{\\\"level\\\":254,\\\"onoff\\\":false,\\\"switchaction\\\":1}\"\r\n" +
                       "}";

      // Window-covering counterpart of value35. Endpoint 3's block keeps 32/1/1 to 32/1/7, and the
      // bare out_windowcovering_updown, bool_updown and bool_stop take 32/1/8, 32/1/9 and 32/1/10.
      // The move rate is "50", as in value36. The attributes give level 254, onoff false and
      // switchaction 2. The layout equals value59 without suffixes.
      string value37 = "{\r\n" +
                       "    \"linkquality\": 160,\r\n" +
                       "    \"updatetime\": 1688707754,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":257,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,8,769,2821],\\\"Endpoint\\\":3},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"NHPB/DIMMER/1\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.010.000 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":35479,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":35479,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 35479,\r\n" +
                       "    \"mapping\": \"{\\\"attr_onoff_addr\\\":\\\"32\\\\/1\\\\/6\\\",\\\"out_windowcovering_bool_updown_addr\\\":\\\"32\\\\/1\\\\/9\\\",\\\"in_levelctrl_move_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"in_onoff_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"in_levelctrl_level_trans\\\":\\\"3\\\",\\\"in_levelctrl_level_addr\\\":\\\"32\\\\/1\\\\/5\\\",\\\"location\\\":\\\"TestLocation\\\",\\\"out_windowcovering_updown_addr\\\":\\\"32\\\\/1\\\\/8\\\",\\\"in_levelctrl_moveup_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"attr_level_addr\\\":\\\"32\\\\/1\\\\/7\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"in_levelctrl_movedown_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"in_levelctrl_move_rate\\\":\\\"50\\\",\\\"out_windowcovering_bool_stop_addr\\\":\\\"32\\\\/1\\\\/10\\\"}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"680ae2fffe385f45\",\r\n" +
                       "    \"name\": \"Standard Shutter\",\r\n" +
                       "    \"attributes\": \"{\\\"level\\\":254,\\\"onoff\\\":false,\\\"switchaction\\\":2}\"\r\n" +
                       "}";

      // Scene counterpart of value35. A bare out_scene_addr takes 32/1/8 after endpoint 3's seven
      // addresses, with move rate "50". The attributes give level 254, onoff false and
      // switchaction 4. This closes the 35479 family: four entries with the same endpoint 3 block
      // and different out_ keys for the paired endpoint.
      string value38 = "{\r\n" +
                       "    \"linkquality\": 163,\r\n" +
                       "    \"updatetime\": 1688708104,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":257,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,6,8,769,2821],\\\"Endpoint\\\":3},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"NHPB/DIMMER/1\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.010.000 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":35479,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":35479,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 35479,\r\n" +
                       "    \"mapping\": \"{\\\"attr_onoff_addr\\\":\\\"32\\\\/1\\\\/6\\\",\\\"in_levelctrl_move_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"in_onoff_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"in_levelctrl_level_trans\\\":\\\"3\\\",\\\"in_levelctrl_level_addr\\\":\\\"32\\\\/1\\\\/5\\\",\\\"out_scene_addr\\\":\\\"32\\\\/1\\\\/8\\\",\\\"in_levelctrl_moveup_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"attr_level_addr\\\":\\\"32\\\\/1\\\\/7\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"in_levelctrl_movedown_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"in_levelctrl_move_rate\\\":\\\"50\\\",\\\"location\\\":\\\"TestLocation\\\"}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"680ae2fffe385f46\",\r\n" +
                       "    \"name\": \"Scene\",\r\n" +
                       "    \"attributes\": \"{\\\"level\\\":254,\\\"onoff\\\":false,\\\"switchaction\\\":4}\"\r\n" +
                       "}";
      // Endpoint 5 with DeviceId 514 and 258 in its InClusterList, paired endpoint 21, and 242;
      // value39 to value42 share nwkaddr 24624. The bare window-cover inputs take 32/1/1 to 32/1/5
      // and the lift and tilt readbacks 32/1/6 and 32/1/7, as in value9, and out_onoff adds
      // 32/1/8. The attributes hold only switchaction 0; no lift or tilt values are reported.
      string value39 = "{\r\n" +
                       "    \"linkquality\": 149,\r\n" +
                       "    \"updatetime\": 1688710623,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":514,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,258,2821],\\\"Endpoint\\\":5},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"NHPB/SHUTTER/1\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.010.000 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":24624,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":24624,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 24624,\r\n" +
                       "    \"mapping\": \"{\\\"out_onoff_addr\\\":\\\"32\\\\/1\\\\/8\\\",\\\"in_windowcoverup_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"in_windowcoverupdownstop_addr\\\":\\\"32\\\\/1\\\\/5\\\",\\\"in_windowcoverlift_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"attr_windowcovertilt_addr\\\":\\\"32\\\\/1\\\\/7\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"location\\\":\\\"TestLocation\\\",\\\"in_windowcovertilt_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"in_windowcoverdown_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"attr_windowcoverlift_addr\\\":\\\"32\\\\/1\\\\/6\\\"}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"94deb8fffe5bdcc1\",\r\n" +
                       "    \"name\": \"Light\",\r\n" +
                       "    \"attributes\": \"{\\\"switchaction\\\":0}\"\r\n" +
                       "}";

      // Dimming counterpart of value39. After the seven window-cover addresses, out_onoff takes
      // 32/1/8, out_levelctrl_move 32/1/9 and out_levelctrl_level 32/1/10, with step size "4". The
      // attributes hold only switchaction 1. The paired-endpoint block therefore sits in the same
      // positions whether the local endpoint is a dimmer block, as in value36, or a window-cover
      // block, as here.
      string value40 = "{\r\n" +
                       "    \"linkquality\": 145,\r\n" +
                       "    \"updatetime\": 1688710978,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":514,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,258,2821],\\\"Endpoint\\\":5},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"NHPB/SHUTTER/1\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.010.000 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":24624,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":24624,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 24624,\r\n" +
                       "    \"mapping\": \"{\\\"out_onoff_addr\\\":\\\"32\\\\/1\\\\/8\\\",\\\"out_levelctrl_move_addr\\\":\\\"32\\\\/1\\\\/9\\\",\\\"in_windowcoverdown_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"out_levelctrl_step_size\\\":\\\"4\\\",\\\"in_windowcoverup_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"in_windowcoverupdownstop_addr\\\":\\\"32\\\\/1\\\\/5\\\",\\\"in_windowcoverlift_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"attr_windowcovertilt_addr\\\":\\\"32\\\\/1\\\\/7\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"location\\\":\\\"TestLocation\\\",\\\"in_windowcovertilt_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"out_levelctrl_level_addr\\\":\\\"32\\\\/1\\\\/10\\\",\\\"attr_windowcoverlift_addr\\\":\\\"32\\\\/1\\\\/6\\\"}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"94deb8fffe5bdcc2\",\r\n" +
                       "    \"name\": \"Dimmer\",\r\n" +
                       "    \"attributes\": \"{\\\"switchaction\\\":1}\"\r\n" +
                       "}";

      // Window-covering counterpart of value39. The paired endpoint's out_windowcovering_updown,
      // bool_updown and bool_stop take 32/1/8, 32/1/9 and 32/1/10, after the local in_windowcover
      // and attr_windowcover addresses at 32/1/1 to 32/1/7. Both the local and the paired
      // endpoints are window-covering here, under different key families: in_/attr_windowcover for
      // endpoint 5 and out_windowcovering for endpoint 21. The attributes hold switchaction 2.
      string value41 = "{\r\n" +
                       "    \"linkquality\": 149,\r\n" +
                       "    \"updatetime\": 1688711249,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":514,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,258,2821],\\\"Endpoint\\\":5},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"NHPB/SHUTTER/1\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.010.000 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":24624,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":24624,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 24624,\r\n" +
                       "    \"mapping\": \"{\\\"out_windowcovering_bool_updown_addr\\\":\\\"32\\\\/1\\\\/9\\\",\\\"out_windowcovering_bool_stop_addr\\\":\\\"32\\\\/1\\\\/10\\\",\\\"in_windowcoverdown_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"in_windowcoverup_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"in_windowcoverupdownstop_addr\\\":\\\"32\\\\/1\\\\/5\\\",\\\"in_windowcoverlift_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"attr_windowcovertilt_addr\\\":\\\"32\\\\/1\\\\/7\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"location\\\":\\\"TestLocation\\\",\\\"in_windowcovertilt_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"out_windowcovering_updown_addr\\\":\\\"32\\\\/1\\\\/8\\\",\\\"attr_windowcoverlift_addr\\\":\\\"32\\\\/1\\\\/6\\\"}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"94deb8fffe5bdcc3\",\r\n" +
                       "    \"name\": \"Standard Shutter\",\r\n" +
                       "    \"attributes\": \"{\\\"switchaction\\\":2}\"\r\n" +
                       "}";

      // Scene counterpart of value39, and the last object in the devices array. A single bare
      // out_scene_addr takes 32/1/8 after the seven window-cover addresses. The attributes hold
      // switchaction 4. In the template this entry is still followed by a comma before the closing
      // bracket; Json.NET's reader accepts that comma, so the array ends with this object and no
      // empty element.
      string value42 = "{\r\n" +
                       "    \"linkquality\": 145,\r\n" +
                       "    \"updatetime\": 1688711401,\r\n" +
                       "    \"eps\": \"[{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":514,\\\"OutClusterList\\\":[25],\\\"InClusterList\\\":[0,3,4,5,258,2821],\\\"Endpoint\\\":5},{\\\"ProfileId\\\":260,\\\"DeviceVersion\\\":1,\\\"DeviceId\\\":260,\\\"OutClusterList\\\":[3,4,5,6,8,258],\\\"InClusterList\\\":[0,3,2821,65303],\\\"Endpoint\\\":21},{\\\"ProfileId\\\":41440,\\\"DeviceVersion\\\":0,\\\"DeviceId\\\":97,\\\"OutClusterList\\\":[33],\\\"InClusterList\\\":[],\\\"Endpoint\\\":242}]\",\r\n" +
                       "    \"manufacturer\": \"JaldeMex\",\r\n" +
                       "    \"profileversion\": 0,\r\n" +
                       "    \"model\": \"NHPB/SHUTTER/1\",\r\n" +
                       "    \"hwversion\": 1,\r\n" +
                       "    \"firmwareversion\": \"002.010.000 R\",\r\n" +
                       "    \"nodedesc\": \"{\\\"MacCapabilitiesFlags\\\":142,\\\"Status\\\":0,\\\"Flags2\\\":64,\\\"MaxBufferSize\\\":82,\\\"DescriptorCapabilities\\\":0,\\\"ServerMask\\\":11264,\\\"NwkAddrOfInterest\\\":24624,\\\"MaxOutTransferSize\\\":82,\\\"SrcAddr\\\":24624,\\\"Flags\\\":\\\"LogicalTypeRouter\\\",\\\"MaxInTransferSize\\\":82,\\\"ManufacturerCode\\\":4190}\",\r\n" +
                       "    \"nwkaddr\": 24624,\r\n" +
                       "    \"mapping\": \"{\\\"out_scene_addr\\\":\\\"32\\\\/1\\\\/8\\\",\\\"in_windowcoverup_addr\\\":\\\"32\\\\/1\\\\/3\\\",\\\"in_windowcoverupdownstop_addr\\\":\\\"32\\\\/1\\\\/5\\\",\\\"in_windowcoverlift_addr\\\":\\\"32\\\\/1\\\\/1\\\",\\\"attr_windowcovertilt_addr\\\":\\\"32\\\\/1\\\\/7\\\",\\\"tags\\\":[\\\"tag1\\\",\\\"tag2\\\",\\\"tag3\\\"],\\\"location\\\":\\\"TestLocation\\\",\\\"in_windowcovertilt_addr\\\":\\\"32\\\\/1\\\\/2\\\",\\\"in_windowcoverdown_addr\\\":\\\"32\\\\/1\\\\/4\\\",\\\"attr_windowcoverlift_addr\\\":\\\"32\\\\/1\\\\/6\\\"}\",\r\n" +
                       "    \"leave\": 0,\r\n" +
                       "    \"location\": \"TestLocation\",\r\n" +
                       "    \"ieeeaddr\": \"94deb8fffe5bdcc4\",\r\n" +
                       "    \"name\": \"Scene\",\r\n" +
                       "    \"attributes\": \"{\\\"switchaction\\\":4}\"\r\n" +
                       "}";

      // Assembles the envelope. The first three literals are not interpolated, so their braces are
      // plain JSON. From the first $ literal on, {valueN} inserts a device object and doubled
      // braces, {{ and }}, emit single ones; $"   }},\r\n" yields "   }," to close data. Blank
      // $"\r\n" lines only separate groups. There are 72 array slots for 69 variables, because
      // value65, value67 and value68 are listed twice. tags has three entries for one ieeeaddr,
      // groupdevices and groups are empty arrays, and success is true.
      string devices =
        "{\r\n" +
        "   \"data\":{\r\n" +
        "      \"devices\":[\r\n" +
        $"         {value},\r\n" +
        $"         {value2},\r\n" +
        $"         {value3},\r\n" +
        $"         {value4},\r\n" +
        $"         {value5},\r\n" +
        $"         {value6},\r\n" +
        $"         {value21},\r\n" +
        $"         {value22},\r\n" +
        $"         {value23},\r\n" +
        $"         {value10},\r\n" +
        $"         {value43},\r\n" +
        $"         {value44},\r\n" +
        $"         {value45},\r\n" +
        $"         {value46},\r\n" +
        $"         {value47},\r\n" +
        $"         {value48},\r\n" +
        $"         {value7},\r\n" +
        $"         {value8},\r\n" +
        $"         {value9},\r\n" +
        $"         {value65},\r\n" +
        $"         {value67},\r\n" +
        $"         {value68},\r\n" +
        $"\r\n" +
        $"         {value49},\r\n" +
        $"         {value50},\r\n" +
        $"         {value51},\r\n" +
        $"         {value52},\r\n" +
        $"         {value53},\r\n" +
        $"         {value54},\r\n" +
        $"         {value55},\r\n" +
        $"         {value56},\r\n" +
        $"         {value61},\r\n" +
        $"         {value62},\r\n" +
        $"         {value63},\r\n" +
        $"         {value64},\r\n" +
        $"\r\n" +
        $"         {value65},\r\n" +
        $"         {value66},\r\n" +
        $"         {value67},\r\n" +
        $"         {value68},\r\n" +
        $"         {value69},\r\n" +
        $"         {value24},\r\n" +
        $"         {value25},\r\n" +
        $"         {value26},\r\n" +
        $"         {value27},\r\n" +
        $"         {value28},\r\n" +
        $"         {value29},\r\n" +
        $"\r\n" +
        $"         {value11},\r\n" +
        $"         {value13},\r\n" +
        $"         {value15},\r\n" +
        $"         {value17},\r\n" +
        $"         {value19},\r\n" +
        $"         {value12},\r\n" +
        $"         {value14},\r\n" +
        $"         {value16},\r\n" +
        $"         {value18},\r\n" +
        $"         {value20},\r\n" +
        $"         {value30},\r\n" +
        $"         {value57},\r\n" +
        $"         {value58},\r\n" +
        $"         {value59},\r\n" +
        $"         {value60},\r\n" +
        $"\r\n" +
        $"         {value31},\r\n" +
        $"         {value32},\r\n" +
        $"         {value33},\r\n" +
        $"         {value34},\r\n" +
        $"         {value35},\r\n" +
        $"         {value36},\r\n" +
        $"         {value37},\r\n" +
        $"         {value38},\r\n" +
        $"         {value39},\r\n" +
        $"         {value40},\r\n" +
        $"         {value41},\r\n" +
        $"         {value42},\r\n" +
        $"      ],\r\n" +
        $"      \"tags\":[\r\n" +
        $"         {{\r\n" +
        $"            \"tag\":\"tag1\",\r\n" +
        $"            \"device_ieeeaddr\":\"000d6ffffe658409\"\r\n" +
        $"         }},\r\n" +
        $"         {{\r\n" +
        $"            \"tag\":\"tag2\",\r\n" +
        $"            \"device_ieeeaddr\":\"000d6ffffe658409\"\r\n" +
        $"         }},\r\n" +
        $"         {{\r\n" +
        $"            \"tag\":\"tag3\",\r\n" +
        $"            \"device_ieeeaddr\":\"000d6ffffe658409\"\r\n" +
        $"         }}\r\n" +
        $"      ],\r\n" +
        $"      \"time\":1669896120,\r\n" +
        $"      \"groupdevices\":[\r\n" +
        $"\r\n" +
        $"      ],\r\n" +
        $"      \"groups\":[\r\n" +
        $"\r\n" +
        $"      ]\r\n" +
        $"   }},\r\n" +
        $"   \"success\":true\r\n" +
        $"}}";

      // Parses the envelope in one call with Json.NET's default settings, or with
      // JsonConvert.DefaultSettings if the process sets them, into GetDevicesRoot. The nested eps,
      // nodedesc, mapping and attributes texts arrive as ordinary strings at this level; their
      // inner structure exists only for code that parses them again. By default, keys with no
      // matching model member are skipped rather than rejected. Malformed text throws a
      // JsonReaderException here, and because this is an async method the exception ends up in the
      // returned task.
      var zigbeeRoot = JsonConvert.DeserializeObject<GetDevicesRoot>(devices);

      // The data is already parsed when this line runs, so Task.Run only reads the Data property
      // on a thread-pool thread and hands it back. Awaiting it adds a thread hop but no further
      // work. The result is whatever Data holds after parsing. With this text that is the contents
      // of the data object: the 72 device objects in template order, the three tags and the empty
      // group arrays. The surrounding success flag is left behind in zigbeeRoot.
      return await Task.Run(() => zigbeeRoot.Data);
    }
  }
}
