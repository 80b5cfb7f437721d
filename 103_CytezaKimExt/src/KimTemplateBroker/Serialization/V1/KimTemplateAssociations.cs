/*
 * Records holding identifier-to-template-URN entries, wrapped in a container that reports its
 * format version.
 */
using System.Collections.Generic;

namespace Cyteza.Kim.Ext.KimTemplateBroker.Serialization.V1
{
    record KimTemplateAssociations(IReadOnlyCollection<KimTemplateAssociation> Associations)
    {
        /// <summary>
        /// Computed on each read rather than stored, so it is always V1 whatever the constructor
        /// received.
        /// </summary>
        public string Version => "V1";
    }

    record KimTemplateAssociation(string Identifier, IReadOnlyCollection<string> KimTemplateUrns)
    {
    }
}
