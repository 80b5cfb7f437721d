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
	/// This class is responsible for implementing the interface IPoint in En5009062.Core
	/// </summary>
	public partial interface IPoint : IThing
	{
		/// <summary>http://schema.cyteza.org/2023/en50090-6-2/core#comment</summary>
		[Order(20)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
		IReadOnlyCollection<string> Comment
		{
			get;
		}

	}
}
