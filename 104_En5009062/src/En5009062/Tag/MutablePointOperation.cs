/*
 * Holds a mutable PointOperation entity as four fields: extra (string, INode) pairs, the IRI, and
 * language-tagged description and title lists. Attributes tie each field to an RDF predicate. The
 * public properties hand out and accept the stored lists by reference, while the explicit IThing
 * views return fresh List copies. The two mutable copy paths build a blank instance through the
 * private constructor, register it with a CopyToEntityScope against its source, then fill all four
 * fields with new lists. Copying to the immutable form is delegated to ImmutablePointOperation,
 * and every generic copy method of the inherited interfaces routes to these typed copies.
 */
using System.Collections.Generic;
using En5009062.Core;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;


using VDS.RDF;


namespace En5009062.Tag
{
    /// <summary>
    /// Data class for rdfType http://schema.cyteza.org/2023/en50090-6-2/tag#PointOperation
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#PointOperation")]
    public class MutablePointOperation :    UniqueKimInstance, IMutablePointOperation, Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity

    {
    /// <summary>
    /// Extra (string, INode) pairs beyond the named properties; this stays null until the public
    /// constructor, the setter or a copy method assigns it.
    /// </summary>
    private IList<(string,INode)> additionalproperties;
    private string iri;
    private IList<ILanguageTaggedString> description;
    private IList<ILanguageTaggedString> title;
    /// <summary>
    /// Keeps the caller's list references rather than copies, so the caller and this instance share
    /// the same lists afterwards.
    /// </summary>
    public MutablePointOperation(IList<(string,INode)> additionalproperties,string iri,IList<ILanguageTaggedString> description,IList<ILanguageTaggedString> title)
    {
        // assign backing fields
        this.additionalproperties = additionalproperties;
        this.iri = iri;
        this.description = description;
        this.title = title;
    }
    /// <summary>
    /// Creates an instance with every field null; only the copy methods in this class use it, and
    /// they fill all four fields before handing it out.
    /// </summary>
    private MutablePointOperation()

    {    
    }

    // attribute Iri("http://iot.cyteza.org/_additionalProperties")

    [Order(54)]
    [Iri("http://iot.cyteza.org/_additionalProperties")]
    public IList<(string,INode)> _additionalProperties
    {
        get // non-functional zero-or-many
        {

        // Hands back the stored list itself, so changes to the result change this instance.
        return NullableHelper.Required( additionalproperties);
        }
        set // non-functional zero-or-many
        {
         // Stores the given reference without copying it.
         additionalproperties = value;
        }
    }
    /// <summary>
    /// Returns a new List on every call, so IThing callers get a snapshot they cannot use to change
    /// this instance, while the pairs inside are the same values.
    /// </summary>
    IReadOnlyCollection<(string, INode)> IThing._additionalProperties
    {
        get
        {
            return new List<(string, INode)>(_additionalProperties);
        }
    }



    // attribute Iri("http://iot.cyteza.org/_iri")

    [Order(66)]
    [Iri("http://iot.cyteza.org/_iri")]
    public string _iri
    {
        get // functional one-and-only
        {

        return NullableHelper.Required( iri);
        }
        set // functional one-and-only
        {
         iri = value;
        }
    }
    string IThing._iri
    {
        get
        {
            // Same value as the public _iri property.
            return  _iri;
        }
    }



    // attribute Iri("http://purl.org/dc/terms/description")
    // attribute LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")

