/*
 * Forwards each Serilog event to the front API plugin log. The message is rendered with the stored
 * format provider, and the event level then picks which log method is called.
 */
using System;
using Resto.Front.Api;
using Serilog.Core;
using Serilog.Events;

namespace Plugin.LogEventSinks
{
    public class IikoSink : ILogEventSink
    {
        private readonly IFormatProvider _formatProvider;

        public IikoSink(IFormatProvider formatProvider)
        {
            _formatProvider = formatProvider;
        }

        public void Emit(LogEvent logEvent)
        {
            // Fills the template's placeholders with the event's property values, so the front API
            // log receives finished text rather than a template.
            var message = logEvent.RenderMessage(_formatProvider);
            // Error and Fatal keep their exception; Information maps to Info; every other level,
            // including Debug and Verbose, is written as a warning.
            switch (logEvent.Level)
            {
                case LogEventLevel.Error:
                case LogEventLevel.Fatal:
                    // An Error or Fatal event logged without an exception, such as Log.Error("x"),
                    // goes to the single-argument overload.
                    if (logEvent.Exception != null)
                        PluginContext.Log.Error(message, logEvent.Exception);
                    else
                        PluginContext.Log.Error(message);
                    return;
                case LogEventLevel.Information:
                    PluginContext.Log.Info(message);
                    return;
                default:
                    PluginContext.Log.Warn(message);
                    return;
            }
        }
    }
}
