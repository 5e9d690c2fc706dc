/*
 * Turns gear parameter models into 3D scenes, STEP exports and DXF end-face profiles, and animates
 * a meshing pair of external gears. The Build methods unpack a parameter object into the long
 * positional argument lists of the geometry routines. The STEP exports ask for a path, then run
 * the writer on a thread-pool task while a waiting indicator shows. ExternalCylindricalGear3D
 * caches the two placed shapes and their pitch diameters in fields. ExternalCylindricalGearStpout,
 * the Initialize animation methods and the render tick read those fields later, so it must run
 * before them; the tick moves the scene nodes the initializers store.
 */
using System;
using AnyCAD.Platform;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.ThreeD.ThreeDView
{
    public sealed partial class ThreeDPaneModel
    {
        /// <summary>
        /// Copies each property into a local and passes them in the fixed order that
        /// SingleExternalCylindricalGear3DShow expects. The enum-to-int cast of Direction means the
        /// geometry routine sees the enum's underlying number, so reordering that enum changes the
        /// hand of the helix.
        /// </summary>
        private void BuildSingleCylindricalGear3D(SingleCylindricalGearParameters parameters)
        {
            int z = parameters.Z;
            double mn = parameters.Mn;
            double an = parameters.An;
            double bety = parameters.Bety;
            int direction = (int)parameters.Direction;
            double x1 = parameters.X;
            double b1 = parameters.B;
            double da1 = parameters.Da;
            double df1 = parameters.Df;
            double rf1 = parameters.Rf;
            SingleExternalCylindricalGear3DShow(z, mn, an, bety, direction, x1, b1, da1, df1, rf1);
        }

        /// <summary>
        /// Derives the inner-end values that the parameter model does not hold, then hands the same
        /// 34 arguments to one of two tooth-surface builders, chosen by useSphericalInvolute.
        /// Direction, deltaHa1, deltaHa2, sign and jMn are always passed as 0 here, whatever the
        /// parameters say.
        /// </summary>
        private void BuildStraightBevelGear3D(StraightBevelGearParameters parameters, bool useSphericalInvolute)
        {
            int direction = 0;
            int z1 = parameters.Z1;
            int z2 = parameters.Z2;
            double me = parameters.Me;
            double alphaN = parameters.AlphaN;
            double beta = parameters.Beta;
            double theta1 = parameters.Theta1;
            double theta2 = parameters.Theta2;
            double b = parameters.B;
            double stE1 = parameters.StE1;
            double stE2 = parameters.StE2;
            double ha1 = parameters.Ha1;
            double hf1 = parameters.Hf1;
            double ha2 = parameters.Ha2;
            double hf2 = parameters.Hf2;
            double thetaA1 = parameters.ThetaA1;
            double thetaF1 = parameters.ThetaF1;
            double thetaA2 = parameters.ThetaA2;
            double thetaF2 = parameters.ThetaF2;
            double deltaHa1 = 0;
            double deltaHa2 = 0;
            double deltaH1 = parameters.DeltaH1;
            double deltaH2 = parameters.DeltaH2;
            double e1 = parameters.E1;
            double e2 = parameters.E2;
            double ccE1 = parameters.CcE1;
            double ccS1 = parameters.CcS1;
            double ccE2 = parameters.CcE2;
            double ccS2 = parameters.CcS2;
            // delta0 is the sum of the two pitch-cone angles in degrees, for example 30 + 60 gives
            // 90.
            double delta0 = theta1 + theta2;
            int sign = 0;
            int jMn = 0;
            // The transverse module comes from the reference diameter over the tooth count, for
            // example DS1 = 60 and z1 = 20 give mt = 3.
            double mt = parameters.DS1 / z1;
            double reout = parameters.Re;
            // The inner cone distance is the outer cone distance less the face width. The outer
            // tooth thicknesses are scaled by rein / reout, so with Re = 100, b = 30 and stE1 = 5
            // the inner thickness st1 is 5 × 70 / 100 = 3.5.
            double rein = reout - b;
            double st1 = stE1 * rein / reout;
            double st2 = stE2 * rein / reout;
            double dfs1 = parameters.DfS1;
            double dfs2 = parameters.DfS2;
            // The cone angles arrive in degrees and are converted to radians only for CalculateRf,
            // for example 45° becomes about 0.7854. theta1 and theta2 are still passed on in
            // degrees.
            double delta1 = theta1 * Math.PI / 180;
            double delta2 = theta2 * Math.PI / 180;
            // The fillet radius at the inner end is computed for each member from the scaled
            // thickness and its root value, with 0 passed as the third argument. The results
            // replace any fillet value stored on the parameters.
            double rfV1 = Algorithm.CalculateRf(z1, mt, 0, alphaN, st1, dfs1, delta1);
            double rfV2 = Algorithm.CalculateRf(z2, mt, 0, alphaN, st2, dfs2, delta2);
            // Both branches take an identical argument list, so only the tooth-flank construction
            // differs between them.
            if (useSphericalInvolute)
            {
                SphericalInvoluteBevelGears3D(direction, z1, z2, me, alphaN, beta, theta1, theta2, b, stE1, stE2, ha1, ha2, hf1, hf2, thetaA1, thetaA2, thetaF1, thetaF2, deltaHa1, deltaHa2, rfV1, rfV2, deltaH1, deltaH2, e1, e2, ccE1, ccE2, ccS1, ccS2, delta0, sign, jMn);
            }
            else
            {
                BevelGears3D(direction, z1, z2, me, alphaN, beta, theta1, theta2, b, stE1, stE2, ha1, ha2, hf1, hf2, thetaA1, thetaA2, thetaF1, thetaF2, deltaHa1, deltaHa2, rfV1, rfV2, deltaH1, deltaH2, e1, e2, ccE1, ccE2, ccS1, ccS2, delta0, sign, jMn);
            }
        }

        /// <summary>
        /// Unpacks the cycloidal parameters in the order CycloidalGear3D takes them. The first
        /// group feeds the pin and disc profile; the second group, starting with zw, feeds the hole
        /// pattern values.
        /// </summary>
        private void BuildOneToothDifferenceCycloidalGear3D(OneToothDifferenceCycloidalGearParameters parameters)
        {
            double rp = parameters.RP;
            int zp = parameters.ZP;
            int zc = parameters.ZC;
            double bc = parameters.BC;
            double a = parameters.A;
            double rRP = parameters.RRP;
            double deltaRrp = parameters.DeltaRRP;
            double deltaRP = parameters.DeltaRP;

            int zw = parameters.ZW;
            double capitalDw = parameters.CapitalDW;
            double d1 = parameters.D1;
            double dRw = parameters.DRW;
            double dw = parameters.DW;
            CycloidalGear3D(rp, zp, zc, bc, a, rRP, deltaRrp, deltaRP, zw, capitalDw, d1, dRw, dw);
        }

        /// <summary>
        /// z1 is read into a double here, although the DXF export below reads the same property
        /// into an int. This works only because InvoluteSpline3D takes a double for it.
        /// </summary>
        private void BuildInvoluteSpline3D(InvoluteSplineParameters parameters)
        {
            double z1 = parameters.z1;
            double mn = parameters.mn;
            double alphaN = parameters.Alphan;
            double beta = parameters.Beta;
            double da1 = parameters.da1;
            double da2 = parameters.da2;
            double df1 = parameters.df1;
            double df2 = parameters.df2;
            double rhof1 = parameters.Rhof1;
            double rhof2 = parameters.Rhof2;
            double b1 = parameters.b1;
            double b2 = parameters.b2;
            int direction = 0;
            // The geometry routine takes a numeric hand: Straight maps to 0, Left to 1, and any
            // other value, including Right, maps to 2.
            if (parameters.Direction1 == StraightLeftRight.Straight)
                direction = 0;
            else if (parameters.Direction1 == StraightLeftRight.Left)
                direction = 1;
            else
                direction = 2;
            double xn1 = parameters.xn1;
            double xn2 = parameters.xn2;
            InvoluteSpline3D(z1, mn, alphaN, beta, xn1, xn2, da1, da2, df1, df2, rhof1, rhof2, b1, b2, direction);
        }

        /// <summary>
        /// All STEP exports share one shape. A null path means the dialog was cancelled, and the
        /// method returns before the waiting indicator starts. The writer runs on a thread-pool
        /// task so the UI stays responsive, and the await resumes on the UI context before
        /// StopWaiting. If the writer throws, the exception surfaces at the await in this async
        /// void method, and StopWaiting and OpenContainingFolder are skipped.
        /// </summary>
        private async void ExportEqualPitchBevelGearCompleteGearStepFile()
        {
            string path = OpenSaveStepFileDialog("EqualPitchBevelGear CompleteGear");
            if (path is null)
                return;
            StartWaitingForExportingStepFile();
            await System.Threading.Tasks.Task.Run(() =>
            {
                // BevelGearStpout takes only the path, so what it writes comes from whatever bevel
                // model state was built earlier, not from GearParameters at export time.
                BevelGearStpout(path);
            });
            StopWaiting();
            path.OpenContainingFolder();
        }

        /// <summary>
        /// Same flow as the complete-gear export, but writes through BevelGearSingleTeethStpout.
        /// The same writer is used by every bevel family here; only the suggested file name
        /// differs.
        /// </summary>
        private async void ExportEqualPitchBevelGearSingleToothStepFile()
        {
            string path = OpenSaveStepFileDialog("EqualPitchBevelGear SingleTooth");
            if (path is null)
                return;
            StartWaitingForExportingStepFile();
            await System.Threading.Tasks.Task.Run(() =>
            {
                BevelGearSingleTeethStpout(path);
            });
            StopWaiting();
            path.OpenContainingFolder();
        }

        private async void ExportExternalCylindricalGearCompleteGearStepFile()
        {
            string path = OpenSaveStepFileDialog("ExternalCylindricalGear CompleteGear");
            if (path is null)
                return;
            StartWaitingForExportingStepFile();
            await System.Threading.Tasks.Task.Run(() =>
            {
                // Writes the shapes cached by the last ExternalCylindricalGear3D call.
                ExternalCylindricalGearStpout(path);
            });
            StopWaiting();
            path.OpenContainingFolder();
        }

        /// <summary>
        /// Writes one DXF end-face tooth profile per gear, the pinion to path1 and the wheel to
        /// path2, sharing a single DxfModel instance. If GearParameters holds another parameter
        /// type, nothing is written and no error is raised.
        /// </summary>
        private void ExportExternalCylindricalGearEndFaceToothDxfFile(string path1, string path2)
        {
            if (GearParameters is ExternalCylindricalGearParameters parameters)
            {
                int z1 = parameters.Z1;
                int z2 = parameters.Z2;
                double mn = parameters.Mn;
                double alphaN = parameters.AlphaN;
                double beta = parameters.Beta;
                double xn1 = parameters.Xn1;
                double xn2 = parameters.Xn2;
                double da1 = parameters.Da1;
                double da2 = parameters.Da2;
                double df1 = parameters.Df1;
                double df2 = parameters.Df2;
                double rf1 = parameters.Rf1;
                double rf2 = parameters.Rf2;
                DxfModel dXfModel = new DxfModel();
                // Both gears use the same normal module, pressure angle and helix angle; only the
                // tooth count, profile shift, diameters and fillet radius differ. The ninth
                // argument is passed as 0.
                dXfModel.DxfWrite(z1, mn, alphaN, beta, xn1, da1, df1, rf1, 0, path1);
                dXfModel.DxfWrite(z2, mn, alphaN, beta, xn2, da2, df2, rf2, 0, path2);
            }

        }

        private async void ExportExternalCylindricalGearSingleToothStepFile()
        {
            // The type check happens before the dialog, so with the wrong parameter type the user
            // is never asked for a path.
            if (GearParameters is ExternalCylindricalGearParameters s)
            {
                string path = OpenSaveStepFileDialog("ExternalCylindricalGear SingleTooth");
                if (path is null)
                    return;
                StartWaitingForExportingStepFile();
                // The parameter object s is captured by the lambda, and its properties are read on
                // the thread-pool thread rather than before the task starts.
                await System.Threading.Tasks.Task.Run(() =>
                {
                    int z1 = s.Z1;
                    int z2 = s.Z2;
                    double mn = s.Mn;
                    double alphaN = s.AlphaN;
                    double beta = s.Beta;
                    int direction1 = (int)s.Direction1;
                    int direction2 = (int)s.Direction2;
                    double xn1 = s.Xn1;
                    double xn2 = s.Xn2;
                    double b1 = s.B1;
                    double b2 = s.B2;
                    double da1 = s.Da1;
                    double df1 = s.Df1;
                    double rf1 = s.Rf1;
                    double da2 = s.Da2;
                    double df2 = s.Df2;
                    double rf2 = s.Rf2;
                    double ap = s.APrime;
                    // Rebuilds single-tooth geometry from the parameters instead of using the
                    // cached full gears, so it does not depend on an earlier 3D build.
                    ExternalCylindricalGearSingleTeethStpout(z1, z2, mn, alphaN, beta, direction1, direction2, xn1, xn2, b1, b2, da1, da2, df1, df2, rf1, rf2, ap, path);
                });
                StopWaiting();
                path.OpenContainingFolder();
            }
        }

        private async void ExportGleasonSpiralBevelGearCompleteGearStepFile()
        {
            string path = OpenSaveStepFileDialog("GleasonSpiralBevelGear CompleteGear");
            if (path is null)
                return;
            StartWaitingForExportingStepFile();
            await System.Threading.Tasks.Task.Run(() =>
            {
                // Shares its writer and cached state with the other bevel exports; only the
                // dialog's default name identifies the family.
                BevelGearStpout(path);
            });
            StopWaiting();
            path.OpenContainingFolder();
        }

        private async void ExportGleasonSpiralBevelGearSingleToothStepFile()
        {
            string path = OpenSaveStepFileDialog("GleasonSpiralBevelGear SingleTooth");
            if (path is null)
                return;
            StartWaitingForExportingStepFile();
            await System.Threading.Tasks.Task.Run(() =>
            {
                BevelGearSingleTeethStpout(path);
            });
            StopWaiting();
            path.OpenContainingFolder();
        }

        private async void ExportHelicalBevelGearCompleteGearStepFile()
        {
            string path = OpenSaveStepFileDialog("HelicalBevelGear CompleteGear");
            if (path is null)
                return;
            StartWaitingForExportingStepFile();
            await System.Threading.Tasks.Task.Run(() =>
            {
                BevelGearStpout(path);
            });
            StopWaiting();
            path.OpenContainingFolder();
        }

        private async void ExportHelicalBevelGearSingleToothStepFile()
        {
            string path = OpenSaveStepFileDialog("HelicalBevelGear SingleTooth");
            if (path is null)
                return;
            StartWaitingForExportingStepFile();
            await System.Threading.Tasks.Task.Run(() =>
            {
                BevelGearSingleTeethStpout(path);
            });
            StopWaiting();
            path.OpenContainingFolder();
        }

        private async void ExportNgwPlanetaryGearTrainCompleteGearStepFile()
        {
            string path = OpenSaveStepFileDialog("NgwPlanetaryGearTrain CompleteGear");
            if (path is null)
                return;
            StartWaitingForExportingStepFile();
            await System.Threading.Tasks.Task.Run(() =>
            {
                // Writes the planetary train using state built earlier by the planetary 3D
                // routine, not GearParameters directly.
                NgwPlanetGearStpout(path);
            });
            StopWaiting();
            path.OpenContainingFolder();
        }

        /// <summary>
        /// Writes one DXF profile for each of the three members of the planetary train: member 1 to
        /// path1, member 2 to path2 and member 3 to path3. If GearParameters is not planetary, no
        /// file is written.
        /// </summary>
        private void ExportNgwPlanetaryGearTrainEndFaceToothDxfFile(string path1, string path2, string path3)
        {
            if (GearParameters is NgwPlanetaryGearTrainParameters parameters)
            {
                int z1 = parameters.Z1;
                int z2 = parameters.Z2;
                int z3 = parameters.Z3;
                double mn = parameters.Mn;
                double alphaN = parameters.AlphaN;
                double beta = parameters.Beta;
                double xn1 = parameters.Xn1;
                double xn2 = parameters.Xn2;
                double xn3 = parameters.Xn3;
                double da1 = parameters.Da1;
                double da2 = parameters.Da2;
                double da3 = parameters.Da3;
                double df1 = parameters.Df1;
                double df2 = parameters.Df2;
                double df3 = parameters.Df3;
                double rf1 = parameters.Rf1;
                double rf2 = parameters.Rf2;
                double rf3 = parameters.Rf3;
                DxfModel dXfModel = new DxfModel();
                dXfModel.DxfWrite(z1, mn, alphaN, beta, xn1, da1, df1, rf1, 0, path1);
                dXfModel.DxfWrite(z2, mn, alphaN, beta, xn2, da2, df2, rf2, 0, path2);
                // The third member's call supplies its arguments in a different slot order from
                // the first two, including a literal 0.01, so keep that order if the call is
                // edited.
                dXfModel.DxfWrite(z3, mn, alphaN, beta, xn3, df3, da3, 0.01, rf3, path3);
            }

        }

        private async void ExportNgwPlanetaryGearTrainSingleToothStepFile()
        {
            // Checked before the dialog, as in the external-gear single-tooth export, so a
            // mismatched parameter type does nothing visible.
            if (GearParameters is NgwPlanetaryGearTrainParameters s)
            {
                string path = OpenSaveStepFileDialog("NgwPlanetaryGear SingleTooth");
                if (path is null)
                    return;
                StartWaitingForExportingStepFile();
                await System.Threading.Tasks.Task.Run(() =>
                {
                    int z1 = s.Z1;
                    int z2 = s.Z2;
                    int z3 = s.Z3;
                    double mn = s.Mn;
                    double alphaN = s.AlphaN;
                    double beta = s.Beta;
                    int direction1 = (int)s.Direction1;
                    int direction2 = (int)s.Direction2;
                    int direction3 = (int)s.Direction2;
                    double xn1 = s.Xn1;
                    double xn2 = s.Xn2;
                    double xn3 = s.Xn3;
                    double b1 = s.B1;
                    double b2 = s.B2;
                    double b3 = s.B3;
                    double da1 = s.Da1;
                    double da2 = s.Da2;
                    double da3 = s.Da3;
                    double df1 = s.Df1;
                    double df2 = s.Df2;
                    double df3 = s.Df3;
                    double rf1 = s.Rf1;
                    double rf2 = s.Rf2;
                    double rf3 = s.Rf3;
                    double ap = s.APrime;
                    // Builds and writes three single-tooth bodies from the captured parameters on
                    // the background thread, using the center distance ap for placement.
                    NgwPlanetGearSingleTeethStpout(z1, z2, z3, mn, alphaN, beta, direction1, direction2, direction3, xn1, xn2, xn3, b1, b2, b3, da1, da2, da3, df1, df2, df3, rf1, rf2, rf3, ap, path);
                });
                StopWaiting();
                path.OpenContainingFolder();
            }
        }

        /// <summary>
        /// Ignores GearParameters and always writes the same mating gear profile and rack profile
        /// from fixed literals. path1 receives the gear and path2 the rack.
        /// </summary>
        private void ExportRackEndFaceToothDxfFile(string path1, string path2)
        {
            int z1 = 17;
            double mn = 1;
            double alphaN = 20;
            double beta = 10;
            double xn1 = 0;
            double da1 = 19;
            double df1 = 14.5;
            double rf1 = 0.38;
            double min = 1;
            double cm = 1.25;
            double ae = 1.4207963267948966;

            DxfModel dXfModel = new DxfModel();
            dXfModel.DxfWrite(z1, mn, alphaN, beta, xn1, da1, df1, rf1, 0, path1);
            // The rack writer takes the tooth count, module and angles plus three rack-specific
            // values, min, cm and ae, instead of diameters.
            dXfModel.RackDxfWrite(z1, mn, alphaN, beta, min, cm, ae, path2);
        }

        private async void ExportSingleCylindricalGearCompleteGearStepFile()
        {
            string path = OpenSaveStepFileDialog("SingleCylindricalGear CompleteGear");
            if (path is null)
                return;
            StartWaitingForExportingStepFile();
            await System.Threading.Tasks.Task.Run(() =>
            {
                // The writer takes only the path, so the exported body comes from state set by an
                // earlier single-gear build.
                SingleCylindricalGearStpout(path);
            });
            StopWaiting();
            path.OpenContainingFolder();
        }

        /// <summary>
        /// Writes one end-face profile for a single cylindrical gear to path. Nothing is written
        /// when GearParameters is of another type.
        /// </summary>
        private void ExportSingleCylindricalGearEndFaceToothDxfFile(string path)
        {
            if (GearParameters is SingleCylindricalGearParameters parameters)
            {
                int z = parameters.Z;
                double mn = parameters.Mn;
                double an = parameters.An;
                double bety = parameters.Bety;
                double x1 = parameters.X;
                double da1 = parameters.Da;
                double df1 = parameters.Df;
                double rf1 = parameters.Rf;
                DxfModel dXfModel = new DxfModel();
                // Passes the gear's own helix angle and profile shift, with 0 in the ninth
                // position as in the other external-gear DXF calls.
                dXfModel.DxfWrite(z, mn, an, bety, x1, da1, df1, rf1, 0, path);
            }

        }

        private async void ExportSingleCylindricalGearSingleToothStepFile()
        {
            if (GearParameters is SingleCylindricalGearParameters s)
            {
                string path = OpenSaveStepFileDialog("SingleCylindricalGear SingleTooth");
                if (path is null)
                    return;
                StartWaitingForExportingStepFile();
                await System.Threading.Tasks.Task.Run(() =>
                {
                    int z = s.Z;
                    double mn = s.Mn;
                    double an = s.An;
                    double bety = s.Bety;
                    int direction = (int)s.Direction;
                    double x = s.X;
                    double b = s.B;
                    double da = s.Da;
                    double df = s.Df;
                    double rf = s.Rf;
                    // Rebuilds the single tooth from the captured parameters on the worker thread
                    // and writes it directly to path.
                    SingleCylindricalGearSingleTeethStpout(z, mn, an, bety, direction, x, b, da, df, rf, path);
                });
                StopWaiting();
                path.OpenContainingFolder();
            }
        }

        private async void ExportStraightBevelGearCompleteGearStepFile()
        {
            string path = OpenSaveStepFileDialog("StraightBevelGear CompleteGear");
            if (path is null)
                return;
            StartWaitingForExportingStepFile();
            await System.Threading.Tasks.Task.Run(() =>
            {
                BevelGearStpout(path);
            });
            StopWaiting();
            path.OpenContainingFolder();
        }

        private async void ExportStraightBevelGearSingleToothStepFile()
        {
            string path = OpenSaveStepFileDialog("StraightBevelGear SingleTooth");
            if (path is null)
                return;
            StartWaitingForExportingStepFile();
            await System.Threading.Tasks.Task.Run(() =>
            {
                BevelGearSingleTeethStpout(path);
            });
            StopWaiting();
            path.OpenContainingFolder();
        }

        private async void ExportZaWormWithHelicalGearCompleteGearStepFile()
        {
            string path = OpenSaveStepFileDialog("ZaWormWithHelicalGear CompleteGear");
            if (path is null)
                return;
            StartWaitingForExportingStepFile();
            await System.Threading.Tasks.Task.Run(() =>
            {
                // Writes from model state built earlier by the worm-gear 3D routine; the path is
                // the only input.
                ZaWormWithHelicalGearStepOut(path);
            });
            StopWaiting();
            path.OpenContainingFolder();
        }

        private async void ExportZiWormWithHelicalGearCompleteGearStepFile()
        {
            string path = OpenSaveStepFileDialog("ZiWormWithHelicalGear CompleteGear");
            if (path is null)
                return;
            StartWaitingForExportingStepFile();
            await System.Threading.Tasks.Task.Run(() =>
            {
                // Uses the same writer call as the Za export, so the output depends on the state
                // held by that routine.
                ZaWormWithHelicalGearStepOut(path);
            });
            StopWaiting();
            path.OpenContainingFolder();
        }

        private async void ExportOneToothDifferenceCycloidalGearCompleteGearStepFile()
        {
            string path = OpenSaveStepFileDialog("OneToothDifferenceCycloidalGear CompleteGear");
            if (path is null)
                return;
            StartWaitingForExportingStepFile();
            await System.Threading.Tasks.Task.Run(() =>
            {
                // Writes the cycloidal assembly from state built earlier by CycloidalGear3D.
                OneToothDifferenceCycloidalGearStpout(path);
            });
            StopWaiting();
            path.OpenContainingFolder();
        }

        /// <summary>
        /// Produces a single DXF for the cycloidal disc, including its hole pattern values. The
        /// writer takes the values in a different order from the one they are read in, with 0 in
        /// the eighth position, so match its parameter list when editing.
        /// </summary>
        private void ExportOneToothDifferenceCycloidalGearEndFaceToothDxfFile(string path)
        {
            if (GearParameters is OneToothDifferenceCycloidalGearParameters parameters)
            {
                double rp = parameters.RP;
                int zp = parameters.ZP;
                int zc = parameters.ZC;
                double bc = parameters.BC;
                double a = parameters.A;
                double rRP = parameters.RRP;
                double deltaRrp = parameters.DeltaRRP;
                double deltaRP = parameters.DeltaRP;
                int zw = parameters.ZW;
                double capitalDw = parameters.CapitalDW;
                double d1 = parameters.D1;
                double dRw = parameters.DRW;
                double dw = parameters.DW;
                DxfModel dxfModel = new DxfModel();
                dxfModel.CycloidalWheelDxfWrite(zp, rp, deltaRrp, rRP, deltaRP, a, zc, 0, d1, zw, capitalDw, dw, dRw, path);
            }
        }

        private async void ExportInvoluteSplineCompleteGearStepFile()
        {
            string path = OpenSaveStepFileDialog("InvoluteSpline CompleteGear");
            if (path is null)
                return;
            StartWaitingForExportingStepFile();
            await System.Threading.Tasks.Task.Run(() =>
            {
                // Writes the spline pair from state built by InvoluteSpline3D, not from
                // GearParameters at export time.
                InvoluteSplineStpOut(path);
            });
            StopWaiting();
            path.OpenContainingFolder();
        }

        /// <summary>
        /// Writes one end-face profile per spline member, the first to path1 and the second to
        /// path2. Nothing is written when GearParameters holds another type.
        /// </summary>
        private void ExportInvoluteSplineEndFaceToothDxfFile(string path1, string path2)
        {
            if (GearParameters is InvoluteSplineParameters parameters)
            {
                int z1 = parameters.z1;
                int z2 = parameters.z2;
                double mn = parameters.mn;
                double alphaN = parameters.Alphan;
                double beta = parameters.Beta;
                double xn1 = parameters.xn1;
                double xn2 = parameters.xn2;
                double da1 = parameters.da1;
                double da2 = parameters.da2;
                double df1 = parameters.df1;
                double df2 = parameters.df2;
                double rf1 = parameters.Rhof1;
                double rf2 = parameters.Rhof2;
                DxfModel dXfModel = new DxfModel();
                dXfModel.DxfWrite(z1, mn, alphaN, beta, xn1, da1, df1, rf1, 0, path1);
                // The second member's call uses a different argument order from the first,
                // including the literal 0.01, so the two calls are not interchangeable.
                dXfModel.DxfWrite(z2, mn, alphaN, beta, xn2, df2, da2, 0.01, rf2, path2);
            }

        }

        /// <summary>
        /// Advances the animation by the time since the last tick, so the speed does not depend on
        /// the frame rate. Requires _mObject1 and _mObject2 from one of the Initialize animation
        /// methods, and _d1, _d2 and _ap from ExternalCylindricalGear3D.
        /// </summary>
        private void ExternalCylindricalGear_RenderTick()
        {
            // With AnimationSpeed in angle units per second, 0.5 at a 0.02 s tick adds 0.01 to the
            // running angle.
            double angle = _lastAnimationAngle
                           + AnimationSpeed * _stopWatch.Elapsed.TotalSeconds;
            // The driven gear turns the opposite way, scaled by the pitch-diameter ratio. For
            // example, _d1 = 40, _d2 = 80 and angle = 1 give -0.5.
            double angleans1 = -angle * _d1 / _d2;

            var vec3 = new Vector3(0d, 0d, 1d);
            var vec3b = new Vector3(0d, 0d, 0d);
            var vec3a = new Vector3(_ap, 0d, 0d);

            // Gear 1 rotates about the z axis through the origin, and gear 2 about the z axis
            // through (_ap, 0, 0), its own center. _rotationofdirection is +1 for the cylindrical
            // animation and -1 for the bevel one, and it flips both rotations.
            Matrix4 m4 = GlobalInstance.MatrixBuilder.MakeRotation(-angle * _rotationofdirection, vec3, vec3b);
            Matrix4 m5 = GlobalInstance.MatrixBuilder.MakeRotation(-angleans1*_rotationofdirection, vec3, vec3a);

            _mObject1.SetTransform(m4);
            _mObject2.SetTransform(m5);
            RenderView.RequestDraw();

            // Storing the angle and restarting the stopwatch makes the next tick measure only its
            // own interval. Without the restart, the elapsed time would accumulate and the motion
            // would speed up.
            _lastAnimationAngle = angle;
            _stopWatch.Restart();

        }

        /// <summary>
        /// Stops any running animation and clears the scene before building, so old nodes and stale
        /// transforms do not linger. The resulting shapes and diameters become the shared state for
        /// the STEP export and the animation.
        /// </summary>
        private void ExternalCylindricalGear3D(int z1, int z2, double mn, double an, double bety, int direction1, int direction2,
            double xn1, double xn2, double b1, double b2, double da1,
            double da2, double df1, double df2, double rf1, double rf2, double ap)
        {
            Animation_Stop_Auto();
            RenderView.ClearScene();

            TopoShape cs1 = SingleCylindricalGear3D(z1, mn, an, bety, direction1, xn1, b1, da1, df1, rf1);
            TopoShape cs2 = SingleCylindricalGear3D(z2, mn, an, bety, direction2, xn2, b2, da2, df2, rf2);
            // Gear 1 stays at the origin; gear 2 is moved along x by the center distance ap.
            cs2 = GlobalInstance.BrepTools.Translate(cs2, new Vector3(ap, 0d, 0d));
            MatrixBuilder matBuilder = new MatrixBuilder();
            // Gear 2 is then turned about its own axis by the angle Algorithm.Rotationangleans
            // returns for this pair. The rotation point is (ap, 0, 0) because the translation has
            // already been applied.
            double Rotateangle = Algorithm.Rotationangleans(z1, z2, mn, an, bety, ap);

            var vec3 = new Vector3(0d, 0d, 1d);
            var vec3b = new Vector3(ap, 0d, 0d);

            Matrix4 m4 = matBuilder.MakeRotation(Rotateangle, vec3, vec3b);
            cs2 = GlobalInstance.BrepTools.Transform(cs2, m4);
            // The transverse module is mn / cos β, for example mn = 2 and β = 20° give about
            // 2.128. With z1 = 20 that makes _d1 about 42.57, and the tick uses _d1 / _d2 as the
            // speed ratio.
            double bety1 = bety * Math.PI / 180;
            double mt = mn / Math.Cos(bety1);
            _d1 = mt * z1;
            _d2 = mt * z2;
            _gearshape1 = cs1;
            _gearshape2 = cs2;
            // _gearshapeans1 receives the same shape as gear 1 here; InitializeBevelGearAnimation
            // displays that field instead of _gearshape1.
            _gearshapeans1 = cs1;
            // The pre-increment gives each displayed shape a fresh id.
            RenderView.ShowGeometry(cs1, ++ShapeId);
            RenderView.ShowGeometry(cs2, ++ShapeId);
            _ap = ap;
            RenderView.Renderer.ShowWorkingGrid(false);
            RenderView.RequestDraw();
            RenderView.FitAll();
        }

        /// <summary>
        /// Applies the same placement as ExternalCylindricalGear3D, translating by ap and then
        /// rotating by Rotationangleans about (ap, 0, 0), to single-tooth groups. It writes them as
        /// one compound and leaves all fields unchanged.
        /// </summary>
        private void ExternalCylindricalGearSingleTeethStpout
            (int z1, int z2, double mn, double an, double bety, int direction1, int direction2,
                double xn1, double xn2, double b1, double b2, double da1,
                double da2, double df1, double df2, double rf1, double rf2, double ap, string path)
        {
            TopoShapeGroup cs1 = SingleCylindricalGearSigleTeeth(z1, mn, an, bety, direction1, xn1, b1, da1, df1,
                rf1);
            TopoShapeGroup cs2 = SingleCylindricalGearSigleTeeth(z2, mn, an, bety, direction2, xn2, b2, da2, df2,
                rf2);
            // Each tooth group is merged into one compound first, so that the translation and
            // rotation apply to the whole group at once.
            TopoShape cs11 = GlobalInstance.BrepTools.MakeCompound(cs1);
            TopoShape cs22 = GlobalInstance.BrepTools.MakeCompound(cs2);
            cs22 = GlobalInstance.BrepTools.Translate(cs22, new Vector3(ap, 0d, 0d));
            MatrixBuilder matBuilder = new MatrixBuilder();
            double Rotateangle = Algorithm.Rotationangleans(z1, z2, mn, an, bety, ap);

            var vec3 = new Vector3(0d, 0d, 1d);
            var vec3b = new Vector3(ap, 0d, 0d);

            Matrix4 m4 = matBuilder.MakeRotation(Rotateangle, vec3, vec3b);
            cs22 = GlobalInstance.BrepTools.Transform(cs22, m4);
            TopoShapeGroup tsg = new TopoShapeGroup();
            tsg.Add(cs11);
            tsg.Add(cs22);
            TopoShape stp = GlobalInstance.BrepTools.MakeCompound(tsg);
            WriteStepFile(stp, path);
        }

        /// <summary>
        /// Merges the two cached shapes into one compound and writes it. If
        /// ExternalCylindricalGear3D has not run, the group is filled from whatever the fields
        /// hold.
        /// </summary>
        private void ExternalCylindricalGearStpout(string path)
        {
            TopoShapeGroup tsg = new TopoShapeGroup();
            tsg.Add(_gearshape1);
            tsg.Add(_gearshape2);
            TopoShape stp = GlobalInstance.BrepTools.MakeCompound(tsg);
            WriteStepFile(stp, path);
        }

        /// <summary>
        /// Shows _gearshapeans1 and _gearshape2 as new scene nodes and keeps them for the tick. The
        /// -1 direction makes the tick rotate both gears the other way. Restarting the stopwatch
        /// stops the first tick from jumping by the idle time.
        /// </summary>
        private void InitializeBevelGearAnimation()
        {
            _rotationofdirection = -1;
            RenderView.ClearScene();
            SceneNode o1 = RenderView.ShowGeometry(_gearshapeans1, ++ShapeId);
            SceneNode o2 = RenderView.ShowGeometry(_gearshape2, ++ShapeId);
            _mObject1 = o1;
            _mObject2 = o2;
            _stopWatch.Restart();
        }

        /// <summary>
        /// Same as the bevel initializer, but it shows _gearshape1 and sets the direction to +1.
        /// The tick then rotates gear 1 by -angle and gear 2 by the scaled positive angle.
        /// </summary>
        private void InitializeExternalCylindricalGearAnimation()
        {
            _rotationofdirection = 1;
            RenderView.ClearScene();
            SceneNode o1 = RenderView.ShowGeometry(_gearshape1, ++ShapeId);
            SceneNode o2 = RenderView.ShowGeometry(_gearshape2, ++ShapeId);
            _mObject1 = o1;
            _mObject2 = o2;
            _stopWatch.Restart();
        }
    }
}
