/*
 * Declares the editable base extended by IMutableLocation, IMutablePoint and IMutableProduct. It
 * has a settable IRI string, a list of extra property pairs, and language-tagged title and
 * description lists. Each of these hides the read-only member of the same name in IThing.
 */
#pragma warning disable CS0108 // Remove unnecessary suppression of definition hiding
using En5009062.Core;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;
using System.Collections.Generic;
using VDS.RDF;
using VDS.RDF.Query;

namespace En5009062.Core
{
	///<summary>
	///Mutable version for the interface IThing
	///</summary>
	public partial interface IMutableThing : IThing, IMutableKimEntity, Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, ICodeGeneratedMutableEntity
	{
		/// <summary>http://iot.cyteza.org/_additionalProperties</summary>
		[Order(21)]
		[Iri("http://iot.cyteza.org/_additionalProperties")]
		new IList<(string, INode)> _additionalProperties
		{
			// Each entry is a tuple of a string and a dotNetRDF INode, so any RDF term can be
			// attached beside the typed properties.
			get;
			set;
		}

		/// <summary>http://iot.cyteza.org/_iri</summary>
		[Order(35)]
		[Iri("http://iot.cyteza.org/_iri")]
		new string _iri
		{
			get;
			set;
		}

		/// <summary>http://purl.org/dc/terms/description</summary>
		[Order(49)]
		[Iri("http://purl.org/dc/terms/description")]
		new IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description
		{
			// Description and Title hold ILanguageTaggedString items, so one list can carry
			// several language-tagged texts.
			get;
			set;
		}

		/// <summary>http://purl.org/dc/terms/title</summary>
		[Order(57)]
		[Iri("http://purl.org/dc/terms/title")]
		new IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title
		{
			get;
			set;
		}

		new IImmutableThing CopyToIImmutableThing();

		new IMutableThing CopyToIMutableThing();

	}
}
