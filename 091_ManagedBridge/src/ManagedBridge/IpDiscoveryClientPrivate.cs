/*
 * Holds a DiscoveryClient and its pending IAsyncResult as public fields alongside the base
 * discovery state.
 */
using System;
using Cyteza.Falcon;
using Cyteza.Falcon.ManufacturerSdk;
using ManagedBridge;

namespace ManagedBridge
{
	public class IpDiscoveryClientPrivate : AbstractDiscoveryClientPrivate
	{
		public DiscoveryClient m_client;

		public IAsyncResult m_asyncResult;
	}
}
