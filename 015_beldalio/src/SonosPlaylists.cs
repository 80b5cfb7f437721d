/*
 * Talks to a controller at a given address, mostly over HTTPS GET. GetGroups fetches the group
 * list, parses it with fastJSON into Sonos_Groups and hands it to subscribers through
 * onSonosGroupsLoaded. GetPresetFile fetches one group's preset file and returns it parsed, or
 * null. HttpGetRequest turns any failure into an empty string, which both callers treat as no
 * data. GetPlaylists instead serializes a Request_SonosFavorites and sends it over the WebSocket
 * field.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.IO.Compression;
using WebSocketSharp;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using fastJSON;

namespace beldalio
{
    class SonosPlaylists
    {        
        WebSocket ws;
        JSONParameters jsonparams;
        string ipAddress;
        internal SonosPlaylists(string ipaddress)
        {
            jsonparams = new fastJSON.JSONParameters();
            // With extensions off, fastJSON writes no type metadata, so the request JSON holds
            // only the public fields; the next setting also drops null members.
            jsonparams.UseExtensions = false;
            jsonparams.SerializeNullValues = false;
            ipAddress = ipaddress;
            init();
        }

        private string GetGroupList()
        {
            string url;
            url = string.Format("https://{0}/sonos/getGroupList", ipAddress);

            return HttpGetRequest(url);
        }

        internal Sonos_Favorits GetPresetFile(int group)
        {
            string response = null;

            string url;
            url = string.Format("https://{0}/sonos/getPresetfile?group={1}", ipAddress, group);
            
            response = HttpGetRequest(url);
            // An empty response means the request failed, so callers get null rather than a parse
            // exception.
            if (!String.IsNullOrEmpty(response))
            {
                return JSON.ToObject<Sonos_Favorits>(response);
            }
            else return null;
            
        }

        private string HttpGetRequest(string url)
        {
            try
            {
                HttpWebRequest httpWReq = (HttpWebRequest)WebRequest.Create(url);
                httpWReq.Method = "GET";
                httpWReq.ServerCertificateValidationCallback = bypassAllCertificateStuff;

                using (HttpWebResponse response = (HttpWebResponse)httpWReq.GetResponse())
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    return sr.ReadToEnd();
                }
            }
            catch (Exception)
            {
                // Any failure becomes an empty string, including an error HTTP status, which
                // GetResponse reports as a WebException.
                return "";
            }
        }        

        public void init()
        {
            // This sets a process-wide value, so it applies to every later
            // ServicePointManager-based request in the application.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }

        private static bool bypassAllCertificateStuff(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors error)
        {
            return true;
        }
        
        internal event SonosFavoritesLoaded onSonosFavoritesLoaded;
        internal event SonosGroupsLoaded onSonosGroupsLoaded;

        internal void GetPlaylists(int group)
        {
            // get a list of sonosplaylists for a group
            try
            {
                Request_SonosFavorites request = new Request_SonosFavorites(group);
                // With the settings above, the JSON carries only the request and group fields, for
                // example group 3 gives group set to 3.
                string json = fastJSON.JSON.ToJSON(request, jsonparams);
                byte[] byteArray = Encoding.UTF8.GetBytes(json);
                        
                // Any exception from connecting or sending is caught below and discarded, so
                // callers get no sign of failure.
                ws.Connect();
                ws.Send(json);
            }
            catch(Exception)
            {

            }
        }
        
        internal void GetGroups()
        {
            // request a list of groups from the controller
            string lst = GetGroupList();
            // A failed or empty request ends here, and no event is raised.
            if (String.IsNullOrEmpty(lst))
                return;
            Sonos_Groups groups = fastJSON.JSON.ToObject<Sonos_Groups>(lst);
            // Results reach callers only through this event; the null check skips raising it when
            // nothing has subscribed.
            if (onSonosGroupsLoaded!=null)
                onSonosGroupsLoaded(this, groups);
        }

  
    }
    
    public class Request_SonosFavorites
    {
        public string request = "get_playlists_and_sources";

        public int group = 1;

        public Request_SonosFavorites(int g)
        {
            group = g;
        }
    }
    public class Sonos_Response
    {
        public string response { get; set; }
    }

    /// <summary>
    /// fastJSON matches by property name, so these lower-case names must equal the keys in the
    /// preset file JSON.
    /// </summary>
    public class Sonos_Favorits
    {
        public int version { get; set; }
        public List<Sonos_Playlist> mappings { get; set; }
    }

    public class Sonos_Source
    {      
        public string type { get; set; }
        public string name { get; set; }
    }

    public class Sonos_Playlist
    {
        public int number { get; set; }
        public Boolean unmute { get; set; }
        public Sonos_Source source { get; set; }
    }

    public class Sonos_Groups
    {
        public List<Sonos_Group> groups { get; set; }
    }

    public class Sonos_Group
    {
        public int group { get; set; }

        public string roomname { get; set; }

        public Boolean requested { get; set; }
    }
}
