/*
 * Hosts the involute spline design pane. It builds its own view model from the given parameters,
 * binds to it and defers the view model's load step until after construction.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Threading;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Interfaces;

namespace Ixritra.Client.InvoluteSpline.InvoluteSplineDesign
{
    public partial class InvoluteSplineDesignPane : UserControl, IPaneView
    {

        /// <summary>
        /// The parameterless form passes null parameters, so the view model decides what to do
        /// without input.
        /// </summary>
        public InvoluteSplineDesignPane()
            : this(null)
        {
        }

        public InvoluteSplineDesignPane(IParameters parameters)
        {
            PaneViewModel = new InvoluteSplineDesignPaneViewModel(parameters);

            // DataContext is set before InitializeComponent so the XAML bindings resolve against
            // the view model from the first pass.
            DataContext = PaneViewModel;

            InitializeComponent();

            // Input priority runs after pending Render and Loaded work, so OnLoaded sees a built
            // visual tree.
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new System.Action(() => { PaneViewModel.OnLoaded(); }));
        }

        public IPaneViewModel PaneViewModel { get; }

        private void InterferenceArticle_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Methods.OpenFile(ConstantValues.HowToEliminateInterferenceInInvoluteSplineFilePath);
        }
    }
}
