/*
 * Holds the editable form of an Aspect: an IRI, extra RDF node pairs, language-tagged descriptions
 * and titles, and a list of point groups, each kept in a private field behind an RDF-annotated
 * property. Public getters pass the field through NullableHelper.Required, while the
 * interface-typed views hand out fresh List copies. CopyToIMutableAspect and the internal
 * CopyFromIImmutableAspect build a new instance inside a CopyToEntityScope, copying value lists
 * shallowly and points one by one. CopyToIImmutableAspect hands the work to ImmutableAspect, and
 * every explicit interface copy forwards to one of these methods.
 */
#pragma warning disable 1591

using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using VDS.RDF;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;


namespace En5009062.Core
{
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Aspect")]
    public class MutableAspect : UniqueKimInstance, Core.IMutableAspect
    {
        /// <summary>
        /// Keeps the caller's list instances as given, with no copy and no null check, so later
        /// edits to those lists show through this object.
        /// </summary>
        public MutableAspect(IList<(string, INode)> additionalproperties, string iri, IList<ILanguageTaggedString> description, IList<ILanguageTaggedString> title, IList<Core.IPoint> groups)
        {
        
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.description = description;
            this.title = title;
            this.groups = groups;
        }

        /// <summary>
        /// Leaves every field unset; the copy methods use it and assign each property before
        /// returning the instance.
        /// </summary>
        private MutableAspect()
        {
        }


        [Order(58)][Iri("http://iot.cyteza.org/_additionalProperties")]
        public IList<(string, INode)> _additionalProperties
        {
            // Getters in this class return the field through NullableHelper.Required rather than
            // directly, which matters for instances from the private constructor before the
            // setters run.
            get => Cyteza.Kim.Common.NullableHelper.Required(additionalproperties);
            set => additionalproperties = value;
        }
        IReadOnlyCollection<(string, INode)> IThing._additionalProperties
        {
            // Builds a new List on each read, so a caller using the IThing view gets a snapshot:
            // adding to it leaves this object unchanged.
            get => new List<(string, INode)>(this._additionalProperties);    
        }

        [Order(70)][Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get => Cyteza.Kim.Common.NullableHelper.Required(iri);
            set => iri = value;
        }
        string IThing._iri
        {
            get => this._iri;    
        }

        [Order(82)][Iri("http://purl.org/dc/terms/description"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Description
        {
            get => Cyteza.Kim.Common.NullableHelper.Required(description);
            set => description = value;
        }
        IReadOnlyCollection<ILanguageTaggedString> IThing.Description
        {
            get => new List<ILanguageTaggedString>(this.Description);    
        }

        [Order(95)][Iri("http://purl.org/dc/terms/title"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Title
        {
            get => Cyteza.Kim.Common.NullableHelper.Required(title);
            set => title = value;
        }
        IReadOnlyCollection<ILanguageTaggedString> IThing.Title
        {
            get => new List<ILanguageTaggedString>(this.Title);    
        }

        [Order(108)][Iri("http://schema.cyteza.org/2023/en50090-6-2/core#groups")]
        public IList<Core.IPoint> Groups
        {
            get => Cyteza.Kim.Common.NullableHelper.Required(groups);
            set => groups = value;
        }
        IReadOnlyCollection<Core.IPoint> Core.IAspect.Groups
        {
            get => new List<Core.IPoint>(this.Groups);    
        }


        public IMutableAspect CopyToIMutableAspect()
        {
            var @this = this;
            var copyTo = new MutableAspect();

            using(var copyToScope = CopyToEntityScope.GetOrCreateScope())
            {
                // The new object is registered before any point is copied, so if a nested copy
                // leads back to this aspect, the scope can return copyTo instead of starting a
                // second copy.
                copyToScope.RegisterCopy(@this, copyTo);
                // Shallow copy: the tuples, INode values and tagged strings are shared by both
                // instances; only the containers are new.
                var _additionalProperties = new List<(string, INode)>(@this._additionalProperties);
                var _iri = @this._iri;
                var Description = new List<ILanguageTaggedString>(@this.Description);
                var Title = new List<ILanguageTaggedString>(@this.Title);
                // Only points are copied in depth. A mutable point copies through
                // CopyToIMutablePoint; any other item is cast to IImmutablePoint. The method group
                // binds its target at once, so InvalidOperationWhenNull runs for every non-mutable
                // item, even one the scope has already copied.
                var Groups = new List<IPoint>(@this.Groups.Select(delegate(IPoint propertyToCopy){var result = propertyToCopy is IMutablePoint temp ? copyToScope.CopyOrReturnExistingCopy(propertyToCopy, () => temp.CopyToIMutablePoint()) : copyToScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutablePoint).InvalidOperationWhenNull().CopyToIMutablePoint); return result;}).ToList());

                copyTo._additionalProperties = _additionalProperties;
                copyTo._iri = _iri;
                copyTo.Description = Description;
                copyTo.Title = Title;
                copyTo.Groups = Groups;

                return copyTo;

            }
        }



        public IImmutableAspect CopyToIImmutableAspect()
        {
            return ImmutableAspect.CopyFromIMutableAspect(this);
        }



        /// <summary>
        /// Each explicit copy below forwards to CopyToIImmutableAspect or CopyToIMutableAspect, so
        /// copy behaviour changes in those two only.
        /// </summary>
        IImmutableThing IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableAspect();
        }
        IMutableThing IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableAspect();
        }
        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableAspect();
        }
        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableAspect();
        }

        ICodeGeneratedImmutableEntity ICodeGeneratedMutableEntity.CopyToImmutableEntity()
        {
            return CopyToIImmutableAspect();
        }
        ICodeGeneratedMutableEntity ICodeGeneratedMutableEntity.CopyToMutableEntity()
        {
            return CopyToIMutableAspect();
        }
        /// <summary>
        /// Same steps as CopyToIMutableAspect for an immutable source; Groups here are
        /// IImmutablePoint, so no type test is needed.
        /// </summary>
        internal static IMutableAspect CopyFromIImmutableAspect(IImmutableAspect copyFrom)
        {
            var copyTo = new MutableAspect();
            using(var copyToScope = CopyToEntityScope.GetOrCreateScope())
            {
                copyToScope.RegisterCopy(copyFrom, copyTo);
                var _additionalProperties = new List<(string, INode)>(copyFrom._additionalProperties);
                var _iri = copyFrom._iri;
                var Description = new List<ILanguageTaggedString>(copyFrom.Description);
                var Title = new List<ILanguageTaggedString>(copyFrom.Title);
                var Groups = new List<IPoint>(copyFrom.Groups.Select(delegate(IImmutablePoint propertyToCopy){var result = copyToScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutablePoint()); return result;}).ToList());

                copyTo._additionalProperties = _additionalProperties;
                copyTo._iri = _iri;
                copyTo.Description = Description;
                copyTo.Title = Title;
                copyTo.Groups = Groups;

                return copyTo;

            }        
        }




        /// <summary>
        /// Assigned by the constructor or the setters; unset on an instance from the private
        /// constructor until a copy method fills it.
        /// </summary>
        private IList<(string, INode)> additionalproperties;
        private string iri;
        private IList<ILanguageTaggedString> description;
        private IList<ILanguageTaggedString> title;
        private IList<Core.IPoint> groups;















    }
}
#pragma warning restore 1591
