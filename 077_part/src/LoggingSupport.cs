using log4net;

public class LoggingSupport
{
    private static readonly ILog Log = LogManager.GetLogger("ReconstructionSupport");

    public LoggingSupport()
    {
    }
}
