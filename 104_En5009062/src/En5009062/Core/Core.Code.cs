/*
 * Mutable entity classes for two RDF-backed types, an installation and a location, each keeping
 * its values in nullable private fields behind read/write properties. Every interface view of a
 * list property returns a fresh List snapshot rather than the stored list. Each copy method first
 * registers the source-to-result pair in a CopyToEntityScope, then reads every source value into
 * locals, and only then assigns them to the new object. The installation also copies its contained
 * assets one by one through the same scope, while the location has no links and copies only its
 * own lists and strings. Conversion to the immutable form is handed to the matching Immutable
 * class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined.Owl;
using Cyteza.Kim.Kim.Predefined;
using static Cyteza.Kim.Common.NullableHelper;

namespace En5009062.Core
{

	/// <summary>
	/// Installation entity that is itself an IAsset and lists further assets in ContainsAsset.
	/// Every copy method, typed or explicit, ends in CopyToIMutableInstallation or
	/// CopyToIImmutableInstallation.
	/// </summary>
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Installation")]
	public class MutableInstallation : UniqueKimInstance, IMutableInstallation
	{
		/// <summary>
		/// Used only by the copy methods. All fields stay null until those methods assign every
		/// property, which they do after reading the whole source.
		/// </summary>
		private MutableInstallation()
		{
		} 

		/// <summary>
		/// Stores the given lists as they are, without copying, so later changes a caller makes to
		/// these lists show through the entity's properties.
		/// </summary>
		public MutableInstallation(IList<(string key, global::VDS.RDF.INode value)> additionalproperties, string iri, IList<string> comment, string contractNumber, IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> description, DateTime? lastModified, string macVersion, string projectInstallationNumber, string state, IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> title, IList<IAsset> containsAsset)
		{
			this.additionalproperties = additionalproperties;
			this.iri = iri;
			this.comment = comment;
			this.contractNumber = contractNumber;
			this.description = description;
			this.lastModified = lastModified;
			this.macVersion = macVersion;
			this.projectInstallationNumber = projectInstallationNumber;
			this.state = state;
			this.title = title;
			this.containsAsset = containsAsset;
		}

		[Order(82)]
		[Iri("http://iot.cyteza.org/_additionalProperties")]
		public IList<(string, global::VDS.RDF.INode)> _additionalProperties
		{
			get
			{
				// The list and IRI getters pass their field through Required. The scalar getters
				// further down return the field directly, so an unset ContractNumber, MacVersion,
				// State or LastModified simply reads as null.
				return Required<IList<(string key, global::VDS.RDF.INode value)>>(this.additionalproperties, null, 86); 
			}

			set
			{
				this.additionalproperties = value; 
			}
		}

		/// <summary>
		/// Each read builds a new List from the stored one. Callers of the IThing view get a
		/// snapshot: changes they make don't reach this entity, and later edits to the entity don't
		/// show in a snapshot taken earlier.
		/// </summary>
		IReadOnlyCollection<(string, global::VDS.RDF.INode)> IThing._additionalProperties
		{
			get
			{
				return new List<(string key, global::VDS.RDF.INode value)>(this._additionalProperties); 
			}
		}

		[Order(94)][Iri("http://iot.cyteza.org/_iri")]
		public string _iri
		{
			get
			{
				return Required<string>(this.iri, null, 98); 
			}

			set
			{
				this.iri = value; 
			}
		}

		string IThing._iri
		{
			get
			{
				return this._iri; 
			}
		}

		[Order(106)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public IList<string> Comment
		{
			get
			{
				return Required<IList<string>>(this.comment, null, 111); 
			}

			set
			{
				this.comment = value; 
			}
		}

		/// <summary>
		/// Same snapshot rule as the IThing views. The elements are strings, so the returned list
		/// shares nothing mutable with the entity.
		/// </summary>
		IReadOnlyCollection<string> IInstallation.Comment
		{
			get
			{
				return new List<string>(this.Comment); 
			}
		}

		[Order(119)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#contractNumber")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public string ContractNumber
		{
			get
			{
				return this.contractNumber; 
			}

			set
			{
				this.contractNumber = value; 
			}
		}

		string IInstallation.ContractNumber
		{
			get
			{
				return this.ContractNumber; 
			}
		}

		[Order(132)]
		[Iri("http://purl.org/dc/terms/description")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description
		{
			get
			{
				return Required<IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>>(this.description, null, 137); 
			}

			set
			{
				this.description = value; 
			}
		}

		IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> IThing.Description
		{
			get
			{
				return new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(this.Description); 
			}
		}

		[Order(145)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#lastModified")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#dateTime")]
		public DateTime? LastModified
		{
			get
			{
				return this.lastModified; 
			}

			set
			{
				this.lastModified = value; 
			}
		}

		DateTime? IInstallation.LastModified
		{
			get
			{
				return this.LastModified; 
			}
		}

		[Order(158)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#macVersion")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public string MacVersion
		{
			get
			{
				return this.macVersion; 
			}

			set
			{
				this.macVersion = value; 
			}
		}

		string IInstallation.MacVersion
		{
			get
			{
				return this.MacVersion; 
			}
		}

		[Order(171)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#projectInstallationNumber")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public string ProjectInstallationNumber
		{
			get
			{
				return this.projectInstallationNumber; 
			}

			set
			{
				this.projectInstallationNumber = value; 
			}
		}

		string IInstallation.ProjectInstallationNumber
		{
			get
			{
				return this.ProjectInstallationNumber; 
			}
		}

		[Order(184)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public string State
		{
			get
			{
				return this.state; 
			}

			set
			{
				this.state = value; 
			}
		}

		string IInstallation.State
		{
			get
			{
				return this.State; 
			}
		}

		[Order(197)]
		[Iri("http://purl.org/dc/terms/title")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title
		{
			get
			{
				return Required<IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>>(this.title, null, 202); 
			}

			set
			{
				this.title = value; 
			}
		}

		IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> IThing.Title
		{
			get
			{
				return new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(this.Title); 
			}
		}

		[Order(210)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
		public IList<IAsset> ContainsAsset
		{
			get
			{
				return Required<IList<IAsset>>(this.containsAsset, null, 214); 
			}

			set
			{
				this.containsAsset = value; 
			}
		}

		/// <summary>
		/// Because the installation implements IAsset, it can itself appear in another asset's
		/// ContainsAsset list. This view is a snapshot like the others.
		/// </summary>
		IReadOnlyCollection<IAsset> IAsset.ContainsAsset
		{
			get
			{
				return new List<IAsset>(this.ContainsAsset); 
			}
		}

		public IMutableInstallation CopyToIMutableInstallation()
		{
			// The result is created empty with the private constructor. It is registered in the
			// scope before any property is read, so a contained asset whose graph leads back to
			// this installation can be mapped to this result during the copy.
			MutableInstallation resultToReturn = new MutableInstallation();
			// The using declaration disposes the scope when the method returns, which happens only
			// after all contained assets have been copied.
			using var scope = CopyToEntityScope.GetOrCreateScope();
			scope.RegisterCopy(this, resultToReturn);  
			// The outer lists are new, but their elements (key and INode tuples, language-tagged
			// strings) are the same objects as in the source. Strings and the nullable DateTime
			// need no copying.
			var _additionalPropertiesToCopy = new List<(string key, global::VDS.RDF.INode value)>(_additionalProperties);
			var _iriToCopy = _iri;
			var commentToCopy = new List<string>(Comment);
			var contractNumberToCopy = ContractNumber;
			var descriptionToCopy = new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(Description);
			var lastModifiedToCopy = LastModified;
			var macVersionToCopy = MacVersion;
			var projectInstallationNumberToCopy = ProjectInstallationNumber;
			var stateToCopy = State;
			var titleToCopy = new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(Title);
			// A mutable asset is copied through a lambda, so its CopyToIMutableAsset runs only
			// when CopyOrReturnExistingCopy invokes it. Any other element is cast to
			// IImmutableAsset and passed to InvalidOperationWhenNull at once, because a method
			// group argument is evaluated before the call. For example, with [A mutable, B
			// immutable], A is copied by its own CopyToIMutableAsset and B by its
			// immutable-to-mutable copy, both keyed in the same scope.
			var containsAssetToCopy = new List<IAsset>(this.ContainsAsset.Select(propertyToCopy => propertyToCopy is IMutableAsset mutableCovariantPropertyToCopy ? scope.CopyOrReturnExistingCopy<IAsset, IMutableAsset>(propertyToCopy, () =>  mutableCovariantPropertyToCopy.CopyToIMutableAsset()): scope.CopyOrReturnExistingCopy<IAsset, IMutableAsset>(propertyToCopy, InvalidOperationWhenNull<IImmutableAsset>(propertyToCopy as IImmutableAsset, null, 263).CopyToIMutableAsset)).ToList());
			// Assignment starts only after every source value has been read. Anything that reaches
			// resultToReturn through the scope during the asset copy still sees its fields as
			// null.
			resultToReturn._additionalProperties = _additionalPropertiesToCopy;
			resultToReturn._iri = _iriToCopy;
			resultToReturn.Comment = commentToCopy;
			resultToReturn.ContractNumber = contractNumberToCopy;
			resultToReturn.Description = descriptionToCopy;
			resultToReturn.LastModified = lastModifiedToCopy;
			resultToReturn.MacVersion = macVersionToCopy;
			resultToReturn.ProjectInstallationNumber = projectInstallationNumberToCopy;
			resultToReturn.State = stateToCopy;
			resultToReturn.Title = titleToCopy;
			resultToReturn.ContainsAsset = containsAssetToCopy;
			return resultToReturn;
		}

		public IImmutableInstallation CopyToIImmutableInstallation()
		{
			// Delegates to ImmutableInstallation, so the rules for the immutable form live in that
			// class.
			return ImmutableInstallation.CopyFromIMutableInstallation(this);
		}

		/// <summary>
		/// Each explicit interface copy method routes to one of the two typed methods. Copying
		/// through IAsset, IThing or the code-generated entity interfaces therefore still yields an
		/// installation.
		/// </summary>
		IImmutableAsset IMutableAsset.CopyToIImmutableAsset()
		{
			return CopyToIImmutableInstallation();
		}

		IMutableAsset IMutableAsset.CopyToIMutableAsset()
		{
			return CopyToIMutableInstallation();
		}

		IImmutableThing IMutableThing.CopyToIImmutableThing()
		{
			return CopyToIImmutableInstallation();
		}

		IMutableThing IMutableThing.CopyToIMutableThing()
		{
			return CopyToIMutableInstallation();
		}

		global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
		{
			return CopyToIImmutableInstallation();
		}

		global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
		{
			return CopyToIMutableInstallation();
		}

		ICodeGeneratedImmutableEntity ICodeGeneratedMutableEntity.CopyToImmutableEntity()
		{
			return CopyToIImmutableInstallation();
		}

		ICodeGeneratedMutableEntity ICodeGeneratedMutableEntity.CopyToMutableEntity()
		{
			return CopyToIMutableInstallation();
		}

		/// <summary>
		/// Mirror of CopyToIMutableInstallation that reads from an immutable source, and it is that
		/// source, not this, that becomes the scope key. Every contained asset is already an
		/// IImmutableAsset, so no type test is needed. Each one is passed to the scope with its own
		/// CopyToIMutableAsset.
		/// </summary>
		internal static IMutableInstallation CopyFromIImmutableInstallation(IImmutableInstallation copyFrom)
		{
			MutableInstallation resultToReturn = new MutableInstallation();
			using var scope = CopyToEntityScope.GetOrCreateScope();
			scope.RegisterCopy(copyFrom, resultToReturn);  
			var _additionalPropertiesToCopy = new List<(string key, global::VDS.RDF.INode value)>(copyFrom._additionalProperties);
			var _iriToCopy = copyFrom._iri;
			var commentToCopy = new List<string>(copyFrom.Comment);
			var contractNumberToCopy = copyFrom.ContractNumber;
			var descriptionToCopy = new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Description);
			var lastModifiedToCopy = copyFrom.LastModified;
			var macVersionToCopy = copyFrom.MacVersion;
			var projectInstallationNumberToCopy = copyFrom.ProjectInstallationNumber;
			var stateToCopy = copyFrom.State;
			var titleToCopy = new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Title);
			// Every element here is of the immutable type, so the mutable branch used in
			// CopyToIMutableInstallation cannot occur.
			var containsAssetToCopy = new List<IAsset>(copyFrom.ContainsAsset.Select(propertyToCopy => scope.CopyOrReturnExistingCopy<IImmutableAsset, IMutableAsset>(propertyToCopy, propertyToCopy.CopyToIMutableAsset)).ToList());
			resultToReturn._additionalProperties = _additionalPropertiesToCopy;
			resultToReturn._iri = _iriToCopy;
			resultToReturn.Comment = commentToCopy;
			resultToReturn.ContractNumber = contractNumberToCopy;
			resultToReturn.Description = descriptionToCopy;
			resultToReturn.LastModified = lastModifiedToCopy;
			resultToReturn.MacVersion = macVersionToCopy;
			resultToReturn.ProjectInstallationNumber = projectInstallationNumberToCopy;
			resultToReturn.State = stateToCopy;
			resultToReturn.Title = titleToCopy;
			resultToReturn.ContainsAsset = containsAssetToCopy;
			return resultToReturn;
		}

		/// <summary>
		/// Backing fields are nullable because the private constructor leaves them unset. The
		/// public constructor and the setters accept whatever they are given, null included.
		/// </summary>
		private IList<(string key, global::VDS.RDF.INode value)>? additionalproperties;

		private string? iri;

		private IList<string>? comment;

		private string? contractNumber;

		private IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>? description;

		private DateTime? lastModified;

		private string? macVersion;

		private string? projectInstallationNumber;

		private string? state;

		private IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>? title;

		private IList<IAsset>? containsAsset;
	}

	/// <summary>
	/// Location entity with only the shared Thing values (extra properties, IRI, description and
	/// title) and no links to other entities, so its copies need no per-element handling.
	/// </summary>
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Location")]
	public class MutableLocation : UniqueKimInstance, IMutableLocation
	{
		private MutableLocation()
		{
		} 

		/// <summary>
		/// Keeps references to the passed lists, as the installation constructor does.
		/// </summary>
		public MutableLocation(IList<(string key, global::VDS.RDF.INode value)> additionalproperties, string iri, IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> description, IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> title)
		{
			this.additionalproperties = additionalproperties;
			this.iri = iri;
			this.description = description;
			this.title = title;
		}

		[Order(54)]
		[Iri("http://iot.cyteza.org/_additionalProperties")]
		public IList<(string, global::VDS.RDF.INode)> _additionalProperties
		{
			get
			{
				// Like the installation getters, the list and IRI values go through Required, with
				// that type's own position argument.
				return Required<IList<(string key, global::VDS.RDF.INode value)>>(this.additionalproperties, null, 58); 
			}

			set
			{
				this.additionalproperties = value; 
			}
		}

		/// <summary>
		/// Snapshot view: a new List on every read, detached from the stored list.
		/// </summary>
		IReadOnlyCollection<(string, global::VDS.RDF.INode)> IThing._additionalProperties
		{
			get
			{
				return new List<(string key, global::VDS.RDF.INode value)>(this._additionalProperties); 
			}
		}

		[Order(66)][Iri("http://iot.cyteza.org/_iri")]
		public string _iri
		{
			get
			{
				return Required<string>(this.iri, null, 70); 
			}

			set
			{
				this.iri = value; 
			}
		}

		string IThing._iri
		{
			get
			{
				return this._iri; 
			}
		}

		[Order(78)]
		[Iri("http://purl.org/dc/terms/description")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description
		{
			get
			{
				return Required<IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>>(this.description, null, 83); 
			}

			set
			{
				this.description = value; 
			}
		}

		IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> IThing.Description
		{
			get
			{
				return new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(this.Description); 
			}
		}

		[Order(91)]
		[Iri("http://purl.org/dc/terms/title")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title
		{
			get
			{
				return Required<IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>>(this.title, null, 96); 
			}

			set
			{
				this.title = value; 
			}
		}

		IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> IThing.Title
		{
			get
			{
				return new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(this.Title); 
			}
		}

		public IMutableLocation CopyToIMutableLocation()
		{
			// sourceToCopy is only an alias for this. The steps match CopyFromIImmutableLocation,
			// so both directions build the result the same way.
			var sourceToCopy = this;
			MutableLocation resultToReturn = new MutableLocation();
			using var scope = CopyToEntityScope.GetOrCreateScope();
			// A location has no linked entities, so the scope is used here only to record the pair
			// before the values are read.
			scope.RegisterCopy(sourceToCopy, resultToReturn);  
			// New outer lists with the same element objects; the IRI string is carried over as is.
			var _additionalPropertiesToCopy = new List<(string key, global::VDS.RDF.INode value)>(sourceToCopy._additionalProperties);
			var _iriToCopy = sourceToCopy._iri;
			var descriptionToCopy = new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(sourceToCopy.Description);
			var titleToCopy = new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(sourceToCopy.Title);
			// As in the installation copy, the result receives its values only after all of them
			// have been read from the source.
			resultToReturn._additionalProperties = _additionalPropertiesToCopy;
			resultToReturn._iri = _iriToCopy;
			resultToReturn.Description = descriptionToCopy;
			resultToReturn.Title = titleToCopy;
			return resultToReturn;
		}

		public IImmutableLocation CopyToIImmutableLocation()
		{
			// Delegates to ImmutableLocation, so the rules for the immutable form live in that
			// class.
			return ImmutableLocation.CopyFromIMutableLocation(this);
		}

		/// <summary>
		/// The explicit Thing and entity copy methods all route to the two typed location methods,
		/// so every copy path returns a location.
		/// </summary>
		IImmutableThing IMutableThing.CopyToIImmutableThing()
		{
			return CopyToIImmutableLocation();
		}

		IMutableThing IMutableThing.CopyToIMutableThing()
		{
			return CopyToIMutableLocation();
		}

		global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
		{
			return CopyToIImmutableLocation();
		}

		global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
		{
			return CopyToIMutableLocation();
		}

		ICodeGeneratedImmutableEntity ICodeGeneratedMutableEntity.CopyToImmutableEntity()
		{
			return CopyToIImmutableLocation();
		}

		ICodeGeneratedMutableEntity ICodeGeneratedMutableEntity.CopyToMutableEntity()
		{
			return CopyToIMutableLocation();
		}

		/// <summary>
		/// Builds a mutable location from an immutable one. The lists are wrapped in new List
		/// instances while their elements stay shared with the source.
		/// </summary>
		internal static IMutableLocation CopyFromIImmutableLocation(IImmutableLocation copyFrom)
		{
			MutableLocation resultToReturn = new MutableLocation();
			using var scope = CopyToEntityScope.GetOrCreateScope();
			scope.RegisterCopy(copyFrom, resultToReturn);  
			var _additionalPropertiesToCopy = new List<(string key, global::VDS.RDF.INode value)>(copyFrom._additionalProperties);
			var _iriToCopy = copyFrom._iri;
			var descriptionToCopy = new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Description);
			var titleToCopy = new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Title);
			resultToReturn._additionalProperties = _additionalPropertiesToCopy;
			resultToReturn._iri = _iriToCopy;
			resultToReturn.Description = descriptionToCopy;
			resultToReturn.Title = titleToCopy;
			return resultToReturn;
		}

		/// <summary>
		/// Nullable for the same reason as in the installation: the private constructor leaves them
		/// null until a copy method assigns them.
		/// </summary>
		private IList<(string key, global::VDS.RDF.INode value)>? additionalproperties;

		private string? iri;

		private IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>? description;

		private IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>? title;
	}
}
