/*
 * Holds an editable quantity kind made of four values: an IRI, title and description lists of
 * language-tagged strings, and a list of extra name/node pairs. It also converts the quantity kind
 * to and from its immutable counterpart. Values enter through the public constructor or the
 * setters, and each getter passes its field through NullableHelper.Required.
 * CopyToIMutableQuantityKind and the static CopyFromIImmutableQuantityKind each build a bare
 * instance, register the source and the copy in a CopyToEntityScope, and then give the copy new
 * lists. Every explicit interface copy method forwards to one of the two typed copy methods.
 */
using Unions;
using En5009062.Core;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using System.Collections.Generic;
using Cyteza.Kim.Kim.Predefined;
using System.ComponentModel;
using System;
using En5009062;

namespace En5009062.Tag
{
     [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#QuantityKind")]
  public class MutableQuantityKind : UniqueKimInstance, IMutableQuantityKind
    {
    /// <summary>
    /// These fields stay null after the private constructor until a setter or copy method fills
    /// them. The public constructor stores the caller's lists as given, so later edits to those
    /// lists show through this instance.
    /// </summary>
    IList<ValueTuple<string, VDS.RDF.INode>> additionalProperties;
        string iri;
        IList<ILanguageTaggedString> description;
        IList<ILanguageTaggedString> title;


        public MutableQuantityKind(IList<ValueTuple<string, VDS.RDF.INode>> additionalproperties, string iri, IList<ILanguageTaggedString> description, IList<ILanguageTaggedString> title)
        {
        this.additionalProperties = additionalproperties;
                    this.iri = iri;
            this.description = description;
            this.title = title;
        }
    MutableQuantityKind(){}
        [Order(54)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IList<ValueTuple<string, VDS.RDF.INode>> _additionalProperties { get {return NullableHelper.Required(additionalProperties, null, 58);} set { additionalProperties = value; }}
        /// <summary>
        /// Each read builds a new List from the current contents, so a returned collection is a
        /// snapshot: later adds or removes on _additionalProperties do not reach it, though the
        /// INode references inside are shared.
        /// </summary>
        IReadOnlyCollection<ValueTuple<string, VDS.RDF.INode>> IThing._additionalProperties { get { return new List<ValueTuple<string, VDS.RDF.INode>>(_additionalProperties); } }
        [Order(66)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get {return NullableHelper.Required(iri, null, 70);} set { iri = value; }}
        string IThing._iri { get { return _iri; } }
        [Order(78)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Description { get {return NullableHelper.Required(description, null, 83);} set { description = value; }}
        IReadOnlyCollection<ILanguageTaggedString> IThing.Description { get { return new List<ILanguageTaggedString>(Description); } }
        [Order(91)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Title { get {return NullableHelper.Required(title, null, 96);} set { title = value; }}
        IReadOnlyCollection<ILanguageTaggedString> IThing.Title { get { return new List<ILanguageTaggedString>(Title); } }
    public IMutableQuantityKind CopyToIMutableQuantityKind()
    {
      var copyFrom = this;
      var copyTo = new MutableQuantityKind();
                  // The source and the new instance are paired in the scope before any field is
                  // read; returning from inside the using block still disposes the scope.
                  using (var scope = CopyToEntityScope.GetOrCreateScope())
                  {
                      scope.RegisterCopy(copyFrom, copyTo);

        									// Each list is copied into a new List, so adding or
        									// removing items on the copy leaves the source
        									// unchanged; the tagged strings and nodes themselves
        									// are not cloned, and the IRI string needs no copy.
        									IList<ValueTuple<string, VDS.RDF.INode>> additionalPropertiesValue = new List<ValueTuple<string, VDS.RDF.INode>>(copyFrom._additionalProperties);
									string iriValue = copyFrom._iri;
									IList<ILanguageTaggedString> descriptionValue = new List<ILanguageTaggedString>(copyFrom.Description);
									IList<ILanguageTaggedString> titleValue = new List<ILanguageTaggedString>(copyFrom.Title);
        // All four setters run before the return, so none of the copy's fields is left in the null
        // state the private constructor gives it.
        copyTo._additionalProperties = additionalPropertiesValue;
        copyTo._iri = iriValue;
        copyTo.Description = descriptionValue;
        copyTo.Title = titleValue;
        return copyTo;
      }

    }

    /// <summary>
    /// Building the immutable form is handed to ImmutableQuantityKind, which receives this instance
    /// itself rather than a copy.
    /// </summary>
    public IImmutableQuantityKind CopyToIImmutableQuantityKind()
    {
      return ImmutableQuantityKind.CopyFromIMutableQuantityKind(this);
    }




        /// <summary>
        /// These explicit implementations let a caller holding a base or union interface ask for a
        /// copy; each forwards to the typed methods, so the result is always a quantity kind
        /// whatever return type is declared.
        /// </summary>
        IImmutableTag IMutableTag.CopyToIImmutableTag()
        {
            return CopyToIImmutableQuantityKind();
        }

     IMutableTag IMutableTag.CopyToIMutableTag() 
     {
        return CopyToIMutableQuantityKind();
     }


    IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind.CopyToIImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind()
    {
        return CopyToIImmutableQuantityKind();
    }

    
    IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind.CopyToIMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind()
    {
        return CopyToIMutableQuantityKind();
    }

     IImmutableThing IMutableThing.CopyToIImmutableThing() {
        return CopyToIImmutableQuantityKind();
    }

    IMutableThing IMutableThing.CopyToIMutableThing() {
        return CopyToIMutableQuantityKind();
    }

    Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
    {
        return CopyToIImmutableQuantityKind();
    }

    Cyteza.Kim.Kim.Predefined.Owl.IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing() 
    {
        return CopyToIMutableQuantityKind();
    }

    Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity ICodeGeneratedMutableEntity.CopyToImmutableEntity()
    {
        return CopyToIImmutableQuantityKind();
    }

    Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity ICodeGeneratedMutableEntity.CopyToMutableEntity()
    {
        return CopyToIMutableQuantityKind();
    }



    /// <summary>
    /// Mirrors CopyToIMutableQuantityKind for an immutable source: its read-only collections are
    /// wrapped in new Lists, so the result can be edited without touching the source.
    /// </summary>
    internal static IMutableQuantityKind CopyFromIImmutableQuantityKind(IImmutableQuantityKind copyFrom)
        {
            var copyTo = new MutableQuantityKind();
            using (var scope = CopyToEntityScope.GetOrCreateScope())
                {
                 scope.RegisterCopy(copyFrom, copyTo);

                    IList<ValueTuple<string, VDS.RDF.INode>> additionalPropertiesValue = new List<ValueTuple<string, VDS.RDF.INode>>(copyFrom._additionalProperties);
									string iriValue = copyFrom._iri;
									IList<ILanguageTaggedString> descriptionValue = new List<ILanguageTaggedString>(copyFrom.Description);
									IList<ILanguageTaggedString> titleValue = new List<ILanguageTaggedString>(copyFrom.Title);
        copyTo._additionalProperties = additionalPropertiesValue;
        copyTo._iri = iriValue;
        copyTo.Description = descriptionValue;
        copyTo.Title = titleValue;
                    return copyTo;
                }
        }
}
}
