namespace BOSCommon.Interfaces
{
    /// <summary>A visualisation control bound to no node value (a label, a spacer, a clock, a web page...).</summary>
    public interface IThemeControlOther : IThemeControl
    {
    }

    /// <summary>A control that builds its content from the node it is linked to.</summary>
    public interface IThemeControlAutomatic : IThemeControl
    {
    }
}
