/*
 * A sealed ObjectModelException with no state of its own; the four constructors forward to the
 * base overloads for a plain message, a formatted message, and either of these with an inner
 * exception.
 */
using System;

namespace Cyteza.Ets.Common.Types.Exceptions
{
	public sealed class ValueNotUniqueException : ObjectModelException
	{
		public ValueNotUniqueException(Type resourceType, string messageResourceName)
			: base(resourceType, messageResourceName)
		{
		}

		public ValueNotUniqueException(Type resourceType, string formatResourceName, params object[] arguments)
			: base(resourceType, formatResourceName, arguments)
		{
		}

		public ValueNotUniqueException(Type resourceType, string messageResourceName, Exception innerException)
			: base(resourceType, messageResourceName, innerException)
		{
		}

		/// <summary>
		/// Here the inner exception comes ahead of the params format arguments.
		/// </summary>
		public ValueNotUniqueException(Exception innerException, Type resourceType, string formatResourceName, params object[] arguments) : base(innerException, resourceType, formatResourceName, arguments)
		{
		}
	}
}
