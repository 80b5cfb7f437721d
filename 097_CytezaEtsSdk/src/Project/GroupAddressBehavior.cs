namespace Cyteza.Ets.Sdk.Project
{
    /// <summary>What a copy does with the group addresses of the copied objects.</summary>
    internal enum GroupAddressBehavior
    {
        Keep,
        DontCopy,
        CreateNew
    }
}
