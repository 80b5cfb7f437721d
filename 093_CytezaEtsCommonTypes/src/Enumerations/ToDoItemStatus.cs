namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// State of a to-do item of a project.
    /// </summary>
    public enum ToDoItemStatus
    {
        Open,
        Accomplished
    }
}
