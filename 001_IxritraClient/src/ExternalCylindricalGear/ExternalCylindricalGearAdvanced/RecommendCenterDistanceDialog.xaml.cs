/*
 * Modal dialog around RecommendCenterDistanceDialogModel for the caller's pair. The constructor
 * calculates once, so the dialog opens with a recommendation already filled in. Calculate
 * recomputes everything, including APrime. The modification-coefficients button keeps an APrime
 * the user typed and solves only the shifts and A. The out overload of ShowDialog reports the
 * model's current values together with whether the user confirmed.
 */
using System.Reflection;
using System.Windows;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.ExternalCylindricalGear.ExternalCylindricalGearAdvanced
{
    /// <summary>
    /// Shows the recommended centre distance of the pair; the caller's parameters are only read.
    /// </summary>
    [Obfuscation]
    public partial class RecommendCenterDistanceDialog
    {
        public RecommendCenterDistanceDialog(ExternalCylindricalGearParameters parameters)
        {
            Model = new RecommendCenterDistanceDialogModel(parameters);
            // Calculating before the data context is set means the first binding pass already
            // shows recommended values, not zeros.
            Model.Calculate();
            DataContext = Model;
            InitializeComponent();
            // With the main window as owner, the dialog stays in front of the main window.
            Owner = Application.Current.MainWindow;
        }

        public RecommendCenterDistanceDialogModel Model { get; }

        /// <summary>
        /// True, with the dialog's values, only when the user confirms.
        /// </summary>
        public bool ShowDialog(out double a, out double aPrime, out double xn1, out double xn2, out double recommendedMinJn)
        {
            // A null result, as when the window is closed without either button, counts as not
            // confirmed. The out values below are filled in either way, so callers should ignore
            // them when this is false.
            bool confirmed = ShowDialog() == true;
            a = Model.A;
            aPrime = Model.APrime;
            xn1 = Model.Xn1;
            xn2 = Model.Xn2;
            recommendedMinJn = Model.RecommendedMinJn;
            return confirmed;
        }

        private void CalculateButton_OnClick(object sender, RoutedEventArgs e)
        {
            Model.Calculate();
        }

        private void CalculateModificationCoefficientsButton_OnClick(object sender, RoutedEventArgs e)
        {
            Model.CalculateModificationCoefficients();
        }

        private void ConfirmButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult is what makes the out overload of ShowDialog return true.
            DialogResult = true;
            Close();
        }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
