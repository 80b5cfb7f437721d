/*
 * Defines a serializable exception carrying no data beyond the base Exception state.
 */
using System;

namespace ko
{
	[Serializable]
	internal class OpenMPWithMultipleAppdomainsException : System.Exception
	{
		public OpenMPWithMultipleAppdomainsException()
		{
		}

		/// <summary>
		/// Lets serialization restore the base Exception state.
		/// </summary>
		protected OpenMPWithMultipleAppdomainsException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
