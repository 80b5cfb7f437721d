/*
 * Copies an actionpoint, either into a new immutable instance or by handing off to the mutable
 * class. Two typed methods build immutable copies, one from this instance and one from a mutable
 * actionpoint, and every explicit interface copy method forwards to one of them or to the
 * mutable-copy method. Each new copy is registered with a copy scope before its fields are set.
 * Collections get new read-only lists, while their elements and the IRI string are shared with the
 * source.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;

namespace En5009062.Core
{
    public partial class ImmutableActionpoint : UniqueKimInstance, IImmutableActionpoint
    {
        public IImmutableActionpoint CopyToIImmutableActionpoint()
        {
            var original = this;

            // Built with the private constructor, so its fields stay unset until the assignments
            // below.
            var copy = new ImmutableActionpoint();
            using (var copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
            {
                // The pair is registered before any value is read or assigned, so the scope
                // already knows this copy while the fields are being gathered.
                copyToEntityScope.RegisterCopy(original, copy);

                // ToList takes a snapshot, so later changes to the source collection do not show
                // through the copy; the tuples and INode values themselves are not cloned.
                var additionalpropertiesCopy = new ReadOnlyCollection<(string Key, VDS.RDF.INode Value)>(original._additionalProperties.ToList());
                var iriCopy = original._iri;
                var commentCopy = new ReadOnlyCollection<string>(original.Comment.ToList());
                var descriptionCopy = new ReadOnlyCollection<ILanguageTaggedString>(original.Description.ToList());
                var titleCopy = new ReadOnlyCollection<ILanguageTaggedString>(original.Title.ToList());

                copy._additionalProperties = additionalpropertiesCopy;
                copy._iri = iriCopy;
                copy.Comment = commentCopy;
                copy.Description = descriptionCopy;
                copy.Title = titleCopy;

                // Returning inside the using block still disposes the scope before the caller
                // receives the copy.
                return copy;
            }
        }

        /// <summary>
        /// The mutable class builds this copy from the current instance.
        /// </summary>
        public IMutableActionpoint CopyToIMutableActionpoint()
        {
            return MutableActionpoint.CopyFromIImmutableActionpoint(this);
        }

        /// <summary>
        /// Each explicit interface copy below only forwards to a typed copy method, so changes to
        /// copying belong in those methods.
        /// </summary>
        IImmutablePoint IImmutablePoint.CopyToIImmutablePoint()
        {
            return CopyToIImmutableActionpoint();
        }

        IMutablePoint IImmutablePoint.CopyToIMutablePoint()
        {
            return CopyToIMutableActionpoint();
        }

        IImmutableThing IImmutableThing.CopyToIImmutableThing()
        {
            return CopyToIImmutableActionpoint();
        }

        IMutableThing IImmutableThing.CopyToIMutableThing()
        {
            return CopyToIMutableActionpoint();
        }

        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
        {
            return CopyToIImmutableActionpoint();
        }

        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
        {
            return CopyToIMutableActionpoint();
        }

        ICodeGeneratedImmutableEntity ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
        {
            return CopyToIImmutableActionpoint();
        }

        ICodeGeneratedMutableEntity ICodeGeneratedImmutableEntity.CopyToMutableEntity()
        {
            return CopyToIMutableActionpoint();
        }

        /// <summary>
        /// Reads from a mutable source; the new List copies give the result its own lists, so later
        /// edits to the source's collections do not reach it.
        /// </summary>
        internal static IImmutableActionpoint CopyFromIMutableActionpoint(IMutableActionpoint copyFrom)
        {
            var copy = new ImmutableActionpoint();
            using (var copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
            {
                copyToEntityScope.RegisterCopy(copyFrom, copy);

                var additionalpropertiesCopy = new ReadOnlyCollection<(string Key, VDS.RDF.INode Value)>(new List<(string Key, VDS.RDF.INode Value)>(copyFrom._additionalProperties));
                var iriCopy = copyFrom._iri;
                var commentCopy = new ReadOnlyCollection<string>(new List<string>(copyFrom.Comment));
                var descriptionCopy = new ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Description));
                var titleCopy = new ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Title));

                copy._additionalProperties = additionalpropertiesCopy;
                copy._iri = iriCopy;
                copy.Comment = commentCopy;
                copy.Description = descriptionCopy;
                copy.Title = titleCopy;

                return copy;
            }
        }
    }
}
