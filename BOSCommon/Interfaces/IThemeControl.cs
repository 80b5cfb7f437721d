using BOSCommon.Client.Actions;
using BOSCommon.Node.Common;
using BOSCommon.References;
using BOSCommon.References.Common;
using BOSCommon.ValueTypes;

namespace BOSCommon.Interfaces
{
    /// <summary>A control of a visualisation panel (or the panel itself).</summary>
    public interface IThemeControl
    {
        string ID { get; set; }
        string Name { get; set; }
        string UIControlType { get; }
        NodeHost Host { get; set; }
        Drawing.Point Location { get; set; }
        Drawing.Size Size { get; set; }
        void UpdateTemplate();
        void ResetStyle();
    }

    /// <summary>A visualisation panel: collects the references of its controls and passes actions to the clients.</summary>
    public interface IThemePanel : IThemeControl
    {
        string Text { get; set; }
        ImageReference Image { get; set; }
        void RegisterReference(ReferenceBase value);
        void PlaySound(PlaySound sound);
        void SpeakText(CMString text);
    }

    /// <summary>A control that holds other controls.</summary>
    public interface IThemeContainer
    {
        IThemeControl GetControlByID(string controlId);
        void UpdateIds();
        void UpdateTemplates();
    }
}
