/*
 * Serialises all traffic to one gateway address. Each public operation takes a single-slot
 * semaphore, opens the bus and device through CytezaDeviceWrapper, runs one command or read, then
 * closes the device connection and releases the slot. Commands are three-byte verified writes to
 * property 218 of the given object index. Scans, table applies and single assignments then poll
 * that property every second until its first byte leaves the command value or a time limit passes.
 * Device tables travel in properties 203, 205 and 224, and transport errors are logged and
 * rethrown as DaliException.
 */
using Cyteza.Falcon;
using Cyteza.Falcon.KnxnetIp;
using NLog;
using JaldeMex.Omega.Infrastructure;
using JaldeMex.Omega.Services.Standalone.EtsManagement;
using JaldeMex.Omega.UI.Dali.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace JaldeMex.Omega.UI.Dali.Cyteza;

public class DaliCytezaHelper : IDisposable
{
    /// <summary>
    /// Connection wrapper for this helper's address. Every operation opens it first and closes only
    /// its device connection afterwards, while the bus stays connected until Dispose.
    /// </summary>
    private CytezaDeviceWrapper cytezaDeviceWrapper;
    private readonly Logger logger = LogManager.GetCurrentClassLogger();
    private bool _isDisposed;
    /// <summary>
    /// Disposed in Dispose together with the semaphore; internalToken is taken from it once in the
    /// constructor.
    /// </summary>
    private readonly CancellationTokenSource internalTokenSource;

    /// <summary>
    /// TOKEN given to ALL operations - Which is cancelable at any time
    /// </summary>
    private CancellationToken internalToken;

    private readonly string address;
    /// <summary>
    /// Count of one, so at most one operation per gateway is in flight. GetDeviceConfigurationAsync
    /// and ExecuteLockedFunctionAsync hold it for the whole open, run and close sequence.
    /// </summary>
    private readonly SemaphoreSlim semaphoreMaster;
    /// <summary>
    /// Created with a count of 3 and used for every property read through
    /// ReadPropertyWithRetryAsync; writes are not wrapped in it.
    /// </summary>
    private RetriableExecutor _retriableExecutor;

    internal DaliCytezaHelper(string address)
    {
        cytezaDeviceWrapper = new CytezaDeviceWrapper(address);
        this.address = address;

        internalTokenSource = new CancellationTokenSource();
        internalToken = internalTokenSource.Token;

        semaphoreMaster = new SemaphoreSlim(1, 1);

        _retriableExecutor = new RetriableExecutor(3);
    }

    /// <summary>
    /// Makes sure an interface is selected before any bus is opened; a cancelled selection dialog
    /// surfaces here as OperationCanceledException.
    /// </summary>
    public void ConfigureInterface()
    {
        cytezaDeviceWrapper.GetOrInitializeInterface();
    }

    /// <summary>
    /// The device count returned by InstallationIntAsync is dropped here. Callers learn the scan
    /// state and the final count only through the progress callback, which receives (finished,
    /// devicesFound).
    /// </summary>
    public async Task NewInstallationAsync(byte objectIndex, Action<bool, int> progress)
    {
        await ExecuteLockedFunctionAsync(
            () => InstallationIntAsync(internalToken, DaliGatewayInitializeOptions.NewInstallation, objectIndex, progress),
            nameof(NewInstallationAsync)
            );
    }

    public async Task PostInstallationAsync(byte objectIndex, Action<bool, int> progress)
    {
        await ExecuteLockedFunctionAsync(
            () => InstallationIntAsync(internalToken, DaliGatewayInitializeOptions.PostInstallation, objectIndex, progress),
            nameof(PostInstallationAsync)
            );
    }

    /// <summary>
    /// Same lock, open and close pattern as ExecuteLockedFunctionAsync, written out so it can
    /// return a value and open the device with a token linked to the caller's.
    /// </summary>
    public async Task<List<DaliDeviceViewModel>> GetDeviceConfigurationAsync(byte objectIndex, DaliGatewayViewModel gateway, CancellationToken token, Action<int> progress = null)
    {
        await semaphoreMaster.WaitAsync();
        try
        {
            ThrowIfDisposed();
            logger.Info(nameof(GetDeviceConfigurationAsync) + "() started");
            try
            {
                // Either the helper's internal token or the caller's token cancels the open and
                // the table read.
                using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(internalToken, token);
                await cytezaDeviceWrapper.OpenAsync(linkedCts.Token);
                return await GetDeviceConfigurationIntAsync(linkedCts.Token, gateway, objectIndex, progress);
            }
            finally
            {
                // Closed with the internal token rather than the linked one, so a caller
                // cancellation does not also cancel the device close.
                await cytezaDeviceWrapper.DeviceCloseAsync(internalToken);
                logger.Info(nameof(GetDeviceConfigurationAsync) + "() finished");
            }
        }
        catch (Exception ex)
        {
            // HandleException throws a DaliException for known transport errors; only other
            // exceptions reach the bare throw and keep their original type.
            HandleException(ex);
            throw;
        }
        finally
        {
            if (!_isDisposed)
                semaphoreMaster.Release();
        }
    }

