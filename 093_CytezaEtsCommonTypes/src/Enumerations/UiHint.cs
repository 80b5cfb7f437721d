namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// How a numeric parameter is shown in the parameter dialog.
    /// </summary>
    public enum UiHint
    {
        None,
        SpinButton,
        Slider,
        CheckBox,
        DropDown
    }
}
