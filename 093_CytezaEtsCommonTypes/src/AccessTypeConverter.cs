/*
 * Converts between strings and the Access enumeration in both directions for the component-model
 * type descriptor system. Reading accepts the lowercase names "none", "read", "readWrite" and the
 * alternative "read/write", and falls back to a case-insensitive enum name parse for anything
 * else. Writing always produces the lowercase forms, so "read/write" read in comes back out as
 * "readWrite". IsValid checks strings against a fixed list without regard to case.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

using Cyteza.Ets.Common.Types.Enumerations;

namespace Cyteza.Ets.Common.Types
{
	/// <summary>
	/// Implements <see cref="TypeConverter"/> for <see cref="Access"/>.
	/// </summary>
	sealed class AccessTypeConverter : TypeConverter
	{
		/// <summary>
		/// Lists both spellings of read/write; only IsValid reads this list.
		/// </summary>
		static IList<String> s_validValues = new List<String>() { "none", "read", "read/write", "readWrite" };

		#region TypeConverter Members

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}
			return false;
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				return true;
			}
			return false;
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}
			if (!(value is string))
			{
				throw new ArgumentException("The value must be type of string ");
			}
			// The match is case-sensitive, so "None" or "READ" is handled by the default branch
			// instead.
			switch ((String)value)
			{
				case "none":
					return Access.None;
				case "read":
					return Access.Read;
				case "readWrite":
				case "read/write":
					return Access.ReadWrite;
				default:
					// maybe it is old style valid value from the ESF
					return Enum.Parse(typeof(Access), (String)value, true);
			}
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (value == null)
			{
				throw new ArgumentNullException("value", "Cannot convert from <null>");
			}
			if (!(value is Access))
			{
				throw new ArgumentException("The value must be type of Access");
			}
			switch ((Access)value)
			{
				case Access.None:
					return "none";
				case Access.Read:
					return "read";
				case Access.ReadWrite:
					// This is the only spelling written for ReadWrite.
					return "readWrite";
				default:
					throw new NotSupportedException(String.Format("value '{0}' cannot convert to Access enum type", value));
			}
		}

		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
		{
			return false;
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return false;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return false;
		}

		public override bool IsValid(ITypeDescriptorContext context, object value)
		{
			if (value is string)
			{
				foreach (var validValue in s_validValues)
				{
					// The comparison ignores case, so "READ" counts as valid.
					if (string.Compare(validValue, (string)value, true) == 0)
					{
						return true;
					}
				}
				return false;
			}
			if (value is Access)
			{
				return s_validValues.Contains(base.ConvertTo(value, typeof(Access)).ToString());
			}
			return false;
		}
		#endregion
	}
}
