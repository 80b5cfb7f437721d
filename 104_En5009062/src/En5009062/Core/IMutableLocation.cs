/*
 * Declares the editable form of a core location. It adds no properties beyond IMutableThing and
 * only redeclares the conversions to the immutable and mutable location forms.
 */
#pragma warning disable CS0108 // Remove unnecessary suppression of definition hiding
using En5009062.Core;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;
using VDS.RDF;
using VDS.RDF.Query;

namespace En5009062.Core
{
	///<summary>
	///Mutable version for the interface ILocation
	///</summary>
	public partial interface IMutableLocation : ILocation, IMutableThing
	{
		new IImmutableLocation CopyToIImmutableLocation();

		new IMutableLocation CopyToIMutableLocation();

	}
}
