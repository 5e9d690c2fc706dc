/*
 * Backs a WPF dialog that edits its own copy of a gear's parameters and, when the convert button
 * is clicked, derives M1 and M2 from them. The constructor fills the copy. The convert handler
 * reads the Z, AlphaN, Beta, Mn, K, Wk and Dp values from that copy and writes its results back to
 * it. The cancel and confirm handlers close the window with DialogResult false or true.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.ExternalCylindricalGear {
    [Obfuscation]
    public partial class SetPinDiameterDialog {
        public SetPinDiameterDialog(ExternalCylindricalGearParameters externalCylindricalGear) {
            // A new instance is always created, so a null argument leaves the dialog with that
            // type's defaults.
            ExternalCylindricalGear = new ExternalCylindricalGearParameters();
            if (externalCylindricalGear != null) {
                externalCylindricalGear.CopyPublicPropertiesTo(ExternalCylindricalGear);
            }
            InitializeComponent();
            // Making the main window the owner keeps the dialog above it.
            Owner = Application.Current.MainWindow;
        }

        public ExternalCylindricalGearParameters ExternalCylindricalGear { get; }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e) {
            DialogResult = false;
            Close();
        }

        private void ConfirmButton_OnClick(object sender, RoutedEventArgs e) {
            DialogResult = true;
            Close();
        }

        private void ConvertButton_OnClick(object sender, RoutedEventArgs e) {
            var z1 = ExternalCylindricalGear.Z1;
            var z2 = ExternalCylindricalGear.Z2;
            var alpha_n = ExternalCylindricalGear.AlphaN;
            var beta = ExternalCylindricalGear.Beta;
            var mn = ExternalCylindricalGear.Mn;
            var dp1 = ExternalCylindricalGear.Dp1;
            var dp2 = ExternalCylindricalGear.Dp2;
            var k1 = ExternalCylindricalGear.K1;
            var k2 = ExternalCylindricalGear.K2;
            var wk1 = ExternalCylindricalGear.Wk1;
            var wk2 = ExternalCylindricalGear.Wk2;

            var f_s_alpha = 1.0;
            var pi = Math.PI;
            // Both angles arrive in degrees and are turned into radians, so 20 becomes about
            // 0.349.
            var alpha_t = (alpha_n * pi / 180);
            var beta_b = beta * pi / 180;

            // Each gear goes through Algorithm.wktox first, and that result then feeds
            // Algorithm.xtom with f_s_alpha of 1.0. The results overwrite M1 and M2 but leave the
            // window open.
            var x1 = Algorithm.wktox(alpha_t, beta_b, mn, wk1, z1, k1);
            var x2 = Algorithm.wktox(alpha_t, beta_b, mn, wk2, z2, k2);

            var m1 = Algorithm.xtom(beta_b, alpha_t, mn, z1, x1, f_s_alpha, dp1);
            var m2 = Algorithm.xtom(beta_b, alpha_t, mn, z2, x2, f_s_alpha, dp2);

            ExternalCylindricalGear.M1 = m1;
            ExternalCylindricalGear.M2 = m2;
        }
    }
}
