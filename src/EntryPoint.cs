/*
 * Serves as the plugin's entry object. The constructor sets up Serilog, initializes
 * TestPlugin.PluginContext and starts TestPlugin.Plugin, passing it a stack to push disposables
 * onto. Dispose runs the reverse path: it stops the plugin, disposes every pushed item
 * last-in-first-out, then flushes Serilog. Exceptions in either path are written to the front API
 * log instead of escaping.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Plugin.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Sentry;
using Serilog;
using Serilog.Events;

namespace Plugin
{
    [PluginLicenseModuleId(Consts.PluginLicenseModuleId)]
    [SuppressMessage("ReSharper", "RedundantVerbatimStringPrefix")]
    public sealed class EntryPoint : IFrontPlugin
    {
        /// <summary>
        /// Filled by TestPlugin.Plugin.Run and emptied in Dispose, where the item pushed last is
        /// disposed first.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions;

        public EntryPoint()
        {
            subscriptions = new Stack<IDisposable>();

            // InitializeComponents runs before Run so the logger is configured before the plugin
            // starts; a failure here is only logged, so the constructor still completes.
            try
            {
                InitializeComponents();

                TestPlugin.Plugin.Run(subscriptions, Consts.ReleaseVersion);
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }
        }

        private void InitializeComponents()
        {
            InitializeLogger();
            TestPlugin.PluginContext.Initialize();
        }

        private static void InitializeLogger()
        {
            // Each enrichment property and Sentry default tag uses the constant's name as its key,
            // for example ProjectName with value iiko-sdk-v7.
            Log.Logger = new LoggerConfiguration()
                .Enrich.WithProperty(nameof(Consts.ProjectName), Consts.ProjectName)
                .Enrich.WithProperty(nameof(Consts.SourceName), Consts.SourceName)
                .Enrich.WithProperty(nameof(Consts.ReleaseVersion), Consts.ReleaseVersion)
                .Enrich.WithProperty(nameof(Consts.ReleaseType), Consts.ReleaseType)
                .WriteTo.Http(Consts.ElkUrl, queueLimitBytes: null)
                .WriteTo.Sentry(o =>
                {
                    o.Dsn = Consts.SentryDsn;
                    o.SendDefaultPii = true;
                    o.StackTraceMode = StackTraceMode.Enhanced;
                    o.Environment = Consts.ReleaseType;
                    o.Release = Consts.ReleaseVersion;
                    // Only Error and Fatal events become Sentry events or breadcrumbs; lower
                    // levels still reach the HTTP and front API sinks.
                    o.MinimumBreadcrumbLevel = LogEventLevel.Error;
                    o.MinimumEventLevel = LogEventLevel.Error;
                    o.DefaultTags.Add(nameof(Consts.ProjectName), Consts.ProjectName);
                    o.DefaultTags.Add(nameof(Consts.SourceName), Consts.SourceName);
                    o.DefaultTags.Add(nameof(Consts.ReleaseVersion), Consts.ReleaseVersion);
                    o.DefaultTags.Add(nameof(Consts.ReleaseType), Consts.ReleaseType);
                })
                .WriteTo.IikoSink()
                .CreateLogger();
        }

        public void Dispose()
        {
            try
            {
                TestPlugin.Plugin.Stop();
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            // Each Dispose call has its own try block, so one failing item does not stop the
            // remaining items from being popped and disposed.
            while (subscriptions.Any())
            {
                try
                {
                    subscriptions.Pop().Dispose();
                }
                catch (Exception e)
                {
                    PluginContext.Log.Error(e.Message, e);
                }
            }

            // CloseAndFlush runs after Stop and the disposals, so events they log through Serilog
            // can still be written.
            Log.CloseAndFlush();

            PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
