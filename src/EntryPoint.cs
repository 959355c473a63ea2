/*
 * Starts and stops the plugin. The constructor first builds the global Serilog logger, which
 * writes to Sentry and to the till log, then initializes the plugin context and the view session,
 * and finally hands the subscription stack to SailPlay.Main.Run. Dispose undoes this in reverse
 * order: it stops Main, disposes the stacked subscriptions, shuts down the view session, and then
 * flushes Serilog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Awesome.Iiko.ViewSession;
using Plugin.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Serilog;

namespace Plugin
{
    [PluginLicenseModuleId(Consts.PluginLicenseModuleId)]
    public sealed class EntryPoint : IFrontPlugin
    {
        /// <summary>
        /// Passed to SailPlay.Main.Run; Dispose pops it, so entries are disposed last-in,
        /// first-out.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions;

        public EntryPoint()
        {
            subscriptions = new Stack<IDisposable>();

            // A failure in any step is logged rather than thrown, so the constructor still
            // completes, but the steps after the failing one do not run.
            try
            {
                // Runs before Run so the start message below goes through the configured logger.
                InitializeComponents();

                ViewSession.Initialize();

                SailPlay.Main.Run(subscriptions, Consts.ProjectName, Consts.ReleaseType, Consts.ReleaseVersion);

                // Written at Warning so it passes Sentry's MinimumEventLevel and is sent as an
                // event, not just kept as a breadcrumb.
                Serilog.Log.Warning("Start project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}",
                    Consts.ProjectName, Consts.ReleaseVersion, Consts.ReleaseType);
            }
            catch (Exception e)
            {
                // Uses the till log directly, because Serilog may be unconfigured if logger setup
                // itself threw.
                PluginContext.Log.Error(e.Message, e);
            }
        }

        private void InitializeComponents()
        {
            InitializeLogger();

            SailPlay.PluginContext.Initialize();
        }

        private static void InitializeLogger()
        {
            Serilog.Log.Logger = new Serilog.LoggerConfiguration()
                .Enrich.WithProperty("ProjectName", Consts.ProjectName)
                .Enrich.WithProperty("SourceName", Consts.SourceName)
                .Enrich.WithProperty("ReleaseVersion", Consts.ReleaseVersion)
                .Enrich.WithProperty("ReleaseType", Consts.ReleaseType)
                .WriteTo.Sentry(item =>
                {
                    item.Dsn = Consts.SentryDsn;
                    item.SendDefaultPii = true;
                    item.StackTraceMode = Sentry.StackTraceMode.Enhanced;
                    item.MaxBreadcrumbs = 100;
                    item.Environment = Consts.ReleaseType;
                    item.Release = Consts.ReleaseVersion;
                    // Information and above are kept as breadcrumbs (up to 100), and Warning and
                    // above are sent as Sentry events.
                    item.MinimumBreadcrumbLevel = Serilog.Events.LogEventLevel.Information;
                    item.MinimumEventLevel = Serilog.Events.LogEventLevel.Warning;
                    item.DefaultTags.Add("ProjectName", Consts.ProjectName);
                    item.DefaultTags.Add("SourceName", Consts.SourceName);
                    item.DefaultTags.Add("ReleaseVersion", Consts.ReleaseVersion);
                    item.DefaultTags.Add("ReleaseType", Consts.ReleaseType);

                    // Queries the host terminal and restaurant during logger setup. If either call
                    // throws, no logger is created and the constructor's catch logs the error.
                    AddIikoTags(item);
                })
                .WriteTo.IikoSink()
                .CreateLogger();
        }

        private static void AddIikoTags(Sentry.Serilog.SentrySerilogOptions item)
        {
            var terminal = PluginContext.Operations.GetHostTerminal();
            item.DefaultTags.Add("TerminalId", terminal.Id.ToString());
            item.DefaultTags.Add("TerminalName", terminal.Name);

            var restaurant = PluginContext.Operations.GetHostRestaurant();
            item.DefaultTags.Add("RestaurantName", restaurant.Name);
            item.DefaultTags.Add("DepartmentCode", restaurant.DepartmentCode);
        }

        /// <summary>
        /// Serilog is flushed last so that messages logged by the earlier shutdown steps are still
        /// delivered.
        /// </summary>
        public void Dispose()
        {
            try
            {
                SailPlay.Main.Stop();
            }
            catch (System.Runtime.InteropServices.InvalidComObjectException)
            {
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            // Each subscription gets its own try block, so one failure does not skip the rest.
            // Popping happens before Dispose, so a subscription that throws is not retried and the
            // loop still ends.
            while (subscriptions.Any())
            {
                try
                {
                    var subscription = subscriptions.Pop();
                    subscription.Dispose();
                }
                catch (System.Runtime.InteropServices.InvalidComObjectException)
                {
                }
                catch (Exception e)
                {
                    PluginContext.Log.Error(e.Message, e);
                }
            }

            try
            {
                ViewSession.Shutdown();
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            Serilog.Log.CloseAndFlush();
            // After CloseAndFlush, this final message goes only to the till log.
            PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
