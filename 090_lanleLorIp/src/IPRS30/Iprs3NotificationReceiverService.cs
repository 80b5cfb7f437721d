/*
 * Inherits the XML-RPC listener base and forwards each notification to an inner receiver.
 * SetUpdateProcess passes the inner return value back. The two "finished" calls ignore the inner
 * result and always return 0.
 */
using lanleLor.Ip.IPRS30.Interfaces;

namespace lanleLor.Ip.IPRS30
{
	public class Iprs3NotificationReceiverService : ListenerService, IIprs3NotificationReceiver
	{
		private readonly IIprs3NotificationReceiver _notificationReceiver;

		public Iprs3NotificationReceiverService(IIprs3NotificationReceiver notificationReceiver)
		{
			_notificationReceiver = notificationReceiver;
		}

		public int UpdateEcuFinished(int result)
		{
			_notificationReceiver.UpdateEcuFinished(result);
			return 0;
		}

		public int SetUpdateProcess(int sessionId, int action, int step, int totalSteps, int timeout, int statusCode, string description)
		{
			return _notificationReceiver.SetUpdateProcess(sessionId, action, step, totalSteps, timeout, statusCode, description);
		}

		public int UpdateIpCpuFinished(int result)
		{
			_notificationReceiver.UpdateIpCpuFinished(result);
			return 0;
		}
	}
}
