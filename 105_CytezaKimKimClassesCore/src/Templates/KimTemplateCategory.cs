/*
 * Describes a template category as a KimDagNode carrying a URN, labels and search terms, so it can
 * sit among the direct children of a RuntimeKimClassWithTemplates.
 */
using System.Collections.Generic;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimClassesCore.Abstract;
using Cyteza.Kim.KimClassesCore.RuntimeClasses;

namespace Cyteza.Kim.KimClassesCore.Templates
{
    public class KimTemplateCategory : KimDagNode
    {
        /// <summary>
        /// Label and searchTerms are kept by reference without copying or null checks.
        /// </summary>
        public KimTemplateCategory(Iri classIri, string name, string urn, IReadOnlyCollection<string> label, IReadOnlyCollection<string> searchTerms) : base(classIri, name)
        {
            Urn = urn;
            Label = label;
            SearchTerms = searchTerms;
        }

        public string Urn { get; }
        public IReadOnlyCollection<string> Label { get; }
        public IReadOnlyCollection<string> SearchTerms { get; }

    }

}
