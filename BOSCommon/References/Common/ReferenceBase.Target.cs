namespace BOSCommon.References.Common
{
    public partial class ReferenceBase
    {
        /// <summary>Called when the referenced node was removed from the tree: the reference no longer points at it.</summary>
        public virtual void TargetRemoved()
        {
            ClearReference();
        }
    }
}
