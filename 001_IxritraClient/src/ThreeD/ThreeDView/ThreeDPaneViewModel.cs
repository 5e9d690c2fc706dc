/*
 * Exposes ThreeDPaneModel to the view through commands, each forwarding to one model method.
 * Parameters given at construction are held, and the model is marked busy until OnLoaded, which
 * runs after the view loads and passes them to the model. A view model built without parameters
 * passes nulls at that point.
 */
using System.Reflection;
using System.Windows.Input;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;


namespace Ixritra.Client.ThreeD.ThreeDView
{
    public class ThreeDPaneViewModel : PaneViewModel<ThreeDPaneModel, NoNeedParameters>
    {
        [Obfuscation]
        public ThreeDPaneModel Model { get; } = new();

        /// <summary>
        /// Held from construction until OnLoaded and not changed afterwards.
        /// </summary>
        private readonly IParameters _parametersToOpenAtBeginning;
        private readonly OpenParametersExtraConfig _extraConfigToOpenAtBeginning;

        /// <summary>
        /// Passes nulls, so IsBusy stays unset and OnLoaded forwards null parameters.
        /// </summary>
        public ThreeDPaneViewModel() : this(null, null) { }

        public ThreeDPaneViewModel(
            IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            // The model is marked busy only when there is something to open once loading finishes.
            if (parameters is not null)
            {
                Model.IsBusy = true;
                _parametersToOpenAtBeginning = parameters;
                _extraConfigToOpenAtBeginning = extraConfig;
            }

            ExecuteTestCommand = new RelayCommand(ExecuteTest);
            ExportSingleToothStepFileCommand =
                new RelayCommand(ExportSingleToothStepFile);
            ExportCompleteGearStepFileCommand =
                new RelayCommand(ExportCompleteGearStepFile);

            ExportEndFaceToothDxfFileCommand = new RelayCommand(ExportEndFaceToothDxfFile);

            StartAnimationCommand = new RelayCommand(StartAnimation);
            StopAnimationCommand = new RelayCommand(StopAnimation);
        }

        [Obfuscation]
        public ICommand ExportCompleteGearStepFileCommand { get; }

        [Obfuscation]
        public ICommand ExportSingleToothStepFileCommand { get; }

        public ICommand ExportEndFaceToothDxfFileCommand { get; }

        public ICommand StartAnimationCommand { get; }

        public ICommand ExecuteTestCommand { get; }

        /// <summary>
        /// Feeds fixed sample values to Model.InvoluteSpline3D; what each argument means is set by
        /// that method.
        /// </summary>
        private void ExecuteTest(object e)
        {

            // Test the method with sample inputs
            double Z1 = 24; // Number of teeth
            double p = 1;
            double α0 = 20;
            double β = 0;
            double Dae1 = 25.31;
            double α_w1 = 23.61;
            double alp = 23.21;
            double Da_E1 = 25.71;
            double xhs = 0.16;
            double xhx = 0.16;
            double mn = 10;
            double m_x_bar = mn;
            int Alt = 1;
            double el = 0.20; // Example element size
            double el1 = 0.25;

            Model.InvoluteSpline3D(Z1, p, α0, β, el, el1, Dae1, α_w1, alp, Da_E1, xhs, xhx, mn, m_x_bar, Alt);
        }

        private void StartAnimation(object e)
        {
            Model.StartAnimation();
        }
        public ICommand StopAnimationCommand { get; }

        private void StopAnimation(object e)
        {
            Model.StopAnimation();
        }

        /// <summary>
        /// Model is disposed whatever the disposing flag says.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            Model.Dispose();
        }

        // This method will be invoked after this UserControl is Loaded
        public override void OnLoaded()
        {
            // Uses the values stored by the constructor, so opening waits until the view has
            // rendered.
            OpenParametersFile(_parametersToOpenAtBeginning, _extraConfigToOpenAtBeginning);
        }

        /// <summary>
        /// Also reachable directly, for opening parameters after the view has loaded.
        /// </summary>
        public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            Model.OpenParameters(parameters, extraConfig);
        }

        private void ExportCompleteGearStepFile(object arg)
        {
            Model.ExportCompleteGearStepFile();
        }

        private void ExportSingleToothStepFile(object arg)
        {
            Model.ExportSingleToothStepFile();
        }


        private void ExportEndFaceToothDxfFile(object e)
        {
            Model.ExportEndFaceToothDxfFile();
        }
    }
}
