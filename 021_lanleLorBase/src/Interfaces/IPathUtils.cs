/*
 * Supplies the application, logs and firmwares directory paths as strings.
 */
namespace lanleLor.Base.Interfaces
{
	public interface IPathUtils
	{
		string GetApplicationDirectory();
		string GetLogsDirectory();
		string GetFirmwaresDirectory();
	}
}
