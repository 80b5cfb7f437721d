/*
 * Builds per-group favorites lists for a Sonos system reached at one IP address, turning each
 * group's playlist mappings into list items with a number, source name and icon. RequestGroups
 * starts the flow: when the groups event fires, each group's preset file is fetched and, if
 * present, converted at once. RequestList instead asks for playlists and waits for the favorites
 * event. Both paths go through the shared requested_group field, and lists are stored under that
 * group number minus one, which GetListByRoomName undoes on lookup.
 */
using dalnetix;
using beldalio;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;

namespace beldalio
{
    /// <summary>
    /// Holds the display items for one group, keyed by the group number minus one.
    /// </summary>
    class FavoriteList
    {
        internal List<CListeDataItem> items;
        internal int group { get; set; } 
          
        internal FavoriteList(int grp)
        {
            this.group = grp;
            items = new List<CListeDataItem>();
        }

    }

    class FavoritesSonos
    {

        Sonos_Groups groupList;
        SonosPlaylists sonos_favorites;

        List<FavoriteList> favoriteLists;

        /// <summary>
        /// The favorites handler reads this when it runs, so a list is filed under the group most
        /// recently requested.
        /// </summary>
        int requested_group;

        internal FavoritesSonos(String ipadr)
        {
            sonos_favorites = new SonosPlaylists(ipadr);
            sonos_favorites.onSonosFavoritesLoaded += onSonosFavoritesLoaded;
            sonos_favorites.onSonosGroupsLoaded += onSonosGroupsLoaded;
            favoriteLists = new List<FavoriteList>();
        }

        string SourceType2Icon(string type)
        {
            // Matching is case-insensitive, so "Radio" gets the radio icon; any other type falls
            // back to the line-in icon.
            switch (type.ToLower())
            {
                case "sonos":
                    return "1-25_listicon_sonosplaylist.xaml";
                case "radio":
                    return "1-25_listicon_radio.xaml";
                default:
                    return "1-25_listicon_linin.xaml";
            }
        }

        FavoriteList getFavoriteList(int group)
        {
            foreach(FavoriteList fl in favoriteLists)
            {
                if(fl.group == group)
                {
                    return fl;
                }
            }
            return null; // not found;
        }

        void onSonosFavoritesLoaded(object sender, Sonos_Favorits list)
        {
            // Reuses an existing list for this group, clearing it so a reload replaces items
            // instead of appending.
            FavoriteList fl = getFavoriteList(requested_group - 1);

            if (fl == null)
            {
                fl = new FavoriteList(requested_group -1);
                favoriteLists.Add(fl);
            }
            else
            {
                // one group per list
                fl.items.Clear();
            }

            sortOnNumber sort = new sortOnNumber();
            // Sorts the passed mappings in place by ascending number, so 3, 1, 2 become items "1",
            // "2", "3".
            list.mappings.Sort(sort);

            foreach (Sonos_Playlist playlist in list.mappings)
            {
                CListeDataItem ldi = new CListeDataItem();
                ldi.myText1 = playlist.number.ToString();
                ldi.myText2 = playlist.source.name;
                ldi.myIcon = SourceType2Icon(playlist.source.type);
                fl.items.Add(ldi);
            }
        }

        public object GetDynamicSortProperty(object item, string propName)
        {
            // Reads the named property of item by reflection and returns its boxed value.
            return item.GetType().GetProperty(propName).GetValue(item, null);
        }

        void onSonosGroupsLoaded(object sender, Sonos_Groups groups)
        {
            groupList = groups;

            foreach(Sonos_Group g in groupList.groups)
            {
                // Resets the flag that getNextGroup checks when requestNextGroup walks through the
                // groups.
                g.requested = false;
                RequestPlaylist(g.group);
            }
        }

        void RequestPlaylist(int group)
        {
            requested_group = group;
            // Fetches the preset file synchronously; on null, nothing is stored for this group.
            Sonos_Favorits sl = sonos_favorites.GetPresetFile(group);
            if (sl != null)
            {
                onSonosFavoritesLoaded(this, sl);
            }
        }

        void requestNextGroup()
        {
            Sonos_Group g = getNextGroup();
            if(g != null)
            {
                // Marking the group before requesting makes a later call move on to the next
                // unrequested group.
                g.requested = true;
                RequestList(g.group);
            }
        }

        int getGroupFromRoomName(string roomname)
        {
            if (groupList != null)
            {
                foreach (Sonos_Group g in groupList.groups)
                {
                    if (g.roomname == roomname)
                    {
                        return g.group;
                    }
                }
            }
            // Returned when no groups have loaded yet or no group has that room name.
            return -1;
        }

        Sonos_Group getNextGroup()
        {
            foreach(Sonos_Group g in groupList.groups)
            {
                if(!g.requested)
                {
                    return g;
                }
            }
            return null;
        }

        Sonos_Group getSonosGroup(int group)
        {
            if (groupList != null)
            {
                foreach (Sonos_Group g in groupList.groups)
                {
                    if(g.group == group)
                    {
                        return g;
                    }
                }
            }
            return null;
        }

        internal void RequestList(int group)
        {
            requested_group = group;
            sonos_favorites.GetPlaylists(group); 
        }

        internal void RequestGroups()
        {
            sonos_favorites.GetGroups();
        }

        internal FavoriteList GetListByRoomName(string room)
        {
            int group = getGroupFromRoomName(room);
            if(group >= 0)
            {
                // Applies the same minus-one offset used when storing, so group 3 finds the list
                // stored as 2.
                return getFavoriteList(group - 1);
            }
            return null;
        }
    }

    /// <summary>
    /// Orders playlists by ascending number, with equal numbers comparing as 0.
    /// </summary>
    public class sortOnNumber : IComparer<Sonos_Playlist>
    {
        public int Compare(Sonos_Playlist x, Sonos_Playlist y)
        {
            if (x.number > y.number)
            {
                return 1;
            }
            if (x.number < y.number)
            {
                return -1;
            }
            return 0;
        }
    }
}
