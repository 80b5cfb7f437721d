/*
 * A UI plug-in of the recorder UI's analysis panel: a menu entry that builds a control from the
 * events shown and selected. The UI loads plug-ins from its folder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Lorvinor.Recorder.Core.Events;

namespace Lorvinor.Recorder.UIPlugin
{
    public interface IUIPlugin
    {
        string MenuTitle { get; }

        /// <summary>Pack URI or path of the menu icon; null for none.</summary>
        string MenuIcon { get; }

        Control CreateControl(IEnumerable<LoggerEvent> displayedEvents, IEnumerable<LoggerEvent> selectedEvents, IServiceProvider serviceProvider);
    }
}
