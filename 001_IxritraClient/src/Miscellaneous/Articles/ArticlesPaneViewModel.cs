/*
 * Fills its model's article list from HttpProvider, both when the pane loads and whenever
 * LoadArticlesCommand runs. It marks the model busy during the request and records in ErrorOccured
 * whether the request failed.
 */
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.Properties;
using System;
using System.Reflection;
using System.Windows.Input;
using Ixritra.Client.DataProviders;
using MoreLinq;
using NLog;

namespace Ixritra.Client.Miscellaneous.Articles
{
    /// <summary>
    /// ?精?????<see cref="PaneViewModel{PaneModel, NoNeedParameters}"/>???
    /// </summary>
    public class ArticlesPaneViewModel : PaneViewModel<ArticlesPaneModel, NoNeedParameters>
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 数??????
        /// </summary>
        [Obfuscation]
        public ArticlesPaneModel Model { get; } = new ArticlesPaneModel();

        /// <summary>
        /// ???????
        /// </summary>
        public ArticlesPaneViewModel()
        {
            LoadArticlesCommand = new RelayCommand(LoadArticles);
        }

        /// <summary>
        /// ???精??????????????????.
        /// </summary>
        public ICommand LoadArticlesCommand { get; }

        /// <summary>
        /// ????????????????
        /// </summary>
        public override void OnLoaded()
        {
            LoadArticles(null);
        }

        /// <summary>
        /// This is async void, so the catch below is the only place that handles request errors.
        /// The list is cleared before the request, so a failed load leaves it empty with
        /// ErrorOccured set to true.
        /// </summary>
        private async void LoadArticles(Object e)
        {
            Model.IsBusy = true;
            Model.Articles.Clear();
            
            try
            {
                var result = await HttpProvider.GetArticlesAsync();
                // Items are added one at a time, and the observable collection raises a change for
                // each one.
                result.ForEach(Model.Articles.Add);
                Model.ErrorOccured = false;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "无法获取精选文章.");
                Model.ErrorOccured = true;
            }

            // This line runs after both success and failure because the catch does not rethrow.
            Model.IsBusy = false;
        }
    }
}
