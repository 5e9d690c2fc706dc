/*
 * Hosts the advanced NGW planetary gear train pane: it builds its view model from optional
 * parameters, makes it the data context before the XAML loads, and queues the view model's
 * OnLoaded at Input priority on the dispatcher. Four menu-click handlers each close the drop-down
 * button, then run the matching view-model command only if its CanExecute allows.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Gui.Mvvm;

namespace Ixritra.Client.NgwPlanetaryGearTrain.NgwPlanetaryGearTrainAdvanced
{
    public partial class NgwPlanetaryGearTrainAdvancedPane : UserControl, IPaneView
    {
        /// <summary>
        /// Used when the pane is created without input; the view model then receives null
        /// parameters.
        /// </summary>
        public NgwPlanetaryGearTrainAdvancedPane() : this(null)
        {
        }

        public NgwPlanetaryGearTrainAdvancedPane(IParameters parameters)
        {
            // The view model is created and assigned to DataContext before InitializeComponent, so
            // bindings declared in the XAML already have a source while it loads.
            PaneViewModel = new NgwPlanetaryGearTrainAdvancedPaneViewModel(parameters);
            DataContext = PaneViewModel;
            InitializeComponent();
            //相比Loaded事件, 删除Dispatcher的操作将会导致一些控件无法正常渲染.
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new System.Action(() => { PaneViewModel.OnLoaded(); }));
        }

        #region IPaneView Members

        public IPaneViewModel PaneViewModel { get; }

        #endregion

        private void CalculateXn1Xn2FromXn3MenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            // The drop-down is closed first, so the menu is dismissed even when the command cannot
            // execute.
            CalculateModificationCoefficientButton.IsOpen = false;
            if (((NgwPlanetaryGearTrainAdvancedPaneViewModel)PaneViewModel).CalculateXn1Xn2FromXn3Command.CanExecute(null))
                ((NgwPlanetaryGearTrainAdvancedPaneViewModel)DataContext).CalculateXn1Xn2FromXn3Command.Execute(null);
        }

        private void CalculateXn1Xn2Xn3MenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            CalculateModificationCoefficientButton.IsOpen = false;
            if (((NgwPlanetaryGearTrainAdvancedPaneViewModel)PaneViewModel).CalculateXn1Xn2Xn3Command.CanExecute(null))
                ((NgwPlanetaryGearTrainAdvancedPaneViewModel)DataContext).CalculateXn1Xn2Xn3Command.Execute(null);
        }

        private void CalculateXn1Xn3FromXn2MenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            CalculateModificationCoefficientButton.IsOpen = false;
            if (((NgwPlanetaryGearTrainAdvancedPaneViewModel)PaneViewModel).CalculateXn1Xn3FromXn2Command.CanExecute(null))
                ((NgwPlanetaryGearTrainAdvancedPaneViewModel)DataContext).CalculateXn1Xn3FromXn2Command.Execute(null);
        }

        private void CalculateXn2Xn3FromXn1MenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            CalculateModificationCoefficientButton.IsOpen = false;
            if (((NgwPlanetaryGearTrainAdvancedPaneViewModel)PaneViewModel).CalculateXn2Xn3FromXn1Command.CanExecute(null))
                ((NgwPlanetaryGearTrainAdvancedPaneViewModel)DataContext).CalculateXn2Xn3FromXn1Command.Execute(null);
        }
    }
}
