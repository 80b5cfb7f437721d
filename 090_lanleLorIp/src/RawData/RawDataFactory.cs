/*
 * Picks a parser for a discovery reply. It checks the device class first, then searches the reply
 * text for family markers in a fixed order. Null input, text with no marker, and any exception
 * thrown by a parser constructor all fall back to DefaultRawData; exceptions are also logged.
 */
namespace lanleLor.Ip.RawData
{
	using System;
	using Base.Logger;
	using Devices;

	public class RawDataFactory : IRawDataFactory
	{
		public IRawData CreateRawData(string input, IIPDevice device)
		{
			if (input == null)
			{
				return new DefaultRawData(input);
			}

			try
			{
				// These two device classes always get the unparsed text, whatever the reply
				// contains.
				if (device is Iprs351Device || device is Ipss351Device)
				{
					return new DefaultRawData(input);
				}

				// "IPR/S 2.5" also contains "IPR/S 2", so 2.5 is excluded here so that it reaches
				// the next branch.
				if ((input.Contains(@"IPR/S 2") || input.Contains(@"IPS/S 2"))
				    && !input.Contains(@"IPR/S 2.5") && !input.Contains(@"IPS/S 2.5"))
				{
					return new Ipxs2RawData(input, device);
				}

				if (input.Contains(@"IPR/S 2.5") || input.Contains(@"IPS/S 2.5")
															   || input.Contains(@"IPR/S 3") ||
					input.Contains(@"IPS/S 3"))
				{
					return new Ipxs3RawData(input, device);
				}

				if (input.Contains("GM/A"))
				{
					return new GmaRawData(input, device);
				}

				if (input.Contains("TGS"))
				{
					return new TgsRawData(input);
				}

				if (input.Contains("IG/S"))
				{
					return new IgsRawData(input);
				}

				if (input.Contains("ABA/S"))
				{
					return new AbasRawData(input, device);
				}
			}
			catch (Exception ex)
			{
				Logger.GetLogger()
				      .LogError(
					      $"Failed to create raw data for device {device}. Using default raw data. Reason: {ex.Message}");
				return new DefaultRawData(input);
			}

			return new DefaultRawData(input);
		}
	}
}
