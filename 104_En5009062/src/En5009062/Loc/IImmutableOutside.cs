using En5009062.Core;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;
using VDS.RDF;
using VDS.RDF.Query;

namespace En5009062.Loc
{
	/// <summary>
	/// This class is responsible for implementing the interface IImmutableOutside in En5009062.Loc
	/// </summary>
	public partial interface IImmutableOutside : IOutside, IImmutableLocation
	{
		new IImmutableOutside CopyToIImmutableOutside();

		new IMutableOutside CopyToIMutableOutside();

	}
}
