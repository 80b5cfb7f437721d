/*
 * Outcomes of trying a restriction: unhandled, recorded as linked template, or as anonymous
 * instance.
 */
namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Properties;

public partial class ObjectProperty
{
    private enum ProcessRestrictionResult
    {
        NotProcessed,
        ProcessedAsLinkedTemplate,
        ProcessedAsAnonymous
    }
}
