using BOSCommon.Interfaces;

namespace BOSCommon.Node.Common
{
    /// <summary>
    /// The main node of a visualisation theme (the panel a user's Theme setting names): the panel that passes
    /// sounds, texts and panels to the users whose theme it is.
    /// </summary>
    public interface IMainNode : IThemePanel
    {
    }
}