    public async Task SetSingleDeviceConfigurationAsync(byte objectIndex, byte device, byte? group)
    {
        await ExecuteLockedFunctionAsync(
            async () =>
            {
                await SetSingleDeviceConfigurationIntAsync(internalToken, objectIndex, device, group);
            },
            nameof(SetSingleDeviceConfigurationAsync));
    }

    public async Task SetDeviceConfigurationAsync(DaliGatewayViewModel gateway, byte objectIndex, Action<ProgressModel> progress = null)
    {
        await ExecuteLockedFunctionAsync(
            async () =>
            {
                await SetDeviceConfigurationIntAsync(internalToken, gateway, objectIndex, progress);
            },
            nameof(SetDeviceConfigurationAsync));
    }

    /// <summary>
    /// The caller's token is linked with the internal token only for the state read. The bus and
    /// device opening inside ExecuteLockedFunctionAsync still use the internal token alone.
    /// </summary>
    public async Task GetDevicesStateAsync(byte objectIndex, List<DaliDeviceViewModel> devices, CancellationToken token, Action<ProgressModel> progress = null)
    {
        Func<Task> function = async () =>
        {
            using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(internalToken, token);
            await GetDevicesStateIntAsync(linkedCts.Token, devices, objectIndex, progress);
        };

        await ExecuteLockedFunctionAsync(async () => await function(), nameof(GetDevicesStateAsync));
    }

    public async Task SetLightAsync(byte objectIndex, byte shortAddress, byte value, Action<ProgressModel> progress = null)
    {
        await ExecuteLockedFunctionAsync(
            async () =>
            {
                await SetLightIntAsync(internalToken, objectIndex, shortAddress, value, progress);
            },
            nameof(SetLightAsync));
    }

    public async Task SetLightBlinkingAsync(byte objectIndex, byte shortAddress, bool enabled, Action<ProgressModel> progress = null)
    {
        await ExecuteLockedFunctionAsync(
            async () =>
            {
                await SetLightBlinkingIntAsync(internalToken, objectIndex, shortAddress, enabled, progress);
            },
            nameof(SetLightBlinkingAsync));
    }

    public async Task SetLightGroupAsync(byte objectIndex, byte groupNumber, bool enabled, Action<ProgressModel> progress = null)
    {
        await ExecuteLockedFunctionAsync(
            async () =>
            {
                await SetLightGroupIntAsync(internalToken, objectIndex, groupNumber, enabled, progress);
            },
            nameof(SetLightGroupAsync));
    }

