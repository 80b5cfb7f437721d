namespace BOSCommon.Node.Common
{
    /// <summary>A media node whose data lies in the building's files (image and sound files, their folders).</summary>
    public interface IMediaFile
    {
        void SetDataFile(Stream stream);

        Stream GetDataFile();

        void DeleteDataFile();

        /// <summary>Moves the data when the node moves to another path.</summary>
        void MoveData(string newObjectPath);
    }
}
