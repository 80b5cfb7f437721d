/*
 * Mirrors the current project's CYTEZA installation into a fixed grid of 16 areas, where each area
 * holds lines of four segments, and edits the core model so that the grid stays within device and
 * power limits. The entry points first load devices (GetDevicesFromCore), then rebuild the grid
 * from the core lines (UpdateTopologyFromCore), then prune couplers and supplies that are no
 * longer needed (CleanTopology). That order matters because segments only take devices that are
 * already wrapped in AssociatedDevices. Adding or removing a device rewrites its individual
 * address and then runs a verification chosen by the project's topology type, which creates or
 * deletes repeaters, couplers, routers and power supplies. ComputeTopologyConsumption then
 * recalculates every segment's load and charges coupler draw to the upstream segments.
 */
using NLog;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;
using JaldeMex.Omega.Common.Controls.Toaster;
using JaldeMex.Omega.Common.Toolkit.Extension;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services.AppSettings;
using JaldeMex.Omega.Services.Events;
using JaldeMex.Omega.Services.CytezaTopology.Exceptions;
using JaldeMex.Omega.Services.CytezaTopology.Models;
using JaldeMex.Omega.Services.ProjectManagement;
using JaldeMex.Omega.Services.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Omega.CommonProtocol;

namespace JaldeMex.Omega.Services.CytezaTopology
{
    /// <summary>
    /// Every method shares mutable state: CytezaAreas, the two device lists and the cached power
    /// supply table. Every public operation that indexes CytezaAreas assumes UpdateTopologyFromCore
    /// has filled it; before that the list is null and indexing throws.
    /// </summary>
    public class CytezaTopologyManager : ICytezaTopologyManager
    {
        private readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// The current project is read once, when the manager is constructed. The manager keeps
        /// working on that installation even if CurrentProject changes later, while the topology
        /// type is still read from CurrentProject on every call.
        /// </summary>
        private readonly Installation installation = ProjectManagerService.CurrentProject.Installation;
        /// <summary>
        /// Catalog power supplies keyed by their power. GetPowerSupply fills this table lazily, and
        /// Initialization clears it so that the next rebuild reads the catalog again.
        /// </summary>
        private Dictionary<double, CatalogProduct> powerSupplies;
        /// <summary>
        /// Stays null until IsIntegratorVersion first reads the configuration; after that the
        /// answer is cached for the manager's lifetime.
        /// </summary>
        private bool? isIntegratorVersion;
        /// <summary>
        /// Power ceiling of a single segment. It is used for placement checks and also for moving
        /// devices out of segment 1 once a repeater has been added.
        /// </summary>
        private const int segmentMaxPowerConso = 1280;
        public const int ElectricianMaxDevices = 64;
        public const int ElectricianMaxPower = 1280;
        /// <summary>
        /// AddDeviceToSegment accepts a device only while fewer than SegmentMaxDevices - 1 are
        /// present, so a segment never exceeds 63 ordinary devices.
        /// </summary>
        public const int SegmentMaxDevices = 64;
        /// <summary>
        /// This is the upper bound of the address scan in GetDeviceFreeAddress. It is not the
        /// participant cap, which AddDeviceToSegment fixes at 252 per line.
        /// </summary>
        public const int LineMaxDevices = 256;
        public const int MaxAreas = 16;
        public const int MaxLinesCyteza = 16;
        /// <summary>
        /// Lines per area when the integrator configuration is off; see MaxLines.
        /// </summary>
        public const int MaxLinesLiteLimited = 4;
        /// <summary>
        /// Segments are created with ids 1 to MaxSegments - 1, so each line holds four segments.
        /// They sit at list indexes 0 to 3 and are always looked up as Segments[seg - 1].
        /// </summary>
        public const int MaxSegments = 5;
        /// <summary>
        /// Enforced only when IsIntegratorVersion is true. The count covers all associated CYTEZA
        /// devices of the installation, excluding couplers.
        /// </summary>
        public const int MaxDevicesIntegratorVersion = 3750;
        public int SegmentMaxPowerConso => segmentMaxPowerConso;

        public List<CytezaArea> CytezaAreas { get; private set; }
        /// <summary>
        /// GetDevicesFromCore fills both lists. A device moves between them when it is added to or
        /// removed from a segment, and segments store the same CytezaDevice instances.
        /// </summary>
        public List<CytezaDevice> AssociatedDevices { get; private set; }
        public List<CytezaDevice> NotAssociatedDevices { get; private set; }
        /// <summary>
        /// Individual addresses kept for repeaters. GetAndFreeRepeaterAddress reads entry seg - 2,
        /// so segment 2 uses 64, segment 3 uses 128 and segment 4 uses 192. GetDeviceFreeAddress
        /// never hands these out to ordinary devices.
        /// </summary>
        public readonly int[] repeaterReservedAddresses = new int[] { 64, 128, 192 };
        /// <summary>
        /// Mainly used to display the toaster notification when devices are moved from seg1 to subseg
        /// </summary>
        public EventHandler<NotificationToasterEventArgs> ToasterEvent { get; set; }
        private IDeviceHelper deviceHelper;

        public CytezaTopologyManager()
        {
            // Resolved from the dependency container. It is used to create power supplies,
            // repeaters, couplers and routers in the core model.
            deviceHelper = (DIHelper.GetRequiredService<IDeviceHelper>() as IDeviceHelper);
        }

        public void ExecuteElectricianTopology()
        {
            GetDevicesFromCore();
            UpdateTopologyFromCore();
            CleanTopology();
            ComputeElectricianCytezaTopology();
            EventAggregator.Instance.Publish(new UpdateBomDevicesCountEventMessage());
        }

        /// <summary>
        /// Performs the same load and cleanup as the electrician flow but never places devices
        /// automatically.
        /// </summary>
        public void RefreshIntegratorTopology()
        {
            GetDevicesFromCore();
            UpdateTopologyFromCore();
            CleanTopology();
            EventAggregator.Instance.Publish(new UpdateBomDevicesCountEventMessage());
        }

        /// <summary>
        /// Returns 0 until GetDevicesFromCore has created both lists.
        /// </summary>
        public int GetNumberOfDevices()
        {
            if (AssociatedDevices != null && NotAssociatedDevices != null)
            {
                return AssociatedDevices.Count + NotAssociatedDevices.Count;
            }
            return 0;
        }

        /// <summary>
        /// Totals the draw of every loaded CYTEZA device, associated or not.
        /// ComputeElectricianCytezaTopology compares this total with a single segment's limit, so both
        /// lists must already exist.
        /// </summary>
        public double GetRequiredPowerSupply()
        {
            double requiredPw = 0;
            requiredPw += NotAssociatedDevices.Sum(d => d.BusDevice.CatalogProduct.Consumption);
            requiredPw += AssociatedDevices.Sum(d => d.BusDevice.CatalogProduct.Consumption);

            return requiredPw;
        }

        /// <summary>
        /// Counts directly from the core model rather than from the cached lists. It looks only at
        /// direct children of the first building that are rooms or panels, and only at devices
        /// whose line address and IA are both 0. The result can therefore differ from
        /// NotAssociatedDevices.Count, which also covers technical rooms found at any depth.
        /// </summary>
        public int GetNumberOfNotAssociatedDevices()
        {
            int cap = installation.GetBuildings()
                .First().GetChildren()
                .Where(domain => domain.DomainType == DomainType.Room
                                  || domain.DomainType == DomainType.Panel)
                .Sum(domain => domain.GetBusDevices(BusType.CYTEZA).Count(b => ((SModeDevice)b.PhysicalDevice).Line.Address == 0
                                                                            && ((SModeDevice)b.PhysicalDevice).Ia == 0));
            return cap;
        }

        private void GetDevicesFromCore()
        {
            // Both lists are rebuilt from scratch on each call. UpdateSegmentFromCore later adds
            // these exact wrappers to segments.
            AssociatedDevices = new List<CytezaDevice>();
            NotAssociatedDevices = new List<CytezaDevice>();

            // Walks every domain under the first building only; devices in other buildings are
            // never loaded.
            foreach (Domain domain in DomainDesigner.GetAllChildren(installation.GetBuildings().First()))
            {
                switch (domain.DomainType)
                {
                    // Room-like domains contribute all their CYTEZA devices, typed as Device.
                    case DomainType.Room:
                    case DomainType.MainTechnicalRoom:
                    case DomainType.TechnicalRoom:
                        foreach (var device in domain.GetBusDevices(BusType.CYTEZA))
                        {
                            var smodevice = (SModeDevice)device.PhysicalDevice;
                            // A line address of 0 together with an IA of 0 is the unassociated
                            // marker used throughout this class.
                            if (smodevice.Line.Address == 0 && smodevice.Ia == 0)
                            {
                                // Unassociated devices sitting on segment 1 are rewritten into the
                                // same segment 4, IA 0 state that RemoveDeviceFromSegment and
                                // RemoveDevicesFromArea0 produce.
                                if (smodevice.Segment == 1)
                                {
                                    SModeDeviceDesigner.UpdateIA(device, smodevice.Line, 4, 0);//Apply the IA 0.0.4 ; this is needed for the refresh of the near sites.
                                }

                                NotAssociatedDevices.Add(new CytezaDevice(device.Name, CytezaDeviceType.Device, device));
                                continue;
                            }

                            AssociatedDevices.Add(new CytezaDevice(device.Name, CytezaDeviceType.Device, device));
                        }

                        break;

                    // Panel devices are typed as Actuator. Couplers, routers and IP-bus devices
                    // are skipped because the grid tracks them as infrastructure, and this class
                    // treats IP-bus devices as power supplies.
                    case DomainType.Panel:
                        foreach (var device in domain.GetBusDevices(BusType.CYTEZA))
                        {
                            if (!(device.BusType == BusType.IP) && !BusDeviceDesigner.IsLineCoupler(device) &&
                                !BusDeviceDesigner.IsIpCoupler(device))
                            {
                                var smodevice = (SModeDevice)device.PhysicalDevice;
                                if (smodevice.Line.Address == 0 && smodevice.Ia == 0)
                                {
                                    if (smodevice.Segment == 1)
                                    {
                                        SModeDeviceDesigner.UpdateIA(device, smodevice.Line, 4, 0);//Apply the IA 0.0.4 ; this is needed for the refresh of the near sites.
                                    }

                                    NotAssociatedDevices.Add(
                                        new CytezaDevice(device.Name, CytezaDeviceType.Actuator, device));
                                    continue;
                                }

                                AssociatedDevices.Add(new CytezaDevice(device.Name, CytezaDeviceType.Actuator, device));
                            }
                        }

                        break;
                }
            }
        }

