/*
 * Code-behind for the articles pane. It builds a command that opens an article page by its integer
 * index and takes the pane view model from the XAML DataContext. It then queues the view model's
 * OnLoaded at input priority, so article loading starts after construction finishes. The
 * constructor that takes parameters ignores its argument and defers to the parameterless one.
 */
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.Miscellaneous.Articles;
using Ixritra.Client.Properties;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Ixritra.Client.DataProviders;
using MoreLinq;
using NLog;
using System.Reflection;

namespace Ixritra.Client.Miscellaneous.Articles
{
    /// <summary>
    /// ArticlesPane.xaml 的交互逻辑
    /// </summary>
    public partial class ArticlesPane : UserControl, IPaneView
    {
        /// <summary>
        /// ???????
        /// </summary>
        /// <param name="parameters"><see cref="IParameters"/>???</param>
        public ArticlesPane(IParameters parameters) : this()
        {
        }

        /// <summary>
        /// ???????
        /// </summary>
        public ArticlesPane()
        {
            // This is assigned before InitializeComponent because the get-only property raises no
            // change notification, so it must already hold its value when bindings read it.
            OpenArticleCommand = new RelayCommand(OpenArticle);

            InitializeComponent();
            // The as cast yields null when the DataContext is not an IPaneViewModel, and the
            // queued OnLoaded call would then fail.
            PaneViewModel = DataContext as IPaneViewModel;

            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
            {
                PaneViewModel.OnLoaded();
            }));
        }

        /// <summary>
        /// ???精???????????????????ICommand.
        /// </summary>
        [Obfuscation]
        public ICommand OpenArticleCommand { get; }

        /// <summary>
        /// ?????<see cref="IPaneViewModel"/>?
        /// </summary>
        public IPaneViewModel PaneViewModel { get; }

        private static void OpenArticle(Object arg)
        {
            // Arguments that are not a boxed Int32, including null, are ignored.
            if (arg is Int32 index)
            {
                HttpProvider.OpenArticlePage(index);
            }
        }
    }
}
