namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// Whether a split project allows an object to be edited or deleted.
    /// </summary>
    public enum SplitAndMergeEditRuleResults
    {
        Allowed,
        Warning,
        Forbidden
    }
}
