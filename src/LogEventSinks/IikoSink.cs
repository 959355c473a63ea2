using System;
using Resto.Front.Api;

namespace Plugin.LogEventSinks
{
    /// <summary>
    /// Sends Serilog events to the till log, folding every level other than Error and Information
    /// into Warn.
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
                // This guard must come before the plain Error case, or the exception would be
                // lost.
                case Serilog.Events.LogEventLevel.Error when logEvent.Exception != null:
                    PluginContext.Log.Error(message, logEvent.Exception);
                    break;
                case Serilog.Events.LogEventLevel.Error:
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
