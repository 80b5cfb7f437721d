/*
 * Contract for a control bound to one theme object, with its node host and text.
 */
using System;
using BOSCommon;
using BOSCommon.Node.Common;
using TelvaZo.References;

namespace TelvaZo.Common
{
    public interface IObjectControl
    {
        NodeHost Host { get; set; }
        ThemeObjectReference CMObject { get; set; }
        String Text { get; set; }
    }
}
