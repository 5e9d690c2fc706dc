/*
 * Hosts the equal-pitch bevel gear pane. The constructor builds the view model from the given
 * parameters, which are null from the parameterless constructor, and sets it as DataContext before
 * InitializeComponent. It then posts OnLoaded to the dispatcher.
 */
using System.Windows.Controls;
using System.Windows.Threading;
using Ixritra.Client.Global.Interfaces;

namespace Ixritra.Client.BevelGear.EqualPitchBevelGear
{
    public partial class EqualPitchBevelGearPane : UserControl, IPaneView
    {
        #region Constructors

        public EqualPitchBevelGearPane()
            : this(null)
        {
        }

        public EqualPitchBevelGearPane(IParameters parameters)
        {
            PaneViewModel = new EqualPitchBevelGearPaneViewModel(parameters);
            this.DataContext = PaneViewModel;
            this.InitializeComponent();

            // Input the Loaded event
            this.Dispatcher.BeginInvoke(DispatcherPriority.Input, new System.Action(() => PaneViewModel.OnLoaded()));
        }

        #endregion

        #region Public Properties

        public IPaneViewModel PaneViewModel { get; }

        #endregion
    }
}
