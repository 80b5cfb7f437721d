namespace FloorplanEditor.Views
{
    /// <summary>
    /// What a drop on the plan assigns: nothing, a communication object (tag) or a project room.
    /// </summary>
    public enum AssignMode
    {
        None,
        CObject,
        Room
    }

    /// <summary>
    /// Help text shown below the properties; the text is the resource "help_" + name.
    /// </summary>
    public enum HelpTextID
    {
        None,
        DefineTemplate
    }
}
