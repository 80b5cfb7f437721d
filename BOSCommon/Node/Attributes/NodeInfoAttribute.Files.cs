namespace BOSCommon.Node.Attributes
{
    public partial class NodeInfoAttribute
    {
        /// <summary>The node stands for a file of the building's folder (an image, a sound), loaded through the configuration program.</summary>
        public bool FileNode { get; set; }

        /// <summary>The open-file filter of the file node ("Images|*.jpg;*.png|...").</summary>
        public string FileTypeFilter { get; set; }

        /// <summary>The configuration program asks for the file when such a node is added.</summary>
        public bool FileLoadOnAdd { get; set; }
    }
}
