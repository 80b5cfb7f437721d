using Cyteza.Evvetia.Vocabularies.Predefined;
using System.Collections.Generic;

namespace Cyteza.Evvetia.OWL2Reasoner.Vocab
{
    using static Cyteza.Evvetia.Vocabularies.Predefined.Vocabularies;

    internal static class OWLObjectProperty
    {
        public static IEnumerable<Common.Rfc3987.Iri> IRIs
        {
            get
            {
                yield return Iri<OWL2>(OWL2.TopObjectProperty);
                yield return Iri<OWL2>(OWL2.BottomObjectProperty);
            }
        }
    }
}
