namespace BOSConfig.Editors.Common.Config.Controls
{
    /// <summary>What is being dragged in a node tree (a tree node of this or another tree view).</summary>
    public static class NodeTreeViewHelper
    {
        public static object DraggedObject { get; set; }
    }
}
