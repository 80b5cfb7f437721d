namespace BOSCommon.Node.Common
{
    /// <summary>The main node of a visualisation theme (the panel a user's Theme setting names).</summary>
    public interface IMainNode
    {
    }
}
