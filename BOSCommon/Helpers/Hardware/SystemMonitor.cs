using System.Diagnostics;

namespace BOSCommon.Helpers.Hardware
{
    /// <summary>Use of the server machine's resources, in percent, and its CPU temperature.</summary>
    public class SystemMonitor
    {
        private long mLastIdle, mLastTotal;

        /// <summary>CPU use since the previous call (from /proc/stat on Linux, the processor counter elsewhere).</summary>
        public int GetCPUUsage()
        {
            if (!OS.Linux)
                using (var counter = new PerformanceCounter("Processor", "% Processor Time", "_Total"))
                {
                    counter.NextValue();
                    Thread.Sleep(200);
                    return (int)counter.NextValue();
                }
            var fields = File.ReadLines("/proc/stat").First().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Skip(1).Select(long.Parse).ToArray();
            long idle = fields[3] + (fields.Length > 4 ? fields[4] : 0), total = fields.Sum();
            long idleDelta = idle - mLastIdle, totalDelta = total - mLastTotal;
            mLastIdle = idle;
            mLastTotal = total;
            return totalDelta <= 0 ? 0 : (int)(100 * (totalDelta - idleDelta) / totalDelta);
        }

        /// <summary>Memory in use (Linux: MemTotal less MemAvailable).</summary>
        public int GetMemoryUsage()
        {
            if (!OS.Linux)
                using (var counter = new PerformanceCounter("Memory", "% Committed Bytes In Use"))
                    return (int)counter.NextValue();
            var memory = File.ReadLines("/proc/meminfo").Select(l => l.Split(':')).Where(p => p.Length == 2)
                .ToDictionary(p => p[0], p => long.Parse(p[1].Trim().Split(' ')[0]));
            return (int)(100 - 100 * memory["MemAvailable"] / memory["MemTotal"]);
        }

        /// <summary>Use of the drive the server runs from.</summary>
        public int GetStorageUsage()
        {
            var drive = new DriveInfo(Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory));
            return (int)(100 - 100 * drive.AvailableFreeSpace / drive.TotalSize);
        }

        /// <summary>The CPU temperature in °C, or -1 where the machine doesn't tell it.</summary>
        public double GetCPUTemperature()
        {
            const string zone = "/sys/class/thermal/thermal_zone0/temp";
            return File.Exists(zone) && double.TryParse(File.ReadAllText(zone).Trim(), out var milli) ? milli / 1000 : -1;
        }
    }
}
