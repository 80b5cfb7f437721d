/*
 * Runs a firmware update of one device over its XML-RPC firmware interface and reports progress
 * through events. StartUpdate sets the manufacturer code, then calls StartUpdate on the device
 * proxy synchronously. Only on success does it start a background task that waits five seconds and
 * then uploads the image in 60000-byte chunks, one TransferFile call per chunk. Later results from
 * the device arrive through the IIprs3NotificationReceiver methods, and UpdateIpCpuFinished sets
 * the final state. Step, timing and progress counters are instance fields shared by the calling
 * thread and the upload task, so one instance runs one update at a time.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using lanleLor.Ip.Firmware.Firmwares;
using lanleLor.Ip.IPRS30;
using lanleLor.Ip.IPRS30.Interfaces;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Logger;
using lanleLor.Ip.IPRS30.Types;
using lanleLor.Ip.Communication;
using lanleLor.Utils;

namespace lanleLor.Ip.Devices.FirmwareUpdaters
{
    public class XmlRpcFirmwareUpdater : IXmlRpcFirmwareUpdater, IIprs3NotificationReceiver
    {
        /// <summary>
        /// Fixed part of the progress denominator; StartUpdate adds one step per firmware chunk to
        /// it.
        /// </summary>
        private const int InitialNumberOfUpdaterSteps = 13;
        private const int MaxNumberOfTries = 5;
        /// <summary>
        /// Bytes per TransferFile call and the divisor for the chunk count, so a 130000-byte image
        /// needs 3 calls of 60000, 60000 and 10000 bytes.
        /// </summary>
        public const int FirmwareChunkSize = 60000;

        private readonly FirmwareUpdateNotificationDecoder _firmwareUpdateNotificationDecoder
            = new FirmwareUpdateNotificationDecoder();

        /// <summary>
        /// Counts UpdateProgress() calls since StartUpdate. The value is read before it is
        /// incremented, so the first report is 0%.
        /// </summary>
        private int _numberOfExecutedUpdaterSteps;
        private int _totalNumberOfUpdaterSteps;

        protected readonly Logger Logger = Logger.GetLogger();
        /// <summary>
        /// Cleared by StartUpdate and set by UpdateIpCpuFinished or
        /// OnFirmwareUpdateHasFinishedEvent.
        /// </summary>
        protected bool UpdaterHasFinishedItsJob;
        protected IUpdateableDevice DeviceToBeUpdated;

        private readonly Iprs3NotificationReceiverService _iprs3NotificationReceiver;
        private readonly ISleepService _sleepService;
        private readonly IBranding _branding;
        protected readonly UpdateStepsMetadata UpdateStepsMetadata;

        private FirmwareUpdateStep _currentFirmwareUpdateStep;
        /// <summary>
        /// Set by StartUpdate and whenever CurrentFirmwareUpdateStep really changes;
        /// CurrentStepDuration measures from this time.
        /// </summary>
        private DateTime _lastFirmwareUpdateStepChange;

        public event EventHandler<FirmwareUpdateEventArgs> FirmwareUpdaterEvent;
        public event EventHandler<UpdateEventArgs> UpdateEcuFinishedEvent;
        public event EventHandler<UpdateEventArgs> UpdateIpCpuFinishedEvent;
        public event EventHandler<UpdateEventArgs> FirmwareUpdaterHasFinishedEvent;
        public event EventHandler<UpdateProgressEventArgs> SetUpdateProgressEvent;
        public event EventHandler<UpdateLogReadEventArgs> UpdateLogReadEvent;
        public event EventHandler<bool> XmlRpcInterfaceAvailabilityChanged;
        public event EventHandler IPAddressOfUpdatedDeviceMayBeOutOfDateEvent;

        public void OnXmlRpcInterfaceAvailabilityChanged(bool isAvailable)
        {
            var handler = XmlRpcInterfaceAvailabilityChanged;
            if (handler != null)
            {
                handler(this, isAvailable);
            }
        }

        public IFirmware CurrentlyUsedFirmware { get; private set; }

        public FirmwareUpdaterState FirmwareUpdaterState { get; protected set; }

        public FirmwareUpdateStep CurrentFirmwareUpdateStep

        {
            get { return _currentFirmwareUpdateStep; }
            protected set
            {
                // Only a real change moves the timestamp. Assigning CopyFirmwareToIpr again for
                // each chunk therefore times the whole copy, not the latest chunk.
                if (_currentFirmwareUpdateStep == value)
                    return;
                _currentFirmwareUpdateStep = value;
                _lastFirmwareUpdateStepChange = DateTime.Now;
            }
        }

        public TimeSpan CurrentStepDuration
        {
            get { return DateTime.Now.Subtract(_lastFirmwareUpdateStepChange); }
        }

        public TimeSpan CurrentStepMaximumDuration
        {
            // Steps without a timeout entry give TimeSpan.Zero here.
            get { return TimeSpan.FromMilliseconds(UpdateStepsMetadata.GetTimeout(CurrentFirmwareUpdateStep)); }
        }

        /// <summary>
        /// AddMessage adds to this collection on the dispatcher thread, while StartUpdate clears it
        /// on the calling thread.
        /// </summary>
        public ObservableCollection<MessageWithLevel> FirmwareUpdaterMessages { get; } =
            new ObservableCollection<MessageWithLevel>();

        public XmlRpcFirmwareUpdater(IOperationsFactory xxOperationsFactory,
            ISleepService sleepService, IBranding branding, UpdateStepsMetadata updateStepsMetadata)
        {
            UpdateStepsMetadata = updateStepsMetadata;
            _iprs3NotificationReceiver = new Iprs3NotificationReceiverService(this);
            _sleepService = sleepService;
            _branding = branding;
        }

        private int CreateSessionId()
        {
            // Casting Ticks to int in the default unchecked context keeps only the low 32 bits, so
            // the id can be negative. The same id is passed to the device's StartUpdate and to
            // every chunk upload of the session.
            return (int) DateTime.Now.Ticks;
        }

        protected virtual void OnFirmwareUpdateEvent(FirmwareUpdateStep firmwareUpdateStep,
            FirmwareUpdateActionResult result, string customMessage = null)
        {
            // A caller-supplied message takes precedence; otherwise the decoder's text for the
            // step is used. An empty result is only logged, and the event is still raised.
            var message = customMessage ?? _firmwareUpdateNotificationDecoder.DecodeMessage(firmwareUpdateStep);
            if (string.IsNullOrEmpty(message))
                Logger.LogWarning($"Failed to decode {firmwareUpdateStep}");

            var handler = FirmwareUpdaterEvent;
            if (handler != null)
            {
                handler(
                    this,
                    new FirmwareUpdateEventArgs(message, result, firmwareUpdateStep));
            }
        }

        protected void UpdateProgress(string message = null)
        {
            // Progress is an integer computed from the count before it is incremented, and it
            // assumes StartUpdate has already set the total. With 16 total steps, successive calls
            // report 0, 6 (100 * 1 / 16 = 6.25 truncated), 12 and so on.
            var progress = (int) (100.0*_numberOfExecutedUpdaterSteps++/_totalNumberOfUpdaterSteps);
            var handler = SetUpdateProgressEvent;
            if (handler != null)
            {
                handler(
                    this,
                    new UpdateProgressEventArgs(progress, message ?? string.Empty, CurrentStepDuration));
            }
        }

        /// <summary>
        /// Reports an explicit percentage and leaves the step counter untouched.
        /// </summary>
        protected void UpdateProgress(int progress, string message)
        {
            var handler = SetUpdateProgressEvent;
            if (handler != null)
            {
                handler(
                    this,
                    new UpdateProgressEventArgs(progress, message, CurrentStepDuration));
            }
        }

        protected virtual void OnUpdateLogRead(UpdateLog updateLog)
        {
            var handler = UpdateLogReadEvent;
            if (handler != null)
            {
                handler(
                    this,
                    new UpdateLogReadEventArgs(updateLog));
            }
        }

        /// <summary>
        /// Returns 0 at once. The start request runs synchronously on the caller's thread, but the
        /// upload and its outcome arrive later through events raised from a background task.
        /// </summary>
        public virtual int StartUpdate(IUpdateableDevice device, IFirmware firmware)
        {
            UpdaterHasFinishedItsJob = false;
            CurrentlyUsedFirmware = firmware;
            // Reset here so CurrentStepDuration counts from this start, even when the first step
            // assigned equals the step left over from a previous update.
            _lastFirmwareUpdateStepChange = DateTime.Now;

            FirmwareUpdaterMessages.Clear();
            DeviceToBeUpdated = device;
            // Any branding other than Bribelia falls through to Mireren.
            var manufacturerCode = _branding.CurrentBranding == BrandingMode.Bribelia
                ? Manufacturer.Bribelia
                : Manufacturer.Mireren;
            CurrentFirmwareUpdateStep = FirmwareUpdateStep.SettingManufacturerCode;
            DeviceToBeUpdated.SetManufacturerCode(manufacturerCode, _branding.CurrentBranding);

            var sessionId = CreateSessionId();
            _numberOfExecutedUpdaterSteps = 0;
            // Example: a 150000-byte image needs 3 chunks, giving 13 + 3 = 16 steps.
            _totalNumberOfUpdaterSteps = InitialNumberOfUpdaterSteps + CalculateNumberOfChunks(firmware);
            Logger.LogDebug($"Total number of updater steps: {_totalNumberOfUpdaterSteps}");
            // The notification end point uses the address the device was found with and port
            // 60123. Its address and port are sent to the device in the start request.
            var notificationServiceEndPoint
                = new IPEndPoint(DeviceToBeUpdated.IPAddressUsedToFindDevice, 60123);
            StartFirmwareUpdate(sessionId, notificationServiceEndPoint, device,
                () =>
                {
                    FirmwareUpdaterState = FirmwareUpdaterState.Running;
                    TransferFile(sessionId, device, firmware,
                        () =>
                        {
                            // After a successful upload, the step advances to whatever NextState
                            // returns for this device type, and that step is reported as
                            // succeeded.
                            OnFirmwareUpdateEvent(
                                CurrentFirmwareUpdateStep = CurrentFirmwareUpdateStep.NextState(device.DeviceType),
                                FirmwareUpdateActionResult.Succeeded);
                        }
                        ,
                        result =>
                        {
                            // A timeout leaves the device state unknown, so no cancel is sent. Any
                            // other upload failure counts as an error and triggers a cancel
                            // request to the device.
                            FirmwareUpdaterState = result == FileUploadResult.Timeout
                                ? FirmwareUpdaterState.Unknown
                                : FirmwareUpdaterState.Error;
                            OnFirmwareUpdateEvent(CurrentFirmwareUpdateStep = FirmwareUpdateStep.CopyFirmwareToIpr,
                                FirmwareUpdateActionResult.Failed, UpdateStepsMetadata.DecodeFileUploadResult(result));
                            if (result != FileUploadResult.Timeout)
                                CancelUpdate();
                            StopNotificationServer();
                        }
                        );
                    // Runs as soon as TransferFile has scheduled the background work, not after
                    // the upload, so it counts the successful start.
                    UpdateProgress();
                }
                , StartUpdateResult =>
                {
                    // When the start fails, the decoded reason becomes the progress message, which
                    // still advances the step counter by one.
                    FirmwareUpdaterState = FirmwareUpdaterState.Error;
                    StopNotificationServer();
                    UpdateProgress(UpdateStepsMetadata.DecodeStartUpdateResult(StartUpdateResult));
                }
            );
            return 0;
        }


        /// <summary>
        /// Asks the device to cancel and returns its code. If no device has been set yet, it does
        /// nothing and returns 0.
        /// </summary>
        public int CancelUpdate()
        {
            if (DeviceToBeUpdated != null)
                return DeviceToBeUpdated.CreateFirmwareOperations().CancelUpdate();
            return 0;
        }

        /// <summary>
        /// Only forwards the result as an event. Unlike UpdateIpCpuFinished, it changes no updater
        /// state.
        /// </summary>
        public int UpdateEcuFinished(int result)
        {
            var handler = UpdateEcuFinishedEvent;
            if (handler != null)
            {
                handler(this, new UpdateEventArgs(result));
            }
            return 0;
        }

        public virtual int SetUpdateProcess(int sessionId, int action, int step, int totalSteps,
            int timeout, int statusCode, string description)
        {
            return 0;
        }

        /// <summary>
        /// Final notification of the update: 0 means success and any other value means error.
        /// DeviceToBeUpdated must already be set by StartUpdate, because the log message reads its
        /// properties.
        /// </summary>
        public virtual int UpdateIpCpuFinished(int result)
        {
            FirmwareUpdaterState = result == 0 ? FirmwareUpdaterState.Success : FirmwareUpdaterState.Error;
            StopNotificationServer();
            UpdaterHasFinishedItsJob = true;
            var message =
                string.Format("Update of IP CPU on device {0} (IP: {1}) has finished with result {2}",
                    DeviceToBeUpdated.DeviceType, DeviceToBeUpdated.IPAddress,
                    result);
            if (result == 0)
            {
                Logger.LogInfo(message);
            }
            else
            {
                Logger.LogError(message);
            }
            var handler = UpdateIpCpuFinishedEvent;
            if (handler != null)
            {
                handler(this, new UpdateEventArgs(result));
            }

            return 0;
        }

        protected virtual void OnFirmwareUpdateHasFinishedEvent(int result)
        {
            var handler = FirmwareUpdaterHasFinishedEvent;
            if (handler != null)
            {
                handler(this, new UpdateEventArgs(result));
            }
            // The flag is set after the handlers run, so handlers still see it as false.
            UpdaterHasFinishedItsJob = true;
        }

        protected void StopNotificationServer()
        {
        }

        private int CalculateNumberOfChunks(IFirmware firmware)
        {
            // Rounds up so a partial last chunk counts: 60000 bytes gives 1 chunk, 60001 gives 2,
            // and an empty image gives 0.
            return (int) Math.Ceiling(firmware.Size/(double) FirmwareChunkSize);
        }

        protected void StartFirmwareUpdate(int sessionId, IPEndPoint notificationServiceEndPoint,
            IUpdateableDevice device,
        Action actionOnSuccess, Action<StartUpdateResult> actionOnFailure)
        {
            // Two StartingUpdate events bracket the call: InProgress before it, then Succeeded or
            // Failed after it. Any exception, including one thrown by actionOnSuccess, is reported
            // through actionOnFailure as XmlRpcProxyTimeout.
            try
            {
                IFirmwareOperations proxy = device.CreateFirmwareOperations();
                var firmwareUpdateActionResult = FirmwareUpdateActionResult.InProgress;

                OnFirmwareUpdateEvent(CurrentFirmwareUpdateStep = FirmwareUpdateStep.StartingUpdate,
                    FirmwareUpdateActionResult.InProgress);
                // The device's integer reply is cast straight to StartUpdateResult. Any value
                // other than Success goes to actionOnFailure, and values outside the enum decode
                // as UnknownError.
                var startUpdateResult = (StartUpdateResult) proxy.StartUpdate(sessionId,
                    notificationServiceEndPoint.Address.ToString(), notificationServiceEndPoint.Port);
                Logger.LogDebug("Starting update of {0}: {1}", device.IPAddress, startUpdateResult);
                firmwareUpdateActionResult = startUpdateResult == StartUpdateResult.Success
                    ? FirmwareUpdateActionResult.Succeeded
                    : FirmwareUpdateActionResult.Failed;
                OnFirmwareUpdateEvent(CurrentFirmwareUpdateStep = FirmwareUpdateStep.StartingUpdate,
                    firmwareUpdateActionResult);
                if (startUpdateResult == StartUpdateResult.Success)
                    actionOnSuccess();
                else
                    actionOnFailure(startUpdateResult);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Error when starting firmware update on device {0}. Error: {1}.",
                    device.IPAddress, ex.Message);
                FirmwareUpdaterState = FirmwareUpdaterState.Error;
                OnFirmwareUpdateEvent(
                    CurrentFirmwareUpdateStep = FirmwareUpdateStep.StartingUpdate,
                    FirmwareUpdateActionResult.Failed);
                actionOnFailure(StartUpdateResult.XmlRpcProxyTimeout);
            }
        }

        private void TransferFile(int sessionId, IUpdateableDevice device, IFirmware firmware, Action actionOnSuccessfullUpload,
            Action<FileUploadResult> actionOnErrorDuringUpload)
        {
            // Two chained tasks: the first waits for the device and the continuation uploads. The
            // continuation runs even if the first task faulted, and t.Wait() inside the try
            // rethrows that fault into the catch blocks below.
            var taskFactory = new TaskFactory();
            taskFactory.StartNew(() =>
            {
                // Ugly workaround: It seems that the device is not ready to copying at once.
                OnFirmwareUpdateEvent(
                    CurrentFirmwareUpdateStep = FirmwareUpdateStep.WaitingForDeviceReady,
                    FirmwareUpdateActionResult.InProgress);
                _sleepService.Sleep(5000);
                OnFirmwareUpdateEvent(
                    CurrentFirmwareUpdateStep = FirmwareUpdateStep.WaitingForDeviceReady,
                    FirmwareUpdateActionResult.Succeeded);
                UpdateProgress();
            }).ContinueWith(t =>
            {
                CurrentFirmwareUpdateStep = FirmwareUpdateStep.CopyFirmwareToIpr;
                var numberChunks = CalculateNumberOfChunks(firmware);

                Logger.LogDebug("Number of chunks: {0}", numberChunks);
                IFirmwareOperations proxy =
                    device.CreateFirmwareOperations();
                // Requests no persistent connection between the chunk requests.
                proxy.KeepAlive = false;
                var buffer = new byte[FirmwareChunkSize];
                var sequenceCount = 0;

                try
                {
                    t.Wait();
                    int nReadBytes;
                    // The loop stops at end of stream, or once FirmwareUpdaterState becomes
                    // Cancelled, which is checked before each chunk is sent.
                    using (var firmwareFileStream = firmware.Load())
                    while ((nReadBytes = firmwareFileStream.Read(buffer, 0, FirmwareChunkSize)) > 0 &&
                           FirmwareUpdaterState != FirmwareUpdaterState.Cancelled)
                    {
                        FileUploadResult uploadResult;
                        // The final flag is set on a short read or on the chunk with index
                        // numberChunks - 1, and only the bytes actually read are sent. Example: a
                        // 120000-byte image has 2 chunks; the second read returns a full 60000
                        // bytes, but index 1 equals 2 - 1, so that chunk is flagged final.
                        if (nReadBytes < FirmwareChunkSize || sequenceCount == numberChunks - 1)
                        {
                            uploadResult =
                                (FileUploadResult) proxy.TransferFile(sessionId, true, sequenceCount++,
                                    buffer.Take(nReadBytes).ToArray());
                            Logger.LogDebug("Upload file result (Device: {0}): {1}, Seq. count: {2}, Session ID: {3}",
                                device.IPAddress, uploadResult, sequenceCount - 1, sessionId);
                        }
                        else
                        {
                            uploadResult =
                                (FileUploadResult) proxy.TransferFile(sessionId, false, sequenceCount++, buffer);
                            Logger.LogDebug("Upload file result (Device: {0}): {1}, Seq. count: {2}, Session ID: {3}",
                                device.IPAddress, uploadResult, sequenceCount - 1, sessionId);
                        }
                        Logger.LogDebug(
                            "Updating firmware of device ({0}), Result: {1}, Sessiond ID: {2}, Seq. count: {3}",
                            device.IPAddress, uploadResult, sessionId, sequenceCount);
                        var message = string.Format("{0} ({1}/{2})",
                            _firmwareUpdateNotificationDecoder.DecodeMessage(FirmwareUpdateStep
                                .CopyFirmwareToIpr), sequenceCount, numberChunks);
                        FirmwareUpdateActionResult firmwareUpdateActionResult;
                        // sequenceCount already includes this chunk, so it equals numberChunks
                        // only after the last one. Earlier successes stay InProgress, and any
                        // non-success result is Failed.
                        if (uploadResult == FileUploadResult.Succeeded && sequenceCount == numberChunks)
                        {
                            firmwareUpdateActionResult = FirmwareUpdateActionResult.Succeeded;
                            UpdateProgress();
                        }
                        else if (uploadResult == FileUploadResult.Succeeded && sequenceCount < numberChunks)
                        {
                            firmwareUpdateActionResult = FirmwareUpdateActionResult.InProgress;
                            UpdateProgress();
                        }
                        else
                            firmwareUpdateActionResult = FirmwareUpdateActionResult.Failed;

                        OnFirmwareUpdateEvent(
                            CurrentFirmwareUpdateStep = FirmwareUpdateStep.CopyFirmwareToIpr,
                            firmwareUpdateActionResult, message);
                        // The upload stops at the first failed chunk and passes the device's
                        // result to the failure callback; no later chunk is sent.
                        if (uploadResult != FileUploadResult.Succeeded)
                        {
                            actionOnErrorDuringUpload(uploadResult);
                            return;
                        }
                        _sleepService.Sleep(5);
                    }
                    // Reached when the loop ends, whether at end of stream or after the state
                    // became Cancelled.
                    actionOnSuccessfullUpload();
                }
                catch (WebException exception)
                {
                    // Network errors and any other exception, including a fault rethrown by
                    // t.Wait(), are reported as Timeout. StartUpdate's failure callback then sets
                    // the state to Unknown and sends no cancel.
                    Logger.LogError(exception, "Exception during firmware upload ({0})", exception.Message);
                    actionOnErrorDuringUpload(FileUploadResult.Timeout);
                }
                catch (Exception exception)
                {
                    Logger.LogError(exception, "Exception during firmware upload ({0})", exception.Message);
                    actionOnErrorDuringUpload(FileUploadResult.Timeout);
                }
            });
        }

        protected void AddMessage(MessageWithLevel messageWithLevel)
        {
            // Changes to the collection are marshalled to the application dispatcher, and Invoke
            // blocks until they are done. Contains skips a message that is already present,
            // compared by equality.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                if (!FirmwareUpdaterMessages.Contains(messageWithLevel))
                    FirmwareUpdaterMessages.Add(messageWithLevel);
            }));
        }

        protected void OnPotentialOutOfDateIPAddressOfUpdatedDevice(IIPDevice device)
        {
            var handler = IPAddressOfUpdatedDeviceMayBeOutOfDateEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
