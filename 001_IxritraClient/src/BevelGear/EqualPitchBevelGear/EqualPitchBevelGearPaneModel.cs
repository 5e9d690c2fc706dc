/*
 * Runs the design calculation for an equal-pitch bevel gear pair: it reads inputs from the
 * inherited Parameters object, passes them to Algorithm routines, and writes the results back into
 * that same object. Calculate first fixes the tooth-form constants and derives B, X1, Xt1, Ha1 and
 * Ha2, then checks the geometry, then picks an accuracy grade. Recalculate skips the first step,
 * so hand-edited values survive. Neither chain fills the tolerances directly: writing Q raises a
 * change that OnParametersPropertyChanged routes to CalculateAccuracyParameters. Each step reads
 * what the step before it wrote, so the call order is what moves the data along.
 */
using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Gui.Mvvm;
using System.ComponentModel;

namespace Ixritra.Client.BevelGear.EqualPitchBevelGear
{
    public sealed class EqualPitchBevelGearPaneModel : PaneModel<EqualPitchBevelGearParameters>
    {
        /// <summary>
        /// With null, the base class supplies the parameter object and forwards its changes to
        /// OnParametersPropertyChanged, so every later write to Q, whether from the view or from
        /// CalculateAccuracy, refills the tolerances.
        /// </summary>
        public EqualPitchBevelGearPaneModel(EqualPitchBevelGearParameters parameters = null) : base(parameters)
        {
        }

        /// <summary>
        /// This is the full chain. GeometryChecking reads B, X1, Xt1, Beta, AlphaN, HaStar and
        /// HfStar as written by AutoCalculateStep1, and CalculateAccuracy reads Beta and B.
        /// Reordering these calls would feed earlier or default values downstream.
        /// </summary>
        public void Calculate()
        {
            AutoCalculateStep1();
            GeometryChecking();
            // This runs last because setting Q triggers CalculateAccuracyParameters, which reads
            // Ha1 and Ha2. By this point they hold the GeometryChecking results, not the values
            // from AutoCalculateStep1.
            CalculateAccuracy();
        }

        /// <summary>
        /// Reruns the check and grade on whatever Parameters currently holds, including values the
        /// user edited after Calculate. AlphaN, HaStar, HfStar and Beta are not reset on this path.
        /// </summary>
        public void Recalculate()
        {
            GeometryChecking();
            CalculateAccuracy();
        }

        /// <summary>
        /// Overwrites any user values of AlphaN, HaStar and HfStar with 20, 1 and 1.2 before
        /// reading them back, so the algorithm always sees these constants on this path.
        /// </summary>
        private void AutoCalculateStep1()
        {
            this.Parameters.AlphaN = 20.0;
            this.Parameters.HaStar = 1;
            this.Parameters.HfStar = 1.2;
            var haStar = this.Parameters.HaStar;
            var hfStar = this.Parameters.HfStar;
            var me = this.Parameters.Me;
            var z1 = this.Parameters.Z1;
            var z2 = this.Parameters.Z2;
            var shaftAngle = this.Parameters.ShaftAngle;
            var minJn = this.Parameters.MinJn;
            // Beta is fixed at 35 instead of being read from Parameters. It is stored back after
            // the call so that GeometryChecking and CalculateAccuracy use it.
            var beta = 35.0;

            // Derives B, X1, Xt1, Ha1 and Ha2 from Me, the tooth counts, ShaftAngle and MinJn. Ha1
            // and Ha2 are provisional here, since GeometryChecking overwrites them.
            Algorithm.EqualPitchBevelGearModificationCoefficients(haStar, hfStar, me, z1, z2, shaftAngle, minJn, beta, out var b, out var x1, out var xt1, out var ha1, out var ha2);

            this.Parameters.Beta = beta;
            this.Parameters.B = b;
            this.Parameters.X1 = x1;
            this.Parameters.Xt1 = xt1;
            this.Parameters.Ha1 = ha1;
            this.Parameters.Ha2 = ha2;

        }

