/*
 * Hosts the internal-spline-to-external-spline pane: it builds the view model from optional
 * parameters, binds it as the data context, and defers the model's load step through the
 * dispatcher. Clicking the interference hyperlink opens a local help document.
 */
using Ixritra.Client.Global.Interfaces;
using System;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Threading;
using static Ixritra.Client.Global.ConstantValues;
using static Ixritra.Client.Global.Methods;

namespace Ixritra.Client.InvoluteSpline.InternalSplineToExternalSpline
{
    public partial class InternalSplineToExternalSplinePane : UserControl, IPaneView
    {
        public InternalSplineToExternalSplinePane() : this(parameters: null)
        {
        }

        public InternalSplineToExternalSplinePane(IParameters parameters)
        {
            // DataContext is assigned before InitializeComponent, so the XAML bindings resolve
            // against this view model from the start.
            PaneViewModel = new InternalSplineToExternalSplinePaneViewModel(parameters);
            DataContext = PaneViewModel;
            InitializeComponent();

            // Input priority is below Loaded, Render and DataBind, so OnLoaded runs after the
            // constructor returns and after that pending UI work.
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => PaneViewModel.OnLoaded()));
        }

        public IPaneViewModel PaneViewModel { get; }

        private void InterferenceArticle_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The file opened is always this fixed path; the URI carried by the navigation event
            // is ignored.
            OpenFile(HowToEliminateInterferenceInInvoluteSplineFilePath);
        }
    }
}
