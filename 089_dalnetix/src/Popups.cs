namespace dalnetix
{
    /// <summary>
    /// A popup that receives the key codes of its click areas (1 = ok, 2 = cancel, others its own).
    /// </summary>
    public interface IPopupBase
    {
        void onKeyDown(int _key, bool _isPrimary);
        void onKeyUp(int _key, bool _isPrimary);
    }

    /// <summary>
    /// An input field that the on-screen keyboard (CTastatur) writes into while it has the focus.
    /// </summary>
    public interface IAlphaField
    {
        bool _focus { get; set; }
        void onKeyboardCmd(int _cmd);
        void onKeyboardChar(string _char);
    }

    /// <summary>
    /// The list that holds input fields: told when a value changes and of keyboard commands
    /// (enter, up, down) that move the focus.
    /// </summary>
    public interface IAlphaFieldContainer
    {
        void onValueChanged();
        void onKeyboardCmd(int _cmd, int _key);
    }

    /// <summary>
    /// Settings of a control that the client keeps per user.
    /// </summary>
    public interface IUserSettings
    {
        void onLoadUserSettings(System.Xml.XmlReader xml);
        void writeUserSettings(System.Xml.XmlWriter xml);
    }

    public enum SHAPE_TYPE
    {
        ELLIPSE = 0,
        RECTANGLE = 1,
        BORDER = 2,
        CIRCLE = 3
    }

    /// <summary>
    /// Key code of a popup's ok button.
    /// </summary>
    public static class EButtonId
    {
        public const int ok = 1;
    }

    /// <summary>
    /// Commands of the on-screen keyboard that an input field handles (CTastatur's key codes).
    /// </summary>
    public static class EKeyboardCommand
    {
        public const int backspace = CTastatur.keyBackSpace;
        public const int clear = CTastatur.keyClearAll;
        public const int enter = CTastatur.keyReturn;
        public const int keyDown = CTastatur.keyTabLeft;
        public const int keyUp = CTastatur.keyTabRight;
    }
}
