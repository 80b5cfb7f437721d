/*
 * Pairs an id with a value string, both serialized as JSON properties and XML attributes with the
 * same names.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace Velvalin.Datatypes
{
    [Serializable]
    public class ClientLanguage
    {
        [JsonProperty(PropertyName = "id")]
        [XmlAttribute("id")]
        public string Id { get; set; }
        [JsonProperty(PropertyName = "value")]
        [XmlAttribute("value")]
        public string Value { get; set; }
    }
}
