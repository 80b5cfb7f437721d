/*
 * Wraps a CheckedDayTime control as a tool strip item, exposing it through a typed property. The
 * item is offered in the designer only for ToolStrip.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace BOSConfig.Editors.Common.Config.Log;

[ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip)]
public class ToolStripDateTimePicker : ToolStripControlHost
{
    private Panel controlPanel;

    public CheckedDayTime CheckedDayTime => Control as CheckedDayTime;

    public ToolStripDateTimePicker() : base(new CheckedDayTime())
    {
    }
}
