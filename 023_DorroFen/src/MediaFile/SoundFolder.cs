/*
 * Mirrors a sound directory on disk as a tree of folder and MP3 file nodes. OnInit maps the tree
 * path to a directory under Media\Sounds and calls BuildImagesFromSubDir, which adds nodes for new
 * files and subdirectories and removes nodes whose file or directory is gone. DeleteDataFile and
 * MoveData act on the whole directory; the folder has no data stream of its own.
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
    [NodeInfo(DisplayName = "Folder", Icon = "Folder.svg", Info = "Stores sound files.",
              Parents = "DorroFen.MediaFile.SoundFolder, DorroFen", ConfigPanel = "General.Config.SoundsPanel",
              FolderNode = true)]
    public class SoundFolder : NodeBase, IMediaFile
    {
        public SoundFolder()
        {
        }

        public SoundFolder(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        public string? Path { get; set; }

        /// <summary>
        /// Only .mp3 is accepted, and the comparison is case-insensitive, so BELL.MP3 qualifies.
        /// </summary>
        public static string[] FileTypes
        {
            get
            {
                return new string[] { ".mp3" };
            }
        }

        protected override void OnInit()
        {
            base.OnInit();

            Path = Host!.BuildingFilePath + System.IO.Path.DirectorySeparatorChar.ToString() + Host!.Path.Replace("General\\Files\\Sounds", "Media\\Sounds").Replace('\\', System.IO.Path.DirectorySeparatorChar);

            BuildImagesFromSubDir(Host!, Path!);
        }

        public static void BuildImagesFromSubDir(NodeHost host, string imagesDir)
        {
            // A missing directory leaves all existing child nodes in place.
            if (!Directory.Exists(imagesDir))
            {
                return;
            }

            string[] files = Directory.GetFiles(imagesDir);

            foreach (string file in files)
            {
                bool foundNode = false;

                // Names are compared ordinally and case-sensitively against the file name
                // including its extension.
                foreach (NodeHost n in host.GetNodes<SoundFile>())
                {
                    if (System.IO.Path.GetFileName(file) == n.Name)
                    {
                        foundNode = true;
                    }
                }

                // Files with other extensions get no node, while an existing SoundFile node
                // survives the removal pass below whenever a file of the same name exists.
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
                        host.AddSubnode(fileName, new SoundFile());
                    }
                }
            }

            // Removal is deferred until the enumeration of GetNodes is done.
            List<NodeHost> remove = new();
            foreach (NodeHost node in host.GetNodes<SoundFile>())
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

            // Subfolders are handled after files, the reverse of the order in ImageFolder.
            string[] directories = Directory.GetDirectories(imagesDir);

            foreach (string directory in directories)
            {
                bool foundNode = false;

                // A directory that already has a SoundFolder node is only marked as found; from
                // here, only newly added folders are scanned recursively.
                foreach (NodeHost n in host.GetNodes<SoundFolder>())
                {
                    if (System.IO.Path.GetFileName(directory) == n.Name)
                    {
                        foundNode = true;
                    }
                }

                if (!foundNode)
                {
                    string fileName = System.IO.Path.GetFileName(directory);
                    // AddSubnode returns the new node's host, which becomes the parent for the
                    // recursive scan.
                    BuildImagesFromSubDir(host.AddSubnode(fileName, new SoundFolder()), directory);
                }
            }

            List<NodeHost> removeNodes = new();
            // A folder node whose name matches no current subdirectory is removed.
            foreach (NodeHost node in host.GetNodes<SoundFolder>())
            {
                bool nodeStillExists = false;

                foreach (string file in directories)
                {
                    if (System.IO.Path.GetFileName(file) == node.Name)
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
        }

        /// <summary>
        /// Deletes the directory recursively with all its contents.
        /// </summary>
        public void DeleteDataFile()
        {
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
            // The target is the directory for the destination parent path plus this node's Name.
            newObjectPath = Host!.BuildingFilePath + System.IO.Path.DirectorySeparatorChar.ToString() + newObjectPath.Replace("General\\Files\\Sounds", "Media\\Sounds").Replace('\\', System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar.ToString() + Host!.Name;

            // Unlike ImageFolder, this does not check that the source directory exists; if
            // Directory.Move throws, Path keeps its old value.
            if (Path != newObjectPath)
            {
                Directory.Move(Path!, newObjectPath);
            }

            Path = newObjectPath;
        }
    }
}
