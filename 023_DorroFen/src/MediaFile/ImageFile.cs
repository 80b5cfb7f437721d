/*
 * Represents one image in the node tree and keeps its data file on disk in step with the node.
 * OnInit derives both the reference published as the Image property and the disk Path from the
 * node's tree path, and the data methods and MoveData then operate on that Path.
 */
using BOSCommon;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.References;
using System;
using System.IO;
using System.Runtime.Serialization;

namespace DorroFen.MediaFile
{
    [Serializable]
    [NodeInfo(DisplayName = "Image File", Icon = "ImageFile.svg", Info = "Image file.",
                Parents = "DorroFen.MediaFile.ImageFolder, DorroFen", ConfigPanel = "General.Config.ImagePanel",
                NodeIcon = true, FileNode = true, FileTypeFilter = "Images|*.jpg;*.png;*.gif;*.svg|JPG image|*.jpg|PNG image|*.png|GIF image|*.gif|SVG image|*.svg", FileLoadOnAdd = true)]
    public class ImageFile : NodeBase, IMediaFile
    {
        public ImageFile()
        {
        }

        public ImageFile(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        public string? Path { get; set; }

        [NodeSetting(Hidden = true)]
        public ImageReference Image
        {
            get
            {
                // Strips the tree prefix, so a node at General\Files\Images\Logos\a.png yields a
                // reference to Logos\a.png.
                return new ImageReference(Host?.Path.Replace("General\\Files\\Images\\", ""));
            }
        }

        protected override void OnInit()
        {
            base.OnInit();

            Host!.PropertyChanged(nameof(Image), Image);

            // Maps the tree path onto the media folder with platform separators:
            // General\Files\Images\Logos\a.png becomes Media/Images/Logos/a.png on Linux, which is
            // then appended to BuildingFilePath.
            string dataPath = Host.Path.Replace("General\\Files\\Images", "Media\\Images").Replace('\\', System.IO.Path.DirectorySeparatorChar);
            Path = Host.BuildingFilePath + System.IO.Path.DirectorySeparatorChar.ToString() + dataPath;
        }

        public void SetDataFile(Stream ms)
        {
            NodeBaseData.SetDataFile(Path!, ms);
        }

        public Stream? GetDataFile()
        {
            return NodeBaseData.GetDataFile(Path!);
        }

        public void DeleteDataFile()
        {
            NodeBaseData.DeleteDataFile(Path!);
        }

        /// <summary>
        /// newObjectPath is the destination parent in the tree, and the node's Name is appended, so
        /// General\Files\Images\Icons with name a.png ends at
        /// BuildingFilePath/Media/Images/Icons/a.png.
        /// </summary>
        public void MoveData(string newObjectPath)
        {
            try
            {
                string dataPath = newObjectPath.Replace("General\\Files\\Images", "Media\\Images").Replace('\\', System.IO.Path.DirectorySeparatorChar);
                string newPath = Host!.BuildingFilePath + System.IO.Path.DirectorySeparatorChar.ToString() + dataPath + System.IO.Path.DirectorySeparatorChar.ToString() + Host!.Name;

                if (Path != newPath)
                {
                    // Path is updated only after the move succeeds; a failed move, such as one
                    // onto an existing target file, propagates and leaves Path unchanged.
                    System.IO.File.Move(Path!, newPath);
                }

                Path = newPath;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
