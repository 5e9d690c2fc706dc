/*
 * Code-behind for the ZA worm and helical gear modeling pane. It creates the view model from the
 * given parameters, which are null when the parameterless constructor is used, and sets it as
 * DataContext before the XAML loads. It then defers the view model's OnLoaded until after
 * construction.
 */
using Ixritra.Client.Global.Interfaces;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Ixritra.Client.ThreeD.ZaWormWithHelicalGear3DModeling
{
	/// <summary>
	/// ZaWormWithHelicalGear3DModelingPane.xaml 的交互逻辑
	/// </summary>
	public partial class ZaWormWithHelicalGear3DModelingPane : UserControl, IPaneView
	{
		public ZaWormWithHelicalGear3DModelingPane() : this(null) { }
		public ZaWormWithHelicalGear3DModelingPane(IParameters parameters)
		{
			PaneViewModel = new ZaWormWithHelicalGear3DModelingPaneViewModel(parameters);
			DataContext = PaneViewModel;
			InitializeComponent();
			// The call is queued on the dispatcher at Input priority, so OnLoaded runs only after
			// the constructor and the current layout work have returned.
			Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, (Action)(() => PaneViewModel.OnLoaded()));
		}

		public IPaneViewModel PaneViewModel { get; }
	}
}
