/*
 * Turns a COM error from the bus driver into the exception shown to SDK callers and returns it for
 * the caller to throw. The base is an InvalidOperationException. Specific error codes replace it
 * with an OnlineManagementException carrying a resource key, some only when inOpen marks an error
 * raised while opening a connection.
 */
using System;
using System.Runtime.InteropServices;
namespace Cyteza.Ets.Sdk.Network
{
	internal sealed class OnlineManagement
	{
		internal static Exception MapFalconErrorToUserInterface(COMException comException, bool inOpen)
		{
			// The interop message that contains the HRESULT text, or an empty one, is swapped for
			// the text looked up by error code.
			string message = string.IsNullOrEmpty(comException.Message) || comException.Message.Contains("HRESULT: 0x") ? Cyteza.Ets.Hawk.Util.GetErrorMessageText(comException.ErrorCode) : comException.Message;
			Exception ex = new InvalidOperationException(message, comException);
			// The codes checked below are all distinct, so at most one replacement applies;
			// without inOpen, the open-only codes stay an InvalidOperationException.
			if ((comException.ErrorCode == -1073468905 && inOpen) || comException.ErrorCode == -1073468857)
			{
				ex = new OnlineManagementException("BusConnectionOpenFailedException", ex);
			}
			if (comException.ErrorCode == -2147467259 && inOpen)
			{
				ex = new OnlineManagementException("BusConnectionOpenFailedException", ex);
			}
			if (comException.ErrorCode == -1073468666)
			{
				ex = new InvalidOperationException(comException.Message, comException);
			}
			if (comException.ErrorCode == -1073468846)
			{
				ex = new OnlineManagementException("RequestedTunnelingIndividualAddressAlreadyInUseException", comException);
			}
			if (comException.ErrorCode == -1073468845)
			{
				ex = new OnlineManagementException("CurrentTunnelingIndividualAddressNotFoundException", comException);
			}
			if (comException.ErrorCode == -2147418113 && inOpen)
			{
				ex = new OnlineManagementException("BusConnectionOpenFailedException", comException);
			}
			if (comException.ErrorCode == -1)
			{
				ex = new OnlineManagementException("BusConnectionOpenFailedException", comException);
			}
			if (comException.ErrorCode == -1073468663)
			{
				ex = new OnlineManagementException("HawkVerifyFailedException", comException);
			}
			if (comException.ErrorCode == -1073468665)
			{
				ex = new OnlineManagementException("HawkResourceReadProtectedException", comException);
			}
			if (comException.ErrorCode == -1073468632)
			{
				ex = new OnlineManagementException("HawkResourceNotAvailable", comException);
			}
			return ex;
		}
	}
}