    public async Task SetLightGroupBlinkingAsync(byte objectIndex, byte groupNumber, bool enabled, Action<ProgressModel> progress = null)
    {
        await ExecuteLockedFunctionAsync(
            async () =>
            {
                await SetLightGroupBlinkingIntAsync(internalToken, objectIndex, groupNumber, enabled, progress);
            },
            nameof(SetLightGroupBlinkingAsync));
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// With lock (we allow only one parallel operation against the gateway)
    /// Handles exceptions
    /// </summary>
    /// <param name="function"></param>
    /// <param name="functionName"></param>
    /// <returns></returns>
    private async Task ExecuteLockedFunctionAsync(Func<Task> function, string functionName)
    {
        // Waits without a token, so a queued call cannot be cancelled until the running operation
        // releases the slot.
        await semaphoreMaster.WaitAsync();
        try
        {
            // Checked only after the slot is acquired, so each queued call re-tests disposal when
            // its turn comes.
            ThrowIfDisposed();
            logger.Info(functionName + "() started");
            try
            {
                await cytezaDeviceWrapper.OpenAsync(internalToken);
                await function();
            }
            finally
            {
                // Releases the device connection at the end of every call, failed or not, while
                // the bus connection is kept for the next call.
                await cytezaDeviceWrapper.DeviceCloseAsync(internalToken);
                logger.Info(functionName + "() finished");
            }
        }
        catch (Exception ex)
        {
            // HandleException may throw its own DaliException from inside this catch, in which
            // case the rethrow below is not reached; the semaphore is still released by the
            // finally.
            HandleException(ex);
            throw;
        }
        finally
        {
            if (!_isDisposed)
                semaphoreMaster.Release();
        }
    }

    /// <summary>
    /// Closes the device synchronously, logs, then maps InvalidOperationException, TimeoutException
    /// and socket, connector or communication exceptions to a DaliException with the original as
    /// inner exception. Any other type returns normally so the caller rethrows it unchanged. For
    /// example, the TimeoutException raised by the polling loops becomes "The operation timed
    /// out.".
    /// </summary>
    private void HandleException(Exception ex)
    {
        // if we have exception we just close the device
        cytezaDeviceWrapper.DeviceClose();

        logger.Error(ex);
        if (ex is InvalidOperationException)
        {
            throw new DaliException("The operation is not supported.", ex);
        }
        else if (ex is TimeoutException)
        {
            throw new DaliException("The operation timed out.", ex);
        }
        else if (ex is SocketException || ex is ConnectorException || ex is CommunicationException)
        {
            throw new DaliException("There was a communication issue.", ex);
        }
    }

    /// <summary>
    /// Starts a scan by writing command 1 (new) or 2 (post) into property 218 with verification,
    /// then polls the same property while its first byte is 1. Each poll reports (first byte is 0,
    /// second byte) to progress, and the last second byte is returned as the device count.
    /// </summary>
    private async Task<int> InstallationIntAsync(CancellationToken token, DaliGatewayInitializeOptions options, byte objectIndex, Action<bool, int> progress)
    {
        switch (options)
        {
            case DaliGatewayInitializeOptions.NewInstallation:
                // During the write the callback only ever gets (false, 0); real counts start with
                // the first status read.
                await cytezaDeviceWrapper.WritePropertyAsync(objectIndex, 218, 1, 1, new byte[] { 01, 0x00, 0x00 }, verify: true, p => progress?.Invoke(false, 0), token);
                break;
            case DaliGatewayInitializeOptions.PostInstallation:
                await cytezaDeviceWrapper.WritePropertyAsync(objectIndex, 218, 1, 1, new byte[] { 02, 0x00, 0x00 }, verify: true, p => progress?.Invoke(false, 0), token);
                break;
        }

        // The clock starts after the command write, so the 300-second limit covers only the
        // polling phase.
        DateTime start = DateTime.Now;

        byte[] data = await ReadPropertyWithRetryAsync(objectIndex, 218, 1, 1, 3, null, token);

        // Example: a status of {1, 12, 0} reports (false, 12) and keeps polling, while {0, 40, 0}
        // reports (true, 40) and ends the loop returning 40. Any other first byte also ends the
        // loop but is reported as not finished.
        progress?.Invoke(data[0] == 0, data[1]);

        // Cancellation either ends the loop here, returning the last count, or throws
        // OperationCanceledException from Task.Delay or the read.
        while (data[0] == 1 && !token.IsCancellationRequested)
        {
            if (DateTime.Now - start > TimeSpan.FromSeconds(300))
            {
                throw new TimeoutException("DALI gateway timed out!");
            }

            await Task.Delay(1000, token);
            data = await ReadPropertyWithRetryAsync(objectIndex, 218, 1, 1, 3, null, token);

            progress?.Invoke(data[0] == 0, data[1]);

            logger.Info($"{data[1]} device(s) found");
        }

        return data[1];
    }

    /// <summary>
    /// Reads 64 four-byte entries (type, subtype, association, short address) from property 203.
    /// Each entry whose association byte is not 0xFF becomes a device view model.
    /// </summary>
    private async Task<List<DaliDeviceViewModel>> GetDeviceConfigurationIntAsync(CancellationToken token, DaliGatewayViewModel gateway, byte objectIndex, Action<int> progress = null)
    {
        List<DaliDeviceViewModel> result = new List<DaliDeviceViewModel>();

        byte[] config = await ReadPropertyWithRetryAsync(objectIndex, 203, 1, 64, 4, p => progress?.Invoke(p.Percentage), token);
        var daliCytezaDeviceConfiguration = new DaliCytezaDeviceConfiguration(config);

        // Iterates over however many whole entries came back, so a shorter reply yields fewer
        // candidates rather than an index error.
        for (byte index = 0; index < config.Length / 4; index++)
        {
            byte type = config[index * 4 + 0];
            byte subType = config[index * 4 + 1];
            byte association = config[index * 4 + 2];

            if (association != 0xFF)
            {
                byte shortAddress = config[index * 4 + 3];
                logger.Info($"Device Type: {type}, SubType: {subType}, Association: {association}, Index: {shortAddress}");

                byte readShortAddress = 0;
                // A short address of 0xFF falls back to the entry's position. Entry 5 with bytes
                // {t, s, 2, 0xFF} becomes short address 5, while {t, s, 2, 9} becomes 9.
                if (shortAddress != 0xFF)
                {
                    readShortAddress = shortAddress;
                }
                else
                {
                    readShortAddress = index;
                }
                result.Add(new DaliDeviceViewModel(gateway, objectIndex, readShortAddress, type, subType, association));
            }
        }

        return result;
    }

    /// <summary>
    /// Writes command 5 with the short address and group, waits half a second, then polls property
    /// 218 until its first byte is no longer 5. It gives up with TimeoutException after 15 seconds
    /// of polling.
    /// </summary>
    private async Task SetSingleDeviceConfigurationIntAsync(CancellationToken token, byte objectIndex, byte device, byte? group)
    {
        // A null group is sent as 0x20, the same value the bulk table in
        // SetDeviceConfigurationIntAsync uses for addresses that no group lists.
        var data = new byte[] { 5, device, group == null ? (byte)0x20 : (byte)group };
        await cytezaDeviceWrapper.WritePropertyAsync(objectIndex, 218, 1, 1, data, verify: true, progress: null, token);


        await Task.Delay(500, token);

        byte[] propertyReadData;
        DateTime start = DateTime.Now;
        {
            propertyReadData = await ReadPropertyWithRetryAsync(objectIndex, 218, 1, 1, 3, null, token);
            Console.WriteLine($"data[0]={propertyReadData[0]}, data[1]={propertyReadData[1]}, data[2]={propertyReadData[2]}");
            while (propertyReadData[0] == 5 && !token.IsCancellationRequested)
            {
                if (DateTime.Now - start > TimeSpan.FromSeconds(15))
                    throw new TimeoutException("DALI gateway timed out!");
                await Task.Delay(1000, token);
                propertyReadData = await ReadPropertyWithRetryAsync(objectIndex, 218, 1, 1, 3, null, token);
                Console.WriteLine($"data[0]={propertyReadData[0]}, data[1]={propertyReadData[1]}, data[2]={propertyReadData[2]}");
            }
        }
    }

    /// <summary>
    /// Builds the complete 64-entry assignment table and writes it in one verified write to
    /// property 224. It then triggers command 24 and polls until the first status byte stops
    /// reading 24, failing after 60 seconds.
    /// </summary>
    private async Task SetDeviceConfigurationIntAsync(CancellationToken token, DaliGatewayViewModel gateway, byte objectIndex, Action<ProgressModel> progress = null)
    {
        // Two bytes per short address 0 to 63: the address itself, then its group, which defaults
        // to 32 for addresses no group lists.
        byte[] buffer = new byte[128];
        for (byte index = 0; index < buffer.Length / 2; index++)
        {
            buffer[index * 2 + 0] = index;
            buffer[index * 2 + 1] = 32;
        }
        foreach (var group in gateway.DaliGatewayDeviceGroups)
        {
            foreach (var device in group.DevicesConnected)
            {
                // Example: a device with short address 3 in group Id 2 sets buffer[7] = 2. A short
                // address of 64 or more throws IndexOutOfRangeException, a device listed in
                // several groups keeps the Id of the last group enumerated, and Id is truncated to
                // a byte.
                buffer[device.ShortAddress * 2 + 1] = (byte)(group.Id);
            }
        }

        await cytezaDeviceWrapper.WritePropertyAsync(objectIndex, 224, 1, 64, data: buffer, verify: true, progress, token);

        var data = new byte[] { 24, 0, 0 };
        await cytezaDeviceWrapper.WritePropertyAsync(objectIndex, 218, 1, 1, data, verify: true, progress: null, token);

        byte[] propertyReadData;
        DateTime start = DateTime.Now;
        {
            propertyReadData = await ReadPropertyWithRetryAsync(objectIndex, 218, 1, 1, 3, null, token);
            Console.WriteLine($"data[0]={propertyReadData[0]}, data[1]={propertyReadData[1]}, data[2]={propertyReadData[2]}");
            while (propertyReadData[0] == 24 && !token.IsCancellationRequested)
            {
                if (DateTime.Now - start > TimeSpan.FromSeconds(60))
                    throw new TimeoutException("DALI gateway timed out!");
                await Task.Delay(1000, token);
                propertyReadData = await ReadPropertyWithRetryAsync(objectIndex, 218, 1, 1, 3, null, token);
                Console.WriteLine($"data[0]={propertyReadData[0]}, data[1]={propertyReadData[1]}, data[2]={propertyReadData[2]}");
            }
        }
    }

    /// <summary>
    /// Flags matching devices as loading, then reads one five-byte status element per short address
    /// from the lowest to the highest address in the list. Failure and power states come from bytes
    /// 1 and 3 of each element.
    /// </summary>
    private async Task GetDevicesStateIntAsync(CancellationToken token, List<DaliDeviceViewModel> devices, byte objectIndex, Action<ProgressModel> progress = null)
    {
        foreach (var device in devices)
        {
            if (device.ObjectIndex == objectIndex)
            {
                device.IsLoading = true;
            }
        }

        // Computed over all devices passed in, not only those with this object index. A null
        // result, meaning no address 0 to 63 is present, skips the read.
        var addressRange = GetFirstLastDaliShortAddressConnected(devices);
        if (addressRange != null)
        {
            int firstIndex = addressRange.Item1, lastIndex = addressRange.Item2;
            // Element numbering starts at 1, hence firstIndex + 1. Example: addresses 2 and 7 read
            // start 3, count 6, giving 30 bytes where element i describes address 2 + i; addresses
            // 3 to 6 are read even if absent.
            var overAllData = await ReadPropertyWithRetryAsync(objectIndex, 205, (ushort)(firstIndex + 1), (ushort)(lastIndex - firstIndex + 1), 5, progress, token);
            for (int i = 0; i < overAllData.Length / 5; i++)
            {
                // Devices are matched by short address alone, and only matched devices get
                // IsLoading cleared.
                var device = devices.FirstOrDefault(d => d.ObjectIndex == objectIndex && d.ShortAddress == firstIndex + i);
                if (device != null)
                {
                    byte failureBits = overAllData[i * 5 + 1];
                    byte powerLevel = overAllData[i * 5 + 3];
                    device.FailureState = GetFailureState(failureBits);
                    device.PowerState = GetPowerState(powerLevel);
                    device.BlinkingState = GetBlinkingState();
                    device.IsLoading = false;
                }
            }
        }
    }

    /// <summary>
    /// Only reads go through the retriable executor; property writes are issued once.
    /// </summary>
    private async Task<byte[]> ReadPropertyWithRetryAsync(byte objectIndex, byte propertyId, ushort startIndex, ushort count, ushort elementSize, Action<ProgressModel> progress, CancellationToken token)
    {
        return await _retriableExecutor.ExecuteAsync(async () =>
        {
            return await cytezaDeviceWrapper.ReadPropertyAsync(objectIndex, propertyId, startIndex, count, elementSize, progress, token);
        });
    }

    /// <summary>
    /// Command 11 with the short address and a raw level byte. GetPowerState later reads 0x00 as
    /// Off, 0xFF as On and any level in between as None.
    /// </summary>
    private async Task SetLightIntAsync(CancellationToken token, byte objectIndex, byte shortAddress, byte value, Action<ProgressModel> progress = null)
    {
        var data = new byte[] { 11, shortAddress, value };
        await cytezaDeviceWrapper.WritePropertyAsync(objectIndex, 218, 1, 1, data, verify: true, progress, token);
    }

    /// <summary>
    /// The address byte carries a flag above the short address: 0x40 to start blinking and 0x80 to
    /// stop, so short address 5 becomes 0x45 or 0x85. Short addresses must stay within 0 to 63 so
    /// they do not overlap the flag bits.
    /// </summary>
    private async Task SetLightBlinkingIntAsync(CancellationToken token, byte objectIndex, byte shortAddress, bool enabled, Action<ProgressModel> progress = null)
    {
        byte[] data;
        if (enabled)
        {
            data = new byte[] { 0x04, (byte)(0x00 | 0x40 | shortAddress), 0 };
        }
        else
        {
            data = new byte[] { 0x04, (byte)(0x00 | 0x80 | shortAddress), 0 };
        }
        await cytezaDeviceWrapper.WritePropertyAsync(objectIndex, 218, 1, 1, data, verify: true, progress, token);
    }

    /// <summary>
    /// Command 8 switches a whole group fully on with 0xFF or off with 0x00.
    /// </summary>
    private async Task SetLightGroupIntAsync(CancellationToken token, byte objectIndex, byte groupNumber, bool enabled, Action<ProgressModel> progress = null)
    {
        byte[] data;
        if (enabled)
        {
            data = new byte[] { 0x08, groupNumber, 0xFF };
        }
        else
        {
            data = new byte[] { 0x08, groupNumber, 0x00 };
        }
        await cytezaDeviceWrapper.WritePropertyAsync(objectIndex, 218, 1, 1, data, verify: true, progress, token);
    }

    private async Task SetLightGroupBlinkingIntAsync(CancellationToken token, byte objectIndex, byte groupNumber, bool enabled, Action<ProgressModel> progress = null)
    {
        byte[] data;
        if (enabled)
        {
            // start blinking
            data = new byte[] { 0x04, groupNumber, 0x00 };
        }
        else
        {
            // stop blinking
            data = new byte[] { 0x04, groupNumber, 0x00 };
        }
        await cytezaDeviceWrapper.WritePropertyAsync(objectIndex, 218, 1, 1, data, verify: true, progress, token);
    }

    private void ThrowIfDisposed()
    {
        if (_isDisposed)
        {
            throw new ObjectDisposedException(nameof(DaliCytezaHelper));
        }
    }

    /// <summary>
    /// A second call returns at once. The device and bus are closed before the semaphore and token
    /// source are disposed.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (_isDisposed)
            return;
        if (disposing)
        {
            logger.Info("Dispose() address=" + address);
            _isDisposed = true;
            internalTokenSource.Cancel();
            cytezaDeviceWrapper.DeviceClose();
            cytezaDeviceWrapper.BusClose();

            semaphoreMaster.Dispose();
            internalTokenSource.Dispose();

            logger.Info("Dispose() address=" + address + " done");
        }

        _isDisposed = true;
    }

