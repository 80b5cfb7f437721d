/*
 * Holds only a pending IAsyncResult as public state, beyond what the base discovery class
 * provides.
 */
using System;
using Cyteza.Bus.Common.Configuration;
using Cyteza.Bus.Common.CytezaIp;
using Cyteza.Falcon;
using Cyteza.Falcon.ManufacturerSdk;
using ManagedBridge;

namespace ManagedBridge
{
	public class UsbDiscoveryClientPrivate : AbstractDiscoveryClientPrivate
	{
		public IAsyncResult m_asyncResult;
	}
}
