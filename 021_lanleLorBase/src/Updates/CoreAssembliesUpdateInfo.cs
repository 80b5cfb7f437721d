namespace lanleLor.Base.Updates
{
    /// <summary>
    /// The description text of an assembly in an update description.
    /// </summary>
    public class Metadata
    {
        public string Info { get; set; }
    }

    public class CoreAssembliesUpdateInfo
    {
        public string Name { get; set; }
        public bool Selected { get; set; }
    }
}
