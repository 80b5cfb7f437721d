using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Unions;

namespace En5009062.Tag
{
	/// <summary>
    /// Mutable type (defined in DATATAGS document Clause 11.2.5 Table 15).
    /// An entity type agreed in the CYTEZA domain for qualifying sensors (in SN), or
    /// equipment (in EN) with a measure of magnitude they operate on or observe.
    ///
    /// This type corresponds to the class
    /// https://schema.cyteza.org/2023/en50090-6-2/tag#PhenomenonType
    /// in the CYTEZA ontology https://schema.cyteza.org/2023/en50090-6-2/en50090-6-2.rdf.
    /// Corresponding owl/rdf instances must adhere to that ontology.
	///
	/// Interfaces implemented:
	/// - <seealso cref="IPhenomenonType"/>
	///
	/// as well as transitively all interfaces implemented by these.
	///
	/// Types derived from this type:
	/// - (none)
	/// 
    /// </summary>
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#PhenomenonType")]
	public class MutablePhenomenonType : UniqueKimInstance, IMutablePhenomenonType
	{	
		private System.Collections.Generic.IList<System.ValueTuple<string, VDS.RDF.INode>> additionalproperties;
		private string iri;
		private System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> description;
		private System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> title;
		
		/// <summary>
		/// When an instance is deserialized, use this constructor to set all properties
        /// at once in order to guarantee that an instance is always created with all required properties.
        /// 
        /// This is a "mutable" instance.
        /// See <see cref="MutablePhenomenonType"/>.
		/// 
		/// </summary>
		public MutablePhenomenonType(
			System.Collections.Generic.IList<System.ValueTuple<string, VDS.RDF.INode>> additionalproperties,
			string iri,
			System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> description,
			System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> title
		)
		{ 
			this.additionalproperties = additionalproperties;
			this.iri = iri;
			this.description = description;
			this.title = title;
		}
		

		private MutablePhenomenonType()
		{

		}
		/// <summary>
		/// _additionalProperty
		/// 
		/// Stores extended property data which is not explicitly modelled in the CYTEZA Ontology or SDK and cannot be mapped to an existing property. 
        /// All property names must be namespace-prefixed (except owl/rdf/rdfs). 
        /// Properties values may be of arbitrary RDF types (including blank nodes), although strings as simple literals with language tag/-w/o datatype are recommended for simplicity.
        /// Extended property data is neither supported by SDK functionality nor represented in C# types and instances (except for this property). 
        /// This means especially that no explicit application support is provided. This reduces the functionality but keeps KIM SDK and Ontology in their unmodified CYTEZA Standard state.
        /// When serializing a type inhering indirectly or directly from <see cref="IThing"/>, the property values are written to or deserialized from RTF graph.
        /// 
        /// 
        /// 
        /// </summary>
		[Order(      54)]		
		[Iri("http://iot.cyteza.org/_additionalProperties")]
		public System.Collections.Generic.IList<System.ValueTuple<string, VDS.RDF.INode>> _additionalProperties 
		{
			get => Cyteza.Kim.Common.NullableHelper.Required(additionalproperties, null, 58);
			set => additionalproperties = value;
		}
		System.Collections.Generic.IReadOnlyCollection<System.ValueTuple<string, VDS.RDF.INode>> Core.IThing._additionalProperties
        => new System.Collections.Generic.List<System.ValueTuple<string, VDS.RDF.INode>>(_additionalProperties);

			
		/// <summary>
		/// _iri
		/// 
		/// IRI of the class instance.
        /// 
        /// 
        /// 
        /// </summary>
		[Order(      66)]		
		[Iri("http://iot.cyteza.org/_iri")]
		public System.String _iri 
		{
			get => Cyteza.Kim.Common.NullableHelper.Required(iri, null, 70);
			set => iri = value;
		}
		System.String Core.IThing._iri
        => _iri;
		

