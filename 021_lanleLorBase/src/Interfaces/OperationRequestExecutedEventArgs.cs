/*
 * Event data holding one operation request, fixed at construction, for notifications that the
 * request was executed.
 */
using System;
using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.Base.Interfaces
{
	public class OperationRequestExecutedEventArgs : EventArgs
	{
		public IOperationRequest OperationRequest { get; }

		public OperationRequestExecutedEventArgs(IOperationRequest request)
		{
			OperationRequest = request;
		}
	}
}
