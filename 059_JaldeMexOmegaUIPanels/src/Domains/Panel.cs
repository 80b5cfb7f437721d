/*
 * Models one switchboard tied to a core domain: it holds the actuator view models and the
 * unconnected loads for that board, and fills them from the core domain in UpdatePanelFromCore,
 * linking extension actuators to their masters. Any property change on the panel writes its name
 * back to the core domain. Any change to the actuator collection publishes an
 * UpdateBomDevicesCountEventMessage.
 */
using Welsaria.Omega.Core.Model;
using JaldeMex.Omega.Common.Toolkit;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Welsaria.Omega.Core.Design;
using JaldeMex.Omega.Services.Events;
using Welsaria.Omega.Core.Library.Products;
using JaldeMex.Omega.UI.Panels.Actuators;
using JaldeMex.Omega.UI.Panels.ActuatorCatalog;

namespace JaldeMex.Omega.UI.Panels.Domains
{
    public class Panel : NotifyPropertyChangedBase
    {
        #region Champs

        private string panelName;
        private int number;
        private Domain domainPanel;

        private OmegaFloor floor;

        private readonly ObservableCollection<LoadsProductViewModel> loadsToConnect;

        private ObservableCollection<ActuatorViewModel> actuators;

        private readonly ActuatorsUrlConfig urlConfig;

        #endregion Champs

        #region Propriétés
        
        public string PanelName
        {
            get => panelName;
            set
            {
                // A null or empty name is ignored and raises no change, so the domain keeps its
                // last name.
                if (!string.IsNullOrEmpty(value))
                {
                    panelName = value;
                    OnPropertyChanged("PanelName");
                }
            }
        }

        public int Number
        {
            get => number;
            set
            { 
                number = value;
                OnPropertyChanged("Number");
            }
        }
                
        public Domain DomainPanel
        {
            get => domainPanel;
            set
            { 
                domainPanel = value;
                OnPropertyChanged("DomainPanel");
            }
        }

        public ObservableCollection<ActuatorViewModel> Actuators
        {
            get => actuators;
            set
            {
                if (actuators != null)
                {
                    actuators.CollectionChanged -= Actuators_CollectionChanged;
                }
                actuators = value;
                if (actuators != null)
                {
                    actuators.CollectionChanged += Actuators_CollectionChanged;
                }
                OnPropertyChanged("Actuators");
            }
        }

        /// <summary>
        /// Plain property: setting it raises no PropertyChanged and so triggers no write-back to
        /// the domain.
        /// </summary>
        public OmegaFloor Floor
        {
            get { return floor; }
            set { floor = value; }
        }

        public ObservableCollection<LoadsProductViewModel> LoadsToConnect
        {
            get => loadsToConnect;
        }

        #endregion Propriétés

        #region Constructeurs
        /// <summary>
        /// Shared setup run before both public constructors, so the collections and the actuator
        /// subscription exist before any property is set.
        /// </summary>
        private Panel()
        {
            urlConfig = new ActuatorsUrlConfig();
            loadsToConnect = new ObservableCollection<LoadsProductViewModel>();
            actuators = new ObservableCollection<ActuatorViewModel>();
            actuators.CollectionChanged += Actuators_CollectionChanged;
        }

        public Panel(Domain domainPanel, OmegaFloor domFloor = null) : this()
        {
            DomainPanel = domainPanel;
            // A null core name falls back to the switchboard label plus " 1". The number field is
            // set directly, so no change is raised.
            PanelName = domainPanel.Name ?? Resources.Resources_Panel.txtSwitchboard + " 1";
            number = 1;
            Floor = domFloor;
            // Subscribed last so the assignments above do not run the write-back.
            this.PropertyChanged += SelectedPanel_PropertyChanged;
        }

        public Panel(OmegaFloor domFloor = null, int panelNumber = 1) : this()
        {
            PanelName = Resources.Resources_Panel.txtSwitchboard + " " + panelNumber;
            Number = panelNumber;
            Floor = domFloor;
            // DomainPanel is still null here, so changing any other property before a core domain
            // is assigned writes nothing back.
            this.PropertyChanged += SelectedPanel_PropertyChanged;
        }

        #endregion Constructeurs

        /// <summary>
        /// Appends to LoadsToConnect and Actuators without clearing them first.
        /// </summary>
        public void UpdatePanelFromCore(bool generation)
        {
            var panelDomain = DomainPanel;

            foreach (PowerDevice powerDevice in panelDomain.GetAssociatedPowerDevices())
            {
                // Only power devices with no connected function become loads to connect.
                if (powerDevice.GetConnectedFunctions().Count == 0)
                {
                    LoadsProductViewModel l = new LoadsProductViewModel(powerDevice);

                    LoadsToConnect.Add(l);
                }
            }
            foreach (BusDevice busDevice in panelDomain.GetBusDevices(BusType.BusCyteza))
            {
                // RJ45 devices and line or IP couplers are left out. Each Add raises
                // CollectionChanged, so one count message is published per actuator.
                if (busDevice.BusType != BusType.BusRj45 && !BusDeviceDesigner.IsLineCoupler(busDevice) && !BusDeviceDesigner.IsIpCoupler(busDevice))
                {
                    ActuatorViewModel actuatorViewModel = new ActuatorViewModel(this, urlConfig);
                    actuatorViewModel.UpdateProductFromCore(busDevice, ((AbstractDevice)busDevice).Domain);
                    Actuators.Add(actuatorViewModel);
                }
            }

            // Masters are gathered in a full pass first, so an extension can find its master even
            // when the master comes later in the list.
            List<ActuatorViewModel> potentialMasters = new List<ActuatorViewModel>();
            foreach (ActuatorViewModel actuatorViewModel in Actuators)
            {
                if (OptimusDesigner.GetExtensions(actuatorViewModel.Actuator).Count > 0)
                {
                    potentialMasters.Add(actuatorViewModel);
                }
            }

            foreach (ActuatorViewModel actuatorViewModel in Actuators)
            {
                if (actuatorViewModel.Actuator.BusType == BusType.BusOptimus)
                {
                    // Optimus actuators must carry an ExtensionDevice: any other type makes this
                    // cast throw, while null is skipped.
                    ExtensionDevice extension = (ExtensionDevice)actuatorViewModel.Actuator.PhysicalDevice;

                    if (extension != null)
                    {
                        foreach (ActuatorViewModel potentialMaster in potentialMasters)
                        {
                            // The first master whose DeviceId equals the extension's MasterId is
                            // linked and the extension's name repaired; with no match, the
                            // actuator stays unlinked.
                            if (potentialMaster.Actuator != null && potentialMaster.Actuator.PhysicalDevice.DeviceId == extension.MasterId)
                            {
                                actuatorViewModel.MasterActuatorViewModel = potentialMaster;
                                actuatorViewModel.RepairExtensionActuatorName();
                                break;
                            }
                        }
                    }
                }
            }

        }



        /// <summary>
        /// Runs for every property change, not just PanelName, so changing Number or Actuators also
        /// writes the name and calls ModifyDomain.
        /// </summary>
        private void SelectedPanel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (DomainPanel == null)
            {
                return;
            }
            DomainPanel.Name = PanelName;
            DomainDesigner.ModifyDomain(DomainPanel);
        }

        private void Actuators_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            EventAggregator.Instance.Publish(new UpdateBomDevicesCountEventMessage());
        }
    }
}
