/*
 * Holds update locations: a settable source, plus zip, checksum, description, destination and
 * temporary paths, and absolute paths for the updater and current binaries. Setup takes no
 * arguments, so it works only from the configuration's own state.
 */
namespace lanleLor.Base.Interfaces
{
	public interface IUpdateConfiguration
	{
		void Setup();
		string SourceLocation { get; set; }
		string ZipLocation { get; }
		string ChecksumLocation { get; }
		string UpdateDescriptionFileName { get; }
		string DestinationLocation { get; }
		string UpdateTempDirectoryName { get; }
		string UpdateDescriptionAbsolutePath { get; }
		string UpdateTempDirectoryAbsolutePath { get; }
		string UpdaterDirectoryAbsolutePath { get; }
		string UpdaterFolderName { get; }
		string BinariesCurrentAbsolutePath { get; }
	}
}
