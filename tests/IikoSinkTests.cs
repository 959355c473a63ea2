using System;
using System.Globalization;
using Plugin.Extensions;
using Serilog;
using Stubs;
using Xunit;

namespace Plugin.Tests
{
    public class IikoSinkTests
    {
        [Fact]
        public void EachLevelReachesTheTillAsTheSinkSays()
        {
            var lines = TillLog.Capture(new Till(), () =>
            {
                // The Verbose minimum lets the Debug call through, so its mapping to Warn is
                // checked too.
                using (var logger = new LoggerConfiguration().MinimumLevel.Verbose().WriteTo.IikoSink().CreateLogger())
                {
                    logger.Error(new InvalidOperationException("boom"), "error with exception");
                    logger.Error("error");
                    logger.Information("information");
                    logger.Warning("warning");
                    logger.Fatal(new InvalidOperationException("crash"), "fatal with exception");
                    logger.Fatal("fatal");
                    logger.Debug("debug");
                }
            });

            Assert.Equal(new[]
            {
                "Error error with exception | InvalidOperationException: boom",
                "Error error",
                "Info information",
                "Warn warning",
                "Error fatal with exception | InvalidOperationException: crash",
                "Error fatal",
                "Warn debug"
            }, lines);
        }

        [Fact]
        public void FormatProviderRendersTheMessage()
        {
            var lines = TillLog.Capture(new Till(), () =>
            {
                // A comma decimal separator shows the provider is used: 1.5 renders as "1,5" only
                // if the sink passes this provider when rendering the message.
                var formatProvider = new NumberFormatInfo { NumberDecimalSeparator = "," };
                using (var logger = new LoggerConfiguration().WriteTo.IikoSink(formatProvider).CreateLogger())
                {
                    logger.Information("{Amount}", 1.5);
                }
            });

            Assert.Equal(new[] { "Info 1,5" }, lines);
        }
    }
}
