namespace FloorplanEditor
{
    /// <summary>
    /// Kind of a project object dragged in from the configurator tree ("CQUADROOM;12", "CHSCOBJECTEIB;7" ...).
    /// </summary>
    public enum MetaObjectType
    {
        None,
        Room,
        CObjectCYTEZA,
        CObjectInternal
    }

    /// <summary>
    /// A dragged project object: its kind and its id in the project.
    /// </summary>
    public class MetaObject
    {
        public MetaObjectType Type { get; set; }
        public int ID { get; set; }
    }

    public delegate void FileChangeDelegate(string file);
}
