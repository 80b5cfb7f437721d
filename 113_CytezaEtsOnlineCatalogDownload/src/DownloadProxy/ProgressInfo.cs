/*
 * Holds one unchanging progress snapshot passed to Func<ProgressInfo, bool> callbacks. Values are
 * stored exactly as given; nothing checks that Percentage agrees with BytesSoFar and TotalBytes.
 */
namespace Cyteza.Ets.OnlineCatalog.Download.DownloadProxy
{
    public class ProgressInfo
    {
        private readonly int _percentage;
        private readonly double _totalBytes;
        /// <summary>
        /// Byte counts are held as double, not as integers.
        /// </summary>
        private readonly double _bytesSoFar;

        public ProgressInfo(int percentage, double totalBytes, double bytesSoFar)
        {
            _percentage = percentage;
            _totalBytes = totalBytes;
            _bytesSoFar = bytesSoFar;
        }

        public int Percentage
        {
            get { return _percentage; }
        }

        public double TotalBytes
        {
            get { return _totalBytes; }
        }

        public double BytesSoFar
        {
            get { return _bytesSoFar; }
        }
    }
}
