/*
 * Defines a read-only entity whose properties are each tagged with an RDF predicate IRI and an
 * Order value, and which is filled either through the full constructor or by one of the copy
 * methods. Every public getter returns its private backing field through
 * KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked instead of returning the field directly. The
 * setters are private, so after construction only the copy methods in this class can assign
 * values, and they do so on a fresh instance made with the parameterless constructor. Copying to
 * the immutable form takes literal collections as new lists holding the same elements, and turns
 * each linked entity into a copy through a shared CopyToEntityScope. Copying to the mutable form
 * is handed to MutableFunctionalBlock, and the reverse direction enters through
 * CopyFromIMutableFunctionalBlock.
 */
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Common;
using System.Collections.ObjectModel;
using VDS.RDF;
using En5009062.Core;

#pragma warning disable CS0105

namespace En5009062.Core
{
	/// <inheritdoc cref="IImmutableFunctionalBlock"/>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#FunctionalBlock")]
	public class ImmutableFunctionalBlock : Cyteza.Kim.Kim.Predefined.UniqueKimInstance
		, IImmutableFunctionalBlock
	{
		/// <summary>
		/// Backing field for _additionalProperties, holding (string, INode) pairs. It is written
		/// only by the constructor and the private setter, and the setter is used only by the copy
		/// methods below.
		/// </summary>
		IReadOnlyCollection<(string, INode)> additionalproperties;
		/// <inheritdoc cref="IImmutableFunctionalBlock._additionalProperties"/>
		[Order(94)]
		[Iri("http://iot.cyteza.org/_additionalProperties")]
		public IReadOnlyCollection<(string, INode)> _additionalProperties {
			// The getter does not return the field directly. It passes it through the helper, so
			// callers may see a value other than the stored one depending on what the helper
			// decides.
			get => Cyteza.Kim.Kim.Predefined.KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(additionalproperties);
			private set => this.additionalproperties = value;
		}
		
		string iri;
		/// <inheritdoc cref="IImmutableFunctionalBlock._iri"/>
		[Order(103)]
		[Iri("http://iot.cyteza.org/_iri")]
		public string _iri {
			get => Cyteza.Kim.Kim.Predefined.KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(iri);
			private set => this.iri = value;
		}
		
		IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> description;
		/// <inheritdoc cref="IImmutableFunctionalBlock.Description"/>
		[Order(112)]
		[Iri("http://purl.org/dc/terms/description")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description {
			get => Cyteza.Kim.Kim.Predefined.KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(description);
			private set => this.description = value;
		}
		
		/// <summary>
		/// The field is nullable while the public property is a plain long. An instance made by the
		/// parameterless constructor keeps null here until a copy method assigns a value. The
		/// constructor and the setter can only store non-null values.
		/// </summary>
		long? interfaceObjectType;
		/// <inheritdoc cref="IImmutableFunctionalBlock.InterfaceObjectType"/>
		[Order(122)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#interfaceObjectType")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#unsignedShort")]
		public long InterfaceObjectType {
			// Uses the explicit <long> overload of the helper because the field is a long? and the
			// property must return a long.
			get => Cyteza.Kim.Kim.Predefined.KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked<long>(interfaceObjectType);
			private set => this.interfaceObjectType = value;
		}
		
		IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> title;
		/// <inheritdoc cref="IImmutableFunctionalBlock.Title"/>
		[Order(132)]
		[Iri("http://purl.org/dc/terms/title")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title {
			get => Cyteza.Kim.Kim.Predefined.KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(title);
			private set => this.title = value;
		}
		
		IReadOnlyCollection<IImmutableAsset> containsAsset;
		/// <inheritdoc cref="IImmutableFunctionalBlock.ContainsAsset"/>
		[Order(142)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
		public IReadOnlyCollection<IImmutableAsset> ContainsAsset {
			get => Cyteza.Kim.Kim.Predefined.KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(containsAsset);
			private set => this.containsAsset = value;
		}
		
		/// <summary>
		/// Explicit IAsset member. It returns the same collection as ContainsAsset. This compiles
		/// without conversion only because IReadOnlyCollection&lt;T&gt; is covariant in T, so a
		/// collection of IImmutableAsset can be used as a collection of IAsset.
		/// </summary>
		IReadOnlyCollection<IAsset> IAsset.ContainsAsset => ContainsAsset;
	
		IReadOnlyCollection<IImmutableActionpoint> hasActionpoint;
		/// <inheritdoc cref="IImmutableFunctionalBlock.HasActionpoint"/>
		[Order(154)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasActionpoint")]
		public IReadOnlyCollection<IImmutableActionpoint> HasActionpoint {
			get => Cyteza.Kim.Kim.Predefined.KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(hasActionpoint);
			private set => this.hasActionpoint = value;
		}
		
		/// <summary>
		/// The IFunctionality view of HasActionpoint, widened through covariance. The same
		/// explicit-member pattern repeats for the other point and datapoint collections below.
		/// Each one reads the public property, so it goes through the same helper getter.
		/// </summary>
		IReadOnlyCollection<IActionpoint> IFunctionality.HasActionpoint => HasActionpoint;
	
		IReadOnlyCollection<IImmutableDatapoint> hasDatapoint;
		/// <inheritdoc cref="IImmutableFunctionalBlock.HasDatapoint"/>
		[Order(166)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasDatapoint")]
		public IReadOnlyCollection<IImmutableDatapoint> HasDatapoint {
			get => Cyteza.Kim.Kim.Predefined.KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(hasDatapoint);
			private set => this.hasDatapoint = value;
		}
		
		IReadOnlyCollection<IDatapoint> IFunctionality.HasDatapoint => HasDatapoint;
	
		IReadOnlyCollection<IImmutableEventpoint> hasEventpoint;
		/// <inheritdoc cref="IImmutableFunctionalBlock.HasEventpoint"/>
		[Order(178)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasEventpoint")]
		public IReadOnlyCollection<IImmutableEventpoint> HasEventpoint {
			get => Cyteza.Kim.Kim.Predefined.KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(hasEventpoint);
			private set => this.hasEventpoint = value;
		}
		
		IReadOnlyCollection<IEventpoint> IFunctionality.HasEventpoint => HasEventpoint;
	
		IReadOnlyCollection<IImmutablePoint> hasPoint;
		/// <inheritdoc cref="IImmutableFunctionalBlock.HasPoint"/>
		[Order(190)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasPoint")]
		public IReadOnlyCollection<IImmutablePoint> HasPoint {
			get => Cyteza.Kim.Kim.Predefined.KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(hasPoint);
			private set => this.hasPoint = value;
		}
		
		IReadOnlyCollection<IPoint> IFunctionality.HasPoint => HasPoint;
	
		IReadOnlyCollection<IImmutableApplicationFunction> isApplicableFunctionalityOf;
		/// <inheritdoc cref="IImmutableFunctionalBlock.IsApplicableFunctionalityOf"/>
		[Order(202)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isApplicableFunctionalityOf")]
		public IReadOnlyCollection<IImmutableApplicationFunction> IsApplicableFunctionalityOf {
			get => Cyteza.Kim.Kim.Predefined.KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(isApplicableFunctionalityOf);
			private set => this.isApplicableFunctionalityOf = value;
		}
		
		/// <summary>
		/// Widens IsApplicableFunctionalityOf to IApplicationFunction elements for callers that
		/// hold the block through IFunctionality.
		/// </summary>
		IReadOnlyCollection<IApplicationFunction> IFunctionality.IsApplicableFunctionalityOf => IsApplicableFunctionalityOf;
	
		IReadOnlyCollection<IImmutableDatapoint> isComposedBy;
		/// <inheritdoc cref="IImmutableFunctionalBlock.IsComposedBy"/>
		[Order(214)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#isComposedBy")]
		public IReadOnlyCollection<IImmutableDatapoint> IsComposedBy {
			get => Cyteza.Kim.Kim.Predefined.KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(isComposedBy);
			private set => this.isComposedBy = value;
		}
		
		/// <summary>
		/// IsComposedBy, IsComposedByInput and IsComposedByOutput all hold IImmutableDatapoint
		/// elements, and each one is widened to IDatapoint in the same way.
		/// </summary>
		IReadOnlyCollection<IDatapoint> IFunctionality.IsComposedBy => IsComposedBy;
	
		IReadOnlyCollection<IImmutableDatapoint> isComposedByInput;
		/// <inheritdoc cref="IImmutableFunctionalBlock.IsComposedByInput"/>
		[Order(226)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#isComposedByInput")]
		public IReadOnlyCollection<IImmutableDatapoint> IsComposedByInput {
			get => Cyteza.Kim.Kim.Predefined.KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(isComposedByInput);
			private set => this.isComposedByInput = value;
		}
		
		IReadOnlyCollection<IDatapoint> IFunctionality.IsComposedByInput => IsComposedByInput;
	
		IReadOnlyCollection<IImmutableDatapoint> isComposedByOutput;
		/// <inheritdoc cref="IImmutableFunctionalBlock.IsComposedByOutput"/>
		[Order(238)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#isComposedByOutput")]
		public IReadOnlyCollection<IImmutableDatapoint> IsComposedByOutput {
			get => Cyteza.Kim.Kim.Predefined.KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(isComposedByOutput);
			private set => this.isComposedByOutput = value;
		}
		
		IReadOnlyCollection<IDatapoint> IFunctionality.IsComposedByOutput => IsComposedByOutput;
	
	
		/// <summary>
		/// The CYTEZA Knowledge Interface reference model, the instances of this interfaces are part of.
		/// </summary>
		public Cyteza.Kim.Kim.Predefined.IKimTemplate Template { get; set; }
		/// <inheritdoc cref="IImmutableFunctionalBlock"/>
		public ImmutableFunctionalBlock(
			IReadOnlyCollection<(string, INode)> additionalproperties,
			string iri,
			IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> description,
			long interfaceObjectType,
			IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> title,
			IReadOnlyCollection<IImmutableAsset> containsAsset,
			IReadOnlyCollection<IImmutableActionpoint> hasActionpoint,
			IReadOnlyCollection<IImmutableDatapoint> hasDatapoint,
			IReadOnlyCollection<IImmutableEventpoint> hasEventpoint,
			IReadOnlyCollection<IImmutablePoint> hasPoint,
			IReadOnlyCollection<IImmutableApplicationFunction> isApplicableFunctionalityOf,
			IReadOnlyCollection<IImmutableDatapoint> isComposedBy,
			IReadOnlyCollection<IImmutableDatapoint> isComposedByInput,
			IReadOnlyCollection<IImmutableDatapoint> isComposedByOutput)
		{
			// Stores each argument reference as given, with no null checks and no defensive
			// copies. A caller that keeps a mutable collection behind one of these
			// IReadOnlyCollection arguments can still change what this instance exposes.
			this.additionalproperties = additionalproperties;
			this.iri = iri;
			this.description = description;
			// The long argument is widened implicitly into the nullable field, so an instance
			// built here always has a non-null interface object type.
			this.interfaceObjectType = interfaceObjectType;
			this.title = title;
			this.containsAsset = containsAsset;
			this.hasActionpoint = hasActionpoint;
			this.hasDatapoint = hasDatapoint;
			this.hasEventpoint = hasEventpoint;
			this.hasPoint = hasPoint;
			this.isApplicableFunctionalityOf = isApplicableFunctionalityOf;
			this.isComposedBy = isComposedBy;
			this.isComposedByInput = isComposedByInput;
			this.isComposedByOutput = isComposedByOutput;
		}
		
		/// <summary>
		/// Creates an "empty" instance of this class for serialization and deserialization purposes.
		/// </summary>
		ImmutableFunctionalBlock() { }
	
		/// <summary>
		/// Returns a deep copy of this instance.
		/// </summary>
		/// <returns>A deep copy of IImmutableFunctionalBlock.</returns>
		public IImmutableFunctionalBlock CopyToIImmutableFunctionalBlock()
		{
			// Builds the copy in two phases. First, every property value is computed into a local
			// variable. Then all of them are assigned to copyTo through the private setters, and
			// copyTo is returned from inside the scope.
			var copyFrom = this;
			// Uses the private parameterless constructor, so every field of copyTo stays at its
			// default until the assignments below run.
			var copyTo = new ImmutableFunctionalBlock();
			// The scope is obtained with GetOrCreateScope rather than created outright, and it is
			// disposed when this method returns. When nested element copies call the same pattern,
			// they can share one scope while this copy is in progress.
			using (var scope = Cyteza.Kim.Kim.Predefined.CopyToEntityScope.GetOrCreateScope())
			{
				// The source-to-copy pair is registered before any linked entity is copied. A
				// CopyOrReturnExistingCopy lookup made while copying the collections below can
				// then find this block in the scope already.
				scope.RegisterCopy(copyFrom, copyTo);
				// Literal and tuple collections are copied shallowly. The new list holds the same
				// tuple values and the same INode references. If the property returns null,
				// Enumerable.ToList throws ArgumentNullException and no copy is returned.
				var __additionalProperties = new ReadOnlyCollection<(string, INode)>(copyFrom._additionalProperties.ToList());
				// The string and the long are assigned as they are. The string reference is shared
				// between the original and the copy.
				var __iri = copyFrom._iri;
				// Description and Title keep the same ILanguageTaggedString element references
				// inside a new ReadOnlyCollection.
				var __description = new ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Description.ToList());
				var __interfaceObjectType = copyFrom.InterfaceObjectType;
				var __title = new ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Title.ToList());
				// Each linked entity is passed to scope.CopyOrReturnExistingCopy, keyed on the
				// source element, along with the element's own CopyToIImmutableAsset method as the
				// copy function. If the same element appears several times, or in several
				// collections, the scope can return one shared copy for it.
				var __containsAsset = new ReadOnlyCollection<IImmutableAsset>(copyFrom.ContainsAsset.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableAsset)).ToList());
				var __hasActionpoint = new ReadOnlyCollection<IImmutableActionpoint>(copyFrom.HasActionpoint.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableActionpoint)).ToList());
				// HasDatapoint, IsComposedBy, IsComposedByInput and IsComposedByOutput all use
				// CopyToIImmutableDatapoint with the same scope. A datapoint listed in more than
				// one of them is keyed on the same source object each time.
				var __hasDatapoint = new ReadOnlyCollection<IImmutableDatapoint>(copyFrom.HasDatapoint.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableDatapoint)).ToList());
				var __hasEventpoint = new ReadOnlyCollection<IImmutableEventpoint>(copyFrom.HasEventpoint.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableEventpoint)).ToList());
				var __hasPoint = new ReadOnlyCollection<IImmutablePoint>(copyFrom.HasPoint.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutablePoint)).ToList());
				var __isApplicableFunctionalityOf = new ReadOnlyCollection<IImmutableApplicationFunction>(copyFrom.IsApplicableFunctionalityOf.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableApplicationFunction)).ToList());
				var __isComposedBy = new ReadOnlyCollection<IImmutableDatapoint>(copyFrom.IsComposedBy.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableDatapoint)).ToList());
				var __isComposedByInput = new ReadOnlyCollection<IImmutableDatapoint>(copyFrom.IsComposedByInput.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableDatapoint)).ToList());
				var __isComposedByOutput = new ReadOnlyCollection<IImmutableDatapoint>(copyFrom.IsComposedByOutput.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableDatapoint)).ToList());
				
				// All the assignments happen after every collection has been built. If any element
				// copy throws, copyTo is never returned.
				copyTo._additionalProperties = __additionalProperties;
				copyTo._iri = __iri;
				copyTo.Description = __description;
				copyTo.InterfaceObjectType = __interfaceObjectType;
				copyTo.Title = __title;
				copyTo.ContainsAsset = __containsAsset;
				copyTo.HasActionpoint = __hasActionpoint;
				copyTo.HasDatapoint = __hasDatapoint;
				copyTo.HasEventpoint = __hasEventpoint;
				copyTo.HasPoint = __hasPoint;
				copyTo.IsApplicableFunctionalityOf = __isApplicableFunctionalityOf;
				copyTo.IsComposedBy = __isComposedBy;
				copyTo.IsComposedByInput = __isComposedByInput;
				copyTo.IsComposedByOutput = __isComposedByOutput;
				// The Template property is not assigned here, so the copy starts with Template at
				// its default value.
				return copyTo;
			}
		}
	    
		/// <summary>
		/// Returns a deep copy of this instance.
		/// </summary>
		/// <returns>A deep copy of IMutableFunctionalBlock.</returns>
		public IMutableFunctionalBlock CopyToIMutableFunctionalBlock()
		{
			// The whole mutable copy is built by
			// MutableFunctionalBlock.CopyFromIImmutableFunctionalBlock from this instance.
			return MutableFunctionalBlock.CopyFromIImmutableFunctionalBlock(this);
		}
		
	    /// <inheritdoc />
	    IImmutableFunctionality IImmutableFunctionality.CopyToIImmutableFunctionality()
	    {
	    	// Each explicit CopyTo member from a base interface goes to one of the two public copy
	    	// methods. A copy made through any base-interface view is therefore always a full
	    	// functional block, never an instance of the base type.
	    	return CopyToIImmutableFunctionalBlock();
	    }
		
	    /// <inheritdoc />
	    IMutableFunctionality IImmutableFunctionality.CopyToIMutableFunctionality()
	    {
	    	// The mutable counterpart of the method above. It returns a functional block for a
	    	// caller that holds this object only as IImmutableFunctionality.
	    	return CopyToIMutableFunctionalBlock();
	    }
		
	    /// <inheritdoc />
	    IImmutableSoftware IImmutableSoftware.CopyToIImmutableSoftware()
	    {
	    	// Through the software view, the copy still comes from
	    	// CopyToIImmutableFunctionalBlock, so the properties specific to the block are kept.
	    	return CopyToIImmutableFunctionalBlock();
	    }
		
	    /// <inheritdoc />
	    IMutableSoftware IImmutableSoftware.CopyToIMutableSoftware()
	    {
	    	return CopyToIMutableFunctionalBlock();
	    }
		
	    /// <inheritdoc />
	    IImmutableAsset IImmutableAsset.CopyToIImmutableAsset()
	    {
	    	// The asset view follows the same rule. CopyToIImmutableAsset on a block therefore
	    	// yields a full immutable block copy.
	    	return CopyToIImmutableFunctionalBlock();
	    }
		
	    /// <inheritdoc />
	    IMutableAsset IImmutableAsset.CopyToIMutableAsset()
	    {
	    	return CopyToIMutableFunctionalBlock();
	    }
		
	    /// <inheritdoc />
	    IImmutableThing IImmutableThing.CopyToIImmutableThing()
	    {
	    	// Implements the copy member of this namespace's IImmutableThing, which is a different
	    	// interface from the Owl IImmutableThing further down.
	    	return CopyToIImmutableFunctionalBlock();
	    }
		
	    /// <inheritdoc />
	    IMutableThing IImmutableThing.CopyToIMutableThing()
	    {
	    	return CopyToIMutableFunctionalBlock();
	    }
		
	    /// <inheritdoc />
	    Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
	    {
	    	// The Owl-predefined IImmutableThing has a copy member with the same name, so it needs
	    	// a separate explicit implementation that fully qualifies the interface.
	    	return CopyToIImmutableFunctionalBlock();
	    }
		
	    /// <inheritdoc />
	    Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
	    {
	    	return CopyToIMutableFunctionalBlock();
	    }
		
	    /// <inheritdoc />
	    Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
	    {
	    	// The generic entity copy used by the framework through ICodeGeneratedImmutableEntity
	    	// also leads to CopyToIImmutableFunctionalBlock.
	    	return CopyToIImmutableFunctionalBlock();
	    }
		
	    /// <inheritdoc />
	    Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToMutableEntity()
	    {
	    	// This is the generic mutable entity copy, and it is sent to
	    	// CopyToIMutableFunctionalBlock.
	    	return CopyToIMutableFunctionalBlock();
	    }
	
        /// <summary>
        /// Builds an immutable block from a mutable one, using the same register-then-copy order
        /// within a scope as CopyToIImmutableFunctionalBlock. The method is internal, so it can be
        /// called from other types in this assembly, such as the mutable class.
        /// </summary>
        internal static IImmutableFunctionalBlock CopyFromIMutableFunctionalBlock(IMutableFunctionalBlock copyFrom)
        {
            var copyTo = new ImmutableFunctionalBlock();
            using (var scope = Cyteza.Kim.Kim.Predefined.CopyToEntityScope.GetOrCreateScope())
            {
                // The mutable source object is the key registered against the new immutable block,
                // so linked entities that point back to that mutable object can be matched to
                // copyTo within the scope.
                scope.RegisterCopy(copyFrom, copyTo);
                // Makes a shallow snapshot of the mutable collection through the List<T> copy
                // constructor. Later changes to the mutable block's collection do not reach this
                // instance. A null collection makes the List constructor throw
                // ArgumentNullException.
                var __additionalProperties = new ReadOnlyCollection<(string, INode)>(new List<(string, INode)>(copyFrom._additionalProperties));
                var __iri = copyFrom._iri;
                var __description = new ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Description));
                // The value is read from the mutable block at the moment the copy is made and
                // stored in the nullable field through the private setter.
                var __interfaceObjectType = copyFrom.InterfaceObjectType;
                var __title = new ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Title));
                // Each element is first tested against the mutable interface. If the test matches,
                // the element's mutable CopyToIImmutableAsset is used. If not, the element is cast
                // to IImmutableAsset and passed through InvalidOperationWhenNull before its own
                // copy method is used. In both branches the scope key is the original element, so
                // repeated elements are looked up under the same key.
                var __containsAsset = new ReadOnlyCollection<IImmutableAsset>(copyFrom.ContainsAsset.Select(propertyToCopy => ((propertyToCopy as IMutableAsset) is IMutableAsset mutable) ? scope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableAsset) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableAsset).InvalidOperationWhenNull().CopyToIImmutableAsset)).ToList());
                var __hasActionpoint = new ReadOnlyCollection<IImmutableActionpoint>(copyFrom.HasActionpoint.Select(propertyToCopy => ((propertyToCopy as IMutableActionpoint) is IMutableActionpoint mutable) ? scope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableActionpoint) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableActionpoint).InvalidOperationWhenNull().CopyToIImmutableActionpoint)).ToList());
                // The same two-branch rule applies to datapoints. Because HasDatapoint and the
                // three IsComposedBy collections below key on the same scope, a datapoint that
                // appears in several of them is looked up under the same source object each time.
                var __hasDatapoint = new ReadOnlyCollection<IImmutableDatapoint>(copyFrom.HasDatapoint.Select(propertyToCopy => ((propertyToCopy as IMutableDatapoint) is IMutableDatapoint mutable) ? scope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableDatapoint) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableDatapoint).InvalidOperationWhenNull().CopyToIImmutableDatapoint)).ToList());
                var __hasEventpoint = new ReadOnlyCollection<IImmutableEventpoint>(copyFrom.HasEventpoint.Select(propertyToCopy => ((propertyToCopy as IMutableEventpoint) is IMutableEventpoint mutable) ? scope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableEventpoint) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableEventpoint).InvalidOperationWhenNull().CopyToIImmutableEventpoint)).ToList());
                var __hasPoint = new ReadOnlyCollection<IImmutablePoint>(copyFrom.HasPoint.Select(propertyToCopy => ((propertyToCopy as IMutablePoint) is IMutablePoint mutable) ? scope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutablePoint) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutablePoint).InvalidOperationWhenNull().CopyToIImmutablePoint)).ToList());
                // Application functions follow the same mutable-or-immutable element test, each
                // with its own CopyToIImmutableApplicationFunction method.
                var __isApplicableFunctionalityOf = new ReadOnlyCollection<IImmutableApplicationFunction>(copyFrom.IsApplicableFunctionalityOf.Select(propertyToCopy => ((propertyToCopy as IMutableApplicationFunction) is IMutableApplicationFunction mutable) ? scope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableApplicationFunction) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableApplicationFunction).InvalidOperationWhenNull().CopyToIImmutableApplicationFunction)).ToList());
                var __isComposedBy = new ReadOnlyCollection<IImmutableDatapoint>(copyFrom.IsComposedBy.Select(propertyToCopy => ((propertyToCopy as IMutableDatapoint) is IMutableDatapoint mutable) ? scope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableDatapoint) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableDatapoint).InvalidOperationWhenNull().CopyToIImmutableDatapoint)).ToList());
                var __isComposedByInput = new ReadOnlyCollection<IImmutableDatapoint>(copyFrom.IsComposedByInput.Select(propertyToCopy => ((propertyToCopy as IMutableDatapoint) is IMutableDatapoint mutable) ? scope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableDatapoint) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableDatapoint).InvalidOperationWhenNull().CopyToIImmutableDatapoint)).ToList());
                var __isComposedByOutput = new ReadOnlyCollection<IImmutableDatapoint>(copyFrom.IsComposedByOutput.Select(propertyToCopy => ((propertyToCopy as IMutableDatapoint) is IMutableDatapoint mutable) ? scope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableDatapoint) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableDatapoint).InvalidOperationWhenNull().CopyToIImmutableDatapoint)).ToList());
                
                // As in the other copy method, all the fields are assigned only after every
                // element copy has succeeded. Template is left unset on the result.
                copyTo._additionalProperties = __additionalProperties;
                copyTo._iri = __iri;
                copyTo.Description = __description;
                copyTo.InterfaceObjectType = __interfaceObjectType;
                copyTo.Title = __title;
                copyTo.ContainsAsset = __containsAsset;
                copyTo.HasActionpoint = __hasActionpoint;
                copyTo.HasDatapoint = __hasDatapoint;
                copyTo.HasEventpoint = __hasEventpoint;
                copyTo.HasPoint = __hasPoint;
                copyTo.IsApplicableFunctionalityOf = __isApplicableFunctionalityOf;
                copyTo.IsComposedBy = __isComposedBy;
                copyTo.IsComposedByInput = __isComposedByInput;
                copyTo.IsComposedByOutput = __isComposedByOutput;
                // The result is returned inside the using block, so the scope is disposed only
                // after the finished immutable block leaves the method.
                return copyTo;
            }
        }
	}
}
