/*
 * Backs a WPF dialog for three gears that edits its own copy of planetary train parameters and,
 * when the convert button is clicked, derives M1, M2 and M3. The constructor fills the copy. The
 * convert handler passes each gear's Wk, Z and K to Algorithm.wktox, then passes that result with
 * the gear's Dp to Algorithm.xtom and stores the output on the same copy. Cancel and confirm close
 * the window with DialogResult false or true.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.NgwPlanetaryGearTrain {
    [Obfuscation]
    public partial class SetPinDiameterDialog {
        public SetPinDiameterDialog(NgwPlanetaryGearTrainParameters ngwPlanetaryGearTrain) {
            // A null argument skips the copy, so the dialog shows the new instance's defaults.
            NgwPlanetaryGearTrain = new NgwPlanetaryGearTrainParameters();
            if (ngwPlanetaryGearTrain != null) {
                ngwPlanetaryGearTrain.CopyPublicPropertiesTo(NgwPlanetaryGearTrain);
            }
            InitializeComponent();
            // Making the main window the owner keeps the dialog above it.
            Owner = Application.Current.MainWindow;
        }

        public NgwPlanetaryGearTrainParameters NgwPlanetaryGearTrain { get; }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e) {
            DialogResult = false;
            Close();
        }

        private void ConfirmButton_OnClick(object sender, RoutedEventArgs e) {
            DialogResult = true;
            Close();
        }

        private void ConvertButton_OnClick(object sender, RoutedEventArgs e) {
            var z1 = NgwPlanetaryGearTrain.Z1;
            var z2 = NgwPlanetaryGearTrain.Z2;
            var z3 = NgwPlanetaryGearTrain.Z3;
            var alpha_n = NgwPlanetaryGearTrain.AlphaN;
            var beta = NgwPlanetaryGearTrain.Beta;
            var mn = NgwPlanetaryGearTrain.Mn;
            var dp1 = NgwPlanetaryGearTrain.Dp1;
            var dp2 = NgwPlanetaryGearTrain.Dp2;
            var dp3 = NgwPlanetaryGearTrain.Dp3;
            var k1 = NgwPlanetaryGearTrain.K1;
            var k2 = NgwPlanetaryGearTrain.K2;
            var k3 = NgwPlanetaryGearTrain.K3;
            var wk1 = NgwPlanetaryGearTrain.Wk1;
            var wk2 = NgwPlanetaryGearTrain.Wk2;
            var wk3 = NgwPlanetaryGearTrain.Wk3;

            var f_s_alpha = 1.0;
            var pi = Math.PI;
            // Both angles arrive in degrees and are turned into radians, so 20 becomes about
            // 0.349. All three gears share these two angles and Mn.
            var alpha_t = (alpha_n * pi / 180);
            var beta_b = beta * pi / 180;

            var x1 = Algorithm.wktox(alpha_t, beta_b, mn, wk1, z1, k1);
            var x2 = Algorithm.wktox(alpha_t, beta_b, mn, wk2, z2, k2);
            var x3 = Algorithm.wktox(alpha_t, beta_b, mn, wk3, z3, k3);

            var m1 = Algorithm.xtom(beta_b, alpha_t, mn, z1, x1, f_s_alpha, dp1);
            var m2 = Algorithm.xtom(beta_b, alpha_t, mn, z2, x2, f_s_alpha, dp2);
            // Unlike the first two gears, the third gear is passed -f_s_alpha, which is -1.0.
            var m3 = Algorithm.xtom(beta_b, alpha_t, mn, z3, x3, -f_s_alpha, dp3);

            NgwPlanetaryGearTrain.M1 = m1;
            NgwPlanetaryGearTrain.M2 = m2;
            // Convert leaves the window open, and only the confirm button sets DialogResult to
            // true.
            NgwPlanetaryGearTrain.M3 = m3;
        }
    }
}
