/*
 * Runs network management scans and pings over a bus connection. The constructor opens the
 * connection if needed, then opens a connection object in network management mode and hands it to
 * the NetworkManagementClass that every operation uses. Each scan runs on a worker thread while
 * the calling thread blocks in an IsCancelledWaiter. The wait ends when the worker finishes, or
 * when the cancel callback returns true, in which case the worker cancels the scan and aborts its
 * thread. A COM error caught on the worker is rethrown, mapped, when the worker is disposed at the
 * end of the scan method. The local gateway configuration is fetched once and cached.
 */
using EIBA.Interop.Falcon;
using Cyteza.Ets.BusConnection;
using Cyteza.Ets.Hawk;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace Cyteza.Ets.Sdk.Network
{
	public sealed class NetworkManagement : IDisposable
	{
		/// <summary>
		/// Holds one scan's state: the AddressScan that receives the results, the thread that fills
		/// it and the waiter it releases on completion.
		/// </summary>
		private class AddressScanWorker : IDisposable
		{
		    private AddressScan _addressScanObject;
			private readonly NetworkManagementClass _networkManagement;
			private readonly LocalGatewayConfiguration _configuration;
			private readonly Sdk.Project.Line _line;
			private Thread _thread;
			private INetworkManagementInternal _networkManagementInternal;
            private IsCancelledWaiter _waiter;
            private COMException _scanError;
            
            internal AddressScanWorker(AddressScan addressFilter, NetworkManagementClass networkManagement, LocalGatewayConfiguration configuration, Sdk.Project.Line line)
			{
                this._addressScanObject = addressFilter;
                this._networkManagement = networkManagement;
                this._configuration = configuration;
                this._line = line;
				// Only power line media need the internal interface, for the domain address read.
				if (configuration.MediumType.Name == "PL")
				{
					this._networkManagementInternal = (INetworkManagementInternal)this._networkManagement;
				}
				this._thread = new Thread(new ThreadStart(this.ExecuteAddressScan));
			}
			/// <summary>
			/// Used as the waiter's cancel handler: stops the driver's scan matching the medium,
			/// then aborts the worker thread.
			/// </summary>
			internal void ThreadStopper(bool doAction)
			{
				if (this._configuration.MediumType.Name == "TP" || this._configuration.MediumType.Name == "IP")
				{
					this._networkManagement.CancelIndividualAddressScan();
				}
				else
				{
					if (this._configuration.MediumType.Name == "PL")
					{
						this._networkManagement.CancelDomainAddressScan();
					}
				}
				this._thread.Abort();
			}
			internal void ExecuteAddressScan()
			{
				try
				{
					// TP and IP scan individual addresses with the filter; PL reads domain
					// addresses from the line's start address. For any other medium nothing runs
					// and ScannedAddresses keeps its initial value.
					if (this._configuration.MediumType.Name == "TP" || this._configuration.MediumType.Name == "IP")
					{
                        _addressScanObject.ScannedAddresses = (IList<uint>) this._networkManagement.IndividualAddressScan(this._addressScanObject.AddressFilter); 
					}
					else
					{
						if (this._configuration.MediumType.Name == "PL")
						{
							int startAddress = NetworkManagement.AddressScanWorker.GetStartAddress(this._line);
							this._addressScanObject.ScannedAddresses = (IList<uint>) this._networkManagementInternal.DomainAddressSelectiveRead((int)this._addressScanObject.DomainAddress, startAddress, 255, 400);
						}
					}
				}
				catch (ThreadAbortException)
				{
				}
				catch (ThreadInterruptedException)
				{
				}
				catch (COMException comException)
				{
					// The COM error is stored rather than thrown on the worker thread; Dispose
					// rethrows it on the caller's thread.
					this._scanError = comException;
				}
				finally
				{
                    // Runs on every exit path, so the waiter is released whether the scan ended,
                    // failed or was aborted.
                    _waiter.Stop();
				}
			}
			private static int GetStartAddress(Sdk.Project.Line line)
			{
				int areaPart = line.Parent.Address * 4096;
				int linePart = line.Address * 256;
				return areaPart | linePart;
			}
			internal void Start(IsCancelledWaiter waiter)
			{
			    // The waiter must be stored before the thread starts, since the thread's finally
			    // block calls Stop on it.
			    _waiter = waiter;
				this._thread.Start();
			}
			public void Dispose()
			{
			    if (_waiter != null)
			    {
			        _waiter.Stop();
			    }
			    if (_thread != null)
			    {
			        _thread.Abort();
			    }
			    // Throwing here ends the using block in the scan method with the mapped error, so
			    // no result is returned.
			    if (_scanError != null)
			    {
			        throw OnlineManagement.MapFalconErrorToUserInterface(_scanError, false);
			    }
			}
		}
		private NetworkManagementClass _networkManagement;
		private ConnectionObject _connectionObject;
		private BusConnection.Connection _connection;
		private Sdk.Project.Line _line;
		private readonly Root _root;
		private LocalGatewayConfiguration _configuration;
		public LocalGatewayConfiguration LocalGatewayConfiguration
		{
			get
			{
				// Fetched lazily on first access and cached; a COM error here is mapped as an open
				// failure.
				if (this._configuration == null)
				{
					try
					{
						this._configuration = this.GetLocalConfig();
					}
					catch (COMException comException)
					{
						throw OnlineManagement.MapFalconErrorToUserInterface(comException, true);
					}
				}
				return this._configuration;
			}
		}
		internal NetworkManagement(BusConnection.Connection connection, Sdk.Project.Line line, Root root)
		{
			this._connection = connection;
			this._line = line;
			this._root = root;
			if (this._connection.State != ConnectionState.Open)
			{
				try
				{
					this._connection.Open();
				}
				catch (COMException comException)
				{
					throw OnlineManagement.MapFalconErrorToUserInterface(comException, true);
				}
			}
			// The driver receives the connection GUID wrapped in braces, here and in
			// GetLocalConfig.
			string connectionGuid = "{" + this._connection.FalconConnectionEdiGuid + "}";
			this._connectionObject = this._connection.CreateConnectionObject();
			try
			{
				this._connectionObject.Mode = ConnectionMode.cnnmNetworkManagement;
				this._connectionObject.TargetAddress = 0;
				DeviceOpenError deviceOpenError = this._connectionObject.Open2(connectionGuid, this._connection.FalconConnectionParameters);
				if (deviceOpenError != DeviceOpenError.deviceOpenSuccess)
				{
					throw new OnlineManagementException("BusConnectionOpenFailedException");
				}
			}
			catch
			{
				// On any failure while configuring or opening, the connection object is released
				// and cleared before the exception continues.
				if (Marshal.IsComObject(this._connectionObject)) Marshal.FinalReleaseComObject(this._connectionObject);
				this._connectionObject = null;
				throw;
			}
			this._networkManagement = new NetworkManagementClass();
			this._networkManagement.Connection = this._connectionObject;
		}
		private LocalGatewayConfiguration GetLocalConfig()
		{
			// A separate Falcon object reads the gateway settings, independent of the network
			// management connection object.
			ILocalGatewayManagement localGatewayManagement = (ILocalGatewayManagement)new FalconClass();
			string connectionGuid = "{" + this._connection.FalconConnectionEdiGuid + "}";
			LocalConfiguration localConfiguration = localGatewayManagement.GetLocalConfiguration(connectionGuid, this._connection.FalconConnectionParameters);
			return new LocalGatewayConfiguration(localConfiguration, this._root);
		}
		public uint? Ping(ushort individualAddress)
		{
			try
			{
			    // Returns the address itself when the device answers, for example 4357 for 0x1105,
			    // and null otherwise.
			    return ((INetworkManagementInternal)this._networkManagement).PingIndividualAddress(individualAddress) ? new uint?((uint)individualAddress) : null;
			}
			catch (COMException comException)
			{
				throw OnlineManagement.MapFalconErrorToUserInterface(comException, false);
			}
		}
		public IEnumerable<uint> IndividualAddressScan(string addressFilter, Func<bool> cancelCallback, Sdk.Project.Line line)
		{
            AddressScan addressScanObject = new AddressScan(addressFilter);
            // The waiter is disposed first, then the worker, whose Dispose stops the waiter,
            // aborts the thread and rethrows any stored scan error before the result is read.
            using (AddressScanWorker worker = new AddressScanWorker(addressScanObject, this._networkManagement, this.LocalGatewayConfiguration, line))
			{
				using (IsCancelledWaiter waiter = new IsCancelledWaiter(cancelCallback, new Action<bool>(worker.ThreadStopper)))
				{
					worker.Start(waiter);
					waiter.Wait();
				}
			}
		    return addressScanObject.ScannedAddresses;
		}
        /// <summary>
        /// Same as the overload above, but uses the line given to the constructor.
        /// </summary>
        public IEnumerable<uint> IndividualAddressScan(string addressFilter, Func<bool> cancelCallback)
        {
            AddressScan addressScanObject = new AddressScan(addressFilter);
            using (AddressScanWorker worker = new AddressScanWorker(addressScanObject, this._networkManagement, this.LocalGatewayConfiguration, this._line))
            {
                using (IsCancelledWaiter waiter = new IsCancelledWaiter(cancelCallback, new Action<bool>(worker.ThreadStopper)))
                {
                    worker.Start(waiter);
                    waiter.Wait();
                }
            }
            return addressScanObject.ScannedAddresses;
        }
        public IEnumerable<uint> DomainAddressScan(ulong domainAddress, Func<bool> cancelCallback, Sdk.Project.Line line)
		{
			// The domain address scan only reads anything on power line media; the line sets the
			// start address.
			AddressScan addressScanObject = new AddressScan(domainAddress);
            using (AddressScanWorker worker = new AddressScanWorker(addressScanObject, this._networkManagement, this.LocalGatewayConfiguration, line))
			{
				using (IsCancelledWaiter waiter = new IsCancelledWaiter(cancelCallback, new Action<bool>(worker.ThreadStopper)))
				{
					worker.Start(waiter);
					waiter.Wait();
				}
			}
		    return addressScanObject.ScannedAddresses;
		}
        /// <summary>
        /// Uses the constructor's line for the start address.
        /// </summary>
        public IEnumerable<uint> DomainAddressScan(ulong domainAddress, Func<bool> cancelCallback)
        {
            AddressScan addressScanObject = new AddressScan(domainAddress);
            using (AddressScanWorker worker = new AddressScanWorker(addressScanObject, this._networkManagement, this.LocalGatewayConfiguration, this._line))
            {
                using (IsCancelledWaiter waiter = new IsCancelledWaiter(cancelCallback, new Action<bool>(worker.ThreadStopper)))
                {
                    worker.Start(waiter);
                    waiter.Wait();
                }
            }
            return addressScanObject.ScannedAddresses;
        }
        /// <summary>Releases the connection (as Dispose) for callers that await it.</summary>
        public System.Threading.Tasks.Task DisposeAsync()
        {
            Dispose();
            return System.Threading.Tasks.Task.CompletedTask;
        }

        public void Dispose()
		{
			// The network management object is released before the connection object it uses; the
			// bus connection itself is not closed here. Both fields are cleared, so a second call
			// does nothing.
			if (this._networkManagement != null)
			{
				// The bus driver's stand-in hands out managed objects, which have no COM reference to release.
				if (Marshal.IsComObject(this._networkManagement)) Marshal.FinalReleaseComObject(this._networkManagement);
				this._networkManagement = null;
			}
			if (this._connectionObject != null)
			{
				if (Marshal.IsComObject(this._connectionObject)) Marshal.FinalReleaseComObject(this._connectionObject);
				this._connectionObject = null;
			}
		}
	}
}