        /// <summary>
        /// Picks a grade from the geometry and InputSpeed. The integer the algorithm returns is
        /// cast straight into BevelGearAccuracyGrades, so its numbering must match that enum.
        /// </summary>
        private void CalculateAccuracy()
        {
            var me = this.Parameters.Me;
            var z1 = this.Parameters.Z1;
            var z2 = this.Parameters.Z2;
            var shaftAngle = this.Parameters.ShaftAngle;
            var beta = this.Parameters.Beta;
            var inputSpeed = this.Parameters.InputSpeed;
            var b = this.Parameters.B;

            var recommendedAccuracy = Algorithm.RecommendedBevelGearGearAccuracy(z1, z2, beta, me, inputSpeed, shaftAngle, b);

            // This write is what fills the tolerance fields, through the Q case in
            // OnParametersPropertyChanged.
            this.Parameters.Q = (BevelGearAccuracyGrades)recommendedAccuracy;
        }

        /// <summary>
        /// Runs only from the Q change handler. The grade goes to the algorithm as its integer
        /// value, which reverses the cast in CalculateAccuracy.
        /// </summary>
        private void CalculateAccuracyParameters()
        {
            var me = this.Parameters.Me;
            var z1 = this.Parameters.Z1;
            var z2 = this.Parameters.Z2;
            var shaftAngle = this.Parameters.ShaftAngle;
            var beta = this.Parameters.Beta;
            var b = this.Parameters.B;
            var ha1 = this.Parameters.Ha1;
            var ha2 = this.Parameters.Ha2;

            // The out order puts the Xb pair before the Xa pair. All four come back as integers
            // and are cast to XbOptions and XaOptions below.
            Algorithm.CalculateBevelGearAccuracyParameters((int)this.Parameters.Q, z1, z2, beta, me, shaftAngle, b,
                ha1, ha2, out var fpt1, out var fpt2, out var fp1, out var fp2, out var fr1,
                out var fr2, out var _xb1, out var _xb2, out var _xa1, out var _xa2);

            this.Parameters.Fpt1 = fpt1;
            this.Parameters.Fpt2 = fpt2;
            this.Parameters.Fp1 = fp1;
            this.Parameters.Fp2 = fp2;
            this.Parameters.Fr1 = fr1;
            this.Parameters.Fr2 = fr2;
            this.Parameters.Xa1 = (XaOptions)_xa1;
            this.Parameters.Xa2 = (XaOptions)_xa2;
            this.Parameters.Xb1 = (XbOptions)_xb1;
            this.Parameters.Xb2 = (XbOptions)_xb2;
        }

