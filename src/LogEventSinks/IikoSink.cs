using System;
using Resto.Front.Api;

namespace Plugin.LogEventSinks
{
    /// <summary>
    /// Sends Serilog events to the till log: Error and Fatal as Error, Information as Info, and
    /// every other level as Warn.
    /// </summary>
    public class IikoSink : Serilog.Core.ILogEventSink
    {
        private readonly IFormatProvider _formatProvider;

        public IikoSink(IFormatProvider formatProvider)
        {
            _formatProvider = formatProvider;
        }

        public void Emit(Serilog.Events.LogEvent logEvent)
        {
            // When the format provider is null, the current culture renders the message.
            var message = logEvent.RenderMessage(_formatProvider);

            switch (logEvent.Level)
            {
                // These guards must come before the plain Error and Fatal cases, or the exception
                // would be lost.
                case Serilog.Events.LogEventLevel.Error when logEvent.Exception != null:
                case Serilog.Events.LogEventLevel.Fatal when logEvent.Exception != null:
                    PluginContext.Log.Error(message, logEvent.Exception);
                    break;
                case Serilog.Events.LogEventLevel.Error:
                case Serilog.Events.LogEventLevel.Fatal:
                    PluginContext.Log.Error(message);
                    break;
                case Serilog.Events.LogEventLevel.Information:
                    PluginContext.Log.Info(message);
                    break;
                default:
                    PluginContext.Log.Warn(message);
                    break;
            }
        }
    }
}
