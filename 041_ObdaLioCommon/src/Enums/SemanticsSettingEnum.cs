/*
 * Enum of semantics settings, where None has the value zero and is therefore the default.
 */
namespace ObdaLio.Common.Enums
{
    #region Enum SemanticsSetting
    public enum SemanticsSettingEnum
    {
        None,
        OpenClose,
        RaiseLower
    }
    #endregion
}