		/// <summary>
		/// description
		/// 
		/// A human-readable explanation of the concept or entity.
        /// 
        /// 
        /// 
        /// </summary>
		[Order(      78)]		
		[Iri("http://purl.org/dc/terms/description")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public System.Collections.Generic.IList<ILanguageTaggedString> Description 
		{
			get => Cyteza.Kim.Common.NullableHelper.Required(description, null, 83);
			set => description = value;
		}
		System.Collections.Generic.IReadOnlyCollection<ILanguageTaggedString> Core.IThing.Description
        => new System.Collections.Generic.List<ILanguageTaggedString>(Description);
			

		/// <summary>
		/// title
		/// 
		/// A human-readable title given to a Tag.
        /// 
        /// 
        /// 
        /// </summary>
		[Order(      91)]		
		[Iri("http://purl.org/dc/terms/title")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public System.Collections.Generic.IList<ILanguageTaggedString> Title 
		{
			get => Cyteza.Kim.Common.NullableHelper.Required(title, null, 96);
			set => title = value;
		}
		System.Collections.Generic.IReadOnlyCollection<ILanguageTaggedString> Core.IThing.Title
        => new System.Collections.Generic.List<ILanguageTaggedString>(Title);
			
		
		public IMutablePhenomenonType CopyToIMutablePhenomenonType()
        {
            MutablePhenomenonType self = this;
            MutablePhenomenonType copy = new MutablePhenomenonType();
            using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
            {
                scope.RegisterCopy(self, copy);
                System.Collections.Generic.IList<System.ValueTuple<string, VDS.RDF.INode>> _additionalProperties = new List<System.ValueTuple<string, VDS.RDF.INode>>(self._additionalProperties);
                System.String _iri = self._iri;
                System.Collections.Generic.IList<ILanguageTaggedString> description = new List<ILanguageTaggedString>(self.Description);
                System.Collections.Generic.IList<ILanguageTaggedString> title = new List<ILanguageTaggedString>(self.Title);
				copy._additionalProperties = _additionalProperties;
copy._iri = _iri;
copy.Description = description;
copy.Title = title;
                return copy;
            }
        }
		
        #pragma warning disable CS0109
        public IImmutablePhenomenonType CopyToIImmutablePhenomenonType()
        {
            return ImmutablePhenomenonType.CopyFromIMutablePhenomenonType(this);
        }
        IImmutableTag IMutableTag.CopyToIImmutableTag() 
        {
            return this.CopyToIImmutablePhenomenonType();
        }
        IMutableTag IMutableTag.CopyToIMutableTag() 
        {
            return this.CopyToIMutablePhenomenonType();
        }
        Unions.IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind Unions.IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind.CopyToIImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind() 
        {
            return this.CopyToIImmutablePhenomenonType();
        }
        Unions.IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind Unions.IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind.CopyToIMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind() 
        {
            return this.CopyToIMutablePhenomenonType();
        }
        Core.IImmutableThing Core.IMutableThing.CopyToIImmutableThing() 
        {
            return this.CopyToIImmutablePhenomenonType();
        }
        Core.IMutableThing Core.IMutableThing.CopyToIMutableThing() 
        {
            return this.CopyToIMutablePhenomenonType();
        }
        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing() 
        {
            return this.CopyToIImmutablePhenomenonType();
        }
        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing() 
        {
            return this.CopyToIMutablePhenomenonType();
        }
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToImmutableEntity() 
        {
            return this.CopyToIImmutablePhenomenonType();
        }
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToMutableEntity() 
        {
            return this.CopyToIMutablePhenomenonType();
        }
        #pragma warning restore CS0109
		
		internal static IMutablePhenomenonType CopyFromIImmutablePhenomenonType(IImmutablePhenomenonType copyFrom)
        {
            MutablePhenomenonType copyTo = new MutablePhenomenonType();
            using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
            {
                scope.RegisterCopy(copyFrom, copyTo);         
                System.Collections.Generic.IList<System.ValueTuple<string, VDS.RDF.INode>> _additionalProperties = new List<System.ValueTuple<string, VDS.RDF.INode>>(copyFrom._additionalProperties);
                System.String _iri = copyFrom._iri;
                System.Collections.Generic.IList<ILanguageTaggedString> description = new List<ILanguageTaggedString>(copyFrom.Description);
                System.Collections.Generic.IList<ILanguageTaggedString> title = new List<ILanguageTaggedString>(copyFrom.Title);
				copyTo._additionalProperties = _additionalProperties;
copyTo._iri = _iri;
copyTo.Description = description;
copyTo.Title = title;
                return copyTo;
            }            
        }
    }
}
