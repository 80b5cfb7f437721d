/*
 * Widget groups: the tiles a supervision (a building management screen) shows for a product. A
 * product lists its groups; a device selects them under its own name.
 */
using Welsaria.Omega.Core.Library.Commons;

namespace Welsaria.Omega.Core.Library.WidgetTypes
{
    public enum SupervisionType
    {
        Product,
        Room,
    }

    public class WidgetGroup : LibraryItem
    {
        public SupervisionType Supervision { get; set; }
    }
}

namespace Welsaria.Omega.Core.Model
{
    public class SelectedWidgetGroup
    {
        public string WidgetGroupId { get; set; }
        public string FinalName { get; set; }
    }
}
