/*
 * Creates the design pane's view model from the given parameters, binds it as the pane's data
 * context, and then schedules the view model's OnLoaded call on the dispatcher.
 */
using System;
using System.Windows.Controls;

using Ixritra.Client.Global.Interfaces;
using System.Windows.Threading;

namespace Ixritra.Client.OneToothDifferenceCycloidalGear.OneToothDifferenceCycloidalGearDesign
{
    /// <summary>
    /// OneToothDifferenceCycloidalGearDesignPane.xaml 的交互逻辑
    /// </summary>
    public partial class OneToothDifferenceCycloidalGearDesignPane : UserControl, IPaneView
    {
        /// <summary>
        /// 初始化 <see cref="OneToothDifferenceCycloidalGearDesignPane"/> 类的新实例。
        /// </summary>
        public OneToothDifferenceCycloidalGearDesignPane()
            : this(null)
        {
        }

        /// <summary>
        /// 初始化 <see cref="OneToothDifferenceCycloidalGearDesignPane"/> 类的新实例。
        /// </summary>
        /// <param name="parameters">一齿差摆线针轮传动的输入参数</param>
        public OneToothDifferenceCycloidalGearDesignPane(IParameters parameters)
        {

            // The view model is set as DataContext before InitializeComponent, so bindings created
            // while the XAML loads resolve against it; the parameterless constructor arrives here
            // with null.
            PaneViewModel = new OneToothDifferenceCycloidalGearDesignPaneViewModel(parameters);
            this.DataContext = PaneViewModel;

            InitializeComponent();

            // OnLoaded is queued rather than called, so it runs after the constructor returns, at
            // Input priority, which is below Loaded and Render priority.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => PaneViewModel.OnLoaded()));

        }

        public IPaneViewModel PaneViewModel { get; }
    }
}
