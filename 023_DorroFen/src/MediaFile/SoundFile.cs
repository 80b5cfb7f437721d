/*
 * Represents one MP3 sound in the node tree together with its data file on disk. OnInit publishes
 * the Sound property and derives Path from the tree path, and the data methods and MoveData work
 * on that Path.
 */
using BOSCommon;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using System;
using System.IO;
using System.Runtime.Serialization;

namespace DorroFen.MediaFile
{
    [Serializable]
    [NodeInfo(DisplayName = "Sound File", Icon = "SoundFile.svg", Info = "Sound file.", Parents = "DorroFen.MediaFile.SoundFolder, DorroFen",
                ConfigPanel = "General.Config.SoundPanel", FileNode = true, FileTypeFilter = "MP3|*.mp3", FileLoadOnAdd = true)]
    public class SoundFile : NodeBase, IMediaFile
    {
        public SoundFile()
        {
        }

        public SoundFile(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        public string? Path { get; set; }

        [NodeSetting(Hidden = true)]
        public string? Sound
        {
            get
            {
                // Strips the tree prefix, so General\Files\Sounds\Alerts\bell.mp3 yields
                // Alerts\bell.mp3; the result is null when there is no host.
                return Host?.Path.Replace("General\\Files\\Sounds\\", "");
            }
        }

        protected override void OnInit()
        {
            base.OnInit();

            Host!.PropertyChanged(nameof(Sound), Sound);

            // General\Files\Sounds is replaced by Media\Sounds and the separators are converted
            // for the platform before the result is appended to BuildingFilePath.
            string dataPath = Host.Path.Replace("General\\Files\\Sounds", "Media\\Sounds").Replace('\\', System.IO.Path.DirectorySeparatorChar);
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

        public void MoveData(string newObjectPath)
        {
            string dataPath = newObjectPath.Replace("General\\Files\\Sounds", "Media\\Sounds").Replace('\\', System.IO.Path.DirectorySeparatorChar);
            // newObjectPath is the destination parent, so appending Name gives the file's new full
            // path.
            string newPath = Host!.BuildingFilePath + System.IO.Path.DirectorySeparatorChar.ToString() + dataPath + System.IO.Path.DirectorySeparatorChar.ToString() + Host!.Name;

            if (Path != newPath)
            {
                // If the move throws, Path keeps the old location.
                System.IO.File.Move(Path!, newPath);
            }

            Path = newPath;
        }
    }
}