    [Order(78)]
    [Iri("http://purl.org/dc/terms/description")]
    [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
    public IList<ILanguageTaggedString> Description
    {
        get // non-functional one-or-many
        {

        // Live list: edits through this getter change this instance.
        return NullableHelper.Required( description);
        }
        set // non-functional one-or-many
        {
         description = value;
        }
    }
    IReadOnlyCollection<ILanguageTaggedString> IThing.Description
    {
        get
        {
            // A new copy per call, so the read-only view never exposes the stored list.
            return new List<ILanguageTaggedString>(Description);
        }
    }



    // attribute Iri("http://purl.org/dc/terms/title")
    // attribute LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")

    [Order(91)]
    [Iri("http://purl.org/dc/terms/title")]
    [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
    public IList<ILanguageTaggedString> Title
    {
        get // non-functional one-or-many
        {

        return NullableHelper.Required( title);
        }
        set // non-functional one-or-many
        {
         title = value;
        }
    }
    IReadOnlyCollection<ILanguageTaggedString> IThing.Title
    {
        get
        {
            // A new copy per call; the tagged strings inside are shared with this instance.
            return new List<ILanguageTaggedString>(Title);
        }
    }


        /// <summary>
        /// Produces a new mutable instance whose lists are new List copies of this one's, so later
        /// adds or removes on one do not reach the other; list items and the IRI string stay
        /// shared.
        /// </summary>
        public IMutablePointOperation CopyToIMutablePointOperation()
        {
            MutablePointOperation it = this;
            MutablePointOperation res = new MutablePointOperation();
            using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
            {
            // The pairing of source and copy is registered in the scope before any field is read.
            scope.RegisterCopy(it, res);
            IList<(string,INode)> additionalproperties = new List<(string, INode)>( it._additionalProperties);
            string iri = it._iri;
            IList<ILanguageTaggedString> description = new List<ILanguageTaggedString>( it.Description);
            IList<ILanguageTaggedString> title = new List<ILanguageTaggedString>( it.Title);


            res._additionalProperties = additionalproperties;
            res._iri = iri;
            res.Description = description;
            res.Title = title;
            // The scope is disposed when control leaves the using block, after the return value
            // has been computed.
            return res;
            }
        }

        public IImmutablePointOperation CopyToIImmutablePointOperation()
        {
           // The immutable copy is built entirely by ImmutablePointOperation.
           return ImmutablePointOperation.CopyFromIMutablePointOperation(this);
        }




            /// <summary>
            /// Every generic copy method from the base interfaces maps to one of the two typed
            /// copies, so a copy made through any base interface is still a PointOperation
            /// instance.
            /// </summary>
            IImmutableTag IMutableTag.CopyToIImmutableTag()=>CopyToIImmutablePointOperation();
            IMutableTag IMutableTag.CopyToIMutableTag()=>CopyToIMutablePointOperation();

            IImmutableThing IMutableThing.CopyToIImmutableThing()=>CopyToIImmutablePointOperation();
            IMutableThing IMutableThing.CopyToIMutableThing()=>CopyToIMutablePointOperation();

            Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()=>CopyToIImmutablePointOperation();
            Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()=>CopyToIMutablePointOperation();

            ICodeGeneratedImmutableEntity ICodeGeneratedMutableEntity.CopyToImmutableEntity()=>CopyToIImmutablePointOperation();
            ICodeGeneratedMutableEntity ICodeGeneratedMutableEntity.CopyToMutableEntity()=>CopyToIMutablePointOperation();


        /// <summary>
        /// Builds a mutable instance from an immutable one by the same steps as
        /// CopyToIMutablePointOperation: blank instance, scope registration, then new lists for
        /// every collection.
        /// </summary>
        internal static IMutablePointOperation CopyFromIImmutablePointOperation(IImmutablePointOperation copyFrom)
        {
            MutablePointOperation res = new MutablePointOperation();
            using (Cyteza.Kim.Kim.Predefined.CopyToEntityScope scope = Cyteza.Kim.Kim.Predefined.CopyToEntityScope.GetOrCreateScope())
            {
            // Here the immutable source is the object registered against the new copy.
            scope.RegisterCopy(copyFrom, res);
            IList<(string,INode)> additionalproperties = new List<(string, INode)>( copyFrom._additionalProperties);
            string iri = copyFrom._iri;
            IList<ILanguageTaggedString> description = new List<ILanguageTaggedString>( copyFrom.Description);
            IList<ILanguageTaggedString> title = new List<ILanguageTaggedString>( copyFrom.Title);


            res._additionalProperties = additionalproperties;
            res._iri = iri;
            res.Description = description;
            res.Title = title;

            return res;
            }
        }


    }

}
