/*
 * Declares the read-only view of a product. It has three single-valued strings and a collection of
 * media types, all get-only and tagged with their ontology IRIs and Order values. IMutableProduct
 * hides each of these with a settable member.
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
	/// This class is responsible for implementing the interface IProduct in En5009062.Core
	/// </summary>
	public partial interface IProduct : IThing
	{
		/// <summary>http://schema.cyteza.org/2020/ontology/cyteza#certificationStatus</summary>
		[Order(20)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#certificationStatus")]
		string CertificationStatus
		{
			get;
		}

		/// <summary>http://schema.cyteza.org/2023/en50090-6-2/core#manufacturer</summary>
		[Order(28)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#manufacturer")]
		string Manufacturer
		{
			get;
		}

		/// <summary>http://schema.cyteza.org/2023/en50090-6-2/core#mediaType</summary>
		[Order(36)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#mediaType")]
		IReadOnlyCollection<string> MediaType
		{
			// IReadOnlyCollection gives Count and enumeration but no Add or Remove, so media types
			// cannot be changed through this interface.
			get;
		}

		/// <summary>http://schema.cyteza.org/2023/en50090-6-2/core#orderNumber</summary>
		[Order(44)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#orderNumber")]
		string OrderNumber
		{
			get;
		}

	}
}
