/*
 * Scans an installation for commissioning problems in four separate passes: devices, links,
 * parameters, and wireless devices that have no controller. Each pass returns a new list of detail
 * records. Each record points at the model objects involved and at one of the shared
 * DesignAndPanelError instances held here, so callers can group or filter results by ErrorType and
 * Critical. The link pass also deletes some incomplete links from the installation before it
 * reports, so running it changes what later passes see.
 */
using System.Collections.Generic;
using System.Linq;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.ParameterTypes;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.Services.Commissioning
{
    public class DesignAndPanelStatusCheckingManager : IDesignAndPanelStatusCheckingManager
    {
        /// <summary>
        /// Every record this manager produces shares these instances. Changing Critical on one of
        /// these public fields changes it for all results already reported. Unlinked loads and
        /// unlinked devices are the only non-critical kinds.
        /// </summary>
        public DesignAndPanelError UnlinkedLoadError = new DesignAndPanelError(DesignAndPanelError.DesignAndPanelErrorType.UnlinkedLoad, false);
        public DesignAndPanelError UnlinkedDeviceWarning = new DesignAndPanelError(DesignAndPanelError.DesignAndPanelErrorType.UnlinkedDevice, false);
        public DesignAndPanelError UnconnectedLoadError = new DesignAndPanelError(DesignAndPanelError.DesignAndPanelErrorType.UnconnectedLoad, true);
        public DesignAndPanelError IncompatibleLinkError = new DesignAndPanelError(DesignAndPanelError.DesignAndPanelErrorType.IncompatibleLink, true);
        public DesignAndPanelError IncompleteLinkError = new DesignAndPanelError(DesignAndPanelError.DesignAndPanelErrorType.IncompleteLink, true);
        public DesignAndPanelError ValueOutOfRangeError = new DesignAndPanelError(DesignAndPanelError.DesignAndPanelErrorType.ValueOutOfRange, true);
        public DesignAndPanelError MissingControllerError = new DesignAndPanelError(DesignAndPanelError.DesignAndPanelErrorType.MissingController, true);

        public IList<DevicesErrorDetails> CheckDesignAndPanelsDevices(Installation installation)
        {
            var errorDetails = new List<DevicesErrorDetails>();
            // A null installation yields an empty list instead of an exception.
            if (installation == null)
            {
                return errorDetails;
            }

            var loads = installation.GetDevices(DeviceType.Load);
            var lines = installation.GetDevices(DeviceType.BusDevice);

            // Load ids from the designer are matched back to load devices by Id. If no load has
            // that id, the record is still added with a null Device.
            var unlinkedLoads = InstallationDesigner.CheckPowerLinked(installation);
            foreach (var unlinkedLoadId in unlinkedLoads)
            {
                var unlinkedLoad = loads.FirstOrDefault(l => l.Id.Equals(unlinkedLoadId));
                errorDetails.Add(new DevicesErrorDetails { Device = unlinkedLoad, Error = UnlinkedLoadError });
            }

            var busDevices = lines.Cast<BusDevice>();
            foreach (var busDevice in busDevices)
            {
                // Only twisted-pair bus devices with no links are flagged, and line and IP
                // couplers are skipped. This is a warning kind, not a critical one.
                if (busDevice.GetLinks().Count == 0 && busDevice.BusType == BusType.Tp &&
                    !BusDeviceDesigner.IsLineCoupler(busDevice) && !BusDeviceDesigner.IsIpCoupler(busDevice))
                {
                    errorDetails.Add(new DevicesErrorDetails { Device = busDevice, Error = UnlinkedDeviceWarning });
                }
            }

            // A load can be reported twice, once as unlinked and once as unconnected, because the
            // two checks run independently.
            var unconnectedLoads = InstallationDesigner.CheckPowerConnected(installation);
            foreach (var unconnectedLoadId in unconnectedLoads)
            {
                var unconnectedLoad = loads.FirstOrDefault(l => l.Id.Equals(unconnectedLoadId));
                errorDetails.Add(new DevicesErrorDetails { Device = unconnectedLoad, Error = UnconnectedLoadError });
            }

            return errorDetails;
        }

        public IList<LinksErrorDetails> CheckDesignAndPanelsLinks(Installation installation)
        {
            var errorDetails = new List<LinksErrorDetails>();
            if (installation == null)
            {
                return errorDetails;
            }

            // Before reporting, an incomplete link is deleted from its domain when none of its
            // external members has a function other than System. So a link with no external
            // members, or whose members all have null or System functions, is removed. For
            // example, a link whose only external member has a System function is deleted, while
            // one that also has a non-System function is kept and reported below.
            foreach (var incompleteLink in InstallationDesigner.CheckLinkComplete(installation))
            {
                var domain = incompleteLink.Domain;
                if (domain != null)
                {
                    var controllers = incompleteLink.GetMembers(FunctionType.External);
                    var isIncompleteDueToController = true;
                    foreach (var controller in controllers)
                    {
                        var function = controller.Function;
                        if (function != null && function.FunctionType != FunctionType.System)
                        {
                            isIncompleteDueToController = false;
                        }
                    }
                    if (isIncompleteDueToController)
                    {
                        var toBeRemovedLink = domain.GetLinks().FirstOrDefault(l => l.Id == incompleteLink.Id);
                        if (toBeRemovedLink != null)
                        {
                            LinkDesigner.DeleteLink(domain, toBeRemovedLink);
                        }
                    }
                }
            }
            
            foreach (var x in InstallationDesigner.CheckFunctionCompatible(installation))
            {
                errorDetails.Add(new LinksErrorDetails { Function = x.Item1, Link = x.Item2, Error = IncompatibleLinkError });
            }

            // CheckLinkComplete runs a second time so that only links that survived the deletions
            // above are reported. Incompatible links come first in the list, and incomplete ones
            // carry no Function.
            foreach (var l in InstallationDesigner.CheckLinkComplete(installation))
            {
                errorDetails.Add(new LinksErrorDetails { Function = null, Link = l, Error = IncompleteLinkError });
            }

            return errorDetails;
        }

        public IList<ParametersErrorDetails> CheckParamaters(Installation installation)
        {
            var errorDetails = new List<ParametersErrorDetails>();
            if (installation == null)
            {
                return errorDetails;
            }

            // Only Panel domains are scanned, and default(BusType), the enum's zero value, is
            // passed as the bus type filter.
            var domains = installation.GetPanels(DomainType.Panel);
            foreach (var domain in domains)
            {
                var devices = domain.GetBusDevices(default(BusType));
                foreach (var device in devices)
                {
                    var functions = device.GetFunctions();
                    foreach (var function in functions)
                    {
                        var parameters = function.GetParameters(true);
                        foreach (var parameter in parameters)
                        {
                            var definition = parameter.Definition;
                            // Only range parameters in decimal format are checked; parameters of
                            // any other type are never reported.
                            if (definition.Type != null && definition.Type.Type == ParameterTypeType.Range && definition.Type.RangeParameter.Format == DataFormat.Dec)
                            {
                                var min = definition.Type.RangeParameter.Min;
                                var max = definition.Type.RangeParameter.Max;
                                // A value is out of range when it is empty, cannot be parsed as a
                                // double in the current culture, or lies outside min to max
                                // inclusive. For example, with min 0 and max 100, "100" passes
                                // while "150", "" and "abc" are reported.
                                var isNumber = double.TryParse(parameter.Value, out var numericValue);
                                if (string.IsNullOrEmpty(parameter.Value) || !isNumber || numericValue < min || numericValue > max)
                                {
                                    errorDetails.Add(new ParametersErrorDetails
                                    {
                                        Domain = domain, Device = device, Function = function, Parameter = parameter,
                                        Min = min, Max = max, Error = ValueOutOfRangeError
                                    });
                                }
                            }
                        }
                    }
                }
            }

            return errorDetails;
        }

        public IList<ZigbeeErrorDetails> CheckZigbeeDevices(Installation installation)
        {
            var errorDetails = new List<ZigbeeErrorDetails>();
            if (installation == null)
            {
                return errorDetails;
            }

            var devices = installation.GetDevices(DeviceType.BusDevice).Cast<BusDevice>();

            // Wireless devices are flagged only when the installation has no Hybrid bus device at
            // all. A single Hybrid device anywhere clears every Zigbee device.
            if (!devices.Any(d => d.BusType == BusType.Hybrid))
            {
                foreach (var device in devices)
                {
                    if (device.BusType == BusType.Zigbee)
                    {
                        errorDetails.Add(new ZigbeeErrorDetails() {Device = device, Error = MissingControllerError});
                    }
                }
            }

            return errorDetails;
        }
    }
}
