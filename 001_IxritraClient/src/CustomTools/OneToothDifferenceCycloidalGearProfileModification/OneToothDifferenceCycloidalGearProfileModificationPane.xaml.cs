/*
 * Code-behind for the profile modification pane. It creates its view model from the given
 * parameters and binds it as DataContext before InitializeComponent, so XAML bindings resolve
 * against it from the start. It then defers the view model's OnLoaded call through the dispatcher.
 */
using System.Windows.Controls;
using System.Windows.Threading;
using Ixritra.Client.Global.Interfaces;

namespace Ixritra.Client.CustomTools.OneToothDifferenceCycloidalGearProfileModification
{
    public partial class OneToothDifferenceCycloidalGearProfileModificationPane : UserControl, IPaneView
    {
        /// <summary>
        /// Passes null, which the view model treats as no parameters supplied, so it falls back to
        /// the saved record file.
        /// </summary>
        public OneToothDifferenceCycloidalGearProfileModificationPane() : this(null)
        {

        }

        public OneToothDifferenceCycloidalGearProfileModificationPane(IParameters parameters)
        {
            PaneViewModel = new OneToothDifferenceCycloidalGearProfileModificationPaneViewModel(parameters);
            DataContext = PaneViewModel;
            InitializeComponent();
            // Queued at Input priority, so OnLoaded runs after the constructor has returned
            // instead of during it.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Input, (System.Action)(() =>
            { 
                PaneViewModel.OnLoaded();
            }));
        }

        public IPaneViewModel PaneViewModel { get; }
    }
}
