// Stand-in for the plug-in's main part, which this repository does not hold: Run and Stop only
// write one line each through Serilog, so that a run shows they were called.
using System;
using System.Collections.Generic;

namespace SailPlay
{
    public static class Main
    {
        public static void Run(Stack<IDisposable> subscriptions, string projectName, string releaseType, string releaseVersion)
        {
            Serilog.Log.Information("Main part started: project {ProjectName}, version {ReleaseVersion}, env {ReleaseType}",
                projectName, releaseVersion, releaseType);
        }

        public static void Stop()
        {
            Serilog.Log.Information("Main part stopped.");
        }
    }

    public static class PluginContext
    {
        public static void Initialize()
        {
        }
    }
}
