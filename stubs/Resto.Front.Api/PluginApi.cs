// Stand-in for the terminal's plug-in API (Resto.Front.Api), which only the terminal ships: the members
// this add-on calls, so that it builds and runs without the terminal. No licence logic: the check of the
// module id is the terminal's.
using System;

namespace Resto.Front.Api
{
    public interface IFrontPlugin : IDisposable
    {
    }

    public interface ILog
    {
        void Info(string message);
        void Warn(string message);
        void Error(string message);
        void Error(string message, Exception exception);
    }

    public static class PluginContext
    {
        /// <summary>
        /// The terminal's log; the terminal hands in its own, a test may too.
        /// </summary>
        public static ILog Log { get; set; } = new ConsoleLog();

        private sealed class ConsoleLog : ILog
        {
            public void Info(string message)
            {
                Console.WriteLine("INFO  " + message);
            }

            public void Warn(string message)
            {
                Console.WriteLine("WARN  " + message);
            }

            public void Error(string message)
            {
                Console.WriteLine("ERROR " + message);
            }

            public void Error(string message, Exception exception)
            {
                Error(message);
                Console.WriteLine(exception);
            }
        }
    }
}

namespace Resto.Front.Api.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
        }
    }
}
