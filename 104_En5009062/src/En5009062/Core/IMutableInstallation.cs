/*
 * Declares the editable form of an installation. It has a list of comments, single-valued strings
 * for contract number, MAC version, project installation number and state, and a nullable
 * last-modified timestamp. Each property is settable and hides the same-named member of the
 * inherited interfaces.
 */
#pragma warning disable CS0108 // Remove unnecessary suppression of definition hiding
using En5009062.Core;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;
using System;
using System.Collections.Generic;
using VDS.RDF;
using VDS.RDF.Query;

namespace En5009062.Core
{
	///<summary>
	///Mutable version for the interface IInstallation
	///</summary>
	public partial interface IMutableInstallation : IInstallation, IMutableAsset
	{
		/// <summary>http://schema.cyteza.org/2023/en50090-6-2/core#comment</summary>
		[Order(20)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
		new IList<string> Comment
		{
			// Comment is multi-valued, so several comment strings can coexist. The text fields
			// below hold one string each.
			get;
			set;
		}

		/// <summary>http://schema.cyteza.org/2020/ontology/cyteza#contractNumber</summary>
		[Order(28)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#contractNumber")]
		new string ContractNumber
		{
			// Held as a string rather than a number, so leading zeros or letters in a contract
			// number are kept as entered.
			get;
			set;
		}

		/// <summary>http://schema.cyteza.org/2023/en50090-6-2/core#lastModified</summary>
		[Order(36)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#lastModified")]
		new DateTime? LastModified
		{
			// DateTime? lets the timestamp be absent. A null value means no timestamp, which is
			// distinct from DateTime.MinValue.
			get;
			set;
		}

		/// <summary>http://schema.cyteza.org/2020/ontology/cyteza#macVersion</summary>
		[Order(44)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#macVersion")]
		new string MacVersion
		{
			get;
			set;
		}

		/// <summary>http://schema.cyteza.org/2020/ontology/cyteza#projectInstallationNumber</summary>
		[Order(52)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#projectInstallationNumber")]
		new string ProjectInstallationNumber
		{
			get;
			set;
		}

		/// <summary>http://schema.cyteza.org/2023/en50090-6-2/core#state</summary>
		[Order(60)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
		new string State
		{
			// State is a free string; this interface places no limit on which values it may hold.
			get;
			set;
		}

		new IImmutableInstallation CopyToIImmutableInstallation();

		new IMutableInstallation CopyToIMutableInstallation();

	}
}
