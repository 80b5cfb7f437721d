/*
 * Declares the editable form of a point. It replaces the read-only Comment collection of IPoint
 * with a settable IList of strings and redeclares the conversions to the immutable and mutable
 * point forms.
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
	///Mutable version for the interface IPoint
	///</summary>
	public partial interface IMutablePoint : IPoint, IMutableThing
	{
		/// <summary>http://schema.cyteza.org/2023/en50090-6-2/core#comment</summary>
		[Order(20)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
		new IList<string> Comment
		{
			// This Comment hides IPoint.Comment, so code holding the object as IPoint sees only
			// the IReadOnlyCollection declaration.
			get;
			set;
		}

		new IImmutablePoint CopyToIImmutablePoint();

		new IMutablePoint CopyToIMutablePoint();

	}
}
