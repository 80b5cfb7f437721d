/*
 * Supplies the current CultureInfo through an injectable interface.
 */
using System.Globalization;

namespace lanleLor.Base.Interfaces
{
	public interface ICultureInformationProvider
	{
		CultureInfo GetCurrentCultureInfo();
	}
}
