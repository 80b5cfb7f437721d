// Stand-in for the configurator's plug-in framework (de.cyteza.config_net.utils): dropping a project object on a
// grid row of a plug-in object; the row's field ID finds the link among the objects' Links.
using System.Collections.Generic;
using de.cyteza.config_framework;
using de.cyteza.config_net.data.type;

namespace de.cyteza.config_net.utils
{
    public static class DragDropUtils
    {
        public static bool CheckDropTarget(List<CBaseItem> items, CHsBase item, int fieldID)
        {
            CPluginLink link = FindLink(items, fieldID);
            return link != null && link.CanDrop(item);
        }

        public static void DropOverGrid(List<CBaseItem> items, CHsBase item, int fieldID)
        {
            CPluginLink link = FindLink(items, fieldID);
            if (link != null && link.CanDrop(item))
            {
                link.SetID(item.ID);
            }
        }

        private static CPluginLink FindLink(List<CBaseItem> items, int fieldID)
        {
            CPluginLink link = null;
            foreach (CBaseItem owner in items)
            {
                if (owner != null && owner.Links.TryGetValue(fieldID, out link))
                {
                    return link;
                }
            }
            return null;
        }
    }
}
