/*
 * Defines shared player state values and the callback signatures used to report on/off state,
 * metadata text, numeric values and loaded controller lists to subscribers.
 */
using System;

using System.Net.NetworkInformation;
using WebSocketSharp;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using WebSocketSharp.Net.WebSockets;

namespace beldalio
{
    /// <summary>
    /// Each member has an explicit value, so casting to or from int gives 0 through 3.
    /// </summary>
    internal enum PlayerState
    {
        None = 0,
        Playing = 1,
        Paused = 2,
        Stopped = 3,
    }

    public delegate void StateChangedEventHandler(Object sender, bool state);
    public delegate void MetaDataChangedEventHandler(Object sender, String text);
    public delegate void ValueChangedEventHandler(Object sender, int value);
    internal delegate void SonosFavoritesLoaded(Object sender, Sonos_Favorits list);
    internal delegate void SonosGroupsLoaded(Object sender, Sonos_Groups groups);
}
