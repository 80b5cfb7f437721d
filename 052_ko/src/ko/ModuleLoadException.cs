using System;

namespace ko
{
	[Serializable]
	internal class ModuleLoadException : System.Exception
	{
		public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

		public ModuleLoadException(string a) : base(a)
		{
		}

		public ModuleLoadException(string a, System.Exception c) : base(a, c)
		{
		}

		protected ModuleLoadException(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext c) : base(a, c)
		{
		}
	}
}
