/*
 * Holds device, application and product range names, a parallel Jaeger set and the active branding
 * mode.
 */
namespace lanleLor.Base.Interfaces
{
	public interface IDeviceBranding
	{
		string DeviceName { get; set; }
		string ApplicationName { get; set; }
		string ProductRangeName { get; set; }

		ProductRange ProductRange { get; set; }

		string JaegerDeviceName { get; set; }
		/// <summary>
		/// This property has a setter only, so it cannot be read through this interface.
		/// </summary>
		string JaegerApplicationName { set; }
		string JaegerProductRangeName { get; set; }

		ProductRange JaegerProductRange { get; set; }

		bool IsJaegerSupported { get; set; }

		BrandingMode Branding { get; set; }
	}
}
