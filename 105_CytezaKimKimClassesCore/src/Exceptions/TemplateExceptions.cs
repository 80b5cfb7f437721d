/*
 * What can go wrong when runtime templates are built from the ontology or baked into entities.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimClassesCore.Templates;

namespace Cyteza.Kim.KimClassesCore.Exceptions
{
    /// <summary>Baking a template into an entity failed.</summary>
    public class BakingProcessFailedException : Exception
    {
        public BakingProcessFailedException(string message) : base(message) { }
    }

    /// <summary>A nested template baked into an entity of another type than its property takes.</summary>
    public class BakingNestedTemplateWrongTypeException : BakingProcessFailedException
    {
        public BakingNestedTemplateWrongTypeException(string message) : base(message) { }
    }

    /// <summary>The prototype a template clones could not be set.</summary>
    public class FailedToSetInternalInstanceToCloneException : BakingProcessFailedException
    {
        public FailedToSetInternalInstanceToCloneException(string message) : base(message) { }
    }

    /// <summary>Several child templates were chosen for a relation that takes one.</summary>
    public class MultipleChildTemplatesDetectedException : BakingProcessFailedException
    {
        public MultipleChildTemplatesDetectedException(string message) : base(message) { }
    }

    /// <summary>No child template was chosen for a relation that needs one.</summary>
    public class MandatoryChildTemplateNotPresentException : BakingProcessFailedException
    {
        public MandatoryChildTemplateNotPresentException(Iri propertyIri)
            : base($"A child template is mandatory for property {propertyIri}, but none was given.")
        {
            PropertyIri = propertyIri;
        }

        public Iri PropertyIri { get; }
    }

    /// <summary>A choice made for baking does not fit the choices the template offers.</summary>
    public class InvalidChoiceException : BakingProcessFailedException
    {
        public InvalidChoiceException(KimTemplate template, string message) : base(message)
        {
            Template = template;
        }

        public KimTemplate Template { get; }
    }

    /// <summary>The ontology links templates in a way the runtime templates do not support.</summary>
    public class LinkedTemplateRequirementNotSupportedException : Exception
    {
        public LinkedTemplateRequirementNotSupportedException(string message) : base(message) { }
    }

    /// <summary>The target of a linked template is not a class or an or of classes.</summary>
    public class LinkedChildTemplateUnexpectedFormatException : Exception
    {
        public LinkedChildTemplateUnexpectedFormatException(string message) : base(message) { }
    }
}
