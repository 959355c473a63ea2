using System;
using System.IO;
using Resto.Front.Api;
using Stubs;
using Xunit;

// PluginContext, Serilog's logger and the console are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plugin.Tests
{
    internal static class TillLog
    {
        /// <summary>
        /// Hands the till to PluginContext and returns the till log lines that the action writes.
        /// </summary>
        public static string[] Capture(Till till, Action action)
        {
            PluginContext.Log = till;
            PluginContext.Operations = till;
            var output = new StringWriter();
            var previous = Console.Out;
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(previous);
            }

            return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
