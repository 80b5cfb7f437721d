/*
 * Exception type local to namespace ko. Inside ko it hides System.Exception, which is why base
 * types here are written fully qualified.
 */
using System;

namespace ko
{
	[Serializable]
	internal class Exception : System.Exception
	{
		public Exception(string message) : base(message)
		{
		}

		public Exception(string message, System.Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// Serialization constructor that rebuilds the exception from stored data.
		/// </summary>
		protected Exception(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
