/*
 * Manages the building's Files node: an Images and a Sounds folder backed by a Media directory
 * under the building file path, filled from a zip embedded in the BOSDefault assembly. InitMedia
 * chooses between a full reset when the directory is missing and a non-overwriting merge when the
 * installed version differs from LastMergeVersion. Both go through LoadDefaultImages, which
 * extracts the zip and then re-initializes both folders. GetImages serves a one-level listing of
 * an image folder for browsing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.Serialization;
using BOSCommon;
using BOSCommon.Helpers;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.Node.Object;
using BOSCommon.References;
using DorroFen;
using DorroFen.MediaFile;

namespace DorroFen
{
    [Serializable]
    [NodeInfo(DisplayName = "Files", Icon = "Media.svg", Info = "Node storing image and sound files.",
        ConfigPanel = "General.Config.MediaPanel", SystemNode = true)]
    public class Media : NodeBase
    {
        public Media()
        {
        }

        public Media(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        /// <summary>
        /// Installed version at the last merge; InitMedia compares it so the defaults are merged
        /// once per version change.
        /// </summary>
        [NodeSetting(Hidden = true)]
        public string LastMergeVersion { get; set; }

        public void InitMedia()
        {
            // Images must be created before Sounds, because LoadDefaultImages reads the folders by
            // index 0 and 1.
            if (Host.GetNodeCount() == 0)
            {
                Host.AddSubnode("Images", new ImageFolder());
                Host.AddSubnode("Sounds", new SoundFolder());
            }

            if (!Directory.Exists(Host.BuildingFilePath + Path.DirectorySeparatorChar + "Media"))
            {
                // Full extraction returns early here without recording LastMergeVersion, which
                // therefore keeps its old value.
                LoadDefaultImages(true);
                return;
            }
            if (LastMergeVersion != Instance.AssemblyInfo.GetInstalledVersion())
            {
                LoadDefaultImages(false);
                LastMergeVersion = Instance.AssemblyInfo.GetInstalledVersion();
                Host.PropertyChanged("LastMergeVersion", LastMergeVersion);
            }

        }

        [NodeFunction]
        public void LoadDefaultImages(bool overwrite)
        {
            // With overwrite the whole Media directory is deleted recursively first, so files
            // added there are lost; without it existing files are left in place.
            if(overwrite)
            {
                if(Directory.Exists(Host.BuildingFilePath + Path.DirectorySeparatorChar + "Media"))
                {
                   Directory.Delete(Host.BuildingFilePath + Path.DirectorySeparatorChar + "Media", true);
                }
            }
            CreateImagesFromZip(Host.BuildingFilePath, overwrite);
            ImageFolder imageFolder = (ImageFolder) Host.GetNode(0).NodeObject;
            imageFolder.HostInit();
            SoundFolder soundFolder = (SoundFolder) Host.GetNode(1).NodeObject;
            soundFolder.HostInit();
        }

        static void CreateImagesFromZip(string buildingPath, bool overwrite)
        {
            // Any failure, such as a missing BOSDefault assembly or resource or an extraction
            // error, is swallowed, so LoadDefaultImages still re-initializes the folders
            // afterwards.
            try
            {
                using (Stream stream = Assembly.Load("BOSDefault").GetManifestResourceStream("BOSDefault.Media.zip"))
                {
                    using (ZipArchive archive = new ZipArchive(stream))
                    {
                        archive.ExtractToDirectory(buildingPath, overwrite);
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }
        
        [NodeFunction(Hidden = true)]
        public ImageData GetImages(string path)
        {
            ImageData returnImages = new ImageData();
            returnImages.Folders = new List<string>();
            returnImages.Images = new List<ImageReference>();

            // path must not be null. It is made relative to the images host by removing the host
            // path plus a backslash; e.g. host "Img" and "Img\Icons\a.png" give "Icons\a.png". Any
            // other path becomes an empty string.
            path = path.StartsWith(Host.ImagesHost.Path + @"\") ? path.Replace(Host.ImagesHost.Path + @"\", "") : "";

            var node = Host.ImagesHost.GetNode(path);
            // A file path lists the file's containing folder instead.
            if (node.NodeObject is ImageFile)
                node = node.Parent;
            // The parent folder is listed first so the caller can navigate one level up; it is
            // absent at the top of the image tree.
            if (node.Parent.NodeObject is ImageFolder)
            {
                returnImages.Folders.Add(node.Parent.Path);
            }

            // A node that is not a folder yields at most the parent entry.
            if (!(node.NodeObject is ImageFolder))
                return returnImages;

            // Only direct children are listed; nodes that are neither folders nor image files are
            // skipped, and each image carries just its node path as ObjectName.
            foreach (var imgNode in node.GetNodes())
            {
                if (imgNode.NodeObject is ImageFolder)
                {
                    returnImages.Folders.Add(imgNode.Path);
                }
                else if (imgNode.NodeObject is ImageFile)
                {
                    ImageReference img = new ImageReference();
                    img.ObjectName = imgNode.Path;
                    returnImages.Images.Add(img);
                   
                }
            }

            return returnImages;
        }
    }
}
