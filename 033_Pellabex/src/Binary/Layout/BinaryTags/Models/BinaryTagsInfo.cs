/*
 * Object model that XmlSerializer fills from a binaryTags document. The root holds four lists
 * (instruction tags, flag sets, attribute groups and element tags), each read from a named wrapper
 * element with one child element per item.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pellabex.Binary.Layout.BinaryTags.Models
{
	[System.Serializable]
	[XmlRoot("binaryTags")]
	public class BinaryTagsInfo
	{
		[XmlArray("instructions")]
		[XmlArrayItem("instructionTag")]
		public List<InstructionTag> Instructions { get; set; }

		[XmlArray("flagSets")]
		[XmlArrayItem("flagSet")]
		public List<FlagSet> Flags { get; set; }

		[XmlArray("attributeGroups")]
		[XmlArrayItem("attributeGroup")]
		public List<AttributeGroup> AttributeGroups { get; set; }

		[XmlArray("elements")]
		[XmlArrayItem("elementTag")]
		public List<ElementTag> ElementTags { get; set; }
	}

	[System.Serializable]
	public class ElementTag
	{
		/// <summary>
		/// Kept as raw attribute text; BinaryOperationUtil.CalculateTagId(string) reads hex text,
		/// turning "0100" into 256 and throwing FormatException on text that is not hex.
		/// </summary>
		[XmlAttribute("id")]
		public string Id { get; set; }

		[XmlAttribute("handle")]
		public string Handle { get; set; }

		[XmlAttribute("name")]
		public string Name { get; set; }

		[XmlAttribute("parents")]
		public string Parents { get; set; }

		[XmlAttribute("attributeGroup")]
		public string AttributeGroup { get; set; }

		[XmlAttribute("description")]
		public string Description { get; set; }

		/// <summary>
		/// No wrapper element here, so the attributeTag children sit directly inside elementTag.
		/// </summary>
		[XmlElement("attributeTag")]
		public List<AttributeTag> AttributeTags { get; set; }
	}

	[System.Serializable]
	public class FlagSet
	{
		[XmlAttribute("handle")]
		public string Handle { get; set; }

		/// <summary>
		/// As with attribute tags, flagTag children sit directly inside flagSet with no wrapper.
		/// </summary>
		[XmlElement("flagTag")]
		public List<FlagTag> FlagTags { get; set; }
	}

	[System.Serializable]
	public class FlagTag
	{
		/// <summary>
		/// Stored as attribute text; nothing in this model parses or checks it as a number.
		/// </summary>
		[XmlAttribute("index")]
		public string Index { get; set; }

		[XmlAttribute("handle")]
		public string Handle { get; set; }

		[XmlAttribute("name")]
		public string Name { get; set; }

		[XmlAttribute("description")]
		public string Description { get; set; }
	}

	[System.Serializable]
	public class InstructionTag
	{
		[XmlAttribute("id")]
		public string Id { get; set; }

		[XmlAttribute("handle")]
		public string Handle { get; set; }

		/// <summary>
		/// Also raw text, like Id; any numeric use has to parse it first.
		/// </summary>
		[XmlAttribute("length")]
		public string Length { get; set; }
	}
}
