/*
 * Code-behind for the helical bevel gear modeling pane. It creates the view model from the given
 * parameters and makes it the DataContext before the XAML loads. It then defers the view model's
 * OnLoaded to a later dispatcher pass at Input priority, after the constructor has returned.
 */
using System;
using System.Windows.Threading;
using Ixritra.Client.Global.Interfaces;
using Action = System.Action;
// ReSharper disable UnusedParameter.Local

namespace Ixritra.Client.ThreeD.HelicalBevelGear3DModeling
{
    /// <summary>
    /// 斜齿锥齿轮造型面板。
    /// </summary>
    public partial class HelicalBevelGear3DModelingPane : IPaneView
    {
        /// <summary>
        /// 使用指定参数初始化<see cref="HelicalBevelGear3DModelingPane"/>的新实例。
        /// </summary>
        /// <param name="parameters">面板参数。</param>
        public HelicalBevelGear3DModelingPane(IParameters parameters) {
            PaneViewModel = new HelicalBevelGear3DModelingPaneViewModel(parameters);
            DataContext = PaneViewModel;
            InitializeComponent();
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => PaneViewModel.OnLoaded()));
        }

        #region IPaneView Members

        /// <summary>
        /// 获取面板的视图模型。
        /// </summary>
        public IPaneViewModel PaneViewModel { get; }

        #endregion
    }
}
