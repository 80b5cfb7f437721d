using System.Collections.Generic;
using Cyteza.Evvetia.Common.Rfc3987;

namespace Cyteza.Evvetia.OWL2Reasoner.Vocab
{
    using Cyteza.Evvetia.Vocabularies.Predefined;
    using static Cyteza.Evvetia.Vocabularies.Predefined.Vocabularies;

    internal static class OWLClass
    {
        public static IEnumerable<Iri> IRIs
        {
            get
            {
                yield return Vocabularies.Iri(OWL2.Thing);
                yield return Vocabularies.Iri(OWL2.Nothing);
            }
        }
    }
}
