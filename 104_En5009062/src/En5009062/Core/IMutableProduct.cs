/*
 * Declares the editable form of a product. Certification status, manufacturer and order number are
 * single settable strings, media types are a settable list, and two methods convert to the
 * immutable and mutable product forms. Each property hides the get-only IProduct member that has
 * the same IRI and Order value.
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
	///Mutable version for the interface IProduct
	///</summary>
	public partial interface IMutableProduct : IProduct, IMutableThing
	{
		/// <summary>http://schema.cyteza.org/2020/ontology/cyteza#certificationStatus</summary>
		[Order(20)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#certificationStatus")]
		new string CertificationStatus
		{
			get;
			set;
		}

		/// <summary>http://schema.cyteza.org/2023/en50090-6-2/core#manufacturer</summary>
		[Order(28)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#manufacturer")]
		new string Manufacturer
		{
			get;
			set;
		}

		/// <summary>http://schema.cyteza.org/2023/en50090-6-2/core#mediaType</summary>
		[Order(36)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#mediaType")]
		new IList<string> MediaType
		{
			// MediaType is the only list here. Edits go through this IList, while callers holding
			// the object as IProduct get only read-only access.
			get;
			set;
		}

		/// <summary>http://schema.cyteza.org/2023/en50090-6-2/core#orderNumber</summary>
		[Order(44)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#orderNumber")]
		new string OrderNumber
		{
			get;
			set;
		}

		/// <summary>
		/// Returns a product form typed as immutable.
		/// </summary>
		new IImmutableProduct CopyToIImmutableProduct();

		new IMutableProduct CopyToIMutableProduct();

	}
}
