/*
 * Exposes one readable and writable string property named File.
 */
namespace lanleLor.Base.Interfaces
{
	public interface IFileDescription
	{
		string File { get; set; }
	}
}
