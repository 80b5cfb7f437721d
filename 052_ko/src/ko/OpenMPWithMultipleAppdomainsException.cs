using System;

namespace ko
{
	[Serializable]
	internal class OpenMPWithMultipleAppdomainsException : System.Exception
	{
		public OpenMPWithMultipleAppdomainsException()
		{
		}

		protected OpenMPWithMultipleAppdomainsException(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext c) : base(a, c)
		{
		}
	}
}
