/*
 * Converts between alternative sets of cylindrical gear parameters: six option indexes say which
 * value of each group the user entered, and Calculate derives the others and writes them back into
 * the shared Parameters object. The options are loaded from application settings when the model is
 * built and saved back on Dispose. Calculate runs its groups in a fixed order (mn, mt and d; then
 * an and alp; then xn, sn, st, k1, wk1, dp1 and m1 with ha, hax and da; then hf, hfx and df; then
 * the k2 set; then Db, Sa and Cutans), because each group reads locals settled by the ones before
 * it. Most stored values pass through CalculationAccuracyFunction, while the locals carried
 * forward mostly stay unrounded.
 */
using Ixritra.Client.CommonTools.Models;
using Ixritra.Client.Global;
using Ixritra.Client.Gui.Mvvm;
using System;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.CommonTools.CylindricalGearParametersConverter
{
    public class CylindricalGearParametersConverterPaneModel : PaneModel<CommonToolsConversionParameters>
    {
        /// <summary>
        /// Restores the option indexes saved by Dispose; because the setters ignore negative
        /// numbers, a negative saved value leaves that option at 0.
        /// </summary>
        public CylindricalGearParametersConverterPaneModel(CommonToolsConversionParameters commonToolsConversionParameters) : base(commonToolsConversionParameters)
        {
            Option0 = Properties.Settings.Default.CylindricalGearParametersConverterPaneOption0;
            Option1 = Properties.Settings.Default.CylindricalGearParametersConverterPaneOption1;
            Option2 = Properties.Settings.Default.CylindricalGearParametersConverterPaneOption2;
            Option3 = Properties.Settings.Default.CylindricalGearParametersConverterPaneOption3;
            Option4 = Properties.Settings.Default.CylindricalGearParametersConverterPaneOption4;
            Option5 = Properties.Settings.Default.CylindricalGearParametersConverterPaneOption5;
            
        }

        int _option0;
        /// <summary>
        /// Each option index picks which value of a group Calculate treats as input; the setter
        /// silently drops negative values, and any value without its own case in Calculate uses
        /// that switch's default branch.
        /// </summary>
        public int Option0
        {
            get => _option0;
            set
            {
                if (value >= 0)
                {
                    _option0 = value;
                }
            }
        }
        int _option1;
        public int Option1
        {
            get => _option1;
            set
            {
                if (value >= 0)
                {
                    _option1 = value;
                }
            }
        }
        int _option2;
        public int Option2
        {
            get => _option2;
            set
            {
                if (value >= 0)
                {
                    _option2 = value;
                }
            }
        }
        int _option3;
        public int Option3
        {
            get => _option3;
            set
            {
                if (value >= 0)
                {
                    _option3 = value;
                }
            }
        }
        int _option4;
        public int Option4
        {
            get => _option4;
            set
            {
                if (value >= 0)
                {
                    _option4 = value;
                }
            }
        }
        int _option5;
        public int Option5
        {
            get => _option5;
            set
            {
                if (value >= 0)
                {
                    _option5 = value;
                }
            }
        }
        /// <summary>
        /// Reads inputs from Parameters, derives whatever the options mark as not given, and stores
        /// the results; it divides by z1, mn and cosines of the angles, so a zero tooth count or
        /// module yields infinities or NaN in the results rather than an exception.
        /// </summary>
        public void Calculate()
        {
            var gearType = Parameters.GearType;
            // iz is +1 when GearType is zero or negative and −1 otherwise; it sets the sign of the
            // xn offsets in the ha and hf formulas and replaces sn with π·mn − sn in the thickness
            // formulas.
            var iz = -1.0;
            if (gearType <= 0)
                iz = 1.0;
            double z1 = Parameters.Z;
            double bet = Parameters.Bety;
            double mn = Parameters.Mn; double mt = Parameters.Mt;
            double d = Parameters.D;
            // Option0 0 takes mn and computes mt = mn / cos(bet) and d = z1·mt, 1 takes mt, any
            // other value takes d. Example: mn = 2, bet = 20°, z1 = 20 gives mt ≈ 2.128 and d ≈
            // 42.57; every branch leaves d = z1·mt.
            switch (Option0)
            {
                case 0:
                    {
                        mt = mn / Math.Cos(bet * Math.PI / 180);
                        d = z1 * mt;
                        Parameters.Mt = Algorithm.CalculationAccuracyFunction(mt);
                        Parameters.D = Algorithm.CalculationAccuracyFunction(d);
                        break;
                    }
                case 1:
                    {
                        mn = mt * Math.Cos(bet * Math.PI / 180);
                        d = z1 * mt;
                        Parameters.Mn = Algorithm.CalculationAccuracyFunction(mn);
                        Parameters.D = Algorithm.CalculationAccuracyFunction(d);
                        break;
                    }
                default:
                    {
                        mt = d / z1;
                        mn = mt * Math.Cos(bet * Math.PI / 180);
                        Parameters.Mt = Algorithm.CalculationAccuracyFunction(mt);
                        Parameters.Mn = Algorithm.CalculationAccuracyFunction(mn);
                        break;
                    }
            }
            double an = Parameters.An; double alp = Parameters.AlphaT;
            // Option1 0 derives alp = atan(tan(an) / cos(bet)) from an, any other value derives an
            // back from alp. Example: an = 20°, bet = 20° gives alp ≈ 21.17°. Angles are kept in
            // degrees and each trigonometric call converts with π/180.
            switch (Option1)
            {
                case 0:
                    {
                        alp = Math.Atan(Math.Tan(an * Math.PI / 180) / Math.Cos(bet * Math.PI / 180));
                        alp = alp * 180 / Math.PI;
                        Parameters.AlphaT = Algorithm.CalculationAccuracyFunction(alp);
                        break;
                    }
                default:
                    {
                        an = Math.Atan(Math.Tan(alp * Math.PI / 180) * Math.Cos(bet * Math.PI / 180));
                        an = an * 180 / Math.PI;
                        Parameters.An = Algorithm.CalculationAccuracyFunction(an);
                        break;
                    }
            }

            double xn = Parameters.Xn, sn = Parameters.Sn;
            double st = Parameters.St;
            int k1 = Parameters.K1;
            double wk1 = Parameters.Wk1;
            // involtAlp and involtAn are tan(x) − x in radians, computed after Option1 so both use
            // the angles just settled; every k-count formula below uses their ratio.
            double dp1 = Parameters.Dp1, m1 = Parameters.M1, involtAlp = Math.Tan(alp * Math.PI / 180.0) - alp * Math.PI / 180.0, involtAn = Math.Tan(an * Math.PI / 180) - an * Math.PI / 180;
            double hax = Parameters.Hax; double ha = Parameters.Ha, da = Parameters.Da;
            // Option4 names the entered input: 0 xn, 1 sn, 2 st, 3 k1 with wk1, anything else dp1
            // with m1. Each branch first settles xn, then runs the same Option2 switch, and where
            // dpauto is called it comes after that switch because it reads da.
            switch (Option4)
            {
                case 0:
                    {
                        // Y is a real-valued count; taking the ceiling and stepping back when the
                        // gap exceeds 0.5 rounds Y to the nearest integer with halves going up.
                        // Example: Y = 3.3 gives ceiling 4 and gap 0.7, so k1 = 3; Y = 3.5 gives
                        // gap 0.5, so k1 = 4.
                        double X = z1 * involtAlp / involtAn, Y = X * Math.Acos(X * Math.Cos(an * Math.PI / 180) / (X + 2 * xn)) / Math.PI + 0.5, z = Math.Ceiling(Y);
                        if (z - Y > 0.5) z--;
                        k1 = (int)z;
                        wk1 = Algorithm.xtowk(xn, an * Math.PI / 180, bet * Math.PI / 180, z1, z, mn);
                        // sn = (π/2 + 2·xn·tan(an))·mn; with mn = 2, xn = 0.5 and an = 20° this is
                        // about 3.142 + 0.728 = 3.870.
                        sn = Math.PI / 2 * mn + 2 * xn * Math.Tan(an * Math.PI / 180) * mn;
                        // For iz < 0 sn becomes π·mn − sn before st is derived, so st follows the
                        // replaced value.
                        if (iz < 0)
                        {
                            sn = Math.PI * mn - sn;
                        }
                        st = sn / Math.Cos(bet * Math.PI / 180);
                        // Option2 0 takes hax and gives ha = (hax + xn·iz)·mn and da = d +
                        // 2·ha·iz, 1 takes ha and derives hax, any other value takes da and
                        // derives ha and hax. Example: hax = 1, xn = 0.5, mn = 2, iz = 1, d =
                        // 42.57 gives ha = 3 and da = 48.57.
                        switch (Option2)
                        {
                            case 0:
                                {
                                    ha = (hax + xn * iz) * mn;
                                    da = d + 2 * ha * iz;
                                    Parameters.Ha = Algorithm.CalculationAccuracyFunction(ha);
                                    Parameters.Da = Algorithm.CalculationAccuracyFunction(da);
                                    break;
                                }
                            case 1:
                                {
                                    hax = ha / mn - xn * iz;
                                    da = d + 2 * ha * iz;
                                    Parameters.Hax = Algorithm.CalculationAccuracyFunction(hax);
                                    Parameters.Da = Algorithm.CalculationAccuracyFunction(da);
                                    break;
                                }
                            default:
                                {
                                    ha = (da - d) / 2 * iz;
                                    hax = ha / mn - xn * iz;
                                    Parameters.Ha = Algorithm.CalculationAccuracyFunction(ha);
                                    Parameters.Hax = Algorithm.CalculationAccuracyFunction(hax);
                                    break;
                                }
                        }
                        // dpauto reads the da just settled and xtom reads the resulting dp1; K1,
                        // Wk1, Dp1 and M1 are stored without CalculationAccuracyFunction.
                        dp1 = Algorithm.dpauto(z1, an * Math.PI / 180, iz, xn, mn, da, bet * Math.PI / 180);
                        m1 = Algorithm.xtom(bet * Math.PI / 180, an * Math.PI / 180, mn, z1, xn, iz, dp1);
                        sn = Algorithm.CalculationAccuracyFunction(sn);
                        st = Algorithm.CalculationAccuracyFunction(st);
                        Parameters.K1 = k1;
                        Parameters.Wk1 = wk1;
                        Parameters.Dp1 = dp1;
                        Parameters.M1 = m1;
                        Parameters.Sn = sn;
                        Parameters.St = st;
                        break;
                    }
                // sn is the input: st is taken from it before the iz replacement, xn is solved
                // from the replaced value, and Parameters.Sn keeps what was entered.
                case 1:
                    {
                        st = sn / Math.Cos(bet * Math.PI / 180);
                        if (iz < 0)
                        {
                            sn = Math.PI * mn - sn;
                        }
                        // Inverts the sn formula: xn = (sn − π·mn/2) / (2·mn·tan(an)); sn = 3.870,
                        // mn = 2, an = 20° gives back xn ≈ 0.5.
                        xn = (sn - Math.PI / 2 * mn) / 2 / (Math.Tan(an * Math.PI / 180) * mn);
                        double Xa = z1 * involtAlp / involtAn, Ya = Xa * Math.Acos(Xa * Math.Cos(an * Math.PI / 180) / (Xa + 2 * xn)) / Math.PI + 0.5, zA = Math.Ceiling(Ya);
                        if (zA - Ya > 0.5) zA--;
                        k1 = (int)zA;
                        double wk1A = Algorithm.xtowk(xn, an * Math.PI / 180, bet * Math.PI / 180, z1, zA, mn);
                        wk1 = wk1A;
                        switch (Option2)
                        {
                            case 0:
                                {
                                    ha = (hax + xn * iz) * mn;
                                    da = d + 2 * ha * iz;
                                    Parameters.Ha = Algorithm.CalculationAccuracyFunction(ha);
                                    Parameters.Da = Algorithm.CalculationAccuracyFunction(da);
                                    break;
                                }
                            case 1:
                                {
                                    hax = ha / mn - xn * iz;
                                    da = d + 2 * ha * iz;
                                    Parameters.Hax = Algorithm.CalculationAccuracyFunction(hax);
                                    Parameters.Da = Algorithm.CalculationAccuracyFunction(da);
                                    break;
                                }
                            default:
                                {
                                    ha = (da - d) / 2 * iz;
                                    hax = ha / mn - xn * iz;
                                    Parameters.Ha = Algorithm.CalculationAccuracyFunction(ha);
                                    Parameters.Hax = Algorithm.CalculationAccuracyFunction(hax);
                                    break;
                                }
                        }
                        dp1 = Algorithm.dpauto(z1, an * Math.PI / 180, iz, xn, mn, da, bet * Math.PI / 180);
                        m1 = Algorithm.xtom(bet * Math.PI / 180, an * Math.PI / 180, mn, z1, xn, iz, dp1);
                        st = Algorithm.CalculationAccuracyFunction(st);
                        xn = Algorithm.CalculationAccuracyFunction(xn);
                        Parameters.K1 = k1;
                        Parameters.Wk1 = wk1A;
                        Parameters.Dp1 = dp1;
                        Parameters.M1 = m1;
                        Parameters.Xn = xn;
                        Parameters.St = st;
                        break;
                    }
                // st is the input: sn = st·cos(bet) is rounded and stored before the iz
                // replacement, then xn is solved from the replaced sn as in the sn branch; St is
                // not written back.
                case 2:
                    {
                        sn = st * Math.Cos(bet * Math.PI / 180);
                        sn = Algorithm.CalculationAccuracyFunction(sn);
                        Parameters.Sn = sn;
                        if (iz < 0)
                        {
                            sn = Math.PI * mn - sn;
                        }
                        xn = (sn - Math.PI / 2 * mn) / 2 / (Math.Tan(an * Math.PI / 180) * mn);
                        double XaA = z1 * involtAlp / involtAn, YaA = XaA * Math.Acos(XaA * Math.Cos(an * Math.PI / 180) / (XaA + 2 * xn)) / Math.PI + 0.5, zAA = Math.Ceiling(YaA);
                        if (zAA - YaA > 0.5) zAA--;
                        k1 = (int)zAA;
                        double wk1AA = Algorithm.xtowk(xn, an * Math.PI / 180, bet * Math.PI / 180, z1, zAA, mn);
                        wk1 = wk1AA;
                        switch (Option2)
                        {
                            case 0:
                                {
                                    ha = (hax + xn * iz) * mn;
                                    da = d + 2 * ha * iz;
                                    Parameters.Ha = Algorithm.CalculationAccuracyFunction(ha);
                                    Parameters.Da = Algorithm.CalculationAccuracyFunction(da);
                                    break;
                                }
                            case 1:
                                {
                                    hax = ha / mn - xn * iz;
                                    da = d + 2 * ha * iz;
                                    Parameters.Hax = Algorithm.CalculationAccuracyFunction(hax);
                                    Parameters.Da = Algorithm.CalculationAccuracyFunction(da);
                                    break;
                                }
                            default:
                                {
                                    ha = (da - d) / 2 * iz;
                                    hax = ha / mn - xn * iz;
                                    Parameters.Ha = Algorithm.CalculationAccuracyFunction(ha);
                                    Parameters.Hax = Algorithm.CalculationAccuracyFunction(hax);
                                    break;
                                }
                        }
                        dp1 = Algorithm.dpauto(z1, an * Math.PI / 180, iz, xn, mn, da, bet * Math.PI / 180);
                        m1 = Algorithm.xtom(bet * Math.PI / 180, an * Math.PI / 180, mn, z1, xn, iz, dp1);
                        xn = Algorithm.CalculationAccuracyFunction(xn);
                        Parameters.K1 = k1;
                        Parameters.Wk1 = wk1AA;
                        Parameters.Dp1 = dp1;
                        Parameters.M1 = m1;
                        Parameters.Xn = xn;
                        break;
                    }
                // k1 and wk1 are inputs, so they are neither recounted nor stored; wktox yields
                // xn, and the sn and st formulas of the xn branch follow.
                case 3:
                    {
                        double k1B = k1, wk1B = wk1;
                        xn = Algorithm.wktox(an * Math.PI / 180, bet * Math.PI / 180, mn, wk1B, z1, k1B);
                        sn = Math.PI / 2 * mn + 2 * xn * Math.Tan(an * Math.PI / 180) * mn;
                        if (iz < 0)
                        {
                            sn = Math.PI * mn - sn;
                        }
                        st = sn / Math.Cos(bet * Math.PI / 180);
                        switch (Option2)
                        {
                            case 0:
                                {
                                    ha = (hax + xn * iz) * mn;
                                    da = d + 2 * ha * iz;
                                    Parameters.Ha = Algorithm.CalculationAccuracyFunction(ha);
                                    Parameters.Da = Algorithm.CalculationAccuracyFunction(da);
                                    break;
                                }
                            case 1:
                                {
                                    hax = ha / mn - xn * iz;
                                    da = d + 2 * ha * iz;
                                    Parameters.Hax = Algorithm.CalculationAccuracyFunction(hax);
                                    Parameters.Da = Algorithm.CalculationAccuracyFunction(da);
                                    break;
                                }
                            default:
                                {
                                    ha = (da - d) / 2 * iz;
                                    hax = ha / mn - xn * iz;
                                    Parameters.Ha = Algorithm.CalculationAccuracyFunction(ha);
                                    Parameters.Hax = Algorithm.CalculationAccuracyFunction(hax);
                                    break;
                                }
                        }
                        dp1 = Algorithm.dpauto(z1, an * Math.PI / 180, iz, xn, mn, da, bet * Math.PI / 180);
                        m1 = Algorithm.xtom(bet * Math.PI / 180, an * Math.PI / 180, mn, z1, xn, iz, dp1);
                        sn = Algorithm.CalculationAccuracyFunction(sn);
                        st = Algorithm.CalculationAccuracyFunction(st);
                        xn = Algorithm.CalculationAccuracyFunction(xn);
                        Parameters.Xn = xn;
                        Parameters.Dp1 = dp1;
                        Parameters.M1 = m1;
                        Parameters.Sn = sn;
                        Parameters.St = st;
                        break;
                    }
                // Treats dp1 and m1 as inputs: mtox turns them, with iz, into xn, from which k1,
                // wk1, sn and st are rebuilt; Dp1 and M1 are not written back. Here xn is rounded
                // before Option2 runs, so ha and da use the rounded value, unlike the other
                // branches.
                default:
                    {
                        double dp1M = dp1, m1M = m1, mB = iz;
                        xn = Algorithm.mtox(m1M, dp1M, z1, mB, mn, an * Math.PI / 180, bet * Math.PI / 180);
                        double Xb = z1 * involtAlp / involtAn, Yb = Xb * Math.Acos(Xb * Math.Cos(an * Math.PI / 180) / (Xb + 2 * xn)) / Math.PI + 0.5, zb = Math.Ceiling(Yb);
                        if (zb - Yb > 0.5) zb--;
                        k1 = (int)zb;
                        double wk1B = Algorithm.xtowk(xn, an * Math.PI / 180, bet * Math.PI / 180, z1, zb, mn);
                        wk1 = wk1B;
                        sn = Math.PI / 2 * mn + 2 * xn * Math.Tan(an * Math.PI / 180) * mn;
                        if (iz < 0)
                        {
                            sn = Math.PI * mn - sn;
                        }
                        st = sn / Math.Cos(bet * Math.PI / 180);
                        sn = Algorithm.CalculationAccuracyFunction(sn);
                        st = Algorithm.CalculationAccuracyFunction(st);
                        xn = Algorithm.CalculationAccuracyFunction(xn);
                        switch (Option2)
                        {
                            case 0:
                                {
                                    ha = (hax + xn * iz) * mn;
                                    da = d + 2 * ha * iz;
                                    Parameters.Ha = Algorithm.CalculationAccuracyFunction(ha);
                                    Parameters.Da = Algorithm.CalculationAccuracyFunction(da);
                                    break;
                                }
                            case 1:
                                {
                                    hax = ha / mn - xn * iz;
                                    da = d + 2 * ha * iz;
                                    Parameters.Hax = Algorithm.CalculationAccuracyFunction(hax);
                                    Parameters.Da = Algorithm.CalculationAccuracyFunction(da);
                                    break;
                                }
                            default:
                                {
                                    ha = (da - d) / 2 * iz;
                                    hax = ha / mn - xn * iz;
                                    Parameters.Ha = Algorithm.CalculationAccuracyFunction(ha);
                                    Parameters.Hax = Algorithm.CalculationAccuracyFunction(hax);
                                    break;
                                }
                        }
                        Parameters.K1 = k1;
                        Parameters.Wk1 = wk1B;
                        Parameters.Xn = xn;
                        Parameters.Sn = sn;
                        Parameters.St = st;
                        break;
                    }
            }
            // Comes after Option4 because all three formulas use the final xn. Option3 0 takes hfx
            // and gives hf = (hfx − xn·iz)·mn and df = d − 2·hf·iz, 1 takes hf and derives hfx,
            // any other value takes df. Example: hfx = 1.25, xn = 0.5, mn = 2, iz = 1, d = 42.57
            // gives hf = 1.5 and df = 39.57.
            double hfx = Parameters.Hfx; double hf = Parameters.Hf, df = Parameters.Df;
            switch (Option3)
            {
                case 0:
                    {
                        hf = (hfx - xn * iz) * mn;
                        df = d - 2 * hf * iz;
                        Parameters.Hf = Algorithm.CalculationAccuracyFunction(hf);
                        Parameters.Df = Algorithm.CalculationAccuracyFunction(df);
                        break;
                    }
                case 1:
                    {
                        hfx = hf / mn + xn * iz;
                        df = d - 2 * hf * iz;
                        Parameters.Hfx = Algorithm.CalculationAccuracyFunction(hfx);
                        Parameters.Df = Algorithm.CalculationAccuracyFunction(df);
                        break;
                    }
                default:
                    {
                        hf = (d - df) / 2 * iz;
                        hfx = hf / mn + xn * iz;
                        Parameters.Hf = Algorithm.CalculationAccuracyFunction(hf);
                        Parameters.Hfx = Algorithm.CalculationAccuracyFunction(hfx);
                        break;
                    }
            }


            int k2 = Parameters.K2;
            double wk2; double dp2m = Parameters.Dp2; double m2;
            // Option5 1 keeps the entered K2, computes Wk2 from it, copies dp1 into Dp2 and
            // computes M2; 2 keeps the entered Dp2, computes M2 and recounts K2 with the same
            // rounding as k1; any other value copies k1, wk1, dp1 and m1 into the second set.
            switch (Option5)
            {
                case 1:
                    {
                        wk2 = Algorithm.xtowk(xn, an * Math.PI / 180, bet * Math.PI / 180, z1, k2, mn);
                        dp2m = dp1;
                        m2 = Algorithm.xtom(bet * Math.PI / 180, an * Math.PI / 180, mn, z1, xn, iz, dp2m);
                        Parameters.Wk2 = Algorithm.CalculationAccuracyFunction(wk2);
                        Parameters.Dp2 = Algorithm.CalculationAccuracyFunction(dp2m);
                        Parameters.M2 = Algorithm.CalculationAccuracyFunction(m2);
                        break;
                    }
                case 2:
                    {
                        m2 = Algorithm.xtom(bet * Math.PI / 180, an * Math.PI / 180, mn, z1, xn, iz, dp2m);
                        double X2 = z1 * involtAlp / involtAn, Y2 = X2 * Math.Acos(X2 * Math.Cos(an * Math.PI / 180) / (X2 + 2 * xn)) / Math.PI + 0.5, z2 = Math.Ceiling(Y2);
                        if (z2 - Y2 > 0.5) z2--;
                        k2 = (int)z2;
                        wk2 = Algorithm.xtowk(xn, an * Math.PI / 180, bet * Math.PI / 180, z1, k2, mn);
                        Parameters.Wk2 = Algorithm.CalculationAccuracyFunction(wk2);
                        Parameters.K2 = k2;
                        Parameters.M2 = Algorithm.CalculationAccuracyFunction(m2);
                        break;
                    }
                default:
                    {
                        Parameters.K2 = k1;
                        Parameters.Wk2 = Algorithm.CalculationAccuracyFunction(wk1);
                        Parameters.Dp2 = Algorithm.CalculationAccuracyFunction(dp1);
                        Parameters.M2 = Algorithm.CalculationAccuracyFunction(m1);
                        break;
                    }
            }

            double Db, Sa, cutAn;
            // Db = mt·z1·cos(alp), which equals d·cos(alp) since d = z1·mt here; d ≈ 42.57 and alp
            // ≈ 21.17° give about 39.69.
            Db = mt * z1 * Math.Cos(alp * Math.PI / 180);
            // snaans and rootcutans receive bet and an in degrees, whereas the xtowk, xtom and
            // dpauto calls above receive radians.
            Sa = Algorithm.snaans(z1, mn, bet, an, xn, da);
            // For iz < 0 Sa becomes π·da/z1 − Sa and Cutans is da − Db; otherwise Cutans comes
            // from rootcutans using df.
            if (iz < 0)
            {
                Sa = Math.PI * da / z1 - Sa;
            }
            if (iz < 0)
            {
                cutAn = da - Db;
            }
            else
            {
                cutAn = Algorithm.rootcutans(z1, mn, bet, an, df);
            }
            Parameters.Sa = Algorithm.CalculationAccuracyFunction(Sa);
            Parameters.Cutans = Algorithm.CalculationAccuracyFunction(cutAn);
            Parameters.Db = Algorithm.CalculationAccuracyFunction(Db);
        }

        /// <summary>
        /// The options are written to settings and saved only when disposing is true; base.Dispose
        /// runs either way.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Properties.Settings.Default.CylindricalGearParametersConverterPaneOption0 = Option0;
                Properties.Settings.Default.CylindricalGearParametersConverterPaneOption1 = Option1;
                Properties.Settings.Default.CylindricalGearParametersConverterPaneOption2 = Option2;
                Properties.Settings.Default.CylindricalGearParametersConverterPaneOption3 = Option3;
                Properties.Settings.Default.CylindricalGearParametersConverterPaneOption4 = Option4;
                Properties.Settings.Default.CylindricalGearParametersConverterPaneOption5 = Option5;
                Properties.Settings.Default.Save();
            }
            base.Dispose(disposing);
        }
    }
}
