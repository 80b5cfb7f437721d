/*
 * Holds an HttpListener with one prefix built from the given address and port, together with the
 * notification service meant to handle requests. Start only invokes the success callback. Stop and
 * Dispose both close the listener: Stop swallows any error, and Dispose logs it.
 */
using System;
using System.Net;
using lanleLor.Base.Logger;
using lanleLor.Ip.IPRS30.Interfaces;

namespace lanleLor.Ip.IPRS30
{
	public class FirmwareUpdateNotificationReceiverHttpHost : IFirmwareUpdateNotificationReceiverHttpHost, IDisposable
	{
		private readonly Iprs3NotificationReceiverService _notificationService;

		private readonly HttpListener _httpListener;

		private readonly Logger _log = Logger.GetLogger();

		public IPEndPoint IPEndPoint { get; }

		public FirmwareUpdateNotificationReceiverHttpHost(Iprs3NotificationReceiverService notificationReceiverService, IPAddress ipAddress, int port)
		{
			IPEndPoint = new IPEndPoint(ipAddress, port);
			_notificationService = notificationReceiverService;
			_httpListener = new HttpListener
			{
				UnsafeConnectionNtlmAuthentication = false
			};
			string text = $"http://{ipAddress}:{port}/";
			_log.LogInfo("Starting firmware update notification receiver HTTP host on {0}", text);
			if (!_httpListener.Prefixes.Contains(text))
			{
				_httpListener.Prefixes.Add(text);
			}
			_log.LogInfo("Prefixes have been updated on HTTP listener on {0}", IPEndPoint);
		}

		public void Start(Action actionOnSuccessfulStart, Action<Exception> actionOnFailureStart)
		{
			actionOnSuccessfulStart.Invoke();
		}

		public void Stop()
		{
			try
			{
				_httpListener.Stop();
				_httpListener.Close();
			}
			catch (Exception)
			{
			}
		}

		public void Dispose()
		{
			try
			{
				_httpListener.Close();
			}
			catch (Exception ex)
			{
				_log.LogError(ex, "Error when closing HTTP receiver host");
			}
		}
	}
}
