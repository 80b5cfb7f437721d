/*
 * Converts raw values to display strings and back, using either a fixed two-decimal scale or a
 * logarithmic illuminance scale.
 */
using System;

namespace JaldeMex.Omega.Common.Controls.OmegaProduct
{
	public static class ProductParameterConverter
	{
		public static string ZigbeeDecimal2ToDisplayValue(string value)
		{
			if (!decimal.TryParse(value, out decimal rawValue))
			{
				rawValue = 0;
			}

			// Example: "2150" gives "21.50", and unparsable input gives "0.00".
			var fixedValue = rawValue / 100;
			return string.Format("{0:0.00}", fixedValue);
		}

		public static string ZigbeeIlluminanceToDisplayValue(string value)
		{
			if (!int.TryParse(value, out int rawValue))
			{
				rawValue = 0;
			}

			// Example: a raw value of 20000 gives 10^2 - 1 = 99.
			double fixedValue = Math.Round(Math.Pow(10, (double)rawValue / 10000) - 1, 0, MidpointRounding.AwayFromZero);
			return string.Format("{0}", fixedValue);
		}

		public static string ZigbeeDecimal2FromDisplayValue(string value, double min, double max, out bool valid)
		{
			valid = double.TryParse(value, out double displayValue);
			// The converted string is returned even when valid is false, and unparsable text
			// converts as 0.
			valid = valid && displayValue >= min && displayValue <= max;
			double fixedValue = Math.Round(displayValue * 100, 0, MidpointRounding.AwayFromZero);
			return string.Format("{0}", fixedValue);
		}

		public static string ZigbeeIlluminanceFromDisplayValue(string value, double min, double max, out bool valid)
		{
			valid = double.TryParse(value, out double displayValue);
			valid = valid && displayValue >= min && displayValue <= max;
			// This inverts the illuminance display conversion: 99 gives 10000 * log10(100) =
			// 20000.
			double fixedValue = Math.Round(10000 * Math.Log10(displayValue + 1), 0, MidpointRounding.AwayFromZero);
			return string.Format("{0}", fixedValue);
		}
	}
}
