/*
 * Follows a device's firmware update once the copy to the device succeeds, by reading the device's
 * update log on a repeating timer and turning each entry into updater events. Each tick reads the
 * last log item and maps its action ID and status code to a step and a result.
 * HandleFailedUpdateStep can downgrade or end known failures, and other steps advance according to
 * device type. When the device stops answering or restarts its IP CPU, LookForNewIpOfDevice
 * searches by MAC and moves the device to its new IP.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Communication;
using lanleLor.Ip.Interfaces;
using lanleLor.Ip.IPRS30;
using lanleLor.Utils;

namespace lanleLor.Ip.Devices.FirmwareUpdaters
{
    internal class XmlRpcFirmwareUpdaterWithPooling : XmlRpcFirmwareUpdater
    {
        /// <summary>
        /// Set while a tick is processing the log, so a tick that fires during a slow one returns
        /// at once instead of queueing on the lock.
        /// </summary>
        private bool _updateLogIsBeingUpdated;
        /// <summary>
        /// Milliseconds between log reads, because it is used as a System.Timers.Timer interval.
        /// </summary>
        private const int DefaultCheckUpdateLogInterval = 7000;
        private System.Timers.Timer _updateLogCheckTimer;
        private bool _deviceFound;
        /// <summary>
        /// Set once a new IP is found while the stored step is RestartingIpCpu. Nothing here clears
        /// it, so later RestartingIpCpu ticks stop searching.
        /// </summary>
        private bool _ipAddressHasBeenUpdatedDuringIpCpuRestart;
        /// <summary>
        /// SearchLock guards only the search-running flag, and UpdateUpdaterStateLock serialises
        /// log processing across timer ticks.
        /// </summary>
        private readonly object SearchLock = new object();
        private readonly object UpdateUpdaterStateLock = new object();
        /// <summary>
        /// Starts with one free slot, and DiscovererDeviceDiscovered releases it on each MAC match.
        /// </summary>
        private readonly SemaphoreSlim _waitForNewIpSemaphore = new SemaphoreSlim(1);
        private readonly IDiscoveryService _discoveryService;

        /// <summary>
        /// Read only when StartUpdateLogMonitor creates the timer, so a change affects the next
        /// monitor and not one already running.
        /// </summary>
        protected internal int CheckUpdateLogInterval { get; set; }
        /// <summary>
        /// Counts successful log reads since the monitor last started, and each read item is
        /// stamped with it as ReadNumber.
        /// </summary>
        private int _numberOfChecksOfUpdateLog;

        private bool _searchForDeviceIsRunning;

        /// <summary>
        /// Locked accessors make the flag set on one timer thread visible to ticks running on other
        /// threads.
        /// </summary>
        private bool SearchForDeviceIsRunning
        {
            get { lock (SearchLock) { return _searchForDeviceIsRunning; } }
            set { lock (SearchLock) { _searchForDeviceIsRunning = value; } }
        }

        public XmlRpcFirmwareUpdaterWithPooling(IOperationsFactory xxOperationsFactory, ISleepService sleepService, IDiscoveryService discoveryService, IBranding branding, UpdateStepsMetadata updateStepsMetadata)
            : base(xxOperationsFactory, sleepService, branding, updateStepsMetadata)
        {
            _discoveryService = discoveryService;
            CheckUpdateLogInterval = DefaultCheckUpdateLogInterval;
        }

        /// <summary>
        /// Stops polling after the base class records the IP CPU result. The monitor must have been
        /// started first, since the timer field is null until then.
        /// </summary>
        public override int UpdateIpCpuFinished(int result)
        {
            var returnResult = base.UpdateIpCpuFinished(result);

            StopUpdateLogMonitor();

            return returnResult;
        }

        /// <summary>
        /// The base event is raised first, and polling starts only once the copy to the device
        /// succeeds. A second successful copy event builds a new timer in place of the old one.
        /// </summary>
        protected override void OnFirmwareUpdateEvent(FirmwareUpdateStep firmwareUpdateEvent, FirmwareUpdateActionResult result, string customMessage = null)
        {
            base.OnFirmwareUpdateEvent(firmwareUpdateEvent, result, customMessage);
            if (firmwareUpdateEvent == FirmwareUpdateStep.CopyFirmwareToIpr && result == FirmwareUpdateActionResult.Succeeded)
            {
                StartUpdateLogMonitor();
            }
        }

        private void StartUpdateLogMonitor()
        {
            _numberOfChecksOfUpdateLog = 0;

            // The timer repeats every interval and raises Elapsed on a pool thread, so ticks can
            // overlap.
            _updateLogCheckTimer = new System.Timers.Timer(CheckUpdateLogInterval);

            _updateLogCheckTimer.Elapsed += (sender, args) =>
            {
                try
                {
                    if (_updateLogIsBeingUpdated)
                    {
                        return;
                    }
                    lock (UpdateUpdaterStateLock)
                    {
                        _updateLogIsBeingUpdated = true;
                        try
                        {
                            UpdateFirmwareUpdaterStatusUsingUpdateLog();
                        }
                        finally
                        {
                            _updateLogIsBeingUpdated = false;
                        }
                    }
                }
                catch (CookComputing.XmlRpc.XmlRpcException xre)
                {
                    // XML-RPC faults escape UpdateFirmwareUpdaterStatusUsingUpdateLog, which only
                    // catches WebException, and are treated here as a communication timeout. Any
                    // IP search then blocks this tick until it ends.
                    Logger.LogError(xre, $"{xre.Message}");
                    DeviceToBeUpdated.ReportCommunicationTimeout();
                    if (DeviceToBeUpdated.NeedsIpUpdate)
                    {
                        Logger.LogInfo($"Device {DeviceToBeUpdated?.DeviceType} with IP address " +
                                   $"{DeviceToBeUpdated?.IPAddress} does not respond. Trying " +
                                   $"to update its IP address.");

                        OnPotentialOutOfDateIPAddressOfUpdatedDevice(DeviceToBeUpdated);

                        LookForNewIpOfDevice().Wait();
                    }
                }
            };
            _updateLogCheckTimer.Start();
        }

        private void StopUpdateLogMonitor()
        {
            // StartUpdateLogMonitor must create a new timer before polling can resume.
            _updateLogCheckTimer.Stop();
            _updateLogCheckTimer.Dispose();
        }

        private UpdateLog ReadLastUpdateLogItemFromDevice()
        {
            // Tries up to three reads, sleeping 10 seconds after each one that yields no last
            // item. A silent device therefore holds the tick for at least 30 seconds before null
            // is returned.
            for (int i = 0; i < 3; i++)
            {
                // Each attempt gets fresh firmware operations from the device and asks for its
                // last update log.
                var updateLog = new UpdateLog(DeviceToBeUpdated.CreateFirmwareOperations().GetLastUpdateLog());
                if (updateLog.GetLastUpdateLogItem() != null)
                {
                    return updateLog;
                }
                Logger.LogWarning($"Failed to read update log from device {DeviceToBeUpdated.DeviceType} (IP Address: {DeviceToBeUpdated.IPAddress}), attempt {i}/{3}.");
                Thread.Sleep(TimeSpan.FromSeconds(10));
            }

            return null;
        }

        /// <summary>
        /// Settles the result of a logged step. A failure in TransferEtsParameters or
        /// DownloadComplete becomes a success plus a user warning. CopyFirmwareToIpr with
        /// FirmwareFileIncompatible ends the whole update as successful whatever the incoming
        /// result. Any other failure gets its text from UpdateStepsMetadata and stops polling.
        /// Otherwise the result passes through with message null.
        /// </summary>
        private FirmwareUpdateActionResult HandleFailedUpdateStep(FirmwareUpdateActionResult updateActionResult, int action, int statusCode, out string message)
        {
            message = null;

            if (updateActionResult == FirmwareUpdateActionResult.Failed && (action == (int)FirmwareUpdateStep.TransferEtsParameters || action == (int)FirmwareUpdateStep.DownloadComplete))
            {
                AddMessage(new MessageWithLevel
                {
                    MessageLevel = MessageLevel.Warning,
                    Message = "Warning: ETS Parameters in the device could not be restored. Please use the ETS and download the application program into the device."
                });

                Logger.LogWarning("Warning reported during action {0}. Warning: {1}", action, UpdateStepsMetadata.GetMessage(action, statusCode));

                return FirmwareUpdateActionResult.Succeeded;
            }

            //Return succeeded because user doesn't need to know. (During factory configuration installation process)
            if (action == (int)FirmwareUpdateStep.CopyFirmwareToIpr && statusCode == (int)FirmwareUpdateStatusCode.FirmwareFileIncompatible)
            {
                Logger.LogWarning($"Trying to upload incompatible firmware {CurrentlyUsedFirmware.FileName} to device {DeviceToBeUpdated.DeviceType}. Stopping firmware update and assuming it was successfull.");
                // State is set before the finished event, so handlers already see the update as
                // completed.
                FirmwareUpdaterState = FirmwareUpdaterState.CompletedWithSuccess;
                OnFirmwareUpdateHasFinishedEvent(statusCode);
                return FirmwareUpdateActionResult.Succeeded;
            }

            if (updateActionResult == FirmwareUpdateActionResult.Failed)
            {
                message = UpdateStepsMetadata.GetMessage(action, statusCode);
                StopUpdateLogMonitor();
            }

            return updateActionResult;
        }

        /// <summary>
        /// Runs one poll under the state lock, with checks in this order: finished updater, step
        /// timeout, unreadable log. The timeout and unreadable-log checks each report failure and
        /// stop the timer before any device data is used.
        /// </summary>
        private void UpdateFirmwareUpdaterStatusUsingUpdateLog()
        {
            try
            {
                if (UpdaterHasFinishedItsJob)
                {
                    Logger.LogWarning(
                        $"Firmware updater for {DeviceToBeUpdated?.IPAddress} is done but pooling timer is still working");
                    return;
                }

                // Compares how long the stored step has run with its allowed maximum, both kept by
                // the base class.
                if (CurrentStepDuration > CurrentStepMaximumDuration)
                {
                    FirmwareUpdaterState = FirmwareUpdaterState.Timeout;
                    OnFirmwareUpdateEvent(CurrentFirmwareUpdateStep, FirmwareUpdateActionResult.Failed, $"Timeout during {CurrentFirmwareUpdateStep}");
                    StopUpdateLogMonitor();
                    Logger.LogDebug(null,
                        $"Timeout occuret when updating device {DeviceToBeUpdated.DeviceType} (IP: {DeviceToBeUpdated.IPAddress}), current step: {CurrentFirmwareUpdateStep}, current step duration (in seconds): {CurrentStepDuration.TotalSeconds}");

                    return;
                }

                var updateLog = ReadLastUpdateLogItemFromDevice();
                if (updateLog == null)
                {
                    StopUpdateLogMonitor();
                    OnFirmwareUpdateEvent(
                        CurrentFirmwareUpdateStep,
                        FirmwareUpdateActionResult.Failed,
                        $"Failed to read update log from device {DeviceToBeUpdated.DeviceType} (IP Address: {DeviceToBeUpdated.IPAddress})");
                    return;
                }

                var firmwareUpdateState = updateLog.GetLastUpdateLogItem();

                if (firmwareUpdateState != null)
                {
                    // A readable item means the device answers again, so availability goes back to
                    // true and its timeout timer is reset.
                    OnXmlRpcInterfaceAvailabilityChanged(true);

                    DeviceToBeUpdated.ResetCommunicationTimeoutsTimer();
                    // For example, the fourth successful read since the monitor started gets
                    // ReadNumber 4.
                    firmwareUpdateState.ReadNumber = ++_numberOfChecksOfUpdateLog;

                    OnUpdateLogRead(updateLog);

                    var firmwareUpdateEvent = (FirmwareUpdateStep) firmwareUpdateState.ActionId;
                    Logger.LogDebug(null, $"Current update step of device {DeviceToBeUpdated?.DeviceType} (IP: {DeviceToBeUpdated?.IPAddress}, MAC: {DeviceToBeUpdated?.MAC?.ToString() }): {firmwareUpdateEvent}");

                    // Status code 0 is the only success. An entry with status 5 starts as Failed,
                    // before HandleFailedUpdateStep may change that.
                    var firstNonSuccesfullGeneralResult = firmwareUpdateState.StatusCode == 0 ? FirmwareUpdateActionResult.Succeeded : FirmwareUpdateActionResult.Failed;

                    string message;
                    firstNonSuccesfullGeneralResult = HandleFailedUpdateStep(firstNonSuccesfullGeneralResult, firmwareUpdateState.ActionId, firmwareUpdateState.StatusCode, out message);

                    if (firstNonSuccesfullGeneralResult == FirmwareUpdateActionResult.Failed)
                    {
                        // The assignment inside the call stores the failing step before the event
                        // is raised.
                        OnFirmwareUpdateEvent(CurrentFirmwareUpdateStep = firmwareUpdateEvent, firstNonSuccesfullGeneralResult, message);
                        return;
                    }

                    //Special case because when device is restarting it can have new IP address
                    if (firmwareUpdateEvent != FirmwareUpdateStep.RestartingIpCpu && firmwareUpdateEvent != FirmwareUpdateStep.CancellingUpdate)
                    {
                        // Other steps advance to the step that follows them for this device type,
                        // while RestartingIpCpu and CancellingUpdate stay as logged.
                        firmwareUpdateEvent = firmwareUpdateEvent.NextState(DeviceToBeUpdated.DeviceType);
                    }

                    // When the resulting step is RestartingIpCpu and no new IP has been found for
                    // it yet, the tick waits 5 seconds, announces a possibly stale address and
                    // searches by MAC, blocking until the search ends. The stored step is not
                    // changed in this branch.
                    if (firmwareUpdateEvent == FirmwareUpdateStep.RestartingIpCpu &&
                        !_ipAddressHasBeenUpdatedDuringIpCpuRestart)
                    {
                        Thread.Sleep(5000);
                        OnPotentialOutOfDateIPAddressOfUpdatedDevice(DeviceToBeUpdated);

                        LookForNewIpOfDevice().Wait();
                    }
                    else if (CurrentFirmwareUpdateStep == FirmwareUpdateStep.IpCpuUpdateFinished)
                    {
                        // The condition tests the step stored on an earlier tick, so completion is
                        // handled on the tick after IpCpuUpdateFinished became current.
                        // UpdateIpCpuFinished then stops the timer, and progress is set to 100.
                        OnFirmwareUpdateEvent(CurrentFirmwareUpdateStep = firmwareUpdateEvent, firstNonSuccesfullGeneralResult, null);
                        UpdateIpCpuFinished(firmwareUpdateState.StatusCode);
                        UpdateProgress(100, string.Empty);
                    }
                    else
                    {
                        OnFirmwareUpdateEvent(CurrentFirmwareUpdateStep = firmwareUpdateEvent, firstNonSuccesfullGeneralResult, message);
                    }
                }
                else
                {
                    // The log had no last item, so its status message becomes the failure text and
                    // polling stops.
                    var lastMessage = updateLog.StatusMessage;
                    StopUpdateLogMonitor();
                    OnFirmwareUpdateEvent(CurrentFirmwareUpdateStep, FirmwareUpdateActionResult.Failed, lastMessage);
                }
            }
            catch (WebException ex)
            {
                // A failed HTTP read marks the XML-RPC interface unavailable and counts a timeout.
                // NeedsIpUpdate, kept by the device, then decides whether to search for a new IP.
                var errorMessage =
                    $"Failed to read update log from device {DeviceToBeUpdated.DeviceType} (IP address: {DeviceToBeUpdated.IPAddress})";
                Logger.LogWarning(errorMessage);
                Logger.LogError(ex, errorMessage);
                OnXmlRpcInterfaceAvailabilityChanged(false);
                DeviceToBeUpdated.ReportCommunicationTimeout();
                if (DeviceToBeUpdated.NeedsIpUpdate)
                {
                    Logger.LogInfo($"Device {DeviceToBeUpdated?.DeviceType} with IP address " +
                                   $"{DeviceToBeUpdated?.IPAddress} does not respond. Trying " +
                                   $"to update its IP address.");

                    OnPotentialOutOfDateIPAddressOfUpdatedDevice(DeviceToBeUpdated);

                    LookForNewIpOfDevice().Wait();
                }
            }
        }

        /// <summary>
        /// Runs at most one search at a time, since a running search makes other callers return at
        /// once. Up to three Search calls, each given 15000, are made, and the first result whose
        /// MAC matches moves the device to the found IP. The finally block clears both flags, so
        /// every call that gets past the first check ends with _deviceFound false.
        /// </summary>
        private async Task LookForNewIpOfDevice()
        {
            if (SearchForDeviceIsRunning)
            {
                return;
            }
            try
            {
                Logger.LogInfo($"Searching for device {DeviceToBeUpdated.DeviceType} with current IP address {DeviceToBeUpdated.IPAddress} and MAC {DeviceToBeUpdated.MAC}");

                SearchForDeviceIsRunning = true;

                // DiscovererDeviceDiscovered can set _deviceFound. In that case the search is
                // skipped, and the finally block still clears the flag.
                if (_deviceFound)
                {
                    return;
                }

                for (int i = 0; i < 3; i++)
                {
                    var newDeviceIp = await _discoveryService.Search(DeviceToBeUpdated.MAC, 15000);
                    // A null result or a different MAC counts as a miss, and the loop tries again.
                    if (newDeviceIp != null && newDeviceIp.MAC.Equals(DeviceToBeUpdated.MAC))
                    {
                        Logger.LogInfo($"Found new IP address of device {DeviceToBeUpdated.DeviceType} (MAC: {DeviceToBeUpdated.MAC}, Old IP: {DeviceToBeUpdated.IPAddress})");
                        _deviceFound = true;
                        if (CurrentFirmwareUpdateStep == FirmwareUpdateStep.RestartingIpCpu)
                        {
                            _ipAddressHasBeenUpdatedDuringIpCpuRestart = true;
                        }
                        DeviceToBeUpdated.UpdateIpOfDevice(newDeviceIp.IPAddress);
                        return;
                    }
                    Logger.LogWarning($"Failed to find new IP address of device {DeviceToBeUpdated.DeviceType} (MAC: {DeviceToBeUpdated.MAC}, Old IP: {DeviceToBeUpdated.IPAddress})");
                }
            }
            finally
            {
                _deviceFound = false;
                SearchForDeviceIsRunning = false;
            }
        }

        /// <summary>
        /// Devices with another MAC are logged and ignored. A match does the same updates as a
        /// successful search and also releases _waitForNewIpSemaphore.
        /// </summary>
        private void DiscovererDeviceDiscovered(object sender, IIPDevice device)
        {
            if (!device.MAC.Equals(DeviceToBeUpdated.MAC))
            {
                Logger.LogInfo($"Looking for: {DeviceToBeUpdated.IPAddress} {DeviceToBeUpdated.MAC}, but discovered {device.MAC}, {device.IPAddress}, {device.DeviceType}, ignoring it.");
                return;
            }

            _deviceFound = true;
            _waitForNewIpSemaphore.Release();
            if (CurrentFirmwareUpdateStep == FirmwareUpdateStep.RestartingIpCpu)
            {
                _ipAddressHasBeenUpdatedDuringIpCpuRestart = true;
            }
            Logger.LogInfo($"When loooking for IP address of device with MAC {DeviceToBeUpdated.MAC} found device {device.DeviceType} ({device.IPAddress}, {device.MAC})");
            DeviceToBeUpdated.UpdateIpOfDevice(device.IPAddress);
        }
    }
}
