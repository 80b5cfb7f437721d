namespace Cyteza.Kim.Common.Logging
{
	public interface ILogger
	{
		void Write(string message);
	}
}
