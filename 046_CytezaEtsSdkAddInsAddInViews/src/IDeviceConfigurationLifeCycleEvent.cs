/*
 * A callback that receives a reason value and the affected devices for an operation that touches
 * those devices.
 */
using Cyteza.Ets.Sdk.Project;
using System.Collections.Generic;

namespace Cyteza.Ets.Sdk.AddIns.AddInViews
{
    [Properties.PublicAPI]
    public interface IDeviceConfigurationLifeCycleEvent
    {
        void OnDeviceAffectingOperationIsStarting(DcaLifeCycleEventReasons reason, IEnumerable<Device> affectedDevices);
    }
}