        /// <summary>
        /// Sends twelve current inputs to the geometry check and copies its results back. Two
        /// outputs are discarded: the one after _se2 and the one after _dfs2. Several land under
        /// other names: _R goes to Re, _se and _sm to StE and StM, and _lne, _lnm and _lns to the
        /// Sna fields.
        /// </summary>
        private void GeometryChecking()
        {
            double _facewidth = this.Parameters.B;
            double _x1 = this.Parameters.X1;
            double _xt1 = this.Parameters.Xt1;
            double _haStar = this.Parameters.HaStar;
            double _hfStar = this.Parameters.HfStar;
            double _Me = this.Parameters.Me;
            int _Z1 = this.Parameters.Z1;
            int _Z2 = this.Parameters.Z2;
            double _shaftAngle = this.Parameters.ShaftAngle;
            double _minJn = this.Parameters.MinJn;
            double _beta = this.Parameters.Beta;
            double _alphaN = this.Parameters.AlphaN;

            Algorithm.EqualPitchBevelGearGeometryChecking(_Z1, _Z2, _shaftAngle, _Me, _alphaN, _beta, _facewidth,
                _x1, _xt1, _haStar, _hfStar, _minJn,
                out var _mm, out var _ms, out var _R, out var _de1, out var _de2, out var _dae1, out var _dae2, out var _se1,
                out var _se2, out double _, out var _sm1, out var _sm2, out var _ds1, out var _ds2, out var _dfs1,
                out var _dfs2, out double _, out var _h, out var _ha1, out var _ha2, out var _hf1, out var _hf2, out var _theta1,
                out var _theta2, out var _thetaA1, out var _thetaA2, out var _thetaF1, out var _thetaF2,
                out var _undercutE1, out var _undercutE2, out var _undercutM1, out var _undercutM2, out var _undercutS1,
                out var _undercutS2, out var _lne1, out var _lne2, out var _lnm1, out var _lnm2, out var _lns1,
                out var _lns2, out var _ea_e, out var _ea_m, out var _ea_s, out var _etaE1, out var _etaE2, out var _etaM1,
                out var _etaM2, out var _etaS1, out var _etaS2, out var _jt_e, out var _jt_m, out var _jt_s,
                out var _cne1, out var _cne2, out var _cnm1, out var _cnm2, out var _cns1, out var _cns2,
                out var _interferenceE1, out var _interferenceE2, out var _interferenceM1, out var _interferenceM2,
                out var _interferenceS1, out var _interferenceS2, out var _p1);

            // These writes start no further calculation, because the change handler reacts only to
            // Q. Ha1 and Ha2 here replace the values from AutoCalculateStep1.
            this.Parameters.P1 = _p1;
            this.Parameters.MM = _mm;
            this.Parameters.MS = _ms;
            this.Parameters.Re = _R;
            this.Parameters.DE1 = _de1;
            this.Parameters.DE2 = _de2;
            this.Parameters.DaE1 = _dae1;
            this.Parameters.DaE2 = _dae2;
            this.Parameters.StE1 = _se1;
            this.Parameters.StE2 = _se2;
            this.Parameters.StM1 = _sm1;
            this.Parameters.StM2 = _sm2;
            this.Parameters.DS1 = _ds1;
            this.Parameters.DS2 = _ds2;
            this.Parameters.DfS1 = _dfs1;
            this.Parameters.DfS2 = _dfs2;
            this.Parameters.H = _h;
            this.Parameters.Ha1 = _ha1;
            this.Parameters.Ha2 = _ha2;
            this.Parameters.Hf1 = _hf1;
            this.Parameters.Hf2 = _hf2;
            this.Parameters.Theta1 = _theta1;
            this.Parameters.Theta2 = _theta2;
            this.Parameters.ThetaA1 = _thetaA1;
            this.Parameters.ThetaA2 = _thetaA2;
            this.Parameters.ThetaF1 = _thetaF1;
            this.Parameters.ThetaF2 = _thetaF2;
            this.Parameters.UndercutE1 = _undercutE1;
            this.Parameters.UndercutE2 = _undercutE2;
            this.Parameters.UndercutM1 = _undercutM1;
            this.Parameters.UndercutM2 = _undercutM2;
            this.Parameters.UndercutS1 = _undercutS1;
            this.Parameters.UndercutS2 = _undercutS2;
            this.Parameters.SnaE1 = _lne1;
            this.Parameters.SnaE1 = _lne1;
            this.Parameters.SnaE2 = _lne2;
            this.Parameters.SnaM1 = _lnm1;
            this.Parameters.SnaM2 = _lnm2;
            this.Parameters.SnaS1 = _lns1;
            this.Parameters.SnaS2 = _lns2;
            this.Parameters.EpsilonAlphaE = _ea_e;
            this.Parameters.EpsilonAlphaM = _ea_m;
            this.Parameters.EpsilonAlphaS = _ea_s;
            this.Parameters.EtaE1 = _etaE1;
            this.Parameters.EtaE1 = _etaE1;
            this.Parameters.EtaE2 = _etaE2;
            this.Parameters.EtaM1 = _etaM1;
            this.Parameters.EtaM2 = _etaM2;
            this.Parameters.EtaS1 = _etaS1;
            this.Parameters.EtaS2 = _etaS2;
            this.Parameters.JtE = _jt_e;
            this.Parameters.JtM = _jt_m;
            this.Parameters.JtS = _jt_s;
            this.Parameters.CnE1 = _cne1;
            this.Parameters.CnE2 = _cne2;
            this.Parameters.CnM1 = _cnm1;
            this.Parameters.CnM2 = _cnm2;
            this.Parameters.CnS1 = _cns1;
            this.Parameters.CnS2 = _cns2;
            this.Parameters.InterferenceE1 = _interferenceE1;
            this.Parameters.InterferenceE2 = _interferenceE2;
            this.Parameters.InterferenceM1 = _interferenceM1;
            this.Parameters.InterferenceM2 = _interferenceM2;
            this.Parameters.InterferenceS1 = _interferenceS1;
            this.Parameters.InterferenceS2 = _interferenceS2;

        }

        /// <summary>
        /// Matches by the literal name "Q", so renaming that property would silently stop tolerance
        /// updates. Every other property name falls through with no effect.
        /// </summary>
        protected override void OnParametersPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Q":
                    CalculateAccuracyParameters();
                    break;
            }
        }
    }
}
