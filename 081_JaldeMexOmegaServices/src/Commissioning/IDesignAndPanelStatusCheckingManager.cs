/*
 * Runs four separate checks on an Installation (devices, links, parameters and Zigbee devices),
 * each returning its own list of error-detail records.
 */
using Welsaria.Omega.Core.Model;
using System.Collections.Generic;

namespace JaldeMex.Omega.Services.Commissioning
{
    public interface IDesignAndPanelStatusCheckingManager
    {
        IList<DevicesErrorDetails> CheckDesignAndPanelsDevices(Installation installation);
        IList<LinksErrorDetails> CheckDesignAndPanelsLinks(Installation installation);
        IList<ParametersErrorDetails> CheckParamaters(Installation installation);
        IList<ZigbeeErrorDetails> CheckZigbeeDevices(Installation installation);
    }
}
