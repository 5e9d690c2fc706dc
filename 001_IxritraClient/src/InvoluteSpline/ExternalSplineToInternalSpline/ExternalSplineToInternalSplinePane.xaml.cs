/*
 * Code-behind for a WPF pane that builds its view model from optional parameters, binds it as the
 * data context, and defers the view model's load callback until after setup. A hyperlink handler
 * opens a local help document about spline interference.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Gui.Mvvm;

namespace Ixritra.Client.InvoluteSpline.ExternalSplineToInternalSpline
{
    /// <summary>
    ///     ExternalSplineToInternalSplinePane.xaml 的交互逻辑
    /// </summary>
    public partial class ExternalSplineToInternalSplinePane : UserControl, IPaneView
    {
        public ExternalSplineToInternalSplinePane() : this(null)
        {
        }

        public ExternalSplineToInternalSplinePane(IParameters parameters)
        {
            PaneViewModel = new ExternalSplineToInternalSplinePaneViewModel(parameters);
            // The data context is set before InitializeComponent, so XAML bindings resolve against
            // the view model as soon as the markup loads.
            DataContext = PaneViewModel;
            InitializeComponent();
            // Queued at Input priority, so OnLoaded runs later on the UI thread, after the
            // constructor has returned.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input,
                new System.Action(() => { PaneViewModel.OnLoaded(); }));
        }

        public IPaneViewModel PaneViewModel { get; }

        private void InterferenceArticle_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Methods.OpenFile(ConstantValues.HowToEliminateInterferenceInInvoluteSplineFilePath);
        }
    }
}
