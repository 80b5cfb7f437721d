/*
 * Declares the editable form of a functionality. Each relation to action, data and event points,
 * plain points and application functions is an IList with a setter, so callers can add, remove or
 * replace the linked objects. Eight of the nine members carry new and hide same-named members from
 * the inherited interfaces. A class implementing this interface must therefore supply both the
 * hidden member and the new one, with at least one implemented explicitly when their types differ.
 * The two CopyTo methods convert to the immutable and mutable functionality forms.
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
	///Mutable version for the interface IFunctionality
	///</summary>
	public partial interface IMutableFunctionality : IFunctionality, ISoftware, IMutableSoftware
	{
		/// <summary>http://schema.cyteza.org/2023/en50090-6-2/core#hasActionpoint</summary>
		[Order(20)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasActionpoint")]
		new IList<IActionpoint> HasActionpoint
		{
			// Each Iri attribute pairs the property with the ontology IRI repeated in its summary.
			// The Order values rise through the file: 20, 33, 41 and so on.
			get;
			set;
		}

		/// <summary>http://schema.cyteza.org/2023/en50090-6-2/core#hasDatapoint</summary>
		[Order(33)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasDatapoint")]
		new IList<IDatapoint> HasDatapoint
		{
			get;
			set;
		}

		/// <summary>http://schema.cyteza.org/2023/en50090-6-2/core#hasEventpoint</summary>
		[Order(41)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasEventpoint")]
		new IList<IEventpoint> HasEventpoint
		{
			get;
			set;
		}

		/// <summary>http://schema.cyteza.org/2023/en50090-6-2/core#hasPoint</summary>
		[Order(57)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasPoint")]
		new IList<IPoint> HasPoint
		{
			get;
			set;
		}

		/// <summary>http://schema.cyteza.org/2023/en50090-6-2/core#isApplicableFunctionalityOf</summary>
		[Order(65)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isApplicableFunctionalityOf")]
		IList<IApplicationFunction> IsApplicableFunctionalityOf
		{
			// Unlike its neighbours, this property has no new modifier. If an inherited interface
			// declares a member of this name, the file-level CS0108 suppression keeps the hiding
			// from raising a warning.
			get;
			set;
		}

		/// <summary>http://schema.cyteza.org/2020/ontology/cyteza#isComposedBy</summary>
		[Order(77)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#isComposedBy")]
		new IList<IDatapoint> IsComposedBy
		{
			// IsComposedBy, IsComposedByInput and IsComposedByOutput are three separate IDatapoint
			// lists in the cyteza namespace. Nothing here keeps an input or output datapoint also
			// present in the combined list.
			get;
			set;
		}

		/// <summary>http://schema.cyteza.org/2020/ontology/cyteza#isComposedByInput</summary>
		[Order(85)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#isComposedByInput")]
		new IList<IDatapoint> IsComposedByInput
		{
			get;
			set;
		}

		/// <summary>http://schema.cyteza.org/2020/ontology/cyteza#isComposedByOutput</summary>
		[Order(93)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#isComposedByOutput")]
		new IList<IDatapoint> IsComposedByOutput
		{
			get;
			set;
		}

		/// <summary>
		/// Returns the read-only form. The method is redeclared with new so it is found directly on
		/// this interface.
		/// </summary>
		new IImmutableFunctionality CopyToIImmutableFunctionality();

		/// <summary>
		/// Returns another mutable functionality. Whether its lists share elements with this one is
		/// decided by the implementing class.
		/// </summary>
		new IMutableFunctionality CopyToIMutableFunctionality();

	}
}