        private bool GetIsIntegratorVersion()
        {
            var configSettings = (DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings);
            return configSettings.IsIntegratorVersion;
        }

        /// <summary>
        /// Counts associated CYTEZA devices across the whole installation, excluding line and IP
        /// couplers, and reports whether one more device would exceed MaxDevicesIntegratorVersion.
        /// With 3750 already placed, 3751 &gt; 3750 gives true; with 3749 placed it gives false.
        /// </summary>
        private bool IsLimitIntegratorVersionReached()
        {
            var devicesCount = installation.GetDevices()
                                           .OfType<BusDevice>()
                                           .Where(d => d.BusType == BusType.CYTEZA
                                                       && !BusDeviceDesigner.IsLineCoupler(d)
                                                       && !BusDeviceDesigner.IsIpCoupler(d))
                                           .Where(d => ((SModeDevice)d.PhysicalDevice).Line.Address != 0
                                                       || ((SModeDevice)d.PhysicalDevice).Ia != 0)
                                           .Count();
            return (MaxDevicesIntegratorVersion < devicesCount + 1);
        }

        /// <summary>
        /// The first read stores the configuration value; later reads return the cached value
        /// without another lookup.
        /// </summary>
        public bool IsIntegratorVersion => isIntegratorVersion ?? (isIntegratorVersion = GetIsIntegratorVersion()).Value;

        /// <summary>
        /// Grid width depends on the cached configuration. Initialization and every area or line
        /// loop use it, so indexing a line beyond MaxLines - 1 throws.
        /// </summary>
        public int MaxLines => IsIntegratorVersion ? MaxLinesCyteza : MaxLinesLiteLimited;

        /// <summary>
        /// Builds an empty grid for every area regardless of content, with line ids 0 to MaxLines -
        /// 1 and segment ids 1 to 4. Clearing powerSupplies forces the next GetPowerSupply call to
        /// read the catalog again.
        /// </summary>
        private void Initialization()
        {
            CytezaAreas = new List<CytezaArea>();
            powerSupplies = null;

            for (int i = 0; i < MaxAreas; i++)
            {
                CytezaArea cytezaArea = new CytezaArea(i);
                for (int j = 0; j < MaxLines; j++)
                {
                    CytezaLine cytezaLine = new CytezaLine(j);
                    cytezaArea.Lines.Add(cytezaLine);
                    for (int k = 1; k < MaxSegments; k++)
                    {
                        CytezaSegment cytezaSegment = new CytezaSegment(k);
                        cytezaLine.Segments.Add(cytezaSegment);
                    }
                }

                CytezaAreas.Add(cytezaArea);
            }
        }

        /// <summary>
        /// Replaces one special device of a single segment with newDevice. Three cases are tried in
        /// order: an IP-bus power supply outside area 0, a repeater whose record lives on segment
        /// 1, or a line coupler acting as a later segment's repeater. The first match deletes the
        /// old core device, stores the new wrapper and blocks the remaining checks through found.
        /// Afterwards the segment's consumption is reloaded from the core line whenever the segment
        /// lists TP devices, whether or not anything matched.
        /// </summary>
        private bool ChangeSpecialSegmentDevice(int area, int line, int seg, CytezaDevice originalDevice,
            CytezaDevice newDevice)
        {
            bool found = false;

            Line lineModel = CytezaAreas[area].Lines[line].LineModel;
            var segmentDevices = lineModel?.GetDevices(seg, BusType.TP).ToList();
            CytezaSegment cytezaSeg = CytezaAreas[area].Lines[line].Segments[seg - 1];

            if (originalDevice.BusDevice.BusType == BusType.IP &&
                newDevice.BusDevice.BusType == BusType.IP &&
                area != 0 &&
                cytezaSeg.PowerSupply != null &&
                cytezaSeg.PowerSupply.BusDevice.Id == originalDevice.BusDevice.Id)
            {
                originalDevice.BusDevice.Delete();
                cytezaSeg.PowerSupply = newDevice;
                MoveToPanelDomainIfNeeded(newDevice.BusDevice);
                found = true;
            }

            if (!found && seg == 1 &&
                originalDevice.BusDevice.IsRepeater() &&
                newDevice.BusDevice.IsRepeater())
            {
                // Every repeater record is stored on segment 1, and the last character of its name
                // carries the segment it serves, as written by CreateCoreRepeater. A name ending
                // in 3 selects Segments[2], so the final character must be a segment digit.
                int segNumber = (int)char.GetNumericValue(originalDevice.BusDevice.Name[originalDevice.BusDevice.Name.Length - 1]);
                CytezaDevice cytezaDevice = CytezaAreas[area].Lines[line].Segments[segNumber - 1].Repeater;
                if (cytezaDevice != null && cytezaDevice.BusDevice.Id == originalDevice.BusDevice.Id)
                {
                    originalDevice.BusDevice.Delete();
                    CytezaAreas[area].Lines[line].Segments[segNumber - 1].Repeater = newDevice;
                    found = true;
                }
            }

            // From segment 2 onwards, the repeater slot holds a line-coupler device, so both the
            // old and the new device must be line couplers.
            if (!found && seg > 1
                && BusDeviceDesigner.IsLineCoupler(originalDevice.BusDevice)
                && BusDeviceDesigner.IsLineCoupler(newDevice.BusDevice)
                && cytezaSeg.Repeater != null
                && cytezaSeg.Repeater.BusDevice.Id == originalDevice.BusDevice.Id)
            {
                originalDevice.BusDevice.Delete();
                cytezaSeg.Repeater = newDevice;
                MoveToPanelDomainIfNeeded(newDevice.BusDevice);
                found = true;
            }

            if (segmentDevices != null && segmentDevices.Count > 0)
            {
                cytezaSeg.Consumption = LineDesigner.GetSegmentConsumption(CytezaAreas[area].Lines[line].LineModel, seg);
            }

            return found;
        }

        /// <summary>
        /// Counts the ordinary participants of a line: every CYTEZA device the core lists for it,
        /// minus line couplers and repeaters. AddDeviceToSegment compares this count with 252.
        /// </summary>
        private int GetLinePopulation(Line line)
        {
            return line.GetDevices(0, BusType.CYTEZA)
                       .Count(d => !BusDeviceDesigner.IsLineCoupler(d)
                                   && !d.IsRepeater());
        }

        /// <summary>
        /// Same count as GetLinePopulation, restricted to one segment id.
        /// </summary>
        private int GetSegmentPopulation(Line line, int segment)
        {
            return line.GetDevices(segment, BusType.CYTEZA)
                       .Count(d => !BusDeviceDesigner.IsLineCoupler(d)
                                   && !d.IsRepeater());
        }

        public bool ChangeSpecialDevice(CytezaDevice originalDevice, CytezaDevice newDevice)
        {
            bool found = false;

            if (originalDevice == null || newDevice == null || (originalDevice != null && newDevice != null && originalDevice.BusDevice.Id == newDevice.BusDevice.Id)) { return found; }

            for (int area = 0; area < MaxAreas; area++)
            {
                if (area == 0)
                {
                    // Area 0's supply is swapped only when the substitute is also an IP-bus
                    // device, and the new device is moved into a panel domain first.
                    if (CytezaAreas[0].PowerSupply != null
                    && (CytezaAreas[0].PowerSupply.BusDevice.Id == originalDevice.BusDevice.Id && newDevice.BusDevice.BusType == BusType.IP))
                    {
                        MoveToPanelDomainIfNeeded(newDevice.BusDevice);
                        originalDevice.BusDevice.Delete();
                        CytezaAreas[0].PowerSupply = newDevice;
                        found = true;
                    }
                    found |= ChangeSpecialSegmentDevice(area, 0, 1, originalDevice, newDevice);
                    continue;
                }

                for (int line = 0; line < MaxLines; line++)
                {
                    if (line == 0)
                    {
                        if (CytezaAreas[area].Lines[line].PowerSupply != null
                        && CytezaAreas[area].Lines[line].PowerSupply.BusDevice.Id == originalDevice.BusDevice.Id && newDevice.BusDevice.BusType == BusType.IP)
                        {
                            MoveToPanelDomainIfNeeded(newDevice.BusDevice);
                            originalDevice.BusDevice.Delete();
                            CytezaAreas[area].Lines[line].PowerSupply = newDevice;
                            found = true;
                        }

                        if (CytezaAreas[area].LineCoupler != null
                        && CytezaAreas[area].LineCoupler.BusDevice.Id == originalDevice.BusDevice.Id)
                        {
                            if (BusDeviceDesigner.IsLineCoupler(newDevice.BusDevice) || BusDeviceDesigner.IsIpCoupler(newDevice.BusDevice))
                            {
                                MoveToPanelDomainIfNeeded(newDevice.BusDevice);
                                originalDevice.BusDevice.Delete();
                                CytezaAreas[area].LineCoupler = newDevice;
                                found = true;
                            }
                        }

                        found |= ChangeSpecialSegmentDevice(area, line, 1, originalDevice, newDevice);
                        continue;
                    }

                    if (CytezaAreas[area].Lines[line].LineCoupler != null
                    && CytezaAreas[area].Lines[line].LineCoupler.BusDevice.Id == originalDevice.BusDevice.Id)
                    {
                        if (BusDeviceDesigner.IsLineCoupler(originalDevice.BusDevice) || BusDeviceDesigner.IsIpCoupler(originalDevice.BusDevice))
                        {
                            if (BusDeviceDesigner.IsLineCoupler(newDevice.BusDevice) || BusDeviceDesigner.IsIpCoupler(newDevice.BusDevice))
                            {
                                SModeDevice smodevice = ((SModeDevice)originalDevice.BusDevice.PhysicalDevice);
                                // A coupler counts as the line coupler only when it is recorded
                                // with segment 1 and IA 0, which matches how
                                // UpdateTopologyFromCore recognises one.
                                if (smodevice.Segment == 1 && smodevice.Ia == 0)
                                {
                                    MoveToPanelDomainIfNeeded(newDevice.BusDevice);
                                    originalDevice.BusDevice.Delete();
                                    CytezaAreas[area].Lines[line].LineCoupler = newDevice;
                                    found = true;
                                }
                            }
                        }
                    }

                    for (int seg = 1; seg < MaxSegments; seg++)
                    {
                        found |= ChangeSpecialSegmentDevice(area, line, seg, originalDevice, newDevice);
                    }
                }
            }

            return found;
        }

