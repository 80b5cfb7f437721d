namespace BOSCommon.Helpers;

public static class WaitFile
{
    /// <summary>Waits (up to the timeout) until no other process holds the file open for writing.</summary>
    public static bool WaitForFile(string path, int timeoutMilliseconds = 5000)
    {
        var end = DateTime.UtcNow.AddMilliseconds(timeoutMilliseconds);
        while (true)
        {
            try
            {
                using (File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                    return true;
            }
            catch (IOException) when (DateTime.UtcNow < end)
            {
                Thread.Sleep(100);
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
