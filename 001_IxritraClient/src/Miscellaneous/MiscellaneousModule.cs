/*
 * Registers the module's four panes, each pairing a view type with its view model type and an icon
 * path, and hooks application start-up to an optional update check. The constructor builds the
 * Panes list and subscribes a static handler to Events.ApplicationInitializedEvent. When that
 * event fires, the handler reads the update option from the shared application settings. If
 * automatic checking is chosen, it asks HttpProvider on a background task whether a newer release
 * exists for the current edition, and shows NewVersionDialog on the UI thread if so.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using static Ixritra.Client.Global.Instances;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Toolkit;
using NLog;

namespace Ixritra.Client.Miscellaneous
{

    public class MiscellaneousModule : IModule
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public MiscellaneousModule()
        {
            Panes = new List<PaneDescription>
            {
                new PaneDescription
                {
                    Name          = "精选文章",
                    Title         = "精选文章",
                    ViewType      = typeof(Articles.ArticlesPane),
                    ViewModelType = typeof(Articles.ArticlesPaneViewModel),
                    IconSource    = "/Resources/Icons/Articles.png"
                },
                new PaneDescription
                {
                    Name          = "设置",
                    Title         = "设置",
                    ViewType      = typeof(Settings.SettingsPane),
                    ViewModelType = typeof(Settings.SettingsPaneViewModel),
                    IconSource    = "/Resources/Icons/Settings.png"
                },
                new PaneDescription
                {
                    Name          = "帮助手册",
                    Title         = "帮助手册",
                    ViewType      = typeof(Manual.ManualPane),
                    ViewModelType = typeof(Manual.ManualPaneViewModel),
                    IconSource    = "/Resources/Icons/Manual.png"
                },
                new PaneDescription
                {
                    Name          = "关于",
                    Title         = "关于",
                    ViewType      = typeof(About.AboutPane),
                    ViewModelType = typeof(About.AboutPaneViewModel),
                    IconSource    = "/Resources/Icons/About.png"
                }
            };

            // Each constructed instance adds one more subscription of the same static handler, so
            // the update check runs once per constructed module when the event fires.
            Events.ApplicationInitializedEvent += Events_ApplicationInitializedEvent;
        }

        private static void Events_ApplicationInitializedEvent(object sender, EventArgs e)
        {
            // Runs on a thread-pool thread, so the network call does not hold up whoever raised
            // the initialization event.
            Task.Run(async () =>
            {
                // Any UpdateOption other than AutoSearchUpdateOption skips the network call and
                // only writes an info log entry.
                if (ApplicationSettingsProvider.ApplicationSettings.UpdateOption == ApplicationSettings.AutoSearchUpdateOption)
                    try
                    {
                        // The dialog is a WPF window, so it must be created and shown on the UI
                        // thread; Dispatcher.Invoke blocks this background task until the modal
                        // dialog closes.
                        if (await HttpProvider.CheckIfNewVersionReleasedAsync(EditionManager.ApplicationEdition))
                            Application.Current.Dispatcher.Invoke(() => new NewVersionDialog().ShowDialog());
                    }
                    catch (Exception exception)
                    {
                        // Failures of the check are logged here instead of faulting the background
                        // task.
                        Logger.Error(exception, "无法自动检查更新.");
                    }
                else
                    Logger.Info("用户选择不自动检查更新.");
            });
        }

        [Obfuscation]
        public string Name => "其他";

        [Obfuscation]
        public IEnumerable<PaneDescription> Panes { get; }
    }
}
