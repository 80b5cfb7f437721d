/*
 * The runtime description of something the Kim ontology names: classes (RuntimeKimClass,
 * ExternalKimClass) and the template DAG (templates, template categories) whose nodes link to
 * the template containers and templates above them and the nodes below them.
 */
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.KimClassesCore.Abstract
{
    public abstract class KimThing
    {
        protected KimThing(Iri iri, string name)
        {
            Iri = iri;
            Name = name;
        }

        public Iri Iri { get; }

        public string Name { get; }

        public override string ToString() => $"{Name} ({Iri})";
    }

    /// <summary>A template or template category, placed in the DAG of templates.</summary>
    public abstract class KimDagNode : KimThing
    {
        private readonly List<KimThing> superTemplates = new();
        private readonly List<KimDagNode> subTemplates = new();

        protected KimDagNode(Iri iri, string name) : base(iri, name)
        {
        }

        /// <summary>The template containers, categories and templates directly above this node.</summary>
        public IReadOnlyCollection<KimThing> SuperTemplates => superTemplates.AsReadOnly();

        /// <summary>The categories and templates directly below this node.</summary>
        public IReadOnlyCollection<KimDagNode> SubTemplates => subTemplates.AsReadOnly();

        public void AddSuperTemplate(KimThing superTemplate)
        {
            superTemplate = superTemplate ?? throw new ArgumentNullException(nameof(superTemplate));
            if (!superTemplates.Contains(superTemplate))
                superTemplates.Add(superTemplate);
        }

        public void AddSubTemplate(KimDagNode subTemplate)
        {
            subTemplate = subTemplate ?? throw new ArgumentNullException(nameof(subTemplate));
            if (!subTemplates.Contains(subTemplate))
                subTemplates.Add(subTemplate);
        }
    }
}
