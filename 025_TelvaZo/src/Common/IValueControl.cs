/*
 * Contract for a control bound to a theme value reference.
 */
using System;
using BOSCommon;
using TelvaZo.References;

namespace TelvaZo.Common
{
    public interface IValueControl
    {
        ThemeValueReference ObjectValue { get; set; }
        String Text { get; set; }
    }
}
