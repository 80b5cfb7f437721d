/*
 * Builds the bill-of-materials data for one project's installation. On construction it resolves
 * its services, checks that every secondary functional domain's power devices sit in a panel and
 * that the CYTEZA topology is computed or complete, shows any gaps in one dialog, and then lists the
 * installation's non-RF bus devices. The list feeds the grid, one command puts the selected finish
 * color on every listed device, and another drives the group-address export. Private naming
 * strategies give display names to domains, devices and group addresses, and GroupAddressExport
 * splits an address into its three levels.
 */
using NLog;
using Welsaria.Omega.Core.Configuration.SMode;
using Welsaria.Omega.Core.Library.ChannelTypes;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;
using JaldeMex.Omega.AppPreferences;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services;
using JaldeMex.Omega.Services.AppSettings;
using JaldeMex.Omega.Services.CytezaTopology;
using JaldeMex.Omega.Services.CytezaTopology.Exceptions;
using JaldeMex.Omega.Services.ProjectManagement;
using JaldeMex.Omega.UI.Design.Bom.Report;
using JaldeMex.Omega.UI.Design.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace JaldeMex.Omega.UI.Design.Bom
{
    public partial class DesignBomViewModel : NotifyPropertyChangedBase
    {
        private ObservableCollection<BomDevice> droppedDevices;
        private readonly Installation installation;
        /// <summary>
        /// Set once in the constructor; when true, verification neither recomputes nor refreshes
        /// the topology and only checks it for unassociated devices.
        /// </summary>
        private readonly bool openedFromTopology = false;
        private bool colorToggled;
        private BomDeviceColor selectedFinitionColor;
        private IConfigSettings configSettings;
        private IReportCreatorHelper reportCreatorHelper;
        private ICytezaTopologyManager cytezaTopologyManager;
        private IDialogService dialogService;

        public ObservableCollection<BomDevice> DroppedDevices
        {
            get { return droppedDevices; }
            set
            {
                droppedDevices = value;
                OnPropertyChanged("DroppedDevices");
            }
        }

        public bool ColorToggled
        {
            get { return colorToggled; }
            set
            {
                colorToggled = value;
                OnPropertyChanged("ColorToggled");
            }
        }

        /// <summary>
        /// Returns a new list on every read; the constructor takes its first entry, White, as the
        /// default selection.
        /// </summary>
        public static List<BomDeviceColor> FinitionColors
        {
            get 
            {
                return new List<BomDeviceColor>()
                {
                    BomDeviceColor.White,
                    BomDeviceColor.Anthracite,
                    BomDeviceColor.Graphite,
                    BomDeviceColor.Aluminium,
                };
            }
        }

        public BomDeviceColor SelectedFinitionColor
        {
            get { return selectedFinitionColor; }
            set
            {
                selectedFinitionColor = value;
                OnPropertyChanged("SelectedFinitionColor");
            }
        }

        /// <summary>
        /// Shows the design column only when the catalog localization is the MEA region; every
        /// other region collapses it.
        /// </summary>
        public static Visibility DesignColumnVisibility
        {
            get 
            {
                if (CountryCatalog.Instance.CatalogLocalization != JaldeMex.Omega.AppPreferences.AppSettings.RegionCode.RegionMEA)
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }
        /// <summary>
        /// Logger
        /// </summary>
        private readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Order matters: the services must be resolved before VerifyInstallation, which uses the
        /// settings, the topology manager and the dialog service. Because of this order,
        /// verification dialogs appear before the device list is built.
        /// </summary>
        public DesignBomViewModel(OmegaProject project, bool fromTopology)
        {
            openedFromTopology = fromTopology;
            installation = project.Installation;
            configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;
            reportCreatorHelper = DIHelper.GetRequiredService<IReportCreatorHelper>() as IReportCreatorHelper;
            cytezaTopologyManager = DIHelper.GetRequiredService<ICytezaTopologyManager>() as ICytezaTopologyManager;
            dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
            this.VerifyInstallation();
            this.InitializeCatalog();
            SelectedFinitionColor = FinitionColors.First();
        }

        /// <summary>
        /// Builds one warning text from two checks and shows it in a single dialog at the end;
        /// errors from the electrician topology computation get their own dialogs before that.
        /// </summary>
        private void VerifyInstallation()
        {
            bool allDomainsOk = true;
            string txtToDisplay = "";

            // Stops at the first secondary functional domain that has any power device without a
            // panel, because one such device is enough to flag the panels as incomplete.
            foreach (Domain secondaryDomain in this.installation.GetAllDomains().Where(d => d.DomainType == DomainType.SecondaryFunctional))
            {
                if (secondaryDomain.GetPowerDevices().Where(d => d.Panel == null).Any())
                {
                    allDomainsOk = false;
                    break;
                }
            }

            if(!allDomainsOk)
            {
                txtToDisplay += Resources_Design.txtPanelsNotDone;
            }
            // The electrician path runs only for a non-integrator build with fewer than 60 devices
            // when the view was not opened from the topology screen. Every other case, including a
            // non-integrator project with 60 or more devices, goes to the integrator branch.
            if (!this.configSettings.IsIntegratorVersion && cytezaTopologyManager.GetNumberOfDevices() < 60 && !openedFromTopology)
            {
                // This call sits outside the try, so only exceptions of the listed types from the
                // computation become dialogs; anything else leaves the constructor.
                this.cytezaTopologyManager.ExecuteElectricianTopology();
                try
                {
                    this.cytezaTopologyManager.ComputeElectricianCytezaTopology();
                }
                catch (MaxParticipantsTopologyException)
                {
                    this.dialogService.ShowDialog(Resources_Design.errorMsgMaxParticipant, true, Resources_Design.errorTitleMaxParticipant, DialogServiceButtons.OK);
                }
                catch (MaxPowerTopologyException)
                {
                    this.dialogService.ShowDialog(Resources_Design.errorMsgMaxPowerSupply, true, Resources_Design.errorTitleMaxPowerSupply, DialogServiceButtons.OK);
                }
                catch (NoMatchingPowerSuppliesException)
                {
                    this.dialogService.ShowDialog(Resources_Design.errorMsgNoMatchingPowerSupplies, true, Resources_Design.errorTitleNoMatchingPowerSupplies, DialogServiceButtons.OK, DialogServiceIcon.Warning);
                }
                catch (RedundantPowerSuppliesException)
                {
                    this.dialogService.ShowDialog(Resources_Design.errorMsgRedundantPowerSupplies, true, Resources_Design.errorTitleRedundantPowerSupplies, DialogServiceButtons.OK, DialogServiceIcon.Warning);
                }
                catch (MissingModelTopologyException ex)
                {
                    // The model carried by the exception is inserted into the message format.
                    this.dialogService.ShowDialog(String.Format(Resources_Design.errorMsgMissingModel, ex.Model), true, Resources_Design.errorTitleMissingModel, DialogServiceButtons.OK, DialogServiceIcon.Warning);
                }
            }
            else
            {
                // When the view came from the topology screen, the existing topology is checked as
                // it is, without a refresh.
                if (!this.openedFromTopology)
                    this.cytezaTopologyManager.RefreshIntegratorTopology();
                if (this.cytezaTopologyManager.NotAssociatedDevices.Count > 0)
                    txtToDisplay = txtToDisplay + ((txtToDisplay == "") ? Resources_Design.txtTopologyNotDone : "\n" + Resources_Design.txtTopologyNotDone);
            }
            // An empty text means both checks passed, so no summary dialog appears.
            if (txtToDisplay != "")
                this.dialogService.ShowDialog(txtToDisplay, true, Resources_Design.ZoneSolutionTitle, DialogServiceButtons.OK);
        }
        /// <summary>
        /// Appends to the existing collection instead of replacing it, so it relies on
        /// InitializeCatalog having created DroppedDevices, and a second call would list each
        /// device twice. Items that are not BusDevice instances, or whose bus type is RF, are
        /// skipped.
        /// </summary>
        public void GetAllDroppedBusesInCurrentInstallation()
        {
            foreach (var device in installation.GetDevices(DeviceType.Bus))
            {
                var busDevice = device as BusDevice;
                if (busDevice != null && busDevice.BusType != BusType.RF)
                {
                    var dev = new BomDevice(busDevice);
                    droppedDevices.Add(dev);
                }
            }
        }

        private void InitializeCatalog()
        {
            this.DroppedDevices = new ObservableCollection<BomDevice>();
            this.GetAllDroppedBusesInCurrentInstallation();
        }
        /// <summary>
        /// Prefixes functional domains with their parent's name, so a domain Lights under Floor1
        /// becomes Floor1-Lights; every other domain type, including secondary functional, keeps
        /// its own name.
        /// </summary>
        private class MyDomainNamingStrategy : IDomainNamingStrategy
        {
            public string GetName(Domain domain)
            {
                if (domain.DomainType == DomainType.Functional)
                {
                    return domain.Parent.Name + "-" + domain.Name;
                }
                return domain.Name;
            }
        }
        private class MyDeviceNamingStrategy : IDeviceNamingStrategy
        {
            public string GetName(BusDevice device)
            {
                // Joins the domain path, built with / as separator, the catalog model and the
                // device name, with " - " between them.
                return device.Domain.GetPath(false, "/") + " - " + device.CatalogProduct.Model + " - " + device.Name;
            }
        }
        private class MyGroupAddressNamingStrategy : IGroupAddressNamingStrategy
        {
            /// <summary>
            /// Loads the address-to-name map once per instance, so names reflect the installation
            /// as it was at construction.
            /// </summary>
            public MyGroupAddressNamingStrategy(Installation inst)
            {
                this.reportCreatorHelper = DIHelper.GetRequiredService<IReportCreatorHelper>() as IReportCreatorHelper;
                m_names = this.reportCreatorHelper.GetGroupAddressNames(inst);
            }

            private readonly IDictionary<int, string> m_names;
            IReportCreatorHelper reportCreatorHelper;

            public string GetName(GroupAddress address)
            {
                // Looks the raw address up in the map; under the dictionary indexer's contract, an
                // address missing from the map throws KeyNotFoundException.
                return m_names[address.Address];
            }
        }
        ICommand applyColorCommand;
        /// <summary>
        /// Apply color command
        /// </summary>
        public ICommand ApplyColorBinding
        {
            get
            {
                // Created on first read and reused afterwards, so the button always binds to the
                // same command instance.
                if (this.applyColorCommand == null)
                    this.applyColorCommand = new DelegateCommand(this.ApplyColorExecute);
                return this.applyColorCommand;
            }
        }
        /// <summary>
        /// Puts the current selection on every listed device, then clears the toggle so the color
        /// button shows as unchecked again.
        /// </summary>
        private void ApplyColorExecute()
        {
            foreach(BomDevice device in droppedDevices)
            {
                device.ApplyColor(SelectedFinitionColor);
            }
            ColorToggled = false;
        }
        public bool IsIntegratorVersion
        {
            get
            {
                return configSettings.IsIntegratorVersion;
            }
        }
        ICommand exportGroupAddressesCommand;
        /// <summary>
        /// Export group addresses command
        /// </summary>
        public ICommand ExportGroupAddressesCommand
        {
            get
            {
                if (this.exportGroupAddressesCommand == null)
                    this.exportGroupAddressesCommand = new DelegateCommand(this.GenerateEtsGaExportExecute);
                return this.exportGroupAddressesCommand;
            }
        }

        /// <summary>
        /// Saves the installation's group addresses, named as in the report, as a CSV file the
        /// engineering program imports, at a path the user picks.
        /// </summary>
        private void GenerateEtsGaExportExecute()
        {
            var saveDialog = new Microsoft.Win32.SaveFileDialog { FileName = this.installation.Name + "_GroupAddresses", Filter = "CSV (*.csv)|*.csv" };
            if (saveDialog.ShowDialog() != true)
                return;
            var addresses = GroupAddressExportFile.For(this.installation, this.reportCreatorHelper.GetGroupAddressNames(this.installation));
            System.IO.File.WriteAllText(saveDialog.FileName, GroupAddressExportFile.ToEtsCsv(addresses), System.Text.Encoding.UTF8);
        }


    }

    /// <summary>
    /// Splits a three-level CYTEZA group address into main (bits 11 to 15), middle (bits 8 to 10) and
    /// sub (bits 0 to 7) parts. For example, 2305 gives X 1, Y 1 and Z 1, which is 1/1/1.
    /// </summary>
    public class GroupAddressExport
    {
        public GroupAddressExport(GroupAddress ga, string name)
        {
            this.Address = ga.Address;
            this.X = (ga.Address >> 11) & 0x1f;
            this.Y = (ga.Address >> 8) & 7;
            this.Z = (ga.Address) & 0xff;
            this.Name = name;
            // Picks the datapoint of the address's function whose id matches; when none matches,
            // Dpts stays null.
            Datapoint dp = ga.Function.GetDatapoints().FirstOrDefault(d => d.Id == ga.DatapointId);
            if (dp != null)
            {
                // Keeps only the main type number, so a DPT of 1.001 becomes DPT-1.
                string[] dpt = dp.MainCC.DPT.Split('.');
                Dpts = "DPT-" + dpt[0];
            }
        }
        public int Address { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public int Z { get; set; }
        public string Name { get; set; }
        public string Dpts { get; set; }
    }
}
