/*
 * Finds the first array item with a given ID; on no match, one overload returns a given item, the
 * other items[index]. Example: FirstOrDefault(7, 3) yields items[3].
 */
using System.Linq;

namespace quad_client_config_editor
{
    public static class PropertyListItemExtensions
    {
        public static T FirstOrDefault<T>(this T[] items, int id, T defaultItem) where T : PropertyListItem
        {
            var item = items.FirstOrDefault(i => i.ID == id);
            if (item == null) return defaultItem;
            return item;
        }

        public static T FirstOrDefault<T>(this T[] items, int id, int defaultItemIndex) where T : PropertyListItem
        {
            var item = items.FirstOrDefault(i => i.ID == id);
            if (item == null) return items[defaultItemIndex];
            return item;
        }
    }
}
