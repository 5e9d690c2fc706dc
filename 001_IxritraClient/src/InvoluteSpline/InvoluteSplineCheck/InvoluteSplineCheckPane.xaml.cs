/*
 * Code-behind for the involute spline check pane. It creates its view model from optional
 * parameters and makes it the binding source. It defers the view model's load step to the
 * dispatcher and opens two fixed reference documents when their hyperlinks are clicked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Threading;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.InvoluteSpline.InvoluteSplineCheck
{
    public partial class InvoluteSplineCheckPane : IPaneView
    {
        #region Constructors

        public InvoluteSplineCheckPane() : this(null)
        {
        }

        public InvoluteSplineCheckPane(IParameters parameters)
        {
            // The view model exists and is set as DataContext before InitializeComponent, so
            // bindings created by the markup resolve against it.
            PaneViewModel = new InvoluteSplineCheckPaneViewModel(parameters);
            DataContext = PaneViewModel;
            InitializeComponent();
            // OnLoaded is queued at Input priority rather than called here, so it runs after the
            // constructor returns and once higher-priority queued dispatcher work has run.
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => { PaneViewModel.OnLoaded(); }));
        }

        #endregion


        #region Properties

        #region IPaneView imp

        public IPaneViewModel PaneViewModel { get; }

        #endregion

        #endregion


        #region Methods

        /// <summary>
        /// Both link handlers ignore the URI carried in e and open a fixed path from ConstantValues
        /// instead.
        /// </summary>
        private void K1Table_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Methods.OpenFile(ConstantValues.InvoluteSplineK1CoefficientFilePath);
        }

        private void InterferenceArticle_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Methods.OpenFile(ConstantValues.HowToEliminateInterferenceInInvoluteSplineFilePath);
        }

        #endregion
    }
}
