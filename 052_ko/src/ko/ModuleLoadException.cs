/*
 * Exception signalling that the module failed to load. Its constructors forward to
 * System.Exception, including the serialization constructor used when an instance is deserialized.
 */
using System;

namespace ko
{
	[Serializable]
	internal class ModuleLoadException : System.Exception
	{
		/// <summary>
		/// Fixed message for a second failure that happens after the primary load failure.
		/// </summary>
		public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

		public ModuleLoadException(string message) : base(message)
		{
		}

		public ModuleLoadException(string message, System.Exception innerException) : base(message, innerException)
		{
		}

		protected ModuleLoadException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
