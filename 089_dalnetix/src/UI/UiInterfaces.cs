namespace dalnetix.UI
{
    /// <summary>
    /// Layout variant the client runs in (the client's layout "variant"), used to pick icons and
    /// picture sizes.
    /// </summary>
    public enum Layout
    {
        Default = 0,
        Mvu = 1
    }

    /// <summary>
    /// A canvas that is highlighted while a popup it opened is shown.
    /// </summary>
    public interface IMarkableCanvas
    {
        void Mark();
        void Unmark();
    }

    /// <summary>
    /// A panel that shifts the popups shown on it down by TopOffset.
    /// </summary>
    public interface IPopupVisualParent
    {
        double TopOffset { get; }
    }

    /// <summary>
    /// A frame whose shown child can be closed from outside.
    /// </summary>
    public interface IDisappearable
    {
        void Disappear();
    }
}
