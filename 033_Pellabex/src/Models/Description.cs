/*
 * Maps a device description XML document onto objects for XmlSerializer: a description root holds
 * one device, and below it sit channels, functions, parameters and compressed dependencies. Every
 * XML attribute is kept as raw string text, even where it looks numeric, so any parsing is up to
 * the caller. Properties marked XmlIgnore, such as the Info objects and the Dependency references,
 * are never read or written by the serializer and stay null after deserialization until assigned.
 * Parameters.All flattens the seven typed parameter lists into one IParameter sequence.
 */
using Pellabex.Models.Info;
using Pellabex.Xml.Processing.Dependencies;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pellabex.Models
{
    /// <summary>
    /// A channel (=DataPoint) made of physical components
    /// such as a sensor in a detector
    /// </summary>
    [Serializable]
    public class Channel
    {
        /// <summary>
        /// Index, version and the ids arrive as unparsed attribute strings, and a missing attribute
        /// leaves the property null rather than failing.
        /// </summary>
        [XmlAttribute("index")]
        public string Index { get; set; }

        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("version")]
        public string Version { get; set; }

        /// <summary>
        /// DependencyIndex is only the attribute text. The Dependency property further down is a
        /// separate object the serializer ignores, so reading the XML alone never links the two.
        /// </summary>
        [XmlAttribute("dependencyIndex")]
        public string DependencyIndex { get; set; }

        [XmlAttribute("stringId")]
        public string StringId { get; set; }

        [XmlAttribute("defaultFunctionId")]
        public string DefaultFunctionId { get; set; }

        /// <summary>
        /// XmlElement on a list collects, in document order, each functionReference element placed
        /// directly inside channel, with no wrapping element.
        /// </summary>
        [XmlElement("functionReference")]
        public List<FunctionReference> FunctionReferences { get; set; }

        /// <summary>
        /// This and the next two properties are excluded from XML. They hold whatever is attached
        /// after deserialization and are not written back on serialization.
        /// </summary>
        [XmlIgnore]
        public ChannelInfo ChannelInfo { get; set; }

        [XmlIgnore]
        public Function Function { get; set; }

        [XmlIgnore]
        public Dependency Dependency { get; set; }
    }

    /// <summary>
    /// Reference to a function
    /// </summary>
    [Serializable]
    public class FunctionReference
    {
        [XmlAttribute("id")]
        public string Id { get; set; }
    }

    /// <summary>
    /// Allows to access a dependency via an index
    /// </summary>
    [Serializable]
    public class Dependency
    {
        /// <summary>
        /// The index attribute is the only serialized member, since DependencyInfo below is
        /// excluded from XML.
        /// </summary>
        [XmlAttribute("index")]
        public string Index { get; set; }

        [XmlIgnore]
        public DependencyInfo DependencyInfo { get; set; }
    }

    /// <summary>
    /// Device description consists of channels, functions and parameters
    /// </summary>
    [Serializable]
    public class DeviceDescription
    {
        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("dependencyVersion")]
        public string DependencyVersion { get; set; }

        [XmlAttribute("version")]
        public string Version { get; set; }

        /// <summary>
        /// A single parameters element: XmlElement on a property that is not a list reads one child
        /// of that name.
        /// </summary>
        [XmlElement("parameters")]
        public Parameters Parameters { get; set; }

        /// <summary>
        /// XmlArray with XmlArrayItem expects a channels wrapper element holding channel children,
        /// unlike the flat lists used by Parameters.
        /// </summary>
        [XmlArray("channels")]
        [XmlArrayItem("channel")]
        public List<Channel> Channels { get; set; }

        [XmlArray("functions")]
        [XmlArrayItem("function")]
        public List<Function> Functions { get; set; }

        /// <summary>
        /// The XML wrapper is named compressedDependencies while the property is Dependencies, so
        /// renaming the attribute argument changes which XML is read.
        /// </summary>
        [XmlArray("compressedDependencies")]
        [XmlArrayItem("dependency")]
        public List<Dependency> Dependencies { get; set; }

        [XmlIgnore]
        public DeviceInfo DeviceInfo { get; set; }
    }

    /// <summary>
    /// XmlRoot makes description the expected root element name when this type is serialized or
    /// deserialized directly. It carries only the single device child.
    /// </summary>
    [Serializable]
    [XmlRoot("description")]
    public class Description
    {
        [XmlElement("device")]
        public DeviceDescription DeviceDescription { get; set; }
    }

    /// <summary>
    /// A function an object can execute such as reading a thermometer
    /// </summary>
    [Serializable]
    public class Function
    {
        /// <summary>
        /// A function mirrors the device layout: its own parameters and compressed dependencies,
        /// plus wrapped lists of inputs, outputs and scenes.
        /// </summary>
        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("version")]
        public string Version { get; set; }

        [XmlArray("inputs")]
        [XmlArrayItem("input")]
        public List<Input> Inputs { get; set; }

        [XmlArray("outputs")]
        [XmlArrayItem("output")]
        public List<Output> Outputs { get; set; }

        [XmlElement("parameters")]
        public Parameters Parameters { get; set; }

        /// <summary>
        /// It uses the same wrapper and item names as DeviceDescription.Dependencies, so a function
        /// carries its own dependency list apart from the device-level one.
        /// </summary>
        [XmlArray("compressedDependencies")]
        [XmlArrayItem("dependency")]
        public List<Dependency> Dependencies { get; set; }

        [XmlArray("scenes")]
        [XmlArrayItem("scene")]
        public List<Scene> Scenes { get; set; }

        [XmlIgnore]
        public FunctionInfo FunctionInfo { get; set; }
    }

    /// <summary>
    /// Takes in a data of a datatype
    /// </summary>
    [Serializable]
    public class Input
    {
        /// <summary>
        /// pairingId is stored as text, and the PairingInfo below is never filled by the
        /// serializer.
        /// </summary>
        [XmlAttribute("pairingId")]
        public string PairingId { get; set; }

        [XmlAttribute("dependencyIndex")]
        public string DependencyIndex { get; set; }

        [XmlAttribute("index")]
        public string Index { get; set; }

        [XmlIgnore]
        public PairingInfo PairingInfo { get; set; }

        [XmlIgnore]
        public Dependency Dependency { get; set; }
    }

    /// <summary>
    /// Returns data of a datatype
    /// </summary>
    [Serializable]
    public class Output
    {
        /// <summary>
        /// Output has the same members and attribute names as Input. Only the enclosing inputs or
        /// outputs element in Function tells them apart.
        /// </summary>
        [XmlAttribute("pairingId")]
        public string PairingId { get; set; }

        [XmlAttribute("dependencyIndex")]
        public string DependencyIndex { get; set; }

        [XmlAttribute("index")]
        public string Index { get; set; }

        [XmlIgnore]
        public PairingInfo PairingInfo { get; set; }

        [XmlIgnore]
        public Dependency Dependency { get; set; }
    }

    /// <summary>
    /// a scene defining values to be stored in a function
    /// </summary>
    [Serializable]
    public class Scene
    {
        /// <summary>
        /// A scene holds one storedDatapoint element, read through XmlElement on a single property
        /// that is not a list.
        /// </summary>
        [XmlAttribute("stringId")]
        public string StringId { get; set; }

        [XmlElement("storedDatapoint")]
        public StoredDatapoint StoredDatapoint { get; set; }
    }

    /// <summary>
    /// Pairing that are to be stored in this scene
    /// </summary>
    [Serializable]
    public class StoredDatapoint
    {
        /// <summary>
        /// PairingId is the attribute text, while PairingInfo is excluded from XML.
        /// </summary>
        [XmlAttribute("pairingId")]
        public string PairingId { get; set; }

        [XmlIgnore]
        public PairingInfo PairingInfo { get; set; }
    }

    /// <summary>
    /// Parameters of different types
    /// </summary>
    [Serializable]
    public class Parameters
    {
        /// <summary>
        /// Each typed list takes every matching child element directly under parameters, with no
        /// wrapper. Because of this the XML's interleaving of different parameter kinds is not
        /// kept, only the order within each kind.
        /// </summary>
        [XmlElement("parameterEnumLong")]
        public List<ParameterEnumLong> ParameterEnumLongs { get; set; }
        [XmlElement("parameterEnum")]
        public List<EnumParameter> EnumParameters { get; set; }
        [XmlElement("parameterValueShort")]
        public List<ParameterValueShort> ParameterValueShorts { get; set; }
        [XmlElement("parameterEnumByte")]
        public List<ParameterEnumByte> ParameterEnumBytes { get; set; }
        [XmlElement("parameterValueByte")]
        public List<ParameterValueByte> ParameterValueBytes { get; set; }
        [XmlElement("parameterValueLong")]
        public List<ParameterValueLong> ParameterValueLongs { get; set; }
        [XmlElement("parameterArray")]
        public List<ParameterArray> ParameterArrays { get; set; }

        /// <summary>
        /// Builds a fresh list on every call and copies the typed lists in a fixed order: enum
        /// longs, enums, value shorts, enum bytes, value bytes, value longs, arrays. For example,
        /// two enum bytes and one value long come out as the two enum bytes and then the value
        /// long, whatever their order in the XML.
        /// </summary>
        public IEnumerable<IParameter> All()
        {
            var parameters = new List<IParameter>();
            // List.AddRange throws ArgumentNullException on a null argument, so all seven lists
            // must be non-null before All is called.
            parameters.AddRange(ParameterEnumLongs);
            parameters.AddRange(EnumParameters);
            parameters.AddRange(ParameterValueShorts);
            parameters.AddRange(ParameterEnumBytes);
            parameters.AddRange(ParameterValueBytes);
            parameters.AddRange(ParameterValueLongs);
            parameters.AddRange(ParameterArrays);
            return parameters;
        }
    }

    /// <summary>
    /// Offset, mask, default, min and max are raw attribute strings, with no parsing or bounds
    /// applied in this class.
    /// </summary>
    [Serializable]
    public class ParameterValueShort : IParameter, IDependencyIndex
    {
        [XmlAttribute("index")]
        public string Index { get; set; }

        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("dependencyIndex")]
        public string DependencyIndex { get; set; }

        [XmlAttribute("offset")]
        public string Offset { get; set; }

        [XmlAttribute("mask")]
        public string Mask { get; set; }

        [XmlAttribute("default")]
        public string Default { get; set; }

        [XmlAttribute("min")]
        public string Min { get; set; }

        [XmlAttribute("max")]
        public string Max { get; set; }

        [XmlIgnore]
        public ParameterInfo ParameterInfo { get; set; }
    }

    /// <summary>
    /// An enum byte gives its default as a key (defaultKey) and its allowed values as enumByte
    /// children, with no min and max attributes.
    /// </summary>
    [Serializable]
    public class ParameterEnumByte : IParameter, IDependencyIndex
    {
        [XmlAttribute("index")]
        public string Index { get; set; }

        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("dependencyIndex")]
        public string DependencyIndex { get; set; }

        [XmlAttribute("offset")]
        public string Offset { get; set; }

        [XmlAttribute("mask")]
        public string Mask { get; set; }

        [XmlAttribute("defaultKey")]
        public string DefaultKey { get; set; }

        [XmlElement("enumByte")]
        public List<EnumByte> EnumBytes { get; set; }

        [XmlIgnore]
        public ParameterInfo ParameterInfo { get; set; }
    }

    /// <summary>
    /// It has the same attribute set as ParameterValueShort and ParameterValueLong. Only the class,
    /// and so the XML element name within Parameters, differs.
    /// </summary>
    [Serializable]
    public class ParameterValueByte : IParameter, IDependencyIndex
    {
        [XmlAttribute("index")]
        public string Index { get; set; }

        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("dependencyIndex")]
        public string DependencyIndex { get; set; }

        [XmlAttribute("offset")]
        public string Offset { get; set; }

        [XmlAttribute("mask")]
        public string Mask { get; set; }

        [XmlAttribute("default")]
        public string Default { get; set; }

        [XmlAttribute("min")]
        public string Min { get; set; }

        [XmlAttribute("max")]
        public string Max { get; set; }

        [XmlIgnore]
        public ParameterInfo ParameterInfo { get; set; }
    }

    /// <summary>
    /// Its members match the other value parameters, and All adds its list after the value bytes.
    /// </summary>
    [Serializable]
    public class ParameterValueLong : IParameter, IDependencyIndex
    {
        [XmlAttribute("index")]
        public string Index { get; set; }

        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("dependencyIndex")]
        public string DependencyIndex { get; set; }

        [XmlAttribute("offset")]
        public string Offset { get; set; }

        [XmlAttribute("mask")]
        public string Mask { get; set; }

        [XmlAttribute("default")]
        public string Default { get; set; }

        [XmlAttribute("min")]
        public string Min { get; set; }

        [XmlAttribute("max")]
        public string Max { get; set; }

        [XmlIgnore]
        public ParameterInfo ParameterInfo { get; set; }
    }

    /// <summary>
    /// Unlike the byte and value parameters, it has no offset or mask but carries flags and a
    /// dependencyId next to dependencyIndex.
    /// </summary>
    [Serializable]
    public class ParameterEnumLong : IParameter, IDependencyIndex
    {
        [XmlAttribute("index")]
        public string Index { get; set; }

        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("dependencyIndex")]
        public string DependencyIndex { get; set; }

        [XmlAttribute("dependencyId")]
        public string DependencyId { get; set; }

        [XmlAttribute("flags")]
        public string Flags { get; set; }

        [XmlAttribute("defaultKey")]
        public string DefaultKey { get; set; }

        [XmlElement("enumLong")]
        public List<EnumLongParameter> EnumLongParameters { get; set; }

        [XmlIgnore]
        public ParameterInfo ParameterInfo { get; set; }
    }

    /// <summary>
    /// Its enum children carry only a stringId and no value attribute, unlike EnumByte and
    /// EnumLongParameter entries.
    /// </summary>
    [Serializable]
    public class EnumParameter : IParameter, IDependencyIndex
    {
        [XmlAttribute("index")]
        public string Index { get; set; }

        [XmlAttribute("dependencyIndex")]
        public string DependencyIndex { get; set; }

        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("flags")]
        public string Flags { get; set; }

        [XmlAttribute("defaultKey")]
        public string DefaultKey { get; set; }

        [XmlElement("enum")]
        public List<EnumParameterEntry> Enums { get; set; }

        [XmlIgnore]
        public ParameterInfo ParameterInfo { get; set; }
    }

    /// <summary>
    /// Long value that can encode either 
    /// boolean, bitmask or list of enums
    /// </summary>
    [Serializable]
    public class EnumLongParameter
    {
        [XmlAttribute("stringId")]
        public string StringId { get; set; }

        /// <summary>
        /// The value stays a string, so any numeric comparison needs parsing first.
        /// </summary>
        [XmlAttribute("value")]
        public string Value { get; set; }
    }

    [Serializable]
    public class EnumParameterEntry
    {
        [XmlAttribute("stringId")]
        public string StringId { get; set; }
    }

    /// <summary>
    /// Byte representation of a boolean,
    /// bitmask or list of enums
    /// </summary>
    [Serializable]
    public class EnumByte
    {
        /// <summary>
        /// It has the same two attributes as EnumLongParameter, and value is kept as text.
        /// </summary>
        [XmlAttribute("stringId")]
        public string StringId { get; set; }

        [XmlAttribute("value")]
        public string Value { get; set; }
    }
}
