namespace BOSCommon.Interfaces
{
    /// <summary>A visualisation control that shows a value and may take its style from the value's template.</summary>
    public interface IValueDataControl
    {
        /// <summary>The control takes the settings its value's template sets.</summary>
        bool AutoStyle { get; }

        /// <summary>The control's value has a template.</summary>
        bool HasTemplate { get; }
    }
}
