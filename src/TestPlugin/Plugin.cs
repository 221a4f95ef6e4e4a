/*
 * Logs the add-on's start with its release version, pushes a subscription whose disposal logs its
 * end onto the caller's stack, and logs stopping on Stop; PluginContext.Initialize must run first,
 * since Log stays null until then.
 */
using System;
using System.Collections.Generic;

namespace Plugin.TestPlugin
{
    public static class Plugin
    {
        public static void Run(Stack<IDisposable> subscriptions, string releaseVersion)
        {
            PluginContext.Log.Information("Plugin {PluginName:l} {ReleaseVersion:l} started.", Consts.PluginName, releaseVersion);
            subscriptions.Push(new Subscription());
        }

        public static void Stop()
        {
            PluginContext.Log.Information("Plugin {PluginName:l} stopping.", Consts.PluginName);
        }

        private sealed class Subscription : IDisposable
        {
            public void Dispose()
            {
                PluginContext.Log.Information("Plugin {PluginName:l} subscription ended.", Consts.PluginName);
            }
        }
    }
}
