/*
 * Tree view node kinds, numbered 0 to 4 from Floor to Device.
 */
namespace JaldeMex.Omega.Common.Controls.TreeView
{
    public enum TreeViewItemType
    {
        Floor = 0,
        Zone,
        SubZone,
        Switchboard,
        Device,
        // Bus topology nodes (the diagnostics trees group devices by area, line and domain).
        Area,
        Line,
        Domain
    }
}
