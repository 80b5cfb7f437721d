/*
 * Maps a widget package's JSON description onto plain classes through Newtonsoft attributes and
 * resolves its untyped schema fields into typed nodes. WidgetConverter deserializes the package,
 * then turns a schema array into a list of NodeEntry subclasses chosen by each element's node
 * field, or a schema object into a FunctionDefinition. Repeat and Select schemas are resolved the
 * same way by RepeatConverter and SelectConverter, and option schemas inside a select by
 * SelectOptionConverter. Each converter adds the next one to its inner serializer only when that
 * kind of node appears. All four only read; writing falls back to default handling.
 */
using Newtonsoft.Json;

using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.AccessControl;

namespace de.cyteza.config_lib.Widget
{
    public class WidgetPackage
    {
        [JsonProperty(PropertyName = "identifier")]
        public string Identifier { get; set; }

        [JsonProperty(PropertyName = "displayName")]
        public string DisplayName { get; set; }

        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "manufacturer")]
        public string Manufacturer { get; set; }

        [JsonProperty(PropertyName = "icon")]
        public string Icon { get; set; }
        
        [JsonProperty(PropertyName = "hs_preview")]
        public string Hs_Preview { get; set; }
        
        [JsonProperty(PropertyName = "website")]
        public string Website { get; set; }
        
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "views")]
        public View Views { get; set; }

        [JsonProperty(PropertyName = "version")]
        public string Version { get; set; }

        [JsonProperty(PropertyName = "api")]
        public string Api { get; set; }
        
        [JsonProperty(PropertyName = "i18n")]
        public object I18n { get; set; }
        
        [JsonProperty(PropertyName = "i18n_schema")]
        public object I18nSchema { get; set; }

        /// <summary>
        /// Typed object so that plain deserialization keeps an array or object as a JSON token;
        /// WidgetConverter then replaces it with a List&lt;NodeEntry&gt; or a FunctionDefinition.
        /// </summary>
        [JsonProperty(PropertyName = "schema")]
        public object Schema { get; set; }

        [JsonProperty(PropertyName = "bundle")]
        public string Bundle { get; set; }

        [JsonProperty(PropertyName = "supportsLicenseView")]
        public string SupportsLicenseView { get; set; }

        [JsonProperty(PropertyName = "supportsOnlineConfiguration")]
        public string SupportsOnlineConfiguration { get; set; }
    }

    /// <summary>
    /// Common base of every schema node; node holds the value the converters switch on, such as
    /// datapoint, config, select, repeat or option.
    /// </summary>
    public class NodeEntry
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "label")]
        public string Label { get; set; }

        [JsonProperty(PropertyName = "node")]
        public string Node { get; set; }
    }

    public class DatapointEntry : NodeEntry
    {
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        [JsonProperty(PropertyName = "required")]
        public bool Required { get; set; }
    }

    public class ConfigEntry : NodeEntry
    {
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        [JsonProperty(PropertyName = "required")]
        public bool Required { get; set; }

        /// <summary>
        /// An absent min or max deserializes as 0.
        /// </summary>
        [JsonProperty(PropertyName = "min")]
        public int Min { get; set; }

        [JsonProperty(PropertyName = "max")]
        public int Max { get; set; }
    }

    public class FunctionDefinition
    {
        [JsonProperty(PropertyName = "channel")]
        public string Channel { get; set; }

        [JsonProperty(PropertyName = "function")]
        public string Function { get; set; }
    }

    public class SelectValue
    {
        [JsonProperty(PropertyName = "label")]
        public string Label { get; set; }

        [JsonProperty(PropertyName = "value")]
        public string Value { get; set; }
    }

    /// <summary>
    /// An option inside a select; SelectOptionConverter resolves its schema into nested nodes.
    /// </summary>
    public class SelectOption : NodeEntry
    {
        [JsonProperty(PropertyName = "schema")]
        public object Schema { get; set; }
    }

    internal class SelectOptionConverter : JsonConverter<SelectOption>
    {
        public override SelectOption ReadJson(JsonReader reader, Type objectType, SelectOption existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // A new serializer without the caller's converters does the plain mapping, leaving
            // Schema as a JSON token to resolve below.
            JsonSerializer s = new JsonSerializer();
            SelectOption tmp = (SelectOption)s.Deserialize(reader, typeof(SelectOption));

            if (tmp?.Schema is JArray jsonObject)
            {
                List<NodeEntry> node = new List<NodeEntry>();

                // Only datapoint, config and select elements are kept; any other node value, or
                // none at all, is dropped from the option's schema.
                foreach (JObject obj in jsonObject)
                {
                    switch (obj["node"]?.ToString())
                    {
                        case "datapoint":
                            node.Add(obj.ToObject<DatapointEntry>());
                            break;
                        case "config":
                            node.Add(obj.ToObject<ConfigEntry>());
                            break;
                        case "select":
                            // SelectConverter is added just before use so that a select nested in
                            // this option has its own schema resolved; datapoint and config
                            // entries need no converter.
                            s.Converters.Add(new SelectConverter());
                            node.Add(obj.ToObject<Select>(s));
                            break;
                    }
                }
                // Schema is replaced only when it was an array; other shapes are left as they
                // came.
                tmp.Schema = node;
            }
            return tmp;
        }

        /// <summary>
        /// With CanWrite false the serializer does not call WriteJson and writes the object with
        /// its default handling.
        /// </summary>
        public override bool CanWrite
        {
            get { return false; }
        }

        public override void WriteJson(JsonWriter writer, SelectOption value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// A select node whose schema ends up either as nested nodes or as a plain list of label/value
    /// choices.
    /// </summary>
    public class Select : NodeEntry
    {
        [JsonProperty(PropertyName = "required")]
        public bool Required { get; set; }

        [JsonProperty(PropertyName = "schema")]
        public object Schema { get; set; }
    }

    internal class SelectConverter : JsonConverter<Select>
    {
        public override Select ReadJson(JsonReader reader, Type objectType, Select existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            JsonSerializer s = new JsonSerializer();
            // Same plain first pass as the other converters; Schema is still a token afterwards.
            Select tmp = (Select)s.Deserialize(reader, typeof(Select));

            if (tmp?.Schema is JArray jsonObject)
            {
                List<NodeEntry> node = new List<NodeEntry>();
                List<SelectValue> value = new List<SelectValue>();

                // datapoint and option elements become nodes; every other element, including one
                // without node, is read as a SelectValue choice.
                foreach (JObject obj in jsonObject)
                {
                    switch (obj["node"]?.ToString())
                    {
                        case "datapoint":
                            node.Add(obj.ToObject<DatapointEntry>());
                            break;
                        case "option":
                            // SelectOptionConverter resolves the option's own schema, which may
                            // hold another select, so selects and options can nest to any depth.
                            s.Converters.Add(new SelectOptionConverter());
                            node.Add(obj.ToObject<SelectOption>(s));
                            break;
                        default:
                            value.Add(obj.ToObject<SelectValue>());
                            break;
                    }
                }
                
                // Nodes win over plain choices: with one option and one label/value element,
                // Schema becomes a single-item node list and the choice is discarded.
                if (node.Count > 0)
                {
                    tmp.Schema = node;
                }
                else
                {
                    tmp.Schema = value;
                }
            }
            return tmp;
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override void WriteJson(JsonWriter writer, Select value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }

    public class Repeat : NodeEntry
    {
        [JsonProperty(PropertyName = "schema")]
        public object Schema { get; set; }

        /// <summary>
        /// When min is absent, Populate together with DefaultValue sets it to 1 instead of 0; a
        /// missing max stays 0.
        /// </summary>
        [DefaultValue(1)]
        [JsonProperty(PropertyName = "min", DefaultValueHandling = DefaultValueHandling.Populate)]
        public int Min { get; set; }
        
        [JsonProperty(PropertyName = "max")]
        public int Max { get; set; }
    }

    internal class RepeatConverter : JsonConverter<Repeat>
    {
        public override Repeat ReadJson(JsonReader reader, Type objectType, Repeat existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            JsonSerializer s = new JsonSerializer();
            Repeat tmp = (Repeat)s.Deserialize(reader, typeof(Repeat));

            // Only datapoint, config and select elements are kept; all others, repeat included,
            // are dropped.
            if (tmp?.Schema is JArray jsonObject)
            {
                List<NodeEntry> node = new List<NodeEntry>();

                foreach (JObject obj in jsonObject)
                {
                    switch (obj["node"]?.ToString())
                    {
                        case "datapoint":
                            node.Add(obj.ToObject<DatapointEntry>());
                            break;
                        case "config":
                            node.Add(obj.ToObject<ConfigEntry>());
                            break;
                        case "select":
                            s.Converters.Add(new SelectConverter());
                            node.Add(obj.ToObject<Select>(s));
                            break;
                    }
                }
                tmp.Schema = node;
            }   
            
            return tmp;
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override void WriteJson(JsonWriter writer, Repeat value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Boolean flags read from views; each is false when its key is absent.
    /// </summary>
    public class View
    {
        [JsonProperty(PropertyName = "tile")]
        public bool Tile { get; set; }

        [JsonProperty(PropertyName = "world")]
        public bool World { get; set; }

        [JsonProperty(PropertyName = "homeserver")]
        public bool Homeserver { get; set; }

        [JsonProperty(PropertyName = "homeserver_half")]
        public bool Homeserver_half { get; set; }

        [JsonProperty(PropertyName = "homeserver_full")]
        public bool Homeserver_full { get; set; }

        [JsonProperty(PropertyName = "homeserver_mobile")]
        public bool Homeserver_mobile { get; set; }
    }

    public class WidgetConverter : JsonConverter<WidgetPackage>
    {
        public override WidgetPackage ReadJson(JsonReader reader, Type objectType, WidgetPackage existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // Starts from a fresh serializer, so converters for nested repeat and select nodes are
            // added to it only when such a node appears.
            JsonSerializer s = new JsonSerializer();
            WidgetPackage tmp = (WidgetPackage)s.Deserialize(reader, typeof(WidgetPackage));

            if (tmp?.Schema is JArray jsonObject)
            {
                // Filtern der Entries um den Node-Wert
                List<NodeEntry> node = new List<NodeEntry>();

                foreach (JObject obj in jsonObject)
                {
                    // Example: [{"node":"datapoint"},{"node":"repeat"},{"node":"foo"}] gives a
                    // DatapointEntry and a Repeat; the foo element is dropped.
                    switch (obj["node"]?.ToString())
                    {
                        case "datapoint":
                            node.Add(obj.ToObject<DatapointEntry>());
                            break;
                        case "config":
                            node.Add(obj.ToObject<ConfigEntry>());
                            break;
                        case "repeat":
                            s.Converters.Add(new RepeatConverter());
                            node.Add(obj.ToObject<Repeat>(s));
                            break;
                        case "select":
                            s.Converters.Add(new SelectConverter());
                            node.Add(obj.ToObject<Select>(s));
                            break;
                    }
                }
                tmp.Schema = node;
            }

            // Checked after the array case, which has already replaced Schema with a list, so this
            // branch only catches a schema given as a single object, read as channel and function.
            if (tmp?.Schema is JObject jsonObjectFunction)
            {
                tmp.Schema = jsonObjectFunction.ToObject<FunctionDefinition>();
            }

            // A schema that is neither array nor object, or a null result, is returned unchanged.
            return tmp;
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        /// <summary>
        /// The serializer does not call this while CanWrite is false.
        /// </summary>
        public override void WriteJson(JsonWriter writer, WidgetPackage value, JsonSerializer serializer)
        {
            
            throw new NotImplementedException();
        }
    }
}
