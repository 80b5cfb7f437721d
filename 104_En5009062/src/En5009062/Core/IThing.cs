/*
 * Declares the read-only base for the En5009062 core types. It combines the Kim entity contracts
 * with the OWL IThing and adds an IRI string, extra RDF property pairs, and language-tagged titles
 * and descriptions, all get-only.
 */
#pragma warning disable CS0108 // Remove unnecessary suppression of definition hiding
using System.Collections.Generic;
using VDS.RDF;
using VDS.RDF.Query;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;

namespace En5009062.Core
{
	/// <summary>
	/// This class is responsible for implementing the interface IThing in En5009062.Core
	/// </summary>
	public partial interface IThing : IKimEntity, Cyteza.Kim.Kim.Predefined.Owl.IThing, ICodeGeneratedEntity
	{
		/// <summary>http://iot.cyteza.org/_additionalProperties</summary>
		[Order(21)]
		[Iri("http://iot.cyteza.org/_additionalProperties")]
		IReadOnlyCollection<(string, INode)> _additionalProperties
		{
			// Get-only and typed as IReadOnlyCollection, so this interface allows neither
			// reassigning nor editing the pairs; IMutableThing supplies the settable list.
			get;
		}

		/// <summary>http://iot.cyteza.org/_iri</summary>
		[Order(35)]
		[Iri("http://iot.cyteza.org/_iri")]
		string _iri
		{
			get;
		}

		/// <summary>http://purl.org/dc/terms/description</summary>
		[Order(49)]
		[Iri("http://purl.org/dc/terms/description")]
		IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description
		{
			get;
		}

		/// <summary>http://purl.org/dc/terms/title</summary>
		[Order(57)]
		[Iri("http://purl.org/dc/terms/title")]
		IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title
		{
			get;
		}

	}
}
