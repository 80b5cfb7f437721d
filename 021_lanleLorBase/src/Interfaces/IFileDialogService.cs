/*
 * Shows a file dialog and exposes the chosen file name and filter index.
 */
namespace lanleLor.Base.Interfaces
{
	public interface IFileDialogService
	{
		string FileName { get; }
		int FilterIndex { get; }

		bool? ShowDialog(string fileName, string defaultExt, string filter);
	}
}
