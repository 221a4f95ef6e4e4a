/*
 * Tests the add-on against a recording terminal log: one test loads and unloads the entry point
 * and checks the four lines in order, the other writes through the sink that forwards Serilog
 * events to the terminal log and checks level mapping and rendering.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Plugin.Extensions;
using Resto.Front.Api;
using Serilog;
using Xunit;

// The tests hand in their own PluginContext.Log and set Serilog's Log.Logger: shared state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plugin.Tests
{
    public class PluginTests
    {
        private sealed class RecordingLog : ILog
        {
            public readonly List<string> Lines = new List<string>();

            public void Info(string message) { Lines.Add("Info " + message); }
            public void Warn(string message) { Lines.Add("Warn " + message); }
            public void Error(string message) { Lines.Add("Error " + message); }
            /// <summary>
            /// Keeps only the exception's message, so lines compare as exact strings.
            /// </summary>
            public void Error(string message, Exception exception) { Lines.Add("Error " + message + " / " + exception.Message); }
        }

        [Fact]
        public void LoadAndUnloadWriteStartStopAndEndToTerminalLog()
        {
            var log = new RecordingLog();
            PluginContext.Log = log;

            // Disposing at once runs the whole load and unload path with no wait for input.
            new EntryPoint().Dispose();

            Assert.Equal(4, log.Lines.Count);
            Assert.Matches("^Info .*TestPlugin.*0.1.70.*started", log.Lines[0]);
            Assert.Matches("^Info .*stopping", log.Lines[1]);
            Assert.Matches("^Info .*subscription ended", log.Lines[2]);
            Assert.Equal("Info Plugin stopped.", log.Lines[3]);
        }

        [Fact]
        public void IikoSinkMapsLevelsAndRendersWithFormatProvider()
        {
            var log = new RecordingLog();
            PluginContext.Log = log;
            var logger = new LoggerConfiguration().WriteTo.IikoSink(new CultureInfo("de-DE")).CreateLogger();

            logger.Error(new InvalidOperationException("boom"), "e1");
            logger.Error("e2");
            logger.Fatal(new InvalidOperationException("down"), "f");
            logger.Information("{Value}", 1.5);
            logger.Warning("w");

            // de-DE renders 1.5 as "1,5", which shows the format provider reaches the rendering;
            // Fatal lands on the terminal's Error, as Error does.
            Assert.Equal(new[] { "Error e1 / boom", "Error e2", "Error f / down", "Info 1,5", "Warn w" }, log.Lines);
        }
    }
}
