/*
 * Pane model that holds the gear parameters, the profile modification data set built on them, and
 * a busy flag with a message for the UI. The calculation methods forward to the data set. The
 * recommended calculation is always followed by a fresh error analysis.
 */
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.CustomTools.OneToothDifferenceCycloidalGearProfileModification
{
    public class OneToothDifferenceCycloidalGearProfileModificationPaneModel : PaneModel<OneToothDifferenceCycloidalGearParameters>
    {
        private string _busyMessage;
        private bool _isBusy;

        public OneToothDifferenceCycloidalGearProfileModificationPaneModel(
            OneToothDifferenceCycloidalGearParameters parameters = null) : base(parameters)
        {
            // Passes the base class's Parameters, so the data set works on the same instance the
            // model exposes.
            ProfileModificationDataSet = new ProfileModificationDataSet(Parameters);
        }

        public ProfileModificationDataSet ProfileModificationDataSet { get; }

        public string BusyMessage
        {
            get => _busyMessage;
            set
            {
                _busyMessage = value;
                OnPropertyChanged(nameof(BusyMessage));
            }
        }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        /// <summary>
        /// The message is set before IsBusy, so anything reacting to the IsBusy change already sees
        /// the new text.
        /// </summary>
        public void StartBusy(string busyMessage)
        {
            BusyMessage = busyMessage;
            IsBusy = true;
        }

        public void StopBusy()
        {
            IsBusy = false;
            BusyMessage = "";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clears the busy state on disposal so a pane closed during a calculation does not
                // keep a busy indicator set.
                StopBusy();
            }
            base.Dispose(disposing);
        }

        public void CalculateRecommendedSolutions()
        {
            // Error analysis follows so that the plotted curves include the newly calculated
            // recommended solution.
            ProfileModificationDataSet.CalculateRecommendedSolution();
            AnalyzeErrors();
        }

        public void AnalyzeErrors()
        {
            ProfileModificationDataSet.AnalyzeErrors();
        }
    }
}
