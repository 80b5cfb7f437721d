/*
 * Contract for a control that links to a target theme panel.
 */
using System;
using BOSCommon.References;

namespace TelvaZo.Common
{
    public interface ILinkControl
    {
        ThemePanelReference TargetPanel { get; set; }
        String Text { get; set; }
    }
}