        public void UpdateTopologyFromCore()
        {
            Initialization();

            for (int arealIndex = 0; arealIndex < MaxAreas; arealIndex++)
            {
                if (arealIndex == 0)
                {
                    UpdateLineFromCore(arealIndex, 0);

                    var ipDevice = CytezaAreas[0].Lines[0].LineModel?.GetDevices(0, BusType.IP).FirstOrDefault();
                    if(ipDevice != null)
                    {
                        MoveToPanelDomainIfNeeded(ipDevice);
                        CytezaAreas[0].PowerSupply = new CytezaDevice(ipDevice.Name, CytezaDeviceType.PowerSupply, ipDevice);
                    }                        

                    UpdateSegmentFromCore(arealIndex, 0, 1);
                }
                else
                {
                    for (int lineIndex = 0; lineIndex < MaxLines; lineIndex++)
                    {
                        UpdateLineFromCore(arealIndex, lineIndex);
                        // A null result means no core line exists at this address, so the grid
                        // line stays empty.
                        var lineDevices = CytezaAreas[arealIndex].Lines[lineIndex].LineModel?.GetDevices(0, BusType.TP);
                        if (lineDevices == null) continue;

                        if (lineIndex == 0)
                        {
                            foreach (var device in lineDevices)
                            {
                                if (device.BusType == BusType.IP)
                                {
                                    MoveToPanelDomainIfNeeded(device);
                                    CytezaDevice cytezaDevice = new CytezaDevice(device.Name, CytezaDeviceType.PowerSupply,
                                        device);
                                    CytezaAreas[arealIndex].Lines[lineIndex].PowerSupply = cytezaDevice;
                                }

                                if (BusDeviceDesigner.IsLineCoupler(device) || BusDeviceDesigner.IsIpCoupler(device))
                                {
                                    MoveToPanelDomainIfNeeded(device);
                                    CytezaDeviceType devType = BusDeviceDesigner.IsLineCoupler(device) ? CytezaDeviceType.Coupler : CytezaDeviceType.Router;
                                    CytezaDevice cytezaDevice = new CytezaDevice(device.Name, devType, device);
                                    CytezaAreas[arealIndex].LineCoupler = cytezaDevice;
                                }
                            }

                            UpdateSegmentFromCore(arealIndex, lineIndex, 1);
                        }
                        else
                        {
                            foreach (var device in lineDevices)
                            {
                                // On other lines, only a coupler with segment 1 and IA 0 is taken
                                // as the line coupler. Couplers on later segments are repeaters,
                                // which UpdateSegmentFromCore reads.
                                if (BusDeviceDesigner.IsLineCoupler(device) || BusDeviceDesigner.IsIpCoupler(device))
                                {
                                    SModeDevice smodevice = ((SModeDevice)device.PhysicalDevice);
                                    if (smodevice.Segment == 1 && smodevice.Ia == 0)
                                    {
                                        MoveToPanelDomainIfNeeded(device);
                                        CytezaDeviceType devType = BusDeviceDesigner.IsLineCoupler(device) ? CytezaDeviceType.Coupler : CytezaDeviceType.Router;
                                        CytezaDevice cytezaDevice = new CytezaDevice(device.Name, devType, device);
                                        CytezaAreas[arealIndex].Lines[lineIndex].LineCoupler = cytezaDevice;
                                    }
                                }
                            }

                            for (int segIndex = 1; segIndex < MaxSegments; segIndex++)
                            {
                                UpdateSegmentFromCore(arealIndex, lineIndex, segIndex);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the core line whose numeric address equals "area.line" as converted by
        /// LineDesigner. LineModel stays null when no such line exists.
        /// </summary>
        private void UpdateLineFromCore(int area, int line)
        {
            int decAddress = LineDesigner.StringToAddress(area + "." + line);
            CytezaAreas[area].Lines[line].LineModel = installation.GetLines().FirstOrDefault(l => l.Address == decAddress);
        }

        /// <summary>
        /// Creates or reuses the core line for area.line through CreateLine, then sets its main
        /// medium: Net for an IP main line topology, TP otherwise. The line is saved before it is
        /// attached to the grid.
        /// </summary>
        private void CreateCoreLine(int area, int line)
        {
            int decAddress = LineDesigner.StringToAddress(area + "." + line);
            var topologyType = ProjectManagerService.CurrentProject.Project.CytezaTopologyType;

            Line lineModel = this.CreateLine(decAddress);
            lineModel.MainMediumType = topologyType == EnumCytezaTopologyType.IpMainLine ? CytezaMediumType.Net : CytezaMediumType.Tp;

            lineModel.Save();

            CytezaAreas[area].Lines[line].LineModel = lineModel;
        }

        /// <summary>
        /// Sizes the supply from the consumption of segment seg, whatever the level. When
        /// GetPowerSupply finds no product large enough, nothing is created and the level keeps its
        /// current reference. The device goes into the first panel domain, or the first building if
        /// there is none, and is attached to the core line on segment seg. Only lines other than 0
        /// get the segment suffix in the name.
        /// </summary>
        private void CreateCorePowerSupply(int area, int line, int seg, CytezaLevel level)
        {
            var lineModel = CytezaAreas[area].Lines[line].LineModel;
            var cytezaSeg = CytezaAreas[area].Lines[line].Segments[seg - 1];
            var powerSupplyChoice = GetPowerSupply(cytezaSeg.Consumption);
            var powerSupply = powerSupplyChoice.Item2;

            if (powerSupply == null) { return; }

            string segsuffix = line == 0 ? "" : $"{Resources_Topology.txtSegment2} {seg}";

            BusDevice ps;
            var branch = DomainDesigner.GetAllChildren(installation.GetBuildings().First()).FirstOrDefault(c => c.DomainType == DomainType.Panel);
            if (branch != null)
            {
                ps = deviceHelper.CreateDevice(branch, powerSupply, $"{Resources_Topology.txtpowersupply}" + $" {area}.{line}.- " + segsuffix, lineModel, cytezaSeg.Id, null);
            }
            else
            {
                ps = deviceHelper.CreateDevice(installation.GetBuildings().First(), powerSupply, $"{Resources_Topology.txtpowersupply}" + $" {area}.{line}.- " + segsuffix, lineModel, cytezaSeg.Id, null);
            }
                

            CytezaDevice cytezaPowerSupply = new CytezaDevice(ps.Name, CytezaDeviceType.PowerSupply, ps);

            switch (level)
            {
                case CytezaLevel.Area:
                    CytezaAreas[area].PowerSupply = cytezaPowerSupply;
                    break;
                case CytezaLevel.Line:
                    CytezaAreas[area].Lines[line].PowerSupply = cytezaPowerSupply;
                    break;
                case CytezaLevel.Segment:
                    cytezaSeg.PowerSupply = cytezaPowerSupply;
                    break;
            }
        }

        /// <summary>
        /// Adds a repeater for segment seg, which must be 2 to 4 because of the reserved address
        /// table. The device is first created on the installation line with address 0, then renamed
        /// so that its last character is seg, which UpdateSegmentFromCore parses back. Next it is
        /// re-addressed onto this line at segment 1 with the reserved IA. Finally its draw is added
        /// to segment 1, and if that pushes segment 1 over the limit, devices are pushed into the
        /// new segment.
        /// </summary>
        private void CreateCoreRepeater(int area, int line, int seg)
        {
            var installationLine = installation.GetLines().FirstOrDefault(l => l.Address == 0);
            var coreLine = CytezaAreas[area].Lines[line].LineModel;
            var cytezaSeg = CytezaAreas[area].Lines[line].Segments[seg - 1];
            // The first non-deprecated catalog line coupler serves as the repeater model. Without
            // one, MissingModelTopologyException stops the whole operation.
            var catalogProduct = CountryCatalog.Instance.CatalogDIN.FirstOrDefault(p =>
                BusDeviceDesigner.IsLineCoupler(p)
                && !p.References.First().IsDeprecated //in case we filter the repeater model 
            );

            if (catalogProduct == null)
            {
                throw new MissingModelTopologyException("Repeater");
            }

            Domain domainPanel = DomainDesigner.GetAllChildren(installation.GetBuildings().First()).FirstOrDefault(c => c.DomainType == DomainType.Panel);
            BusDevice repeater = domainPanel != null ? deviceHelper.CreateDevice(domainPanel, catalogProduct, "", installationLine, 1, null)
                                                     : deviceHelper.CreateDevice(installation.GetBuildings().First(), catalogProduct, "", installationLine, 1, null);


            // Must run before UpdateIA. If another device already holds the reserved address, it
            // is moved away first so that the repeater can take the address.
            int ia = GetAndFreeRepeaterAddress(repeater, area, line, seg);
            repeater.Name = Resources_Topology.txtRepeater + $" {area}.{line}.{ia} - {Resources_Topology.txtSegment2} {seg}";
            repeater.Save();

            SModeDeviceDesigner.UpdateIA(repeater, coreLine, 1, ia);
            SModeDeviceDesigner.ApplyRepeater(repeater, ia);

            cytezaSeg.Repeater = new CytezaDevice(repeater.Name, CytezaDeviceType.Repeater, repeater);
            // The repeater's draw is charged to segment 1, where its record sits, and
            // MoveDevicesFromSeg1IfRequired then works on that updated total.
            CytezaAreas[area].Lines[line].Segments[0].Consumption += repeater.CatalogProduct.Consumption;
            MoveDevicesFromSeg1IfRequired(area, line, seg);
        }

        /// <summary>
        /// Creates a line coupler addressed area.line.0 on segment 1 of the given line. Area level
        /// stores it as the area coupler and Line level as the line coupler; any other level
        /// creates the core device without storing it in the grid.
        /// </summary>
        private void CreateCoreCoupler(int area, int line, CytezaLevel level)
        {
            var coreLine = CytezaAreas[area].Lines[line].LineModel;
            var catalogProduct = CountryCatalog.Instance.CatalogDIN.FirstOrDefault(p =>
                BusDeviceDesigner.IsLineCoupler(p)
                && !p.References.First().IsDeprecated //in case we filter the coupler model 
            );

            if (catalogProduct == null)
            {
                throw new MissingModelTopologyException("Coupler");
            }

            Domain domainPanel = DomainDesigner.GetAllChildren(installation.GetBuildings().First()).FirstOrDefault(c => c.DomainType == DomainType.Panel);
            BusDevice coupler = deviceHelper.CreateDevice(domainPanel ?? installation.GetBuildings().First(),
                                                          catalogProduct,
                                                          Resources_Topology.txtCoupler + $" {area}.{line}.0",
                                                          coreLine,
                                                          1,
                                                          null);

            SModeDeviceDesigner.ApplyLineCoupler(coupler);
            CytezaDevice cytezaCoupler = new CytezaDevice(coupler.Name, CytezaDeviceType.Coupler, coupler);

            switch (level)
            {
                case CytezaLevel.Area:
                    CytezaAreas[area].LineCoupler = cytezaCoupler;
                    break;
                case CytezaLevel.Line:
                    CytezaAreas[area].Lines[line].LineCoupler = cytezaCoupler;
                    break;
            }
        }

        /// <summary>
        /// Works like CreateCoreCoupler, but uses the first non-deprecated IP coupler product and
        /// passes 0 instead of null as the last creation argument.
        /// </summary>
        private void CreateCoreRouter(int area, int line, CytezaLevel level)
        {
            var coreLine = CytezaAreas[area].Lines[line].LineModel;
            var catalogProduct = CountryCatalog.Instance.CatalogDIN.FirstOrDefault(p =>
                BusDeviceDesigner.IsIpCoupler(p)
                && !p.References.First().IsDeprecated); //in case we filter the router model 

            if (catalogProduct == null)
            {
                throw new MissingModelTopologyException("Router");
            }

            BusDevice ipr;
            var branch = DomainDesigner.GetAllChildren(installation.GetBuildings().First()).FirstOrDefault(c => c.DomainType == DomainType.Panel);
            if (branch != null)
            {
                ipr = deviceHelper.CreateDevice(branch, catalogProduct, $"{Resources_Topology.txtIpRouter}" + $" {area}.{line}.0", coreLine, 1, 0);
            }
            else
            {
                ipr = deviceHelper.CreateDevice(installation.GetBuildings().First(), catalogProduct, $"{Resources_Topology.txtIpRouter}" + $" {area}.{line}.0", coreLine, 1, 0);
            }

            CytezaDevice cytezaRouter = new CytezaDevice(ipr.Name, CytezaDeviceType.Router, ipr);

            switch (level)
            {
                case CytezaLevel.Area:
                    CytezaAreas[area].LineCoupler = cytezaRouter;
                    break;
                case CytezaLevel.Line:
                    CytezaAreas[area].Lines[line].LineCoupler = cytezaRouter;
                    break;
            }
        }

        /// <summary>
        /// Loads one segment from its core line. Ordinary devices in panel or room-type domains are
        /// added only if GetDevicesFromCore already wrapped them, and each addition marks the area
        /// as having participants. Other devices are classified in order: IP-bus devices outside
        /// area 0 become the segment's supply, repeaters on segment 1 fill the slot of the segment
        /// named in their name, and line couplers on later segments fill that segment's repeater
        /// slot. Consumption is reloaded only when the segment lists any TP device.
        /// </summary>
        private void UpdateSegmentFromCore(int area, int line, int seg)
        {
            Line lineModel = CytezaAreas[area].Lines[line].LineModel;
            var segmentDevices = lineModel?.GetDevices(seg, BusType.TP).ToList();
            if(segmentDevices == null) { return; }
            
            CytezaSegment cytezaSeg = CytezaAreas[area].Lines[line].Segments[seg - 1];

            foreach (BusDevice device in segmentDevices)
            {
                var domainType = device.Domain.DomainType;
                if (!(device.BusType == BusType.IP) && !BusDeviceDesigner.IsLineCoupler(device) && !BusDeviceDesigner.IsIpCoupler(device))
                {
                    if (domainType == DomainType.Panel
                        || domainType == DomainType.Room
                        || domainType == DomainType.MainTechnicalRoom
                        || domainType == DomainType.TechnicalRoom)
                    {
                        CytezaDevice cytezaDevice = AssociatedDevices.FirstOrDefault(ad => ad.BusDevice.Id == device.Id);
                        if (cytezaDevice == null)
                            continue;

                        cytezaSeg.AddDevice(cytezaDevice);

                        CytezaAreas[area].HasParticipant = true;
                        continue;
                    }
                }

                if (device.BusType == BusType.IP && area != 0)
                {
                    MoveToPanelDomainIfNeeded(device);
                    CytezaDevice cytezaDevice = new CytezaDevice(device.Name, CytezaDeviceType.PowerSupply, device);
                    cytezaSeg.PowerSupply = cytezaDevice;
                    continue;
                }

                if (seg == 1 && device.IsRepeater())
                {
                    int segNumber = (int)char.GetNumericValue(device.Name[device.Name.Length - 1]);
                    CytezaDevice cytezaDevice = new CytezaDevice(device.Name, CytezaDeviceType.Repeater, device);
                    CytezaAreas[area].Lines[line].Segments[segNumber - 1].Repeater = cytezaDevice;
                    continue;
                }

                if (seg > 1 && BusDeviceDesigner.IsLineCoupler(device))
                {
                    MoveToPanelDomainIfNeeded(device);
                    CytezaDevice cytezaDevice = new CytezaDevice(device.Name, CytezaDeviceType.Repeater, device);
                    cytezaSeg.Repeater = cytezaDevice;
                    continue;
                }
            }

            if (segmentDevices.Count > 0)
            {
                cytezaSeg.Consumption = LineDesigner.GetSegmentConsumption(CytezaAreas[area].Lines[line].LineModel, seg);
            }
        }
        
        /// <summary>
        /// Moves the device into the first panel domain under the first building when at least one
        /// panel exists and the device sits in another kind of domain; otherwise nothing changes.
        /// Each call walks the building tree.
        /// </summary>
        private void MoveToPanelDomainIfNeeded(BusDevice device)
        {
            var branches = DomainDesigner.GetAllChildren(installation.GetBuildings().First()).Where(c => c.DomainType == DomainType.Panel).ToList();
            var existsDesignedPanel = branches.Count > 0;
            if (device.Domain.DomainType != DomainType.Panel & existsDesignedPanel)
            {
                DomainDesigner.MoveDevice(DomainDesigner.GetAllChildren(installation.GetBuildings().First()).First(c => c.DomainType == DomainType.Panel), device);
            }
        }

        public bool ComputeElectricianCytezaTopology()
        {
            if (GetNumberOfDevices() >= ElectricianMaxDevices)
            {
                return false;
            }

            if (GetRequiredPowerSupply() > segmentMaxPowerConso)
            {
                return false;
            }

            if (NotAssociatedDevices.Count > 0 && CytezaAreas[1].Lines[1].Segments[0].Devices.Count < SegmentMaxDevices)
            {
                if (NotAssociatedDevices.Sum(device => device.BusDevice.CatalogProduct.Consumption) + CytezaAreas[1].Lines[1].Segments[0].Consumption <= segmentMaxPowerConso)
                {
                    // Iterates over a copy because AddDeviceToSegment removes each device from
                    // NotAssociatedDevices, and enumerating the live list would throw once it
                    // changes. An exception from AddDeviceToSegment ends the loop, and devices
                    // placed before it stay placed.
                    foreach (CytezaDevice device in new List<CytezaDevice>(NotAssociatedDevices))
                    {
                        AddDeviceToSegment(device, 1, 1, 1);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Places a device in area.line.seg, in both the grid and the core model, and creates the
        /// core line on demand. A null device is ignored. Limits are checked in order: 252 line
        /// participants, the integrator device cap, then 63 segment devices and the segment power
        /// ceiling. For example, a segment at 62 devices and 1200 consumption accepts a device
        /// drawing 60 (62 &lt; 63 and 1260 ≤ 1280) but rejects one drawing 100 with
        /// MaxPowerTopologyException.
        /// </summary>
        public void AddDeviceToSegment(CytezaDevice device, int area, int line, int seg)
        {
            if (device == null) { return; }
            CytezaSegment cytezaSeg = CytezaAreas[area].Lines[line].Segments[seg - 1];
            var coreLine = CytezaAreas[area].Lines[line].LineModel;

            if (coreLine == null)
            {
                CreateCoreLine(area, line);
                coreLine = CytezaAreas[area].Lines[line].LineModel;
            }

            if (GetLinePopulation(coreLine) >= 252)
            {
                throw new MaxParticipantsTopologyException(MaxParticipantsLimitType.Line, 252);
            }

            if (IsIntegratorVersion && this.IsLimitIntegratorVersionReached())
            {
                throw new MaxParticipantsTopologyException(MaxParticipantsLimitType.IntegratorVersion, MaxDevicesIntegratorVersion);
            }

            double seggconso = cytezaSeg.Consumption + device.BusDevice.CatalogProduct.Consumption;
            bool seggpop = GetSegmentPopulation(CytezaAreas[area].Lines[line].LineModel, cytezaSeg.Id) < (SegmentMaxDevices - 1);
            if (seggpop && seggconso <= segmentMaxPowerConso)
            {
                // On success, the device changes lists first and then gets the next free IA on the
                // line. It is added to the segment and the segment load is reloaded from the core.
                // DevicesVerification then adds or removes couplers, repeaters and supplies, and
                // all loads are recomputed.
                NotAssociatedDevices.Remove(NotAssociatedDevices.Find(d => d.BusDevice.Id == device.BusDevice.Id));
                AssociatedDevices.Add(device);

                int nextFreeAddress = GetDeviceFreeAddress(device.BusDevice, coreLine);

                SModeDeviceDesigner.UpdateIA(device.BusDevice, coreLine, cytezaSeg.Id, nextFreeAddress);
                device.UpdatePhysicalAddress();
                cytezaSeg.AddDevice(device);
                cytezaSeg.Consumption = LineDesigner.GetSegmentConsumption(coreLine, cytezaSeg.Id);
                CytezaAreas[area].HasParticipant = true;

                DevicesVerification(area, line, seg);
                this.ComputeTopologyConsumption();
                return;
            }

            // A rejected device stays in NotAssociatedDevices unchanged. When both limits are
            // broken, the population failure is reported rather than the power failure.
            if (!seggpop)
            {
                throw new MaxParticipantsTopologyException(MaxParticipantsLimitType.Segment, SegmentMaxDevices - 1);
            }

            if (seggconso > segmentMaxPowerConso)
            {
                throw new MaxPowerTopologyException();
            }
        }

        /// <summary>
        /// Scans upward from the first free address the core reports and skips 64, 128 and 192. It
        /// returns the first address for which CheckAddressFree gives 0; for example, a scan
        /// starting at 64 goes straight on to 65. Addresses stop below LineMaxDevices, so 255 is
        /// the highest tried, and when none is free a plain Exception is thrown.
        /// </summary>
        private int GetDeviceFreeAddress(BusDevice busDevice, Line coreLine)
        {
            for (int i = SModeDeviceDesigner.GetFreeAddress(coreLine); i < LineMaxDevices; ++i)
            {
                if (!repeaterReservedAddresses.Contains(i)
                    && SModeDeviceDesigner.CheckAddressFree(busDevice, coreLine, i) == 0) { return i; }
            }

            throw new Exception("No free address available within the line.");
        }

        /// <summary>
        /// Reverses AddDeviceToSegment. The device is re-addressed onto the installation line with
        /// address 0, removed from the segment and returned to NotAssociatedDevices, and its draw
        /// is subtracted. Verification then prunes or resizes infrastructure, and
        /// ComputeTopologyConsumption reloads every segment load from the core.
        /// </summary>
        public void RemoveDeviceFromSegment(CytezaDevice device, int area, int line, int seg)
        {
            CytezaSegment cytezaSegment = CytezaAreas[area].Lines[line].Segments[seg - 1];
            Line installationLine = installation.GetLines().FirstOrDefault(l => l.Address == 0);

            /*reset the device IA to 15.15.255 (NetworkId = 0, IA = 0)*/
            SModeDeviceDesigner.UpdateIA(device.BusDevice, installationLine, 4, 0);

            cytezaSegment.Devices.Remove(device);

            AssociatedDevices.Remove(device);
            NotAssociatedDevices.Add(device);

            cytezaSegment.Consumption -= device.BusDevice.CatalogProduct.Consumption;

            DevicesVerification(area, line, seg);
            this.ComputeTopologyConsumption();
        }

        /// <summary>
        /// Creates needed power supply for an area, a line or a segment
        /// </summary>
        /// <param name="area"></param>
        /// <param name="line"></param>
        /// <param name="seg"></param>
        /// <param name="level"></param>
        private void CheckConsumption(int area, int line, int seg, CytezaLevel level)
        {
            // Chooses the existing supply for the level. When there is none, a supply is created
            // only if Tp1PowerSupplyDeviceDesigner reports the segment free (0). When one exists,
            // it is replaced only if the best-fit power, truncated to int, differs from its
            // current power; for example, a 320 supply on a segment that now needs 640 is deleted
            // and recreated. Sizing always uses segment seg's consumption, even at area or line
            // level.
            CytezaArea cytezaArea = CytezaAreas[area];
            CytezaLine cytezaLine = CytezaAreas[area].Lines[line];
            CytezaSegment cytezaSeg = CytezaAreas[area].Lines[line].Segments[seg - 1];
            CytezaDevice cytezaPowerSupply = null;

            switch (level)
            {
                case CytezaLevel.Area:
                    cytezaPowerSupply = cytezaArea.PowerSupply;
                    break;
                case CytezaLevel.Line:
                    cytezaPowerSupply = cytezaLine.PowerSupply;
                    break;
                case CytezaLevel.Segment:
                    cytezaPowerSupply = cytezaSeg.PowerSupply;
                    break;
            }

            if (cytezaPowerSupply == null)
            {
                if (Tp1PowerSupplyDeviceDesigner.CheckSegmentFree(CytezaAreas[area].Lines[line].LineModel, cytezaSeg.Id) == 0)
                {
                    CreateCorePowerSupply(area, line, seg, level);
                }

                return;
            }

            var powerSupplyChoice = GetPowerSupply(cytezaSeg.Consumption);
            var powerSupply = powerSupplyChoice.Item2;

            // No catalog supply can carry the load, so the existing supply is left in place.
            if (powerSupply == null) { return; }

            double currPw = Tp1PowerSupplyDeviceDesigner.GetPower(cytezaPowerSupply.BusDevice);

            if (powerSupply != null && (int)powerSupplyChoice.Item1 != (int)currPw)
            {
                cytezaPowerSupply.BusDevice.Delete();
                CreateCorePowerSupply(area, line, seg, level);
            }
        }

        /// <summary>
        /// Returns the smallest power supply that can hold the consumption
        /// </summary>
        /// <param name="consumption"></param>
        /// <returns></returns>
        private Tuple<double, CatalogProduct> GetPowerSupply(double consumption)
        {
            // The cache keeps one product per power value: the first non-deprecated IP-bus catalog
            // entry with that power. IP-bus products are what this class treats as power supplies.
            if (powerSupplies == null)
            {
                powerSupplies = new Dictionary<double, CatalogProduct>();

                foreach (var p in CountryCatalog.Instance.CatalogDIN.ToList())
                {
                    if (p.References.First().IsDeprecated)
                        continue;
                    if (p.BusType == BusType.IP)
                    {
                        double power = Tp1PowerSupplyDeviceDesigner.GetPower(p);
                        if (!powerSupplies.ContainsKey(power))
                        {
                            powerSupplies.Add(power, p);
                        }
                    }
                }
            }

            // An empty table means the catalog has no usable supply, so the error is logged and
            // NoMatchingPowerSuppliesException is thrown. The empty table stays cached until
            // Initialization clears it.
            if (powerSupplies.Count == 0)
            {
                logger.Error("No matching power supply was found for the consumption : " + consumption);
                logger.Error("Power supply model must be missing");
                throw new NoMatchingPowerSuppliesException();
            }

            // Starts from the largest supply if it can carry the load, even with no headroom left.
            // Otherwise the default pair, with power 0 and a null product, remains and the next
            // loop cannot replace it, so callers receive a null product.
            var selectedPower = default(KeyValuePair<double, CatalogProduct>);
            double maxPw = powerSupplies.Keys.Max();
            foreach (var p in powerSupplies)
            {
                if (consumption <= p.Key && p.Key == maxPw)
                {
                    selectedPower = p;
                    break;
                }
            }

            // Then switches to the smallest supply that leaves 10 percent headroom. With supplies
            // keyed 160, 320 and 640 and a load of 200, 640 is taken first, 160 fails (200 > 144)
            // and 320 passes (200 ≤ 288), giving 320. With a load of 620, no smaller supply
            // qualifies and 640 stays.
            double tempConso = consumption;
            foreach (var p in powerSupplies)
            {
                if (p.Key < selectedPower.Key
                && tempConso <= p.Key - (p.Key * 0.1))
                {
                    selectedPower = p;
                }
            }

            return new Tuple<double, CatalogProduct>(selectedPower.Key, selectedPower.Value);
        }

        /// <summary>
        /// Returns the reserved IA for segment seg; because seg - 2 indexes the table, seg must be
        /// 2 to 4. If the core reports the address as taken, the device on this line holding that
        /// IA is moved to segment seg with a new address. The reserved IA is returned either way.
        /// </summary>
        private int GetAndFreeRepeaterAddress(BusDevice repeater, int area, int line, int seg)
        {
            CytezaLine cytezaLine = CytezaAreas[area].Lines[line];
            int repeaterIa = repeaterReservedAddresses[seg - 2];

            if (SModeDeviceDesigner.CheckAddressFree(repeater, cytezaLine.LineModel, repeaterIa) == 0) { return repeaterIa; }

            // Flattens every segment of the line into (segment id, device) pairs, so that
            // InternalMoveDevice knows which segment the occupying device comes from.
            var segmentDevice = CytezaAreas[area].Lines[line].Segments.SelectMany(segment => segment.Devices, (segment, device) => new Tuple<int, CytezaDevice>(segment.Id, device)).ToList().FirstOrDefault(d =>
                ((SModeDevice)d.Item2.BusDevice.PhysicalDevice).Ia == repeaterIa);

            if (segmentDevice != null)
            {
                InternalMoveDevice(cytezaLine, segmentDevice, seg);
            }

            return repeaterIa;
        }

        /// <summary>
        /// While segment 1 draws more than 1280, its most recently added device is moved to segment
        /// seg, and each move subtracts that device's draw. For example, a load of 1330 whose last
        /// device draws 40 drops to 1290. If the next device draws 30, the load reaches 1260 and
        /// the loop stops.
        /// </summary>
        private void MoveDevicesFromSeg1IfRequired(int area, int line, int seg)
        {
            CytezaLine cytezaLine = CytezaAreas[area].Lines[line];
            CytezaSegment cytezaSegment = cytezaLine.Segments[0];

            while (cytezaSegment.Consumption > segmentMaxPowerConso)
            {
                var segmentDevice = new Tuple<int, CytezaDevice>(1, cytezaSegment.Devices.Last());
                InternalMoveDevice(cytezaLine, segmentDevice, seg);
            }
        }

        /// <summary>
        /// Moves a device between segments of one line, where Item1 is the source segment id and
        /// destSeg is the target. The device gets a fresh free address, and its core IA is
        /// rewritten with the target segment before the grid lists change. The source segment's
        /// load is then reduced, and a warning toast with a null sender reports the new address and
        /// segment.
        /// </summary>
        private void InternalMoveDevice(CytezaLine cytezaLine, Tuple<int, CytezaDevice> device, int destSeg)
        {
            CytezaDevice excessDevice = device.Item2;
            int nextFreeAddress = GetDeviceFreeAddress(excessDevice.BusDevice, cytezaLine.LineModel);
            SModeDeviceDesigner.UpdateIA(excessDevice.BusDevice, cytezaLine.LineModel, destSeg, nextFreeAddress);
            excessDevice.UpdatePhysicalAddress();
            cytezaLine.Segments[device.Item1 - 1].Devices.Remove(excessDevice);
            cytezaLine.Segments[device.Item1 - 1].Consumption -= excessDevice.BusDevice.CatalogProduct.Consumption;
            cytezaLine.Segments[destSeg - 1].AddDevice(excessDevice);
            NotificationToasterEventArgs args = new NotificationToasterEventArgs(Criticity.Warn, Resources_Topology.txtToastTitle,
                string.Format(Resources_Topology.txtDeviceMoved, excessDevice.Name, excessDevice.PhysicalAddress, destSeg));
            ToasterEvent?.Invoke(null, args);
        }

        /// <summary>
        /// True when the core line lists at least one CYTEZA-bus device that is neither a line coupler
        /// nor an IP coupler. A null core line counts as having no participants.
        /// </summary>
        private bool LineHasParticipants(Line line)
        {
            if (line == null)
            {
                return false;
            }

            return line.GetDevices(0, BusType.TP).Count(d => d.BusType == BusType.CYTEZA && !BusDeviceDesigner.IsLineCoupler(d) && !BusDeviceDesigner.IsIpCoupler(d)) > 0;
        }

        /// <summary>
        /// Updates the power consumption of every segments
        /// </summary>
        private void ComputeTopologyConsumption()
        {
            foreach (var area in CytezaAreas)
            {
                foreach (var line in area.Lines)
                {
                    foreach (var seg in line.Segments)
                    {
                        double segConso = line.LineModel != null ? LineDesigner.GetSegmentConsumption(line.LineModel, seg.Id) : 0;

                        if (seg.Repeater != null)
                        {
                            double repeaterConso = seg.Repeater.BusDevice.CatalogProduct.Consumption;
                            segConso += repeaterConso;
                        }

                        seg.Consumption = segConso;
                    }

                    if (line.LineCoupler != null)
                    {
                        double ce = line.LineCoupler.BusDevice.CatalogProduct.Consumption;
                        area.Lines[0].Segments[0].Consumption += ce;
                        line.Segments[0].Consumption += ce;
                    }
                }

                if (area.LineCoupler != null)
                {
                    double ce = area.LineCoupler.BusDevice.CatalogProduct.Consumption;
                    area.Lines[0].Segments[0].Consumption += ce;
                    CytezaAreas[0].Lines[0].Segments[0].Consumption += ce;
                }
            }
        }

        /// <summary>
        /// Deletes the core device when there is one and always returns null, so callers clear
        /// their reference in the same statement, as in x = DeleteDevice(x).
        /// </summary>
        private CytezaDevice DeleteDevice(CytezaDevice device)
        {
            device?.BusDevice.Delete();

            return null;
        }

        /// <summary>
        /// Reuses any core line already at the address and creates one only when none exists, so
        /// repeated calls do not duplicate lines.
        /// </summary>
        public Line CreateLine(int decAddress)
        {
            return installation.GetLines().FirstOrDefault(l => l.Address == decAddress) ?? InstallationDesigner.CreateLine(installation, decAddress);
        }

        /// <summary>
        /// Prunes infrastructure the loaded grid no longer needs, using the routine for the
        /// project's topology type; an unknown type throws ArgumentOutOfRangeException. Loads are
        /// recomputed afterwards because deletions change coupler draw.
        /// </summary>
        public void CleanTopology()
        {
            switch (ProjectManagerService.CurrentProject.Project.CytezaTopologyType)
            {
                case EnumCytezaTopologyType.TpBackbone:
                case EnumCytezaTopologyType.IpBackbone:
                    CleanBackboneTopology();
                    break;

                case EnumCytezaTopologyType.IpMainLine:
                    CleanMainlineTopology();
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
            ComputeTopologyConsumption();
        }

        /// <summary>
        /// Relies on the HasParticipant flags set while segments were loaded. They are not
        /// recalculated during this pass.
        /// </summary>
        private void CleanBackboneTopology()
        {
            foreach (var area in CytezaAreas)
            {
                foreach (var line in area.Lines)
                {
                    /*
                     * if the segment is empty
                     */
                    foreach (var seg in line.Segments)
                    {
                        if (seg.Devices.Count == 0)
                        {
                            // # Areas

                            /*
                             *if there is only one area with one device to be associated,there is no need to have a power supply in the first segments
                             */
                            if (area.Id == 0 && line.Id == 0 && seg.Id == 1)
                            {
                                if (CytezaAreas.Count(a => a.HasParticipant) < 2 && seg.Devices.Count == 0)
                                {
                                    area.PowerSupply = DeleteDevice(area.PowerSupply);
                                }
                            }

                            /*
                             *if there is no more participant inside an area, the coupler connected to the first segment of line 0 will be deleted
                             */
                            if (area.Id != 0 && line.Id == 0 && seg.Id == 1)
                            {
                                //if there's only one line in the area with participants
                                if (area.Lines.Count(l => l.Segments.Any(s=>s.Devices.Count>0)) < 2)
                                {
                                    //and there's only one Area with one Line with participants:Next is to delete the power supply
                                    if (CytezaAreas.Count(a => a.HasParticipant) < 2)
                                    {
                                        line.PowerSupply = DeleteDevice(line.PowerSupply);
                                    }
                                }

                                //if the area has no more participant then we can delete the power supply of the line
                                if (!area.HasParticipant)
                                {
                                    line.PowerSupply = DeleteDevice(line.PowerSupply);
                                }

                                //if there's no more participant in other areas except for the current delete the line coupler
                                if (!CytezaAreas.Any(a => a.Id != area.Id && a.HasParticipant))
                                {
                                    area.LineCoupler = DeleteDevice(area.LineCoupler);
                                }
                            }

                            // # Lines

                            /*
                             * if the segment is not the first
                             */
                            if (area.Id != 0 && line.Id != 0)
                            {
                                // Later segments without devices lose both their supply and their
                                // repeater.
                                if (seg.Id > 1)
                                {
                                    seg.PowerSupply = DeleteDevice(seg.PowerSupply);
                                    seg.Repeater = DeleteDevice(seg.Repeater);
                                }

                                if (seg.Id == 1)
                                {
                                    /*
                                     *if no devices is connected to the whole line,it means there is no devices in all its segments so we can delete the power supply and the line coupler
                                     */
                                    if (!line.Segments.Any(s => s.Devices.Count > 0))
                                    {
                                        seg.PowerSupply = DeleteDevice(seg.PowerSupply);
                                        line.LineCoupler = DeleteDevice(line.LineCoupler);
                                    }

                                    /*
                                     *if there's no more lines participating in an area after the clean up and there's no more area participating in the cyteza topology then we can delete the area's link to the line coupler
                                     */
                                    if (area.Lines.Count(l => l.Segments.Any(s=>s.Devices.Count>0)) == 1)
                                    {
                                        if (CytezaAreas.Count(a => a.HasParticipant) == 1)
                                        {
                                            line.LineCoupler = DeleteDevice(line.LineCoupler);
                                        }
                                    }
                                }
                            }
                        }

                        // Runs whether segment 1 is empty or not. When a single line in a single
                        // participating area holds all the devices, its line coupler has nothing
                        // to bridge, so it is deleted.
                        if (area.Id != 0 && line.Id != 0 && seg.Id == 1)
                        {
                            //if there's only one line in the area OR there's only one participant in the cyteza topology 
                            if (area.Lines.Count(l => l.Segments.Any(s =>s.Devices.Count > 0)) == 1)
                            {
                                if (CytezaAreas.Count(a => a.HasParticipant) == 1)
                                {
                                    //delete the connection of the line to the area
                                    line.LineCoupler = DeleteDevice(line.LineCoupler);
                                }
                            }
                        }
                    }
                }

                // An area without participants also loses its area coupler.
                if (!area.HasParticipant)
                {
                    area.LineCoupler = DeleteDevice(area.LineCoupler);
                }
            }
        }

        private void CleanMainlineTopology()
        {
            var lines = CytezaAreas.SelectMany(cytezaArea => cytezaArea.Lines)
                .Where(cytezaLine => cytezaLine.Id != 0 && this.LineHasParticipants(cytezaLine.LineModel));
            int count = lines.Count();

            foreach (var area in CytezaAreas)
            {
                foreach (var line in area.Lines)
                {
                    foreach (var seg in line.Segments)
                    {
                        if (seg.Devices.Count == 0 && area.Id != 0 && line.Id != 0)
                        {
                            if (seg.Id > 1)
                            {
                                seg.PowerSupply = DeleteDevice(seg.PowerSupply);
                                seg.Repeater = DeleteDevice(seg.Repeater);
                            }

                            if (seg.Id == 1)
                            {
                                /*
                                    *if no devices is connected to the whole line,it means there is no devices in all its segments so we can delete the power supply and the line coupler
                                    */
                                if (!line.Segments.Any(s => s.Devices.Count > 0))
                                {
                                    seg.PowerSupply = DeleteDevice(seg.PowerSupply);
                                    line.LineCoupler = DeleteDevice(line.LineCoupler);
                                }
                            }
                        }
                    }

                    if (count == 1)
                    {
                        line.LineCoupler = DeleteDevice(line.LineCoupler);
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches to the verification for the project's topology type, which is read from the
        /// current project on each call; unknown types throw ArgumentOutOfRangeException.
        /// </summary>
        private void DevicesVerification(int area, int line, int seg)
        {
            switch (ProjectManagerService.CurrentProject.Project.CytezaTopologyType)
            {
                case EnumCytezaTopologyType.TpBackbone:
                    this.InternalTpVerification(area, line, seg);
                    break;

                case EnumCytezaTopologyType.IpBackbone:
                    this.InternalIpBackboneVerification(area, line, seg);
                    break;

                case EnumCytezaTopologyType.IpMainLine:
                    this.InternalIpMainlineVerification(area, line, seg);
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #region Verification

        /// <summary>
        /// TP backbone checks run from the line, to the area containing it, to the backbone across
        /// areas. Each level therefore sees the couplers and supplies that the level below has just
        /// created or removed.
        /// </summary>
        private void InternalTpVerification(int area, int line, int seg)
        {
            this.VerifyTpLine(area, line);
            this.VerifyTpArea(area);
            this.VerifyTpBackbone();
        }

        /// <summary>
        /// The IP backbone uses the same line and area checks, then decides routers between areas.
        /// </summary>
        private void InternalIpBackboneVerification(int area, int line, int seg)
        {
            this.VerifyTpLine(area, line);
            this.VerifyTpArea(area);
            this.VerifyIpBackbone();
        }

        /// <summary>
        /// The IP main line has no area level, so after the line check, routers are decided per
        /// line.
        /// </summary>
        private void InternalIpMainlineVerification(int area, int line, int seg)
        {
            this.VerifyTpLine(area, line);
            this.VerifyIpMainline();
        }

        private void VerifyTpLine(int area, int line)
        {
            CytezaLine cytezaLine = CytezaAreas[area].Lines[line];

            /*
             * if there's no more participant connected to the line
             */
            if (!LineHasParticipants(cytezaLine.LineModel) && line != 0)
            {
                /*
                 * delete the coreLine and hence all the busdevices connected to it with it, as a result the devices become no longer associated
                 */
                InstallationDesigner.DeleteLine(installation, cytezaLine.LineModel);
                cytezaLine.LineModel = null;
                cytezaLine.LineCoupler = null;
                cytezaLine.Segments[0].PowerSupply = null;
            }

            /*
             * if there are devices connected to the line's segments
             */
            for (int segment = 3; segment > 0; segment--)
            {
                // The loop variable is a list index, so segment + 1 is the segment id that
                // CreateCoreRepeater and CheckConsumption expect.
                CytezaSegment cytezaSegment = cytezaLine.Segments[segment];
                if (cytezaSegment.Devices.Count == 0)
                {
                    cytezaSegment.Repeater = DeleteDevice(cytezaSegment.Repeater);
                    cytezaSegment.PowerSupply = DeleteDevice(cytezaSegment.PowerSupply);
                }
                else
                {
                    if (cytezaSegment.Repeater == null)
                    {
                        CreateCoreRepeater(area, line, segment + 1);
                    }

                    CheckConsumption(area, line, segment + 1, CytezaLevel.Segment);
                }
            }

            /*
             * if there are devices connected to the line
             */
            if (cytezaLine.Segments.Any(s => s.Devices.Count > 0))
            {
                if (area == 0)
                {
                    CheckConsumption(area, line, 1, CytezaLevel.Area);
                    return;
                }

                if (line == 0)
                {
                    CheckConsumption(area, line, 1, CytezaLevel.Line);
                    return;
                }

                CheckConsumption(area, line, 1, CytezaLevel.Segment);
            }
        }

        private void VerifyTpArea(int area)
        {
            CytezaArea cytezaArea = CytezaAreas[area];
            List<CytezaLine> participantLines = cytezaArea.Lines.Where(l => this.LineHasParticipants(l.LineModel)).ToList();

            /*
             *if there are no participants connected to the area
             */
            if (!participantLines.Any() && CytezaAreas[area].Lines[0].LineModel != null)
            {
                if (area != 0)
                {
                    /*
                     * if the area is not the first one
                     */
                    InstallationDesigner.DeleteLine(installation, CytezaAreas[area].Lines[0].LineModel);
                    CytezaAreas[area].Lines[0].LineModel = null;
                }

                CytezaAreas[area].LineCoupler = DeleteDevice(CytezaAreas[area].LineCoupler);
                CytezaAreas[area].Lines[0].PowerSupply = DeleteDevice(CytezaAreas[area].Lines[0].PowerSupply);

            }
            else if (participantLines.Count == 1)
            {
                CytezaLine soleLine = participantLines.First();
                if (soleLine.Id == 0)
                {
                    CheckConsumption(area, soleLine.Id, 1, CytezaLevel.Line);
                }
                else if (area != 0)
                {
                    if (CytezaAreas.Count(a => a.HasParticipant) < 2 && CytezaAreas[area].Lines[0].LineModel != null)
                    {
                        InstallationDesigner.DeleteLine(installation, CytezaAreas[area].Lines[0].LineModel);
                        CytezaAreas[area].Lines[0].LineModel = null;
                        CytezaAreas[area].LineCoupler = DeleteDevice(CytezaAreas[area].LineCoupler);
                        CytezaAreas[area].Lines[0].PowerSupply = DeleteDevice(CytezaAreas[area].Lines[0].PowerSupply);
                        soleLine.LineCoupler = DeleteDevice(soleLine.LineCoupler);
                    }
                }
            }
            else if (participantLines.Count > 1)
            {
                if (cytezaArea.Lines[0].LineModel == null)
                {
                    CreateCoreLine(cytezaArea.Id, 0);
                }

                CheckConsumption(area, 0, 1, CytezaLevel.Line);

                foreach (var participantLine in participantLines)
                {
                    if (participantLine.Id != 0)
                    {
                        if (participantLine.LineCoupler == null)
                        {
                            CreateCoreCoupler(area, participantLine.Id, CytezaLevel.Line);
                        }

                        CheckConsumption(area, participantLine.Id, 1, CytezaLevel.Segment);
                    }
                }
            }

            /*
             * for every line in the area
             * if the line coupler isn't null and the line has no participants then delete the line coupler
             */
            foreach (var cytezaLine in cytezaArea.Lines)
            {
                if (cytezaLine.Id != 0 && !LineHasParticipants(cytezaLine.LineModel))
                {
                    cytezaLine.LineCoupler = DeleteDevice(cytezaLine.LineCoupler);
                }
            }
        }

        /// <summary>
        /// Manages the TpBackbone topology
        /// </summary>
        private void VerifyTpBackbone()
        {
            // HasParticipant is recomputed from the grid segments before any decision, so
            // additions and removals made in this pass are reflected.
            foreach (var area in CytezaAreas)
            {
                //if the area has at least one device connected to it :
                area.HasParticipant = area.Lines.Any(l => l.Segments.Any(s=>s.Devices.Count>0));
            }

            List<CytezaArea> participantArea = CytezaAreas.Where(a => a.HasParticipant).ToList();

            /*
             * if there is only one area with at least one device connected to one of its lines (At least one Line). PD: the line doesn't mean the line is composed of participants.
             */
            if (participantArea.Count == 1)
            {
                CytezaArea soleArea = participantArea.First();
                if (soleArea.Id == 0)
                {
                    //the CheckConsumption() will create a power supply if the area has one participant
                    CheckConsumption(soleArea.Id, 0, 1, CytezaLevel.Area);
                }
                else
                {
                    //there is no needed for a power supply for the first segment and a coupler for the connected area if there is only one participant
                    CytezaAreas[0].PowerSupply = DeleteDevice(CytezaAreas[0].PowerSupply);
                    soleArea.LineCoupler = DeleteDevice(soleArea.LineCoupler);
                    /*
                     * if the participant area has one participant connected directly to its line
                     */
                    var participantLines = soleArea.Lines.Where(l => this.LineHasParticipants(l.LineModel)).ToList();
                    if (participantLines.Count == 1)
                    {
                        CytezaLine soleLine = participantLines.First();
                        soleLine.LineCoupler = DeleteDevice(soleLine.LineCoupler);

                        if (soleLine.Id != 0 && soleArea.Lines[0].LineModel != null)
                        {
                            InstallationDesigner.DeleteLine(installation, soleArea.Lines[0].LineModel);
                            soleArea.Lines[0].LineModel = null;
                            soleArea.Lines[0].PowerSupply = DeleteDevice(soleLine.PowerSupply);
                        }
                    }
                }
            }
            else if (participantArea.Count > 1) //if there are more than one area with at least one device inside
            {
                CheckConsumption(0, 0, 1, CytezaLevel.Area);

                foreach (var cytezaArea in participantArea)
                {
                    if (cytezaArea.Id != 0)
                    {
                        //if the area has no line
                        if (CytezaAreas[cytezaArea.Id].Lines[0].LineModel == null)
                        {
                            CreateCoreLine(cytezaArea.Id, 0);
                        }

                        if (CytezaAreas[cytezaArea.Id].Lines[0].PowerSupply == null)
                        {
                            CreateCorePowerSupply(cytezaArea.Id, 0, 1, CytezaLevel.Line);
                        }

                        //if the area has no link with the area0
                        if (cytezaArea.LineCoupler == null)
                        {
                            CreateCoreCoupler(cytezaArea.Id, 0, CytezaLevel.Area);
                        }
                    }

                    foreach (var cytezaLine in cytezaArea.Lines)
                    {
                        if (cytezaLine.Id > 0 && cytezaLine.LineModel != null && cytezaLine.LineCoupler == null)
                        {
                            CreateCoreCoupler(cytezaArea.Id, cytezaLine.Id, CytezaLevel.Line);
                        }
                    }
                }
            }

            /*
             * if less than 2 areas exist then we delete the power supply connected to the first area if it exists 
             */
            if (participantArea.Count < 2 && !CytezaAreas[0].HasParticipant && CytezaAreas[0].PowerSupply != null)
            {
                // This handles the case where no area participates at all, which neither branch
                // above covers.
                CytezaAreas[0].PowerSupply = DeleteDevice(CytezaAreas[0].PowerSupply);
            }
        }

        /// <summary>
        /// Manages the ipBackbone topology
        /// </summary>
        private void VerifyIpBackbone()
        {
            // Refreshes participants the same way as the TP backbone. Area 0's power supply is not
            // managed here; SwapTpToIpBackbone removes it before calling.
            foreach (var area in CytezaAreas) { area.HasParticipant = area.Lines.Any(l => l.Segments.Any(s=>s.Devices.Count>0)); }
            List<CytezaArea> participantArea = CytezaAreas.Where(a => a.HasParticipant).ToList();

            if (participantArea.Count == 1)
            {
                var soleArea = participantArea.First();

                /*
                 *as for the TpBackbone, there is no needed for  links between the two last areas if there is one device in one of them
                 */
                soleArea.LineCoupler = DeleteDevice(soleArea.LineCoupler);

                /*
                 * if the unique participant area has one participant connected directly to its line
                 */
                var participantLines = soleArea.Lines.Where(l => this.LineHasParticipants(l.LineModel)).ToList();
                if (participantLines.Count == 1)
                {
                    CytezaLine soleLine = participantLines.First();
                    soleLine.LineCoupler = DeleteDevice(soleLine.LineCoupler);

                    if (soleLine.Id != 0 && soleArea.Lines[0].LineModel != null) //if a participant line from an area0 has a device connected directly to its line
                    {
                        InstallationDesigner.DeleteLine(installation, soleArea.Lines[0].LineModel);
                        soleArea.Lines[0].LineModel = null;
                        soleArea.Lines[0].PowerSupply = DeleteDevice(soleLine.PowerSupply);
                    }
                }
            }
            else if (participantArea.Count > 1)
            {
                foreach (var cytezaArea in participantArea)
                {
                    if (cytezaArea.Id != 0 && cytezaArea.LineCoupler == null)
                    {
                        if (CytezaAreas[cytezaArea.Id].Lines[0].LineModel == null)
                        {
                            CreateCoreLine(cytezaArea.Id, 0);
                        }

                        if (CytezaAreas[cytezaArea.Id].Lines[0].PowerSupply == null)
                        {
                            CreateCorePowerSupply(cytezaArea.Id, 0, 1, CytezaLevel.Line);
                        }

                        CreateCoreRouter(cytezaArea.Id, 0, CytezaLevel.Area);
                    }

                    foreach (var cytezaLine in cytezaArea.Lines)
                    {
                        if (cytezaLine.Id > 0 && cytezaLine.LineModel != null && cytezaLine.LineCoupler == null)
                        {
                            CreateCoreCoupler(cytezaArea.Id, cytezaLine.Id, CytezaLevel.Line);
                        }
                    }
                }
            }
        }

        private void VerifyIpMainline()
        {
            // Counts lines other than 0, in any area, whose core line has participants. With more
            // than one, every line holding devices in the grid gets an IP router if it lacks a
            // coupler; otherwise, and for lines without devices, couplers are deleted.
            // HasParticipant is refreshed per area as the loop runs.
            var lines = CytezaAreas.SelectMany(cytezaArea => cytezaArea.Lines).Where(cytezaLine => cytezaLine.Id != 0 && this.LineHasParticipants(cytezaLine.LineModel));

            int count = lines.Count();

            foreach (var area in CytezaAreas)
            {
                area.HasParticipant = area.Lines.Any(l => l.Segments.Any(s=>s.Devices.Count>0));

                foreach (var line in area.Lines)
                {
                    if (count > 1 && line.Segments.Any(s => s.Devices.Count > 0))
                    {
                        if (line.LineCoupler == null)
                        {
                            CreateCoreRouter(area.Id, line.Id, CytezaLevel.Line);
                        }
                    }
                    else
                    {
                        line.LineCoupler = DeleteDevice(line.LineCoupler);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Removes the needless couplers like routers or line couplers in a segment
        /// </summary>
        public void UnassignedCouplersCleanup()
        {
            // For each line that has a core line, the line coupler is kept, along with any segment
            // repeater that already has a non-zero IA. Every other line or IP coupler the core
            // lists on each segment is deleted, and the kept ids accumulate across the line's
            // segments. A segment whose repeater record still has IA 0 gets a new repeater.
            for (int area = 0; area < MaxAreas; area++)
            {
                for (int line = 0; line < MaxLines; line++)
                {
                    var idsToExcept = new HashSet<int>();
                    var cytezaLine = this.CytezaAreas[area].Lines[line];
                    if (cytezaLine.LineCoupler != null)
                    {
                        idsToExcept.Add(cytezaLine.LineCoupler.BusDevice.Id);
                    }

                    if (line == 0 && this.CytezaAreas[area].LineCoupler != null)
                    {
                        idsToExcept.Add(this.CytezaAreas[area].LineCoupler.BusDevice.Id);
                    }

                    // Check if there's a repeater in this line and register its id to the parking
                    // list
                    if (cytezaLine.LineModel != null)
                    {
                        foreach (var segment in cytezaLine.Segments)
                        {
                            var segmentRepeater = segment.Repeater?.BusDevice.PhysicalDevice as SModeDevice;
                            if (segmentRepeater != null && segmentRepeater.Ia != 0)
                            {
                                idsToExcept.Add(segment.Repeater.BusDevice.Id);
                            }
                        }

                        for (int seg = 1; seg < MaxSegments; seg++)
                        {
                            var cytezaSegment = cytezaLine.Segments[seg - 1];
                            var devicesToDelete = new List<BusDevice>();

                            foreach (var device in cytezaLine.LineModel.GetDevices(seg, BusType.TP))
                            {
                                // iterate over all couplers
                                if (BusDeviceDesigner.IsIpCoupler(device) || BusDeviceDesigner.IsLineCoupler(device))
                                {
                                    if (!idsToExcept.Contains(device.Id))
                                    {
                                        devicesToDelete.Add(device);
                                    }
                                }
                            }

                            // Remove all devices that are not assigned to the area / line / will
                            // not be used as repeaters
                            foreach (var busDevice in devicesToDelete)
                            {
                                busDevice.Delete();
                            }

                            if (cytezaSegment.Repeater != null)
                            {
                                var physicalRepeater = cytezaSegment.Repeater.BusDevice.PhysicalDevice as SModeDevice;
                                if (physicalRepeater != null && physicalRepeater.Ia == 0)
                                {
                                    // create a repeater
                                    this.CreateCoreRepeater(area, line, seg);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes IP-bus devices listed on a line's segments unless they are the line's own supply
        /// (or the area's supply when the line has none) or that segment's supply. Lines without a
        /// core line are skipped, and -1 stands in when
        /// no supply is set.
        /// </summary>
        public void UnassignedPowerSupplyCleanup()
        {
            for (int area = 0; area < MaxAreas; area++)
            {
                for (int line = 0; line < MaxLines; line++)
                {
                    var cytezaLine = this.CytezaAreas[area].Lines[line];
                    if (cytezaLine.LineModel != null)
                    {
                        int areaOneId = cytezaLine.PowerSupply?.BusDevice.Id ?? this.CytezaAreas[area].PowerSupply?.BusDevice.Id ?? -1;
                        for (int seg = 1; seg < MaxSegments; seg++)
                        {
                            int lineSegmentId = cytezaLine.Segments[seg - 1].PowerSupply?.BusDevice.Id ?? -1;
                            foreach (var device in cytezaLine.LineModel.GetDevices(seg, BusType.TP))
                            {
                                int deviceId = device.Id;
                                if (device.BusType == BusType.IP && deviceId != areaOneId && deviceId != lineSegmentId)
                                {
                                    device.Delete();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes devices from Area 0 (Area 0 => Line Prop 0 => Segment Prop 0)
        /// After this operation, Area 0 has no power supply or device
        /// </summary>
        public void RemoveDevicesFromArea0()
        {
            // Works on a copy because the loop removes items from the segment's own list. Each
            // device is re-addressed onto the installation line and returned to
            // NotAssociatedDevices; afterwards area 0 is flagged empty and its supply is deleted.
            // Consumption is not recomputed here.
            List<CytezaDevice> devices = new List<CytezaDevice>(this.CytezaAreas[0].Lines[0].Segments[0].Devices);
            Line installationLine = installation.GetLines().FirstOrDefault(l => l.Address == 0);

            if (devices.Count == 0)
            {
                return;
            }

            foreach (var device in devices)
            {
                /* Reset IA to 15.15.255 ; deletion of their physical address */
                SModeDeviceDesigner.UpdateIA(device.BusDevice, installationLine, 4, 0);
                this.CytezaAreas[0].Lines[0].Segments[0].Devices.Remove(device);
                this.AssociatedDevices.Remove(device);
                this.NotAssociatedDevices.Add(device);
            }

            CytezaAreas[0].HasParticipant = false;
            CytezaAreas[0].PowerSupply = DeleteDevice(CytezaAreas[0].PowerSupply);
        }

        public void SwapTpToIpBackbone()
        {
            foreach (var area in CytezaAreas)
            {
                if (area.LineCoupler != null)
                {
                    area.LineCoupler = this.DeleteDevice(area.LineCoupler);
                    this.CreateCoreRouter(area.Id, 0, CytezaLevel.Area);
                }
            }

            CytezaAreas[0].PowerSupply = DeleteDevice(CytezaAreas[0].PowerSupply);
            this.VerifyIpBackbone();
            this.ComputeTopologyConsumption();
        }

        /// <summary>
        /// Reverse swap: each existing area link becomes a TP line coupler. VerifyTpBackbone then
        /// restores area 0's supply and any missing couplers before loads are recomputed.
        /// </summary>
        public void SwapIpToTpBackbone()
        {
            foreach (var area in CytezaAreas)
            {
                if (area.LineCoupler != null)
                {
                    area.LineCoupler = this.DeleteDevice(area.LineCoupler);
                    this.CreateCoreCoupler(area.Id, 0, CytezaLevel.Area);
                }
            }

            this.VerifyTpBackbone();
            this.ComputeTopologyConsumption();
        }
    }
}
