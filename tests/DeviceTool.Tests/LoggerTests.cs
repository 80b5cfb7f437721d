using System;
using System.Collections.Generic;
using lanleLor.Base.Logger;
using lanleLor.Log;
using Xunit;

namespace DeviceTool.Tests
{
    public class LoggerTests
    {
        [Fact]
        public void Log_viewer_feed_receives_entries_with_severity_and_skips_debug_unless_enabled()
        {
            var received = new List<LogItem>();
            EventHandler<DataLoggedEventArgs> handler = (s, e) => received.Add(e.LogItem);
            var logger = Logger.GetLogger();
            logger.DataLoggedEvent += handler;
            try
            {
                logger.LogError(new InvalidOperationException("bus"), "Read of {0} failed", "Brightness");
                logger.LogDebug(null, "hidden");
            }
            finally
            {
                logger.DataLoggedEvent -= handler;
            }

            var item = Assert.Single(received);
            Assert.Equal(LogItemSeverity.Error, item.Severity);
            Assert.Equal("Read of Brightness failed", item.Message);
            Assert.IsType<InvalidOperationException>(item.Exception);
        }
    }
}
