/*
 * Lists the IRIs of the top and bottom data properties as a lazy sequence, top first; each
 * enumeration calls Vocabularies.Iri again, since the iterator caches nothing.
 */
using System.Collections.Generic;
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.OWL2Reasoner.Vocab
{
    using Cyteza.Kim.Vocabularies.Predefined;
    using static Cyteza.Kim.Vocabularies.Predefined.Vocabularies;

    internal static class OWLDataProperty
    {
        public static IEnumerable<Iri> IRIs
        {
            get
            {
                yield return Vocabularies.Iri(OWL2.topDataProperty);
                yield return Vocabularies.Iri(OWL2.bottomDataProperty);
            }
        }
    }
}
