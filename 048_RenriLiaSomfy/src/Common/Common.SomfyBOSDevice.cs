/*
 * Node that mirrors one gateway device. It exposes the device URL and availability as observable
 * properties and passes incoming state data to every SomfyValueBase node below it in the tree.
 * UpdateValues applies a full device record from a device list. HandleEvent applies one pushed
 * event. DeviceExecuteAsync sends a command up to the parent Somfy node. Each setter raises
 * OnPropertyChanged, so changes reach the node host.
 */
using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.Node.Object;
using RenriLia.Somfy.Driver.JSONClasses;
using RenriLia.Somfy.Values;

namespace RenriLia.Somfy.Common;
[Serializable]
[NodeInfo(Icon = @"SomfyDevice.svg")]
public class SomfyBOSDevice : NodeBase
{
    public SomfyBOSDevice()
    {
    }

    public SomfyBOSDevice(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
    {
    }

    private string? mDeviceURL;
    [NodeSetting(ReadOnly = true, DisplayName = @"Device URL")]
    public string? DeviceURL
    {
        get => mDeviceURL;
        set
        {
            mDeviceURL = value;
            OnPropertyChanged();
        }
    }

    private bool mAvailable;

    [NodeValue(ReadOnly = true)]
    public bool Available
    {
        get => mAvailable;
        set
        {
            mAvailable = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Only fields present in the record are applied, and a null field leaves the current value
    /// untouched. Attributes, then states, are handed to every descendant value node.
    /// </summary>
    public void UpdateValues(SomfyDevice device)
    {
        if (device.DeviceURL != null) DeviceURL = device.DeviceURL;
        if (device.Available != null) Available = device.Available.Value;
        if (device.Attributes != null) Host.GetDescendantsNodeObjectsOfType<SomfyValueBase>().ToList()
            .ForEach(x => x.UpdateValuesFromAttributes(device.Attributes));
        if (device.States != null)
            Host.GetDescendantsNodeObjectsOfType<SomfyValueBase>().ToList()
                .ForEach(x => x.UpdateValues(device.States));
    }

    /// <summary>
    /// Dispatches on the event name, and names not matched here are ignored. A state-change event
    /// without DeviceStates changes nothing.
    /// </summary>
    public void HandleEvent(SomfyEvent eventData)
    {
        if (eventData.Name == @"DeviceAvailableEvent") Available = true;
        else if (eventData.Name == @"DeviceUnavailableEvent") Available = false;
        else if (eventData.Name == @"DeviceStateChangedEvent")
        {
            if (eventData.DeviceStates != null)
            {
                Host.GetDescendantsNodeObjectsOfType<SomfyValueBase>().ToList()
                    .ForEach(x => x.UpdateValues(eventData.DeviceStates));
            }
        }
        else if (eventData.Name == @"CommandExecutionStateChangedEvent")
        {
            // Only command executions whose state is FAILED are logged, with the command name,
            // this node's name and the failure type.
            if (eventData?.State == @"FAILED")
            {
                WriteDebug(BOSCommon.Log.Data.DebugLogSourceType.Error,
                    $@"Command {eventData.CommandName} for device {Host.Name}: {eventData.FailureType}");
            }
        }
    }

    public async Task DeviceExecuteAsync(string commandName, params object[] parameters)
    {
        // The cast expects a Somfy ancestor. Host.Name becomes the execution label, and DeviceURL
        // addresses the device.
        var parentSomfy = (Somfy)Host.GetParentObject(typeof(Somfy));
        await parentSomfy.DeviceExecuteAsync(DeviceURL, Host.Name, commandName, parameters);
    }
}
