/*
 * Creates an error-level message from the localized UnicastGroupNameIsAlreadyUsed text with the
 * repeated group name inserted.
 */
using lanleLor.Utils;

namespace lanleLor.Ip.IPRS30
{
	public class RepeatedUnicastGroupNameErrorMessage : MessageWithLevel
	{
		public RepeatedUnicastGroupNameErrorMessage(string unicastGroupName)
		{
			base.Message = string.Format("UnicastGroupNameIsAlreadyUsed".Localized(), unicastGroupName);
			base.MessageLevel = MessageLevel.Error;
		}
	}
}
