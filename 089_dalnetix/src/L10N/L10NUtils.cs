/*
 * Splits pipe-separated localization key strings and builds display text by translating each key
 * through CTranslate and joining the results.
 */
using System;
using System.Linq;
using System.Text;
using Selsatia.Common.Core.Extension;

namespace dalnetix.L10N
{
    public static class L10NUtils
    {
        public const string L10NKeysSeparator = "|";
        public const string MenuSeparator = " | ";
		public const string SpaceSeparator = " ";
		public const string Ellipsis = " ...";	

		public static string[] ParseL10NKeys(this string @string, char separator = '|')
		{
			var result = default(string[]);

			if (@string.IsL10NKey()) 
			{
				result = @string.Split(separator);
			}

			return result;
		}
		
		public static string TranslateL10NKeys(string @default, string separator, params string[] keys)
		{
			return keys != null ? TranslateMultipleKeys(separator, keys) : @default;
		}
		
		public static string TranslateMultipleKeys(string separator, params string[] keys)
		{
			var value = default(string);
			
			if (keys != null) 
			{
				var builder = new StringBuilder(keys.Length * 8);
				
				foreach (var key in keys) 
				{
					// A separator goes in only when text already exists and this key passes
					// IsL10NKey. So ["A","B"] with " | " gives "tA | tB" when both are keys, and a
					// piece that is not a key is appended directly.
					if (builder.Length > 0 && key.IsL10NKey()) 
					{
						builder.Append (separator);
					}
				
	               	builder.Append (CTranslate.translate(key));
				}
				
				value = builder.ToString();
			}

			return value;
		}
		
	}
}
