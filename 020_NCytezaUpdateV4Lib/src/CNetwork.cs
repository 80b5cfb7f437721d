using Cyteza.Falcon;
using Cyteza.Falcon.KnxnetIp;
using Cyteza.Falcon.ManufacturerSdk;
using Cyteza.Falcon.Sdk;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace NCytezaUpdateV4Lib
{
	public class CNetwork
	{
		public CytezaNetwork mNetwork;

		private DomainAddress fnGetIpDomainAddress(string zIpAddress)
		{
			return DomainAddress.IP(IPAddress.Parse(zIpAddress));
		}

		public CNetwork(CytezaNetwork cytezaNetwork)
		{
			mNetwork = cytezaNetwork;
		}


		/// <summary>
		/// Scans an Individual Address range (Example: 1.1.0 - 1.1.255)
		/// </summary>
		/// <param name="zStartAddress">The starting address (1.1.0 for example)</param>
		/// <param name="zEndAddress">The ending address (1.1.255 for example)</param>
		/// <param name="progress">Callback method for progress updates (optional)</param>
		/// <param name="cancellationToken">Cancel the scan (optional)</param>
		/// <returns>Individual Addresses with devices</returns>
		public async IAsyncEnumerable<string> xfnScanIndividualAddressRange(string zStartAddress, string zEndAddress, IProgress<int> progress, CancellationToken cancellationToken)
		{
			await foreach (IndividualAddress address in mNetwork.ScanIndividualAddressRangeAsync(zStartAddress, zEndAddress, progress, cancellationToken))
			{
				yield return address.ToString();
			}
		}

		public async Task<List<string>> axfnScanIndividualAddressRange(string zStartAddress, string zEndAddress, IProgress<int> progress, CancellationToken cancellationToken)
		{
			List<string> result = new List<string>();
			await foreach (IndividualAddress address in mNetwork.ScanIndividualAddressRangeAsync(zStartAddress, zEndAddress, progress, cancellationToken))
			{
				result.Add(address.ToString());
			}

			return result;
		}

		/// <summary>
		/// Scans an Individual Address range. This method tries to reduce the ping time by reducing timeout and compressing IP fragment delay
		/// </summary>
		/// <param name="zStartAddress">The starting address (1.1.0 for example)</param>
		/// <param name="zEndAddress">The ending address (1.1.255 for example)</param>
		/// <param name="progress">Callback method for progress updates (optional)</param>
		/// <param name="cancellationToken">Cancel the scan (optional)</param>
		/// <returns>Individual Addresses with devices</returns>
		public async IAsyncEnumerable<string> xfnScanIndividualAddressRangeFast(string zStartAddress, string zEndAddress, IProgress<int> progress, CancellationToken cancellationToken)
		{
			await foreach (IndividualAddress address in mNetwork.ScanIndividualAddressRangeFastAsync(zStartAddress,zEndAddress,default(CytezaMediumType),default,true,progress,cancellationToken))
			{
				yield return address.ToString();
			}
		}


		/// <summary>
		/// Test if the Individual Address is occupied
		/// </summary>
		/// <param name="zAddress">The Individual Address</param>
		/// <param name="cancellationToken">Cancel the ping (optional)</param>
		/// <returns>Is true when a device is found</returns>
		public bool bfnPingIndividualAddress(string zAddress, CancellationToken cancellationToken)
		{
			return mNetwork.PingIndividualAddress(zAddress, cancellationToken);
		}

		/// <summary>
		/// Test if the Individual Address is occupied
		/// </summary>
		/// <param name="zAddress">The Individual Address</param>
		/// <param name="cancellationToken">Cancel the ping (optional)</param>
		/// <returns>Is true when a device is found</returns>
		public async Task<bool> xfnPingIndividualAddress(string zAddress, CancellationToken cancellationToken)
		{
			return await mNetwork.PingIndividualAddressAsync(zAddress, cancellationToken); ;
		}


		/// <summary>
		/// Writes an Individual Address to a Device using its serial number. Warning: Only one Device should connected, else all connected Devices will get the same Individual Address.
		/// </summary>
		/// <param name="uSerialNumber">The serial number of the Device (as 64-bit unsigned)</param>
		/// <param name="zIndividualAddress">The individual address to write</param>
		/// <param name="cCancellationToken">(Optional) Cancel the writing</param>
		public async Task xfnWriteIndividualAddressBySerialNumber(ulong uSerialNumber, string zIndividualAddress, CancellationToken cCancellationToken)
		{
			await mNetwork.WriteIndividualAddressBySerialNumberAsync(new SerialNumber(uSerialNumber), zIndividualAddress, cCancellationToken);
		}

		/// <summary>
		/// Reads the Individual Address of a Device using its serial number.
		/// </summary>
		/// <param name="uSerialNumber">The serial number of the Device (as 64-bit unsigned)</param>
		/// <param name="cCancellationToken">(Optional) Cancel the reading</param>
		/// <returns>The Individual Address, or null when none was read</returns>
		public async Task<string> xfnReadIndividualAddressBySerialNumber(ulong uSerialNumber, CancellationToken cCancellationToken)
		{
			IndividualAddress? r = await mNetwork.ReadIndividualAddressBySerialNumberAsync(new SerialNumber(uSerialNumber), cCancellationToken);
			if (r != null) { return (string)r.Value; }

			return null;
		}
	}
}
