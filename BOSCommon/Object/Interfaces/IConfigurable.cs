namespace BOSCommon.Object.Interfaces
{
    /// <summary>Marks a host object whose settings the configuration program edits in place, as a node's own.</summary>
    public interface IConfigurable
    {
    }
}
