using Cyteza.Kim.Common.LogicalCombinationOf;
using Cyteza.Kim.KimParsing.Util;
using Cyteza.Kim.OWL2Reasoner;

namespace Cyteza.Kim.Kim.ExtensionMethods;

public static class LogicalCombinationOfExtensions
{
    /// <summary>Whether the combination names template classes (instances or containers) only.</summary>
    public static bool ContainsOnlyTemplates(this LogicalCombinationOf<IOWLClass> logicalCombinationOf,
        BasicKimLibReasoner basicKimLibReasoner, ImmutableOntology immutableOntology) =>
        LogicalCombinationOfUtil.TargetsTemplates(logicalCombinationOf, basicKimLibReasoner, immutableOntology);
}
