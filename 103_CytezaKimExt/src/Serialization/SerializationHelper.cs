/*
 * Gathers datapoint and functional block templates from KimUtilities, bakes one instance of each,
 * and builds a single IRI-keyed template lookup that the serializer uses for deserialization.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimClassesCore.Templates;
using Cyteza.Kim.KimContentProvider;
using System.Collections.Generic;
using System.Linq;

namespace Cyteza.Kim.Ext.Serialization
{
    class SerializationHelper
    {
        public SerializationHelper(KimUtilities kimUtilities)
        {
            KimUtilities = kimUtilities;
            // OfType keeps only templates with these exact generic arguments; any other template
            // kind is left out of every list.
            DatapointTemplates = KimUtilities.GetAllDpas().OfType<KimTemplate<En5009062.Core.ImmutableDatapoint, En5009062.Core.MutableDatapoint>>().ToList();
            Datapoints = DatapointTemplates.Select(datapointTemplate => datapointTemplate.Bake())
                .OfType<En5009062.Core.MutableDatapoint>()
                .ToList();

            FunctionalBlockTemplates = KimUtilities.GetAllFunctionalBlocks().OfType<KimTemplate<En5009062.Core.ImmutableFunctionalBlock, En5009062.Core.MutableFunctionalBlock>>().ToList();
            FunctionalBlocks = FunctionalBlockTemplates.Select(template => template.Bake())
                .OfType<En5009062.Core.MutableFunctionalBlock>()
                .ToList();

            // Both template kinds share one dictionary, so an IRI appearing twice across them
            // makes ToDictionary throw during construction.
            TemplateLookup = DatapointTemplates.Select(x => (x.Iri, (KimTemplate)x))
                .Concat(FunctionalBlockTemplates.Select(x => (x.Iri, (KimTemplate)x)))
                .ToDictionary(x => x.Iri, x => x.Item2);
        }

        public IReadOnlyList<KimTemplate<En5009062.Core.ImmutableDatapoint, En5009062.Core.MutableDatapoint>> DatapointTemplates { get; }
        public IReadOnlyList<En5009062.Core.MutableDatapoint> Datapoints { get; }
        public IReadOnlyList<KimTemplate<En5009062.Core.ImmutableFunctionalBlock, En5009062.Core.MutableFunctionalBlock>> FunctionalBlockTemplates { get; }
        public IReadOnlyList<En5009062.Core.MutableFunctionalBlock> FunctionalBlocks { get; }

        public IDictionary<Iri, KimTemplate> TemplateLookup { get; }


        /// <summary>
        /// Kept so the serializer can query existing instances when resolving IRIs to entities.
        /// </summary>
        public KimUtilities KimUtilities { get; }
    }
}
