/*
 * Runs the design calculation for a one-tooth-difference cycloidal pin gear drive and writes each
 * result back into the shared Parameters object. The internal Recommend methods form a chain: each
 * runs its private Step method and then calls the next stage, so starting at any stage recomputes
 * every stage after it. The chain goes from RP to BC, then to either K1/K2 or A/RRP, then to
 * profile modification, gear parameters and the W structure. Option0 chooses between entered
 * torque and torque derived from power and speed, and Option1 chooses the branch. Both options are
 * loaded from application settings in the constructor and saved back on disposal.
 */
using System;
using System.ComponentModel;
using Ixritra.Client.Global;
using Ixritra.Client.Gui.Mvvm;
using Newtonsoft.Json;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.OneToothDifferenceCycloidalGear.OneToothDifferenceCycloidalGearDesign
{
    public class OneToothDifferenceCycloidalGearDesignPaneModel : PaneModel<OneToothDifferenceCycloidalGearParameters>
    {
        /// <summary>
        /// 初始化 一齿差摆线针轮传动的设计页面模型 类的实例
        /// </summary>
        /// <param name="parameters">一齿差摆线针轮传动的输入参数</param>
        public OneToothDifferenceCycloidalGearDesignPaneModel(OneToothDifferenceCycloidalGearParameters parameters = null) : base(parameters)
        {
            // Stored settings go through the setters below, so a negative saved value is ignored
            // and that option stays 0.
            Option0 = Properties.Settings.Default.OneToothDifferenceCycloidalGearDesignPaneOption0;
            Option1 = Properties.Settings.Default.OneToothDifferenceCycloidalGearDesignPaneOption1;
        }

        private int _option0;
        /// <summary>
        /// 0 means each step derives torque from InputPower and InputSpeed and writes it into
        /// InputTorque; any other value uses InputTorque as entered.
        /// </summary>
        public int Option0
        {
            get => _option0;
            set
            {
                // Negative values are dropped and the previous value is kept; neither option
                // raises a change notification.
                if (value >= 0)
                    _option0 = value;
            }
        }

        private int _option1;
        /// <summary>
        /// Same non-negative rule as Option0. 0 selects the K1/K2 branch in RecommendBC,
        /// RecommendProfileModificationStep and CalculateParametersStep; any other value selects
        /// the A/RRP branch.
        /// </summary>
        public int Option1
        {
            get => _option1;
            set
            {
                if (value >= 0)
                    _option1 = value;
            }
        }

        #region 忙碌状态

        private string _busyMessage;

        /// <summary>
        /// 忙碌(或操作中)状态信息，当有后台任务正在进行，忙碌信息显示
        /// </summary>
        public string BusyMessage
        {
            get => _busyMessage;
            set
            {
                _busyMessage = value;
                // No equality check is made, so every assignment notifies, even with an unchanged
                // value.
                OnPropertyChanged();
            }
        }

        private bool _isBusy;

        /// <summary>
        /// 方法是否忙碌(繁忙)，跟BusyMessage一起使用,
        /// 当IsBusy=true的时候，可在界面中显示此方法正在运行中
        /// </summary>
        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 设置方法为忙碌状态，并在界面上显示busyMessage
        /// </summary>
        /// <param name="busyMessage">界面中提示的文字. </param>
        public void StartBusy(string busyMessage)
        {
            BusyMessage = busyMessage;
            IsBusy = true;
        }

        /// <summary>
        /// 设置方法为空闲状态
        /// </summary>
        public void StopBusy()
        {
            // IsBusy is cleared before the message is emptied.
            IsBusy = false;
            BusyMessage = "";
        }

        /// <summary>
        /// 设置方法为忙碌状态，并返回一个结束忙碌状态的IDisposable对象
        /// </summary>
        /// <param name="busyMessage">界面中提示的文字. </param>
        /// <returns>调用Dispose将结束界面中方法的忙碌状态(IDisposable). </returns>
        public DisposableAction StartBusyAction(string busyMessage)
        {
            // In a using block, disposing the returned object calls StopBusy, so the busy state
            // ends even if the enclosed code throws.
            StartBusy(busyMessage);
            return new DisposableAction(StopBusy);
        }

        #endregion //忙碌状态
        #region RecommendParameters

        /// <summary>
        /// 推荐针轮的节圆半径RP的步骤
        /// </summary>
        private void RecommendRPStep()
        {
            // Casting truncates the ratio: 11.7 gives i = 11 and ZP = 12. If this ZP change
            // reaches OnParametersPropertyChanged, ZC becomes ZP − 1 = 11.
            int i = (int)Parameters.Ratio;
            Parameters.ZP = i + 1;


            double t1 =  Parameters.InputTorque;
            double p1 =  Parameters.InputPower;
            double n1 =  Parameters.InputSpeed;
            if (Option0 == 0)
            {
                // 9549000 approximates 60·10^6/(2π) and turns power and speed into torque: p1 = 1
                // and n1 = 1000 give 9549. A zero InputSpeed yields an infinite or NaN torque.
                t1 = 9549000 * p1 / n1;
                Parameters.InputTorque = t1;
            }
            // The moment handed to the RP estimate is torque times the truncated ratio, for
            // example 9549 × 11 = 105039.
            double masterMoment = t1 * i;
            int iAccuracy = (int) Parameters.RP_CalculationAccuracy;
            double rp = Algorithm.CycloidalWheelRp(masterMoment, iAccuracy);
            // RP is never recommended below 15, whatever the algorithm returns.
            if (rp < 15)
            {
                rp = 15;
            }
            Parameters.RP = rp;
        }

        /// <summary>
        /// 摆线轮和行星轮中心距BC的步骤
        /// </summary>
        private void RecommendBCStep()
        {
            double rp = Parameters.RP;
            int iAccuracy = (int) Parameters.BC_CalculationAccuracy;
            // BC is 12% of RP, rounded to BC_CalculationAccuracy. For example, RP = 15 gives 1.8.
            // The result is then raised to at least 1.
            double bc = 0.12 * rp;
            bc = Algorithm.ValueDisplayAccuracy(bc, iAccuracy);
            if (bc < 1)
            {
                bc = 1;
            }
            Parameters.BC = bc;
        }

        /// <summary>
        /// 摆线轮变位系数A的推荐步骤
        /// </summary>
        private void RecommendAStep()
        {

            int zc = Parameters.ZC;
            int zp = Parameters.ZP;
            double rp = Parameters.RP;


            double jN = Parameters.JN;
            // JN is treated as arc minutes: dividing by 60 gives degrees and π/180 gives radians,
            // so 30 becomes 0.5°, about 0.008727 rad.
            jN = (jN / 60) * Math.PI /180;
            double cn = Parameters.CN;
            // The same fixed mi and e values appear in every step here that passes them to
            // Algorithm, and in the force-analysis model; changing one means changing all of them.
            double mi = 0.3;
            double e = 2.06e+5;
            double bc = Parameters.BC;


            double dsp = Parameters.DSP;
            double t0 = Parameters.InputTorque;
            double p0 = Parameters.InputPower;
            double n0 = Parameters.InputSpeed;
            if (Option0 == 0)
            {
                t0 = 9549000 * p0 / n0;
                Parameters.InputTorque = t0;
            }
            // The algorithm receives input torque multiplied by ZC, not the raw input torque.
            double t1 = t0 * zc;
            int coefficient;
            if (Parameters.A_UseStandardValues)
            {
                // -1 is passed in place of an accuracy when A_UseStandardValues is set; otherwise
                // A_CalculationAccuracy is truncated to an int.
                coefficient = -1;
            }
            else
            {
                coefficient = (int)Parameters.A_CalculationAccuracy;
            }
            double sigmaFp = Parameters.SigmaFP;
            double sigmaHp = Parameters.SigmaHP;
            // rc is returned through the out parameter, but this step stores only A.
            double rc, a = Algorithm.CycloidalWheelAstrCalculation(Parameters.DSP_Coefficient, zp, zc, rp, jN, cn, mi, e, bc,
                dsp, t1, coefficient, sigmaFp, sigmaHp, out rc);
            Parameters.A = a;
        }

        /// <summary>
        /// 计算系数K1的推荐步骤
        /// </summary>
        private void RecommendK1Step()
        {
            // Repeats RecommendAStep's computation of A and also derives K1 from it.
            int zc = Parameters.ZC;
            int zp = Parameters.ZP;
            double rp = Parameters.RP;

            double jN = Parameters.JN;
            jN = (jN / 60) * Math.PI / 180;
            double cn = Parameters.CN;
            double mi = 0.3;
            double e = 2.06e+5;
            double bc = Parameters.BC;
            double dsp = Parameters.DSP;
            double t0 = Parameters.InputTorque;
            double p0 = Parameters.InputPower;
            double n0 = Parameters.InputSpeed;
            if (Option0 == 0)
            {
                t0 = 9549000 * p0 / n0;
                Parameters.InputTorque = t0;
            }
            double t1 = t0 * zc;
            int coefficient;
            if (Parameters.A_UseStandardValues)
            {
                coefficient = -1;
            }
            else
            {
                coefficient = (int)Parameters.A_CalculationAccuracy;
            }
            double sigmaFp = Parameters.SigmaFP;
            double sigmaHp = Parameters.SigmaHP;
            double rc, a = Algorithm.CycloidalWheelAstrCalculation(Parameters.DSP_Coefficient, zp, zc, rp, jN, cn, mi, e, bc,
                dsp, t1, coefficient, sigmaFp, sigmaHp, out rc);
            // K1 = A·ZP/RP; for example, A = 1.5, ZP = 12 and RP = 60 give 0.3.
            // CalculateK1Parameters applies the inverse formula.
            double k1_ = a * zp / rp;
            Parameters.K1 = Algorithm.CalculationAccuracyFunction(k1_);
            // A is written after K1, so the algorithm's A replaces whatever the K1 change handler
            // may have derived from the rounded K1.
            Parameters.A = a;

        }



        /// <summary>
        /// 推荐针轮节圆半径RRP的步骤
        /// </summary>
        private void RecommendRRPStep()
        {

            // Needs A, RP, BC and DSP to be current; in the chain, RecommendAStep has just set A.
            int zc = Parameters.ZC;
            int zp = Parameters.ZP;
            double a = Parameters.A;
            double rp = Parameters.RP;


            double jN = Parameters.JN;
            double cn = Parameters.CN;
            double mi = 0.3;
            double e = 2.06e+5;
            double bc = Parameters.BC;
            double dsp = Parameters.DSP;
            jN = (jN / 60) * Math.PI / 180;
            double t0 = Parameters.InputTorque;
            double p0 = Parameters.InputPower;
            double n0 = Parameters.InputSpeed;
            if (Option0 == 0)
            {
                t0 = 9549000 * p0 / n0;
                Parameters.InputTorque = t0;
            }
            double t1 = t0 * zc;
            int coefficient = (int)Parameters.RRP_CalculationAccuracy;
            double sigmaFp = Parameters.SigmaFP;
            double sigmaHp = Parameters.SigmaHP;
            double kk = Parameters.DSP_Coefficient;
            // The current DSP is passed into the algorithm, and DSP is recomputed only after the
            // new RRP comes back.
            double rc,
                rrp = Algorithm.CorrectCycloidalWheelRrpCalculation(kk, a, zp, zc, rp, jN, cn,
                mi, e, bc, dsp, t1, coefficient, sigmaFp, sigmaHp, out rc);
            // DSP is then recomputed as 2 × DSP_Coefficient × RRP and rounded to
            // DSP_CalculationAccuracy. For example, a coefficient of 0.5 and RRP = 10 give 10.
            Parameters.RRP = rrp;
            // 销齿直径
            dsp = kk * rrp * 2.0;
            coefficient = (int)Parameters.DSP_CalculationAccuracy;
            dsp = Algorithm.ValueDisplayAccuracy(dsp, coefficient);
            Parameters.DSP = dsp;
        }

        /// <summary>
        /// Does the same RRP and DSP computation as RecommendRRPStep and also computes K2. It uses
        /// the A left by RecommendK1Step, so K1 has to be recommended first.
        /// </summary>
        private void RecommendK2Step()
        {
            int zc = Parameters.ZC;
            int zp = Parameters.ZP;
            double a = Parameters.A;
            double rp = Parameters.RP;


            double jN = Parameters.JN;
            double cn = Parameters.CN;
            double mi = 0.3;
            double e = 2.06e+5;
            double bc = Parameters.BC;
            double dsp = Parameters.DSP;
            jN = (jN / 60) * Math.PI / 180;
            double t0 = Parameters.InputTorque;
            double p0 = Parameters.InputPower;
            double n0 = Parameters.InputSpeed;
            if (Option0 == 0)
            {
                t0 = 9549000 * p0 / n0;
                Parameters.InputTorque = t0;
            }
            double t1 = t0 * zc;
            int coefficient = (int)Parameters.RRP_CalculationAccuracy;
            double sigmaFp = Parameters.SigmaFP;
            double sigmaHp = Parameters.SigmaHP;
            double kk = Parameters.DSP_Coefficient;
            double rc,
                rrp = Algorithm.CorrectCycloidalWheelRrpCalculation(kk, a, zp, zc, rp, jN, cn,
                mi, e, bc, dsp, t1, coefficient, sigmaFp, sigmaHp, out rc);
            // 销齿直径
            dsp = kk * rrp * 2.0;
            coefficient = (int)Parameters.DSP_CalculationAccuracy;
            dsp = Algorithm.ValueDisplayAccuracy(dsp, coefficient);
            Parameters.DSP = dsp;

            // K2 = RP·sin(π/ZP)/RRP. For example, RP = 60, ZP = 12 and RRP = 5 give 60 × 0.2588 /
            // 5 ≈ 3.106. CalculateK2Parameters applies the inverse formula.
            double k2 = rp * Math.Sin(Math.PI / zp) / rrp;
            Parameters.K2 = Algorithm.CalculationAccuracyFunction(k2);
            // RRP is written after K2, so the algorithm's RRP replaces any value the K2 change
            // handler derives.
            Parameters.RRP = rrp;
        }



        /// <summary>
        /// 推荐型廓修形量的步骤
        /// </summary>
        private void RecommendProfileModificationStep()
        {

            int zp = Parameters.ZP;
            int zc = Parameters.ZC;
            double a,
                rp = Parameters.RP;
            double rrp,
                jN = Parameters.JN,
                cn = Parameters.CN;


            // On the K1/K2 branch, A and RRP are rederived from K1 and K2 with the inverse
            // formulas, so edits to K1 or K2 take effect here.
            if (Option1 == 0)
            {
                double k1 = Parameters.K1,
                    k2 = Parameters.K2;
                a = k1 * rp / zp;
                a = Algorithm.CalculationAccuracyFunction(a);
                Parameters.A = a;
                rrp = rp * Math.Sin(Math.PI / zp) / k2;
                rrp = Algorithm.CalculationAccuracyFunction(rrp);
                Parameters.RRP = rrp;
            }
            // Both branches then read A and RRP back from Parameters, so the A/RRP branch uses the
            // values already stored.
            a = Parameters.A;
            rrp = Parameters.RRP;

            jN = (jN / 60) * Math.PI / 180;
            double deltaRrp, deltaRp, deltaE;
            int i;
            Algorithm.CycloidalWheelShapeCalculate(rp, zp, zc, a, rrp, jN, cn, out deltaRrp,
                out deltaRp, out deltaE, out i);
            // The modification amounts are stored before the status check, so they are written
            // even when the check fails.
            Parameters.DeltaRP = Algorithm.CalculationAccuracyFunction(deltaRp);
            Parameters.DeltaRRP = Algorithm.CalculationAccuracyFunction(deltaRrp);
            // -1 is reported when the clearance settings allow no modification amount. The error
            // is shown, but RecommendProfileModification still goes on to CalculateParameters.
            if (-1 == i)
            {
                ModalMessageBox.Show("顶隙和背隙设置不合理，无法计算得到需要的修形量，请重新调整顶隙和背隙值。", MessageLevels.Error);
                return;
            }


        }


        /// <summary>
        /// 计算齿轮参数的步骤
        /// </summary>
        /// <returns></returns>
        private void CalculateParametersStep()
        {
            // Unlike the other steps, the derived torque stays local and InputTorque is not
            // updated.
            double t0 = Parameters.InputTorque;
            double p0 = Parameters.InputPower;
            double n0 = Parameters.InputSpeed;
            if (Option0 == 0)
            {
                t0 = 9549000 * p0 / n0;
            }
            int zp = Parameters.ZP;
            int zc = Parameters.ZC;
            double k1, k2, a, rrp, rp = Parameters.RP;
            // Repeats the K1/K2 rederivation of A and RRP from RecommendProfileModificationStep.
            if (Option1 == 0)
            {
                k1 = Parameters.K1;
                k2 = Parameters.K2;
                a = k1 * rp / zp;
                a = Algorithm.CalculationAccuracyFunction(a);
                Parameters.A = a;
                rrp = rp * Math.Sin(Math.PI / zp) / k2;
                rrp = Algorithm.CalculationAccuracyFunction(rrp);
                Parameters.RRP = rrp;
            }
            a = Parameters.A;
            rrp = Parameters.RRP;
            double mi = 0.3;
            double e = 2.06e+5;
            double bc = Parameters.BC;
            double dsp = Parameters.DSP;
            // DeltaRP and DeltaRRP come from the profile-modification step, so that step must run
            // first.
            double deltaRp = Parameters.DeltaRP,
                deltaRrp = Parameters.DeltaRRP;

            // k1 and k2 are overwritten with the algorithm's outputs, which are stored in K1 and
            // K2 below.
            Algorithm.CycloidalWheelGeometricParameter(t0, zp, zc, a, rp, rrp,
                deltaRp, deltaRrp, mi, e, bc, dsp, out k1, out k2, out double pitch, out double rpPrime,
                out double rcPrime, out double rac, out double rfc, out double rc, out int K, out double wk,
                out double maxK1,
                out double minK1, out double maxK2, out double minK2, out double phiRho0, out double minRho0,
                out double outputTorque, out int engagementTeethCount, out double maxF, out double maxSigmaH,
                out double sigmaF, out double thetaOfPin);

            Algorithm.CycloidalWheelReShapeCalculate
                (0.004363323129985824, rp, zp, zc, a, rrp, out double Ro, deltaRrp, deltaRp, out double mif, out double JN,
                    out double C_n, out double delta_R, out double delta_R_max, out _, out _,
                    out int R_result);

            // Ro is stored as CheckResultOfCn. mif, in radians, is stored as CheckResultOfJn in
            // arc minutes, so 0.008727 rad becomes 30.
            Parameters.CheckResultOfCn = Algorithm.CalculationAccuracyFunction(Ro);
            Parameters.CheckResultOfJn =
                Algorithm.CalculationAccuracyFunction(mif * 180 / Math.PI * 60);
            // A failed reshape shows an error but does not stop the step; the geometric results
            // below are still stored.
            if (R_result == -1)
            {
                ModalMessageBox.Show("修形量不合理，无法找到近似摆线，请重新填写修形量数值。", MessageLevels.Error);
            }

            #region Assign to Parameters

            // If these assignments raise change notifications, OnParametersPropertyChanged
            // rederives A from K1 and RRP from K2.
            Parameters.K1 = k1;
            Parameters.K2 = k2;
            Parameters.Pitch = pitch;
            Parameters.RPPrime = rpPrime;
            Parameters.RCPrime = rcPrime;
            Parameters.RAC = rac;
            Parameters.RFC = rfc;
            Parameters.RC = rc;
            Parameters.K = K;
            Parameters.WK = wk;
            Parameters.MaxK1 = maxK1;
            Parameters.MinK1 = minK1;
            Parameters.MaxK2 = maxK2;
            Parameters.MinK2 = minK2;
            Parameters.PhiRho0 = phiRho0;
            Parameters.MinRho0 = minRho0;
            Parameters.OutputTorque = outputTorque;
            Parameters.EngagementTeethCount = engagementTeethCount;
            Parameters.MaxF = maxF;
            Parameters.MaxSigmaH = maxSigmaH;
            Parameters.SigmaF = sigmaF;
            Parameters.ThetaOfPin = thetaOfPin;

            #endregion
        }
        /// <summary>
        /// 计算W机构几何参数的步骤
        /// </summary>
        private void CalculateWStructureGeometryParametersStep()
        {
            double t0 = Parameters.InputTorque;
            double p0 = Parameters.InputPower;
            double n0 = Parameters.InputSpeed;
            if (Option0 == 0)
            {
                t0 = 9549000 * p0 / n0;
                Parameters.InputTorque = t0;
            }
            int zc = Parameters.ZC;
            // The W-structure algorithms also receive torque times ZC. RFC and A must already come
            // from CalculateParametersStep.
            double tc = t0 * zc;
            double mi = 0.3;
            double e = 2.06e+5;
            double bc = Parameters.BC;

            double sigmaWP = Parameters.SigmaWP,
                rp = Parameters.RP,
                rfc = Parameters.RFC,
                a = Parameters.A;

            Algorithm.CycloidalWheelWStructureParameterCalculation(Parameters.DSW_Coefficient,
                tc, mi, e, bc, sigmaWP, rp, rfc, a, out int zw, out double d1, out double Dw, out double 
                    deltaW, out double dw, out double DRw, out double DSw);
            Parameters.ZW = zw;
            Parameters.CapitalDW = Dw;
            Parameters.D1 = d1;
            Parameters.DSW = DSw;
            Parameters.DRW = DRw;
            Parameters.DW = dw;
            Parameters.DeltaW = deltaW;

            // 备份自动计算出的值以方便二次计算
            Parameters.RecommendedZW = zw;
            // The Recommended copies are written only here, so a later D1-driven recalculation
            // leaves them holding the automatic result.
            Parameters.RecommendedCapitalDW = Dw;
            Parameters.RecommendedD1 = d1;
            Parameters.RecommendedDSW = DSw;
            Parameters.RecommendedDRW = DRw;
            Parameters.RecommendedDW = dw;
            Parameters.RecommendedDeltaW = deltaW;

        }
        /// <summary>
        /// 根据用户输入的D1计算W机构几何参数的步骤
        /// </summary>
        private void CalculateWStructureParametersByD1Step()
        {

            // Takes D1 and DeltaW as given and lets the algorithm size the rest. D1 is not
            // rewritten, and DeltaW is stored back unchanged.
            double t0 = Parameters.InputTorque;
            double p0 = Parameters.InputPower;
            double n0 = Parameters.InputSpeed;
            if (Option0 == 0)
            {
                t0 = 9549000 * p0 / n0;
                Parameters.InputTorque = t0;
            }
            int zc = Parameters.ZC;
            double tc = t0 * zc;
            double mi = 0.3;
            double e = 2.06e+5;
            double bc = Parameters.BC;

            double sigmaWP = Parameters.SigmaWP,
                rp = Parameters.RP,
                rfc = Parameters.RFC,
                a = Parameters.A;

            double deltaw = Parameters.DeltaW,
                d1 = Parameters.D1;

            Algorithm.CycloidalWheelWStructurePinStress(Parameters.DSW_Coefficient, tc, mi, e, bc, sigmaWP, rp, rfc, a,
                deltaw, d1, out double Dw, out double dw, out double DRw, out double Dsw, out int zw);
            Parameters.ZW = zw;
            Parameters.CapitalDW = Dw;
            Parameters.DSW = Dsw;
            Parameters.DRW = DRw;
            Parameters.DW = dw;
            Parameters.DeltaW = deltaw;
        }


        /// <summary>
        /// Checks the W structure as it is currently sized, from either the automatic or the
        /// D1-driven values. It stores Delta1, Delta2, PinCountUnderForce, MaxQ and SigmaW.
        /// </summary>
        private void CalculateWStructureParametersStep()
        {
            double t0 = Parameters.InputTorque;
            double p0 = Parameters.InputPower;
            double n0 = Parameters.InputSpeed;
            if (Option0 == 0)
            {
                t0 = 9549000 * p0 / n0;
                Parameters.InputTorque = t0;
            }
            int zc = Parameters.ZC;
            double tc = t0 * zc;
            double d1 = Parameters.D1,
                Dw = Parameters.DW,
                DZW = Parameters.CapitalDW;
            int ZW = Parameters.ZW;
            double mi = 0.3;
            double e = 2.06e+5;
            double bc = Parameters.BC;
            double a = Parameters.A;
            double Dsw = Parameters.DSW;
            double deltaw = Parameters.DeltaW;
            // DRW is rederived from DW, A and DeltaW instead of read from Parameters, for example
            // 20 − 2 × 1.5 − 0.5 = 16.5. It is stored below, replacing the value from the sizing
            // steps.
            double Drw = Dw - 2 * a - deltaw;

            Algorithm.CycloidalWheelWStructureGeometricParameter(tc, d1, Dw, DZW, ZW, Drw, mi, e, bc, a, Dsw, deltaw,
                out int PinCountUnderForce, out int _, out int _, out double maxQ, out double delta_1, out double delta_2, out double SigmaW);
            Parameters.DRW = Drw;
            Parameters.Delta1 = delta_1;
            Parameters.Delta2 = delta_2;
            Parameters.PinCountUnderForce = PinCountUnderForce;
            Parameters.MaxQ = maxQ;
            Parameters.SigmaW = SigmaW;
        }
        #endregion

        #region OneClickRecommendParameters
        /// <summary>
        /// The one-click path is the whole chain, since RecommendRP triggers every later stage.
        /// </summary>
        internal void CalculateParametersWithOneClick()
        {
            RecommendRP();
        }
        /// <summary>
        /// 推荐针轮的节圆半径RP
        /// </summary>
        internal void RecommendRP()
        {
            RecommendRPStep();
            RecommendBC();
        }

        /// <summary>
        /// 摆线轮和行星轮中心距BC
        /// </summary>
        internal void RecommendBC()
        {
            // BC is recomputed from the new RP before branching. Option1 then picks the K1/K2
            // route or the A/RRP route, and both end in RecommendProfileModification.
            RecommendBCStep();
            if (Option1 == 0)
            {
                RecommendK1();
            }
            else
            {
                RecommendA();
            }
        }

        /// <summary>
        /// 计算系数K1推荐
        /// </summary>
        internal void RecommendK1()
        {
            RecommendK1Step();
            RecommendK2();
        }
        /// <summary>
        /// 计算系数K2推荐
        /// </summary>
        internal void RecommendK2()
        {
            RecommendK2Step();
            RecommendProfileModification();
        }

        /// <summary>
        /// Reacts only to K1, K2 and ZP; other property names pass through the switch with no
        /// effect.
        /// </summary>
        protected override void OnParametersPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(OneToothDifferenceCycloidalGearParameters.K1):
                    CalculateK1Parameters();
                    break;
                case nameof(OneToothDifferenceCycloidalGearParameters.K2):
                    CalculateK2Parameters();
                    break;
                case nameof(OneToothDifferenceCycloidalGearParameters.ZP):
                    CalculateZPParameters();
                    break;
            }
        }

        private void CalculateK1Parameters()
        {
            double zp = Parameters.ZP,
                rp = Parameters.RP;
            // A = K1·RP/ZP, rounded by CalculationAccuracyFunction; for example, K1 = 0.3, RP = 60
            // and ZP = 12 give 1.5. ZP is read as a double, so the division is not integer
            // division.
            double a = Parameters.K1 * rp / zp;
            a = Algorithm.CalculationAccuracyFunction(a);
            Parameters.A = a;
        }

        private void CalculateK2Parameters()
        {
            double rp = Parameters.RP,
                zp = Parameters.ZP;
            double k2 = Parameters.K2;
            // RRP = RP·sin(π/ZP)/K2, the inverse of the K2 formula; a K2 of 0 gives an infinite or
            // NaN result.
            double rrp = rp * Math.Sin(Math.PI / zp) / k2;
            rrp = Algorithm.CalculationAccuracyFunction(rrp);
            Parameters.RRP = rrp;
        }

        private void CalculateZPParameters()
        {
            var zp = Parameters.ZP;
            // Keeps the one-tooth difference: each ZP change sets ZC one lower, so ZP = 12 gives
            // ZC = 11.
            Parameters.ZC = zp - 1;
        }

        /// <summary>
        /// 摆线轮变位系数A
        /// </summary>
        internal void RecommendA()
        {
            RecommendAStep();
            RecommendRRP();
        }

        /// <summary>
        /// 计算节圆半径RRP
        /// </summary>
        internal void RecommendRRP()
        {
            RecommendRRPStep();
            RecommendProfileModification();
        }




        /// <summary>
        /// 修形量
        /// </summary>
        internal void RecommendProfileModification()
        {
            // Blocks the calling thread for 500 ms before the profile step; on the UI thread the
            // window does not respond for that time.
            System.Threading.Thread.Sleep(500);
            RecommendProfileModificationStep();
            // CalculateParameters runs whether or not the profile step reported an error.
            CalculateParameters();
        }

        /// <summary>
        /// 计算齿轮参数
        /// </summary>
        internal void CalculateParameters()
        {
            // Stops the chain when the pin diameter exceeds twice RRP. With RRP = 5, DSP = 10.5
            // stops while exactly 10 passes, and nothing downstream is recomputed.
            if (Parameters.DSP > 2 * Parameters.RRP)
            {
                ModalMessageBox.Show("针齿销直径不能大于针齿套直径！请修改后重新点击按钮", MessageLevels.Error);
                return;
            }
            CalculateParametersStep();

            // Order matters: the W-structure sizing needs RFC from CalculateParametersStep, and
            // the check step needs the sizing results.
            CalculateWStructureGeometryParametersStep();

            CalculateWStructureParameters();

        }

        internal void CalculateWStructureParameters()
        {
            CalculateWStructureParametersStep();
        }

        #endregion
        /// <summary>
        /// Entry point for a user-entered D1: sizes the W structure from D1, then reruns the check
        /// on the new values without touching the gear parameters.
        /// </summary>
        public void CalculateWStructureParametersByD1()
        {
            CalculateWStructureParametersByD1Step();
            CalculateWStructureParametersStep();
        }



        /// <summary>
        /// Saves both options to application settings only when disposing is true, then calls the
        /// base implementation.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Properties.Settings.Default.OneToothDifferenceCycloidalGearDesignPaneOption0 = Option0;
                Properties.Settings.Default.OneToothDifferenceCycloidalGearDesignPaneOption1 = Option1;
                Properties.Settings.Default.Save();
            }
            base.Dispose(disposing);
        }
    }
}
