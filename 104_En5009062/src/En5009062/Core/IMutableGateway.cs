/*
 * Declares the editable form of a gateway. It exposes its HTTP authority values and the devices it
 * is a proxy for as settable IList properties, plus conversions to the immutable and mutable
 * gateway forms.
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
	///Mutable version for the interface IGateway
	///</summary>
	public partial interface IMutableGateway : IGateway, IDevice, IMutableDevice
	{
		/// <summary>http://www.w3.org/2011/http#authority</summary>
		[Order(20)]
		[Iri("http://www.w3.org/2011/http#authority")]
		new IList<Cyteza.Kim.Kim.Predefined.Owl.IThing> Authority
		{
			// Fully qualified so it names the OWL IThing. Unqualified lookup inside this namespace
			// would find En5009062.Core.IThing first.
			get;
			set;
		}

		/// <summary>http://schema.cyteza.org/2023/en50090-6-2/core#isProxyFor</summary>
		[Order(28)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isProxyFor")]
		IList<IDevice> IsProxyFor
		{
			// Holds IDevice objects. IMutableGateway itself extends IDevice, so a gateway can
			// appear in another gateway's list.
			get;
			set;
		}

		new IImmutableGateway CopyToIImmutableGateway();

		new IMutableGateway CopyToIMutableGateway();

	}
}
