/*
 * Holds the bindable state of the articles pane: the article list, an error flag and a busy flag.
 * Each flag setter raises a change notification through the base pane model. The pane needs no
 * parameters, so the constructor passes a fresh NoNeedParameters to the base.
 */
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Ixritra.Client.Miscellaneous.Articles
{
    /// <summary>
    /// ?精?????<see cref="PaneModel{TParameters}"/>???
    /// </summary>
    [Obfuscation]
    public sealed class ArticlesPaneModel : PaneModel<NoNeedParameters>
    {
        /// <summary>
        /// Backs ErrorOccured, which ArticlesPaneViewModel sets after each load attempt: false on
        /// success, true on failure.
        /// </summary>
        private Boolean _errorOccured;
        private Boolean _isBusy;

        /// <summary>
        /// ?????????????<see cref="Article"/>.
        /// </summary>
        public ObservableCollection<Article> Articles { get; } = new ObservableCollection<Article>();

        /// <summary>
        /// 获取或设置??????????????????
        /// </summary>
        public Boolean ErrorOccured
        {
            get => _errorOccured;
            set
            {
                // Every assignment notifies, even when the value does not change.
                _errorOccured = value;
                OnPropertyChanged(nameof(ErrorOccured));
            }
        }

        /// <summary>
        /// 获取或设置??????????δ??.
        /// </summary>
        public Boolean IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        /// <summary>
        /// ???????
        /// </summary>
        public ArticlesPaneModel() : base(new NoNeedParameters())
        {
        }
    }
}
