namespace Cyteza.Kim.Common.Logging
{
	public interface ILogEntry
	{
		string Message { get; }
	}
}
