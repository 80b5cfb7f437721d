namespace lanleLor.Utils
{
    /// <summary>
    /// State of an installed assembly or firmware compared with the available one.
    /// </summary>
    public enum AssemblyState
    {
        UpToDate,
        Update,
        New
    }
}
