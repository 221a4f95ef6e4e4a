using Serilog;

namespace Plugin.TestPlugin
{
    public static class PluginContext
    {
        public static ILogger Log { get; private set; }

        /// <summary>
        /// Call once Serilog's logger is configured: the add-on's logger writes through it.
        /// </summary>
        public static void Initialize()
        {
            Log = Serilog.Log.ForContext(nameof(Consts.PluginName), Consts.PluginName);
        }
    }
}
