/*
 * Code-behind that builds the Gleason spiral bevel gear modeling pane around its view model. The
 * view model is created from the given parameters and set as DataContext before
 * InitializeComponent, so XAML bindings resolve against it. Its OnLoaded is queued on the
 * dispatcher at Input priority and runs after the constructor returns.
 */
using System;
using System.Windows.Automation;
using System.Windows.Threading;
using Ixritra.Client.Global.Interfaces;
using Action = System.Action;
// ReSharper disable UnusedParameter.Local

namespace Ixritra.Client.ThreeD.GleasonSpiralBevelGear3DModeling
{
    /// <summary>
    /// 格里森螺旋锥齿轮造型面板。
    /// </summary>
    public partial class GleasonSpiralBevelGear3DModelingPane : IPaneView
    {
        /// <summary>
        /// 使用指定参数初始化<see cref="GleasonSpiralBevelGear3DModelingPane"/>的新实例。
        /// </summary>
        /// <param name="parameters">面板参数。</param>
        public GleasonSpiralBevelGear3DModelingPane(IParameters parameters)
        {
            PaneViewModel = new GleasonSpiralBevelGear3DModelingPaneViewModel(parameters);
            DataContext = PaneViewModel;
            InitializeComponent();
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(()=> PaneViewModel.OnLoaded()));
        }

        #region IPaneView Members

        /// <summary>
        /// 获取面板的视图模型。
        /// </summary>
        public IPaneViewModel PaneViewModel { get;}

        #endregion
    }
}
