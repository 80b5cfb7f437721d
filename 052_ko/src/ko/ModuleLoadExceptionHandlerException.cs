/*
 * Load failure carrying two exceptions: the primary one as InnerException and a later one as
 * NestedException. ToString lays both out in a delimited text block. GetObjectData and the
 * serialization constructor store and restore NestedException under one key.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using ko;

namespace ko
{
	[Serializable]
	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		/// <summary>
		/// The placeholders are: 0 the runtime type, 1 the message, 2 the primary exception text, 3
		/// the nested exception text.
		/// </summary>
		private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";

		protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// The key must match the one GetObjectData writes; otherwise GetValue throws and
			// deserialization fails.
			this.NestedException = (System.Exception)info.GetValue("NestedException", typeof(System.Exception));
		}

		public ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException) : base(message, innerException)
		{
			this.NestedException = nestedException;
		}

		public System.Exception NestedException
		{
			get
			{
				return this.nestedException;
			}
			set
			{
				this.nestedException = value;
			}
		}

		public override string ToString()
		{
			// A missing exception or message prints as empty text, so every placeholder is always
			// filled.
			string innerText = (this.InnerException != null) ? this.InnerException.ToString() : string.Empty;
			string nestedText = (this.NestedException != null) ? this.NestedException.ToString() : string.Empty;
			return string.Format(formatString, new object[]
			{
				base.GetType(),
				(this.Message != null) ? this.Message : string.Empty,
				(innerText != null) ? innerText : string.Empty,
				(nestedText != null) ? nestedText : string.Empty
			});
		}

		[SecurityCritical]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// Stored after the base data, under the key the serialization constructor reads back.
			info.AddValue("NestedException", this.NestedException, typeof(System.Exception));
		}

		private System.Exception nestedException;
	}
}
