/*
 * Owns the bus and device connections for one gateway address and runs property reads and writes
 * through the CYTEZA Falcon SDK. OpenAsync connects the bus first, rebuilding it when the selected
 * interface has changed, then opens a device connection if none is open. Callers close the device
 * after each operation, while the bus stays until BusClose. Separate single-slot semaphores guard
 * the bus and device fields, and each read or write is framed by a 0 progress report before and a
 * done 100 report after.
 */
using Cyteza.Falcon;
using Cyteza.Falcon.Sdk;
using NLog;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Infrastructure;
using JaldeMex.Omega.Services.Standalone;
using JaldeMex.Omega.Services.Standalone.EtsManagement;
using JaldeMex.Omega.UI.Services.Standalone;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace JaldeMex.Omega.UI.Dali.Cyteza
{
    internal class CytezaDeviceWrapper
    {
        private readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Guards bus creation, connection and disposal. It is not reentrant, which is why
        /// CheckBusConnectivityValidity runs before it is taken, since BusClose takes it too.
        /// </summary>
        private SemaphoreSlim semaphoreSlim;
        /// <summary>
        /// Guards dev; it is taken with a blocking Wait even in the async open and close methods.
        /// </summary>
        private SemaphoreSlim semaphoreSlimDevice;
        private string address;
        private IInterfaceHelper _interfaceHelper;
        private IInterfaceUIHelper _interfaceUIHelper;
        /// <summary>
        /// Interface that was selected when bus was created; it is compared with the current
        /// selection to detect a changed setting.
        /// </summary>
        private DisplayConnectionInterface connectedInterface;
        private RetriableExecutor _retriableExecutor;
        private CytezaBus bus;
        private CytezaDevice dev;

        public CytezaDeviceWrapper(string address)
        {
            this.address = address;
            _interfaceHelper = DIHelper.GetRequiredService<IInterfaceHelper>() as IInterfaceHelper;
            _interfaceUIHelper = DIHelper.GetRequiredService<IInterfaceUIHelper>() as IInterfaceUIHelper;
            _retriableExecutor = new RetriableExecutor(3);

            semaphoreSlim = new SemaphoreSlim(1, 1);
            semaphoreSlimDevice = new SemaphoreSlim(1, 1);
        }

        public async Task WritePropertyAsync(
            byte objectIndex,
            byte propertyId,
            ushort startIndex,
            ushort count,
            byte[] data,
            bool verify,
            Action<ProgressModel> progress,
            CancellationToken token
            )
        {
            // SDK percentages reach the caller on the thread pool via Task.Run, so the callback
            // runs off the calling context and reports may arrive out of order.
            var writePropertyProgress = new Progress<int>(percentage =>
            {
                logger.Info($"writeProperty %={percentage}");
                Task.Run(() =>
                {
                    progress?.Invoke(new ProgressModel(percentage, false));
                });
            });

            await Task.Run(() =>
            {
                logger.Info($"writeProperty %={0}");
                progress?.Invoke(new ProgressModel(0, false));
            });

            logger.Info(
                $"dev.WritePropertyValueAsync(objectIndex={objectIndex}, propertyId={propertyId}, startIndex={startIndex}, count={count}, data.Length={data.Length}, verify={verify}, writePropertyProgress, token)"
                );

            // dev is set only by OpenAsync. Calling this before it, or after the device was
            // closed, leaves dev null and the call throws NullReferenceException.
            await dev.WritePropertyValueAsync(objectIndex, propertyId, startIndex, count, data, verify, writePropertyProgress, token);

            await Task.Run(() =>
            {
                logger.Info($"writeProperty %={100}");
                progress?.Invoke(new ProgressModel(100, true));
            });
        }

        public async Task<byte[]> ReadPropertyAsync(byte objectIndex, byte propertyId, ushort startIndex, ushort count, ushort elementSize,
            Action<ProgressModel> progress, CancellationToken token)
        {
            // Unlike the write path, percentages are forwarded directly inside the Progress
            // handler, which runs on the context captured when this Progress was created.
            var readPropertyProgress = new Progress<int>(percentage =>
            {
                logger.Info($"readProperty %={percentage}");
                progress?.Invoke(new ProgressModel(percentage, false));
            });

            await Task.Run(() =>
            {
                logger.Info($"readProperty %={0}");
                progress?.Invoke(new ProgressModel(0, false));
            });

            logger.Info(
                $"dev.ReadPropertyValueAsync(objectIndex={objectIndex}, propertyId={propertyId}, startIndex={startIndex}, count={count}, elementSize={elementSize}, readPropertyProgress, token)"
                );

            var result = await dev.ReadPropertyValueAsync(objectIndex, propertyId, startIndex, count, elementSize, readPropertyProgress, token);

            await Task.Run(() =>
            {
                logger.Info($"readProperty %={100}");
                progress?.Invoke(new ProgressModel(100, true));
            });

            return result;
        }

        /// <summary>
        /// The device connection is opened over the bus, so the bus must be connected first.
        /// </summary>
        public async Task OpenAsync(CancellationToken token)
        {
            // open
            await BusOpenAsync(token);
            await DeviceOpenAsync(token);
        }

        private async Task DeviceOpenAsync(CancellationToken token)
        {
            semaphoreSlimDevice.Wait();
            try
            {
                if (dev == null)
                {
                    // Opened only when no connection exists, and retried through the executor. The
                    // address string is converted to an IndividualAddress at this point.
                    dev = await _retriableExecutor.ExecuteAsync(async () => await bus.OpenConnectionAsync((IndividualAddress)address, null, token));
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw;
            }
            finally
            {
                semaphoreSlimDevice.Release();
            }
        }

        /// <summary>
        /// Synchronous counterpart of DeviceCloseAsync. Both leave dev null so the next OpenAsync
        /// opens a fresh connection.
        /// </summary>
        public void DeviceClose()
        {
            semaphoreSlimDevice.Wait();
            try
            {
                if (dev != null)
                {
                    dev.Dispose();
                    dev = null;
                }
            }
            finally
            {
                semaphoreSlimDevice.Release();
            }
        }

        public async Task DeviceCloseAsync(CancellationToken token)
        {
            semaphoreSlimDevice.Wait();
            try
            {
                if (dev != null)
                {
                    await dev.DisposeAsync();
                    dev = null;
                }
            }
            finally
            {
                semaphoreSlimDevice.Release();
            }
        }

        /// <summary>
        /// Here we init and do async ConnectAsync - Note that bus.ConnectAsync is not called with cancelation token
        /// Because we need to make shore that bus is not in closed state.
        /// Even in the exception we do not include busClose.
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task BusOpenAsync(CancellationToken token)
        {
            // Runs outside the lock because BusClose acquires semaphoreSlim itself.
            CheckBusConnectivityValidity();
            semaphoreSlim.Wait();
            try
            {
                AssureBusIsInitialized();
                if (bus.ConnectionState != BusConnectionState.Connected)
                {
                    await bus.ConnectAsync();
                }
            }
            finally
            {
                semaphoreSlim.Release();
            }
        }

        private void CheckBusConnectivityValidity()
        {
            // A changed selection disposes the old bus; AssureBusIsInitialized then builds a new
            // one from the current selection.
            if (bus != null && connectedInterface != _interfaceHelper.SelectedInterface)
            {
                // Setting of the bus has changed - So we create it again by first closing the existant one.
                BusClose();
                connectedInterface = null;
            }
        }

        private void AssureBusIsInitialized()
        {
            if (bus == null)
            {
                // The selection is read before the bus is built and stored after it, so
                // connectedInterface matches the interface used to build bus.
                var connectedInterface = _interfaceHelper.SelectedInterface;
                bus = _interfaceHelper.GetBusFromInterface();
                this.connectedInterface = connectedInterface;
            }
        }

        public void BusClose()
        {
            semaphoreSlim.Wait();
            try
            {
                if (bus != null)
                {
                    bus.Dispose();
                    bus = null;
                }
            }
            finally
            {
                semaphoreSlim.Release();
            }
        }

        /// <summary>
        /// Calls EtsManager.Instance.KillAllETSProcesses every time under a wait cursor and returns
        /// early when an interface is already selected. Otherwise it opens the selection dialog:
        /// Cancel becomes OperationCanceledException, and any other result returns without
        /// rechecking the selection.
        /// </summary>
        public void GetOrInitializeInterface()
        {
            var selectedInterface = _interfaceHelper.SelectedInterface;
            using (new WaitCursor(force: false))
            {
                EtsManager.Instance.KillAllETSProcesses();
                if (selectedInterface != null)
                {
                    return;
                }

                selectedInterface = _interfaceHelper.SelectedInterface;
            }

            if (selectedInterface == null)
            {
                if (_interfaceUIHelper.ShowInterfaceSelectionModal() == DialogButtonResult.Cancel)
                {
                    throw new OperationCanceledException();
                }
            }
        }
    }

    /// <summary>
    /// Done is true only in the final 100 report that follows a completed read or write.
    /// </summary>
    public class ProgressModel
    {
        public int Percentage { get; set; }
        public bool Done { get; set; }

        public ProgressModel(int percentage, bool done)
        {
            Percentage = percentage;
            Done = done;
        }
    }
}
