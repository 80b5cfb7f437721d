/*
 * Contract for a control bound to a theme function, with its node host and text.
 */
using System;
using BOSCommon;
using TelvaZo.References;
using BOSCommon.Node.Common;

namespace TelvaZo.Common
{
    public interface IFunctionControl
    {
        NodeHost Host { get; set; }
        ThemeFunctionReference ObjectFunction { get; set; }
        String Text { get; set; }
    }
}