    /// <summary>
    /// Bits are checked in a fixed order and the first set bit wins; bits 4 to 7 are ignored.
    /// Example: 0x06 has bit 0 clear and bit 1 set, so it reports ECGFailure although bit 2 is set
    /// too, and 0x10 reports None.
    /// </summary>
    internal static DaliDeviceFailureState GetFailureState(byte failureBits)
    {
        if ((failureBits & 0x1) == 0x1)
        {
            return DaliDeviceFailureState.LampFailure;
        }
        else if ((failureBits & 0x2) == 0x2)
        {
            return DaliDeviceFailureState.ECGFailure;
        }
        else if ((failureBits & 0x4) == 0x4)
        {
            return DaliDeviceFailureState.ConverterFailure;
        }
        else if ((failureBits & 0x8) == 0x8)
        {
            return DaliDeviceFailureState.LifetimeExceeded;
        }
        else
        {
            return DaliDeviceFailureState.None;
        }
    }

    /// <summary>
    /// Only the exact values 0x00 and 0xFF map to Off and On; a dimmed level such as 0x80 yields
    /// None.
    /// </summary>
    internal static DaliDevicePowerState GetPowerState(byte powerLevel)
    {
        switch (powerLevel)
        {
            case 0x00:
                return DaliDevicePowerState.Off;
            case 0xFF:
                return DaliDevicePowerState.On;
            default:
                return DaliDevicePowerState.None;
        }
    }

    internal static DaliDeviceBlinkingState GetBlinkingState()
    {
        return DaliDeviceBlinkingState.Off;
    }

    /// <summary>
    /// Scans addresses 0 to 63 and returns the lowest and highest present, or null if none is
    /// present; addresses outside that range are ignored. Example: addresses {9, 2, 70} give (2,
    /// 9).
    /// </summary>
    internal static Tuple<int, int> GetFirstLastDaliShortAddressConnected(List<DaliDeviceViewModel> devices)
    {
        int firstIndex = -1, lastIndex = -1;

        for (int index = 0; index < 64; index++)
        {
            if (devices.Exists(d => d.ShortAddress == index))
            {
                if (firstIndex == -1)
                {
                    firstIndex = index;
                }
                lastIndex = index;
            }
        }

        if (firstIndex != -1 && lastIndex != -1)
        {
            return new Tuple<int, int>(firstIndex, lastIndex);
        }
        return null;
    }
}
