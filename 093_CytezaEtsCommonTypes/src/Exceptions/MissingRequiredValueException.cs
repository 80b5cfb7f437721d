/*
 * A sealed ObjectModelException that adds no state: each of its four constructors passes its
 * arguments unchanged to the matching base constructor, so handlers can tell it apart only by its
 * type.
 */
using System;

namespace Cyteza.Ets.Common.Types.Exceptions
{
	public sealed class MissingRequiredValueException : ObjectModelException
	{
		public MissingRequiredValueException(Type resourceType, string messageResourceName)
			: base(resourceType, messageResourceName)
		{
		}

		public MissingRequiredValueException(Type resourceType, string formatResourceName, params object[] arguments)
			: base(resourceType, formatResourceName, arguments)
		{
		}

		public MissingRequiredValueException(Type resourceType, string messageResourceName, Exception innerException)
			: base(resourceType, messageResourceName, innerException)
		{
		}

		/// <summary>
		/// The inner exception comes first so that it is not taken as one of the params format
		/// arguments.
		/// </summary>
		public MissingRequiredValueException(Exception innerException, Type resourceType, string formatResourceName, params object[] arguments) : base(innerException, resourceType, formatResourceName, arguments)
		{
		}
	}
}
