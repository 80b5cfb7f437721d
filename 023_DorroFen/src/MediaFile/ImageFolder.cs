/*
 * Mirrors an image directory on disk as a tree of folder and image nodes. OnInit maps the node's
 * tree path to a directory under Media\Images and calls BuildImagesFromSubDir, which recursively
 * adds nodes for new subdirectories and image files and removes nodes whose directory or file is
 * gone. The other members manage the directory itself when the node is deleted or moved; a folder
 * carries no data stream of its own.
 */
using BOSCommon;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

namespace DorroFen.MediaFile
{
    [Serializable]
    [NodeInfo(DisplayName = "Folder", Icon = "Folder.svg", Info = "Stores images.",
              Parents = "DorroFen.MediaFile.ImageFolder, DorroFen", ConfigPanel = "General.Config.ImagesPanel",
              FolderNode = true)]
    public class ImageFolder : NodeBase, IMediaFile
    {
        public ImageFolder()
        {
        }

        public ImageFolder(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        public string? Path { get; set; }

        /// <summary>
        /// Lists the extensions accepted when adding image nodes. They are compared
        /// case-insensitively, so PHOTO.JPG qualifies, and a new array is returned on every read.
        /// </summary>
        public static string[] FileTypes
        {
            get
            {
                return new string[] { ".png", ".jpg", ".gif", ".svg" };
            }
        }

        protected override void OnInit()
        {
            base.OnInit();

            Path = Host!.BuildingFilePath + System.IO.Path.DirectorySeparatorChar.ToString() + Host!.Path.Replace("General\\Files\\Images", "Media\\Images").Replace('\\', System.IO.Path.DirectorySeparatorChar);

            BuildImagesFromSubDir(Host!, Path!);
        }

        public void DeleteDataFile()
        {
            // Deletes recursively, including every file and subdirectory.
            if (Directory.Exists(Path))
            {
                Directory.Delete(Path, true);
            }
        }

        public void SetDataFile(Stream ms)
        {
        }

        public Stream? GetDataFile()
        {
            return null;
        }

        public void MoveData(string newObjectPath)
        {
            // Builds the directory for the destination parent path plus this node's Name, using
            // the same mapping as OnInit.
            newObjectPath = Host!.BuildingFilePath + System.IO.Path.DirectorySeparatorChar.ToString() + newObjectPath.Replace("General\\Files\\Images", "Media\\Images").Replace('\\', System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar.ToString() + Host!.Name;

            // A missing source directory is not an error; Path is still set to the new location.
            if (Path != newObjectPath && Directory.Exists(Path))
            {
                Directory.Move(Path!, newObjectPath);
            }

            Path = newObjectPath;
        }

        public static void BuildImagesFromSubDir(NodeHost host, string imagesDir)
        {
            // A missing directory returns before any node is removed, so existing child nodes are
            // kept.
            if (!Directory.Exists(imagesDir))
            {
                return;
            }

            string[] directories = Directory.GetDirectories(imagesDir);

            // Names are matched with ordinal, case-sensitive equality, so a directory Logos and a
            // node logos do not match: a new node is added and logos is removed below.
            foreach (string directory in directories)
            {
                bool foundNode = false;

                foreach (NodeHost n in host.GetNodes<ImageFolder>())
                {
                    if (System.IO.Path.GetFileName(directory) == n.Name)
                    {
                        foundNode = true;
                        // Existing folders are rescanned as well, so the whole subtree is
                        // synchronized in one call.
                        BuildImagesFromSubDir(n, directory);
                    }
                }

                if (!foundNode)
                {
                    string fileName = System.IO.Path.GetFileName(directory);
                    BuildImagesFromSubDir(host.AddSubnode(fileName, new ImageFolder()), directory);
                }
            }

            // Removals are collected first and carried out after the enumeration of GetNodes has
            // finished.
            List<NodeHost> removeNodes = new();
            foreach (NodeHost node in host.GetNodes<ImageFolder>())
            {
                bool nodeStillExists = false;

                foreach (string directory in directories)
                {
                    if (System.IO.Path.GetFileName(directory) == node.Name)
                    {
                        nodeStillExists = true;
                    }
                }

                if (!nodeStillExists)
                {
                    removeNodes.Add(node);
                }
            }

            foreach (NodeHost node in removeNodes)
            {
                node.Remove();
            }

            string[] files = Directory.GetFiles(imagesDir);

            foreach (string file in files)
            {
                bool foundNode = false;

                foreach (NodeHost n in host.GetNodes<ImageFile>())
                {
                    if (System.IO.Path.GetFileName(file) == n.Name)
                    {
                        foundNode = true;
                    }
                }

                // Files with other extensions get no node, but an existing image node is kept as
                // long as a file with its name exists, whatever that file's extension.
                if (!foundNode)
                {
                    bool approved = false;
                    foreach (string fileType in FileTypes)
                    {
                        if (System.IO.Path.GetExtension(file).Equals(fileType, StringComparison.OrdinalIgnoreCase))
                        {
                            approved = true;
                        }
                    }

                    if (approved)
                    {
                        string fileName = System.IO.Path.GetFileName(file);
                        host.AddSubnode(fileName, new ImageFile());
                    }
                }
            }

            List<NodeHost> remove = new();
            foreach (NodeHost node in host.GetNodes<ImageFile>())
            {
                bool nodeStillExists = false;

                foreach (string file in files)
                {
                    if (System.IO.Path.GetFileName(file) == node.Name)
                    {
                        nodeStillExists = true;
                    }
                }

                if (!nodeStillExists)
                {
                    remove.Add(node);
                }
            }

            foreach (NodeHost node in remove)
            {
                node.Remove();
            }
        }
    }
}
