using BOSCommon.Interfaces;
using BOSCommon.References;

namespace BOSCommon.Node.Attributes
{
    /// <summary>A visualisation control that takes its look from the template of the value it shows.</summary>
    public interface IValueDataControl
    {
        /// <summary>The look comes from the value's template.</summary>
        bool AutoStyle { get; }

        /// <summary>The value shown has a template.</summary>
        bool HasTemplate { get; }
    }

    /// <summary>A control that shows an image (given by a function's or a node's icon when it is built).</summary>
    public interface IValueDataImage
    {
        ImageReference Image { get; set; }
    }

    /// <summary>A control whose settings can be taken over from a template control of its type (NodeValueData.SetTemplateToControl).</summary>
    public interface IValueSettable
    {
        /// <summary>Takes over the template's settings (and its image when image is true).</summary>
        void SetTemplate(IThemeControl template, bool image);
    }

    /// <summary>A control that shows boolean values (the namespace browser offers it for such values).</summary>
    public interface IValueDataBoolean
    {
    }

    /// <summary>A control that shows integer values (the namespace browser offers it for such values).</summary>
    public interface IValueDataInteger
    {
    }

    /// <summary>A control that shows floating-point values (the namespace browser offers it for such values).</summary>
    public interface IValueDataDouble
    {
    }
}
