/*
 * Keeps the list of connection interfaces shown to the user: hand-entered IP interfaces stored in
 * a project blob plus interfaces found by discovery. The constructor loads the saved entries from
 * the installation of the project that is current at that moment. RefreshInterfaces then rebuilds
 * the list from the kept user entries and a fresh scan. Adding or editing a user entry saves the
 * blob at once, and DisplayInterfacesChanged is raised whenever list membership changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Cyteza.Falcon;
using Cyteza.Falcon.Configuration;
using Cyteza.Falcon.Discovery;
using Cyteza.Falcon.KnxnetIp;
using Cyteza.Falcon.Sdk;
using JaldeMex.jalneTix.Tools.CytezaUsbPatchLib;
using Welsaria.Omega.Core.Model;
using JaldeMex.Omega.Services.Standalone.DTOs;
using JaldeMex.Omega.Services.Standalone.Helper;
using JaldeMex.Omega.Services;
using JaldeMex.Omega.Services.ProjectManagement;
using JaldeMex.Omega.Services.ProjectManagement.UiState;
using JaldeMex.Omega.Services.Standalone.Resources;

namespace JaldeMex.Omega.Services.Standalone.EtsManagement
{
    /// <summary>
    /// Class DisplayConnectionInterfaceManager
    /// </summary>
    public class DisplayConnectionInterfaceManager
    {
        /// <summary>
        /// Gets the display interfaces.
        /// </summary>
        /// <value>The display interfaces.</value>
        public List<DisplayConnectionInterface> DisplayInterfaces { get; private set; }

        /// <summary>
        /// Occurs when [display interfaces changed].
        /// </summary>
        public event EventHandler DisplayInterfacesChanged;
        private readonly Installation installation;
        private readonly InterfaceHelper _interfaceHelper;
        private readonly IFalconHelper falconHelper;
        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayConnectionInterfaceManager"/> class.
        /// </summary>
        internal DisplayConnectionInterfaceManager(IFalconHelper falconHelper,InterfaceHelper interfaceHelper)
        {
            
            this.falconHelper = falconHelper;
            _interfaceHelper = interfaceHelper;
            // The installation is captured once, so later project switches do not change where
            // this manager loads or saves.
            installation = ProjectManagerService.CurrentProject.Installation;
            DisplayInterfaces = new List<DisplayConnectionInterface>();
            LoadUserInterfaces();
        }

        /// <summary>
        /// Refreshes the interfaces.
        /// </summary>
        public async Task RefreshInterfaces()
        {
            var newDisplayInterfaces = await _interfaceHelper.FindInterfacesAsync(System.Threading.CancellationToken.None);

            // Builds a new list instead of editing the old one. User entries keep their current
            // order, previously discovered entries are dropped, and the fresh results follow, so
            // listeners should re-read DisplayInterfaces when the event fires.
            DisplayInterfaces = new List<DisplayConnectionInterface>(DisplayInterfaces.Where(i => i.IsUserInterface).Concat(newDisplayInterfaces));

            DisplayInterfacesChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Saves the user interfaces.
        /// </summary>
        public void SaveUserInterfaces()
        {
            string blobId = BlobIdentifiers.GetUserInterfacesBlobId();

            // Only IsUserInterface entries are stored, each field as a string, and discovered
            // interfaces are never saved. LoadUserInterfaces parses these strings back, so the IP
            // and port text written here must stay parseable by IPAddress.Parse and ushort.Parse.
            var dtos = DisplayInterfaces.Where(i => i.IsUserInterface)
                .Select(i => new UserInterfaceDto()
                {
                    Name = i.Name,
                    IndividualAddress = (string)i.IndividualAddress,
                    IpAddress = i.IpAddress.ToString(),
                    Port = i.Port.ToString(),
                    UseNat = i.UseNat,
                    Server = i.Server
                });
            ProjectManagerService.SaveBlob(installation, blobId, dtos);
        }

        /// <summary>
        /// Adds the interface.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="individualAddress">The individual address.</param>
        /// <param name="iPAddress">The i p address.</param>
        /// <param name="server">The server.</param>
        /// <param name="port">The port.</param>
        /// <param name="useNat">if set to <c>true</c> [use nat].</param>
        public void AddInterface(string name, string individualAddress, IPAddress iPAddress, string server, ushort port,bool useNat)
        {
            var iface = new DisplayConnectionInterface(falconHelper)
            {
                Name = name,
                IndividualAddress = new IndividualAddress(individualAddress),
                IpAddress = iPAddress,
                Server = server,
                Address = iPAddress.ToString(),
                MacAddress = PhysicalAddress.None, 
                Port = port,
                UseNat = useNat,
                IsUserInterface = true,
                Type=DisplayConnectionInterfaceType.Ethernet
            };

            // The list is changed first, then listeners are notified, and then the blob is saved
            // with the new entry included.
            DisplayInterfaces.Add(iface);

            DisplayInterfacesChanged?.Invoke(this, EventArgs.Empty);

            SaveUserInterfaces();
        }

        /// <summary>
        /// Edits the interface.
        /// </summary>
        /// <param name="iface">The iface.</param>
        /// <param name="name">The name.</param>
        /// <param name="individualAddress">The individual address.</param>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="server">The server.</param>
        /// <param name="port">The port.</param>
        /// <param name="useNat">if set to <c>true</c> [use nat].</param>
        public void EditInterface(DisplayConnectionInterface iface, string name, string individualAddress, IPAddress ipAddress, string server, ushort port,bool useNat)
        {
            iface.Name = name;
            iface.IndividualAddress = new IndividualAddress(individualAddress);
            iface.IpAddress = ipAddress;
            iface.Address = ipAddress.ToString();
            iface.Server = server;
            iface.Port = port;
            iface.UseNat = useNat;
            // Membership does not change, so no DisplayInterfacesChanged is raised; each property
            // setter notifies bound views itself. Only user entries are saved, so an edit to a
            // discovered entry lasts until the next refresh replaces it.
            if (iface.IsUserInterface)
            {
                SaveUserInterfaces();
            }
        }

        /// <summary>
        /// Removes the interface.
        /// </summary>
        /// <param name="displayConnectionInterface">The display connection interface.</param>
        public void RemoveInterface(DisplayConnectionInterface displayConnectionInterface)
        {
            // Only the in-memory list changes here; the stored blob is rewritten when
            // SaveUserInterfaces runs.
            DisplayInterfaces.Remove(displayConnectionInterface);
            DisplayInterfacesChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Loads the user interfaces.
        /// </summary>
        private void LoadUserInterfaces()
        {
            string blobId = BlobIdentifiers.GetUserInterfacesBlobId();

            var userInterfaces = (IEnumerable<UserInterfaceDto>)ProjectManagerService.GetBlob<IEnumerable<UserInterfaceDto>>(installation, blobId);

            // A project with no saved blob leaves the list empty.
            if (userInterfaces == null) return;

            foreach (UserInterfaceDto userInterface in userInterfaces)
            {
                // IPAddress.Parse and ushort.Parse throw on malformed stored text, which stops
                // loading and the constructor. The connection string uses Server as the host:
                // Server "gw.local", UseNat true and Name "Hall" give
                // "Type=IpTunneling;HostAddress=gw.local;ProtocolType=Udp;UseNat=True;Name=Hall".
                DisplayInterfaces.Add(new DisplayConnectionInterface(falconHelper)
                {
                    Name = userInterface.Name,
                    Address = userInterface.IpAddress,
                    IpAddress = IPAddress.Parse(userInterface.IpAddress),
                    Server = userInterface.Server,
                    IndividualAddress = (IndividualAddress)userInterface.IndividualAddress,
                    Port = ushort.Parse(userInterface.Port),
                    UseNat = userInterface.UseNat,
                    MacAddress = PhysicalAddress.None,
                    IsUserInterface = true,
                    Type = DisplayConnectionInterfaceType.Ethernet,
                    ConnectionString = $"Type=IpTunneling;HostAddress={userInterface.Server};ProtocolType=Udp;UseNat={userInterface.UseNat};Name={userInterface.Name}"
                }); 
            }

            DisplayInterfacesChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
