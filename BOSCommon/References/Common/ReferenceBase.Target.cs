namespace BOSCommon.References.Common
{
    public partial class ReferenceBase
    {
        /// <summary>Called when the referenced node was removed from the tree: the reference no longer points at it.</summary>
        public virtual void TargetRemoved()
        {
            ClearReference();
        }

        /// <summary>The referenced node was renamed or moved: the reference follows it to its new path.</summary>
        public virtual void TargetRenamed(string newObjectName)
        {
            ObjectName = newObjectName;
            ReferenceChanged();
        }
    }
}
