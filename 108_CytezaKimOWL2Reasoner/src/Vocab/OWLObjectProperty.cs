/*
 * Lists the two OWL 2 built-in object property IRIs, top and bottom.
 */
using Cyteza.Kim.Vocabularies.Predefined;
using System.Collections.Generic;

namespace Cyteza.Kim.OWL2Reasoner.Vocab
{
    using Cyteza.Kim.Vocabularies.Predefined;
    using static Cyteza.Kim.Vocabularies.Predefined.Vocabularies;

    internal static class OWLObjectProperty
    {
        /// <summary>
        /// An iterator, so each enumeration fetches both IRIs from the vocabulary again.
        /// </summary>
        public static IEnumerable<Common.Rfc3987.Iri> IRIs
        {
            get
            {
                yield return Vocabularies.Iri<OWL2>(OWL2.topObjectProperty);
                yield return Vocabularies.Iri<OWL2>(OWL2.bottomObjectProperty);
            }
        }
    }
}
