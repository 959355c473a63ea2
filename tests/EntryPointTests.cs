using System.Linq;
using Stubs;
using Xunit;

namespace Plugin.Tests
{
    public class EntryPointTests
    {
        [Fact]
        public void StartThenStopLogsTheStartAndEndsWithPluginStopped()
        {
            var lines = TillLog.Capture(new Till("Bar 1", "Main hall", "D-01"), () => new EntryPoint().Dispose());

            var start = $"Warn Start project:\"{Consts.ProjectName}\", version:\"{Consts.ReleaseVersion}\", env:\"{Consts.ReleaseType}\"";
            Assert.Contains(start, lines);
            Assert.DoesNotContain(lines, line => line.StartsWith("Error"));
            Assert.Equal("Info Plugin stopped.", lines.Last());
        }

        [Fact]
        public void StartWithoutTerminalLogsTheErrorAndStillStops()
        {
            var till = new Till();
            // Assigned inside the first capture so the second capture can dispose the same
            // instance.
            EntryPoint plugin = null;

            var started = TillLog.Capture(till, () => plugin = new EntryPoint());
            var stopped = TillLog.Capture(till, () => plugin.Dispose());

            var error = Assert.Single(started);
            Assert.StartsWith("Error ", error);
            Assert.EndsWith("| InvalidOperationException: The till has no terminal.", error);
            Assert.Equal("Info Plugin stopped.", stopped.Last());
        }
    }
}
