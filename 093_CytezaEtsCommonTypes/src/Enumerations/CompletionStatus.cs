using System.ComponentModel;

namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// Completion state of a project element.
    /// </summary>
    [TypeConverter(typeof(CompletionStatusTypeConverter))]
    public enum CompletionStatus
    {
        Undefined,
        Editing,
        FinishedDesign,
        FinishedCommissioning,
        Tested,
        Accepted,
        Unknown,
        Valid,
        Incomplete,
        Inconsistent,
        Disabled
    }
}
