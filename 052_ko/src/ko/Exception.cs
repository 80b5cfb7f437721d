using System;

namespace ko
{
	[Serializable]
	internal class Exception : System.Exception
	{
		public Exception(string a) : base(a)
		{
		}

		public Exception(string a, System.Exception c) : base(a, c)
		{
		}

		protected Exception(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext c) : base(a, c)
		{
		}
	}
}
