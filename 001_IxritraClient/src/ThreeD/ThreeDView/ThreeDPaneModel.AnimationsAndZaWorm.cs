/*
 * Builds gear solids with the AnyCAD BRep tools, computes worm-wheel flank points, and manages the
 * busy indicator and the render-tick animation hooks. For an internal helical gear, sampled flank
 * points become thin surfaces that split a revolved ring, and one piece is kept together with a
 * rim. For a ZA worm, a trapezoid profile is swept along a helix, trimmed by flank surfaces and
 * two end discs, and copied z1 times around the axis. WormGearZa samples wheel flank points
 * through nested golden-section searches: WormTrajectoryspot calls WormAngleAns, which calls
 * ZaWormMoveAns, and Thta2Ans reuses WormTrajectoryspot. The Subscribe/Unsubscribe pairs keep one
 * boolean per animation so that each RenderTick handler is attached at most once.
 */
using AnyCAD.Platform;
using AnyCAD.Presentation;
using Ixritra.Client.Gui.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixritra.Client.ThreeD.ThreeDView
{
    public sealed partial class ThreeDPaneModel : PaneModel<NoNeedParameters>
    {
        /// <summary>
        /// Returns a group of two solids: the piece cut from a ring between df/2 and da/2 by both
        /// helical flanks, and a rim from df/2 out to df/2 + 2·mn. Angles bety and an are in
        /// degrees. Flank rows are produced only while dff ≥ daa, so df must not be smaller than
        /// da.
        /// </summary>
        private TopoShapeGroup SingleInnerCylindricalGearSigleTeeth(int z1, double mn, double an, double bety,
                                                                    int direction, double xn, double b, double da,
                                                                    double df, double rf)
        {
            // The face width is widened by 0.01, and the sampled diameters are pulled 0.001 inside
            // df and da.
            var bb = b + 0.01;
            var dff = df + 0.001;
            var daa = da - 0.001;
            var df1 = dff;
            // Converts both angles to radians and derives the transverse module mt and the
            // transverse pressure angle alphat from the normal values.
            var belta = bety * Math.PI / 180;
            var alpha = an * Math.PI / 180;
            var mt = mn / Math.Cos(belta);
            var alphat = Math.Atan(Math.Tan(alpha) / Math.Cos(belta));
            // width is the transverse pitch diameter, and thtarob turns the arc thtawidth on it
            // into an angle (2·arc/diameter). Example: mn=2, bety=0, z1=40, xn=0 give mt=2,
            // width=80, thtawidth=π and thtarob=2π/80≈0.0785 rad.
            var width = mt * z1;
            var thtawidth = 0.5 * Math.PI * mt - (2 * xn * mn * Math.Tan(alphat));
            var thtarob = 2 * thtawidth / width;
            var pointsinl = new List<Vector3>();
            var pointsinr = new List<Vector3>();
            // Axial sampling starts 0.01 below z=0, so each flank row spans from -0.01 to bb.
            var jj = -0.01;

            // rn is a stop flag shared by both loops; ln counts columns in a row and num counts
            // rows, and both are passed on as the point-grid size.
            var rn = 0;
            var ln = 0;
            var num = 0;
            // A direction of 1 makes the helical twist negative; any other value makes it
            // positive.
            var directionii = direction == 1 ? -1 : 1;
            // Walks the diameter df1 from dff down to daa, producing one row of points on each
            // flank per diameter.
            while (df1 >= daa && rn == 0)
            {
                // fiP is the angle from Trajectoryspot for this diameter; the two flanks are
                // placed at -fiP and +fiP - thtarob, so their gap closes by thtarob at the pitch
                // circle.
                var fiP = Global.Algorithm.Trajectoryspot(z1,
                                                          mn,
                                                          alpha,
                                                          daa,
                                                          df1,
                                                          rf,
                                                          belta);
                ln = 0;
                // Inner loop: samples the axial position jj for this diameter and exits once the
                // point at jj = bb has been added.
                while (jj <= bb && rn == 0)
                {
                    // jr = jj·tan(β)/(width/2), the helix rotation at height jj on the pitch
                    // diameter, signed by directionii.
                    var jr = (2 * jj * Math.Tan(belta)) * directionii / (width);
                    var fi1 = -fiP + jr;
                    var fi2 = fiP + jr - thtarob;

                    var x = 0.5 * df1 * Math.Cos(fi1);
                    var y = 0.5 * df1 * Math.Sin(fi1);
                    pointsinl.Add(new Vector3(x, y, jj));
                    var xx = 0.5 * df1 * Math.Cos(fi2);
                    var yy = 0.5 * df1 * Math.Sin(fi2);
                    pointsinr.Add(new Vector3(xx, yy, jj));

                    // The check comes after the point is added, so the last column lies exactly at
                    // bb; clamping jj below makes that equality reachable.
                    if (Global.Methods.CheckIfEquals(jj, bb))
                    {
                        rn = 1;
                    }

                    // The step is (bb + 0.01)/20, about 20 steps from -0.01 to bb, giving roughly
                    // 21 columns per row.
                    jj += (bb - -0.01) / 20;
                    ln++;
                    if (jj >= bb)
                    {
                        jj = bb;
                    }
                }

                // rn must be cleared here because the inner loop left it at 1; without this the
                // outer loop would stop after the first row.
                jj = -0.01;
                rn = 0;
                if (Global.Methods.CheckIfEquals(df1, daa))
                {
                    rn = 1;
                }

                // The step (dff - daa)/199 gives about 200 rows, and the clamp to daa lets the
                // equality check end the loop on the last row.
                df1 -= (dff - daa) / 199;
                num++;
                if (df1 <= daa)
                {
                    df1 = daa;
                }
            }

            // Both flank surfaces use ln columns by num rows, the same order in which the points
            // were appended.
            var topoleftteeth = GlobalInstance.BrepTools.MakeSurfaceFromPoints(pointsinl, ln, num);
            var toporightteeth = GlobalInstance.BrepTools.MakeSurfaceFromPoints(pointsinr, ln, num);
            // The flank surfaces are thickened by 0.01 in opposite directions to give the split
            // tool solid thickness.
            var inPlus = GlobalInstance.BrepTools.MakeThicken(topoleftteeth, 0.01);
            var inMinus = GlobalInstance.BrepTools.MakeThicken(toporightteeth, -0.01);
            var listpre = new TopoShapeGroup();
            // Closed rectangle in the XZ plane from radius df/2 to da/2 and height 0 to b;
            // revolving it gives the ring that holds the tooth region.
            listpre.Add(GlobalInstance.BrepTools.MakeLine(new Vector3(0.5 * df, 0, 0),
                                                          new Vector3(0.5 * da, 0, 0)));
            listpre.Add(GlobalInstance.BrepTools.MakeLine(new Vector3(0.5 * da, 0, 0),
                                                          new Vector3(0.5 * da, 0, b)));
            listpre.Add(GlobalInstance.BrepTools.MakeLine(new Vector3(0.5 * da, 0, b),
                                                          new Vector3(0.5 * df, 0, b)));
            listpre.Add(GlobalInstance.BrepTools.MakeLine(new Vector3(0.5 * df, 0, b),
                                                          new Vector3(0.5 * df, 0, 0)));
            var primaywire = GlobalInstance.BrepTools.MakeWire(listpre);
            var primaryface = GlobalInstance.BrepTools.MakeFace(primaywire);
            var primarysolid = GlobalInstance.BrepTools.Revol(primaryface, new Vector3(0, 0, 0), new Vector3(0, 0, 1), 360.0);
            var split = new TopoShapeGroup();
            split.Add(inPlus);
            split.Add(inMinus);
            var splittool = GlobalInstance.BrepTools.MakeCompound(split);
            // Splitting the ring with both thickened flanks yields several solids, and their
            // volumes are collected in the same order as solids.
            var singlegearsoid = GlobalInstance.BrepTools.MakeSplit(primarysolid, splittool);
            var solids = new TopoExplor().ExplorSolids(singlegearsoid);
            var solidsCount = solids.Size();
            var volumeprocessor = new TopoShapeProperty();
            var listofvolume = new List<double>();
            for (var i = 0; i < solidsCount; i++)
            {
                volumeprocessor.SetShape(solids.GetTopoShape(i));
                listofvolume.Add(volumeprocessor.SolidVolume());
            }

            // Keeps an unsorted copy so the chosen volume can be mapped back to its solid index.
            // The list is sorted descending and the second-largest volume is chosen; FindIndex
            // returns the first match when volumes tie.
            var listoforiginal = listofvolume.ToList();
            listofvolume.Sort((x, y) => y.CompareTo(x));
            var index = 0;
            if (listofvolume.Count >= 2)
            {
                var secondLargeNumber = listofvolume[1]; //interested in finding index of this element
                index = listoforiginal.FindIndex(x => Global.Methods.CheckIfEquals(x, secondLargeNumber));
            }

            // With fewer than two solids, index stays 0 and the first solid is used.
            singlegearsoid = solids.GetTopoShape(index);
            var listaft = new TopoShapeGroup();
            // The rim runs from the root radius outward by 2·mn and spans the full width b.
            var rb = 0.5 * df + 2 * mn;
            listaft.Add(GlobalInstance.BrepTools.MakeLine(new Vector3(rb, 0, 0),
                                                          new Vector3(0.5 * df, 0, 0)));
            listaft.Add(GlobalInstance.BrepTools.MakeLine(new Vector3(0.5 * df, 0, 0),
                                                          new Vector3(0.5 * df, 0, b)));
            listaft.Add(GlobalInstance.BrepTools.MakeLine(new Vector3(0.5 * df, 0, b),
                                                          new Vector3(rb, 0, b)));
            listaft.Add(GlobalInstance.BrepTools.MakeLine(new Vector3(rb, 0, b), new Vector3(rb, 0, 0)));
            var afterwire = GlobalInstance.BrepTools.MakeWire(listaft);
            var afterface = GlobalInstance.BrepTools.MakeFace(afterwire);
            var aftersolid = GlobalInstance.BrepTools.Revol(afterface, new Vector3(0, 0, 0), new Vector3(0, 0, 1), 360.0);

            var s1 = new TopoShapeGroup();
            s1.Add(singlegearsoid);
            s1.Add(aftersolid);
            return s1;
        }

        /// <summary>
        /// Sets a busy message and raises IsBusy; StopWaiting later clears only IsBusy and leaves
        /// BusyContent as it was.
        /// </summary>
        private void StartWaitingForBuilding3DModel()
        {
            BusyContent = "正在构建3D模型, 请稍后...";
            IsBusy = true;
        }

        private void StartWaitingForExportingStepFile()
        {
            BusyContent = "正在导出STEP文件, 请稍后...";
            IsBusy = true;
        }

        private void StopWaiting()
        {
            IsBusy = false;
        }

        /// <summary>
        /// The flag guard makes repeat calls no-ops; attaching the handler twice would run it twice
        /// per render tick, and initialisation would be repeated.
        /// </summary>
        private void SubscribeBevelGearAnimation()
        {
            if (!_bevelGearAnimationSubscribed)
            {
                InitializeBevelGearAnimation();
                RenderView.RenderTick += BevelGear_RenderTick;
                _bevelGearAnimationSubscribed = true;
            }
        }

        private void SubscribeExternalCylindricalGearAnimation()
        {
            if (!_externalCylindricalGearAnimationSubscribed)
            {
                InitializeExternalCylindricalGearAnimation();
                RenderView.RenderTick += ExternalCylindricalGear_RenderTick;
                _externalCylindricalGearAnimationSubscribed = true;
            }
        }

        private void SubscribeNgwPlanetaryGearTrainAnimation()
        {
            if (!_ngwPlanetaryGearTrainAnimationSubscribed)
            {
                InitializeNgwPlanetaryGearTrainAnimation();
                RenderView.RenderTick += NgwPlanetaryGearTrain_RenderTick;
                _ngwPlanetaryGearTrainAnimationSubscribed = true;
            }
        }

        /// <summary>
        /// Each unsubscribe checks its own flag, so this can be called whether or not any animation
        /// is active.
        /// </summary>
        private void UnsubscribeAllAnimation()
        {
            UnsubscribeExternalCylindricalGearAnimation();
            UnsubscribeNgwPlanetaryGearTrainAnimation();
            UnsubscribeBevelGearAnimation();
            UnsubscribeWormGearAnimation();
            UnsubscribeOneToothDifferenceCycloidalGearAnimation();
        }

        /// <summary>
        /// Detaches only when subscribed and clears the flag, so a later subscribe call initialises
        /// and attaches again.
        /// </summary>
        private void UnsubscribeBevelGearAnimation()
        {
            if (_bevelGearAnimationSubscribed)
            {
                RenderView.RenderTick -= BevelGear_RenderTick;
                _bevelGearAnimationSubscribed = false;
            }
        }

        private void UnsubscribeExternalCylindricalGearAnimation()
        {
            if (_externalCylindricalGearAnimationSubscribed)
            {
                RenderView.RenderTick -= ExternalCylindricalGear_RenderTick;
                _externalCylindricalGearAnimationSubscribed = false;
            }
        }

        private void UnsubscribeNgwPlanetaryGearTrainAnimation()
        {
            if (_ngwPlanetaryGearTrainAnimationSubscribed)
            {
                RenderView.RenderTick -= NgwPlanetaryGearTrain_RenderTick;
                _ngwPlanetaryGearTrainAnimationSubscribed = false;
            }
        }

        /// <summary>
        /// Rewinds the shared animation angle to zero.
        /// </summary>
        private void ResetAnimationPosition()
        {
            _lastAnimationAngle = 0;
        }

        /// <summary>
        /// Returns the solid of shape whose volume ranks i-th from the largest, so i = 0 gives the
        /// largest. i must be below the number of solids; with fewer than two solids the first
        /// solid is returned whatever i is.
        /// </summary>
        private TopoShape FindBigstSolid(TopoShape singlegearsoid, int i)
        {
            var solids = new TopoExplor().ExplorSolids(singlegearsoid);
            var solidsCount = solids.Size();
            var volumeprocessor = new TopoShapeProperty();
            var listofvolume = new List<double>();
            for (var i1 = 0; i1 < solidsCount; i1++)
            {
                volumeprocessor.SetShape(solids.GetTopoShape(i1));
                listofvolume.Add(volumeprocessor.SolidVolume());
            }

            var listoforiginal = listofvolume.ToList();
            // Ascending sort followed by Reverse gives descending order, so index i counts from
            // the largest.
            listofvolume.Sort();
            listofvolume.Reverse();
            var index = 0;
            if (listofvolume.Count >= 2)
            {
                var secondLargeNumber = listofvolume[i];
                index = listoforiginal.FindIndex(x => Global.Methods.CheckIfEquals(x, secondLargeNumber));
            }

            singlegearsoid = solids.GetTopoShape(index);

            return singlegearsoid;
        }

        /// <summary>
        /// Builds the worm as one shape: a root cylinder plus z1 thread solids, shifted along z.
        /// The angle an is in degrees. Stores -directioni in _rotationofdirection.
        /// </summary>
        public TopoShape WormZa3D(int z1, double m, double an, double d1, double da1, double df1,
                                  double sx1, double b1, int directioni)
        {
            _rotationofdirection = -directioni;

            an = an * Math.PI / 180;
            // Trapezoid corners A, B, C and D: the axial coordinate x runs against the radius y.
            // The flanks slope by an, and at the pitch radius they sit at -0.01·sx1 and 1.01·sx1,
            // so the profile is 0.01·sx1 wider on each side than sx1.
            var rr1 = 0.5 * (d1 - df1) + 0.01 * m;
            var rr2 = 0.5 * (da1 - d1);
            var xa = -rr1 * Math.Tan(an) - 0.01 * sx1;
            var ya = 0.5 * d1 - rr1;
            var xb = rr2 * Math.Tan(an) - 0.01 * sx1;
            var yb = 0.5 * d1 + rr2;
            var xc = 1.01 * sx1 - rr2 * Math.Tan(an);
            var yc = yb;
            var xd = 1.01 * sx1 + rr1 * Math.Tan(an);
            var yd = ya;
            // phii is the lead angle, atan(z1·m/d1).
            var phii = Math.Atan(z1 * m / d1);
            var pointss = new List<Vector3>();
            var num = 199;
            // The helix length is b1 + 2πm with 199 steps, but the step is capped at 0.1. Example:
            // b1=40, m=4 give a length of ≈65.13 and a step of ≈0.327, so num becomes 651 and the
            // step ≈0.10005.
            var dltaz = (b1 + 2 * Math.PI * m) / num;

            if (dltaz > 0.1)
            {
                num = (int)((b1 + 2 * Math.PI * m) / 0.1);
                dltaz = (b1 + 2 * Math.PI * m) / num;
            }

            // Because tan(phii)·d1 = z1·m, phi advances 2/(z1·m) rad per unit of z, which is one
            // turn per lead π·m·z1. Points lie on the pitch radius and start at z = 0.5·sx1, the
            // profile's axial middle.
            for (var i = 0; i < num; i++)
            {
                var zi = dltaz * i;
                var phi = 2 * zi / Math.Tan(phii) * directioni / d1;

                var x = 0.5 * d1 * Math.Sin(phi);
                var y = 0.5 * d1 * Math.Cos(phi);
                pointss.Add(new Vector3(x, y, zi + 0.5 * sx1));
            }

            // The flank cutting surfaces are a grid of nume1 = 2 radial rows by nume2 = 50 axial
            // columns.
            var pointsml = new List<Vector3>();
            var pointsmr = new List<Vector3>();
            var nume1 = 2;
            var nume2 = 50;
            var k = 0;
            double jj = 0;
            var j = 0;

            // The rows run from 0.99·df1 to 1.005·da1, just beyond the root and the tip.
            var kk1 = 0.99 * df1;
            var kk2 = 1.005 * da1;
            var kk3 = kk1;
            while (kk3 <= kk2 && k == 0)
            {
                // With nume1 = 2, kk3 takes only kk1 and then kk2; the loop ends after the kk2
                // row, when kk3 equals kk2.
                kk3 = kk1 + (kk2 - kk1) / (nume1 - 1) * j;
                j++;
                // The flank offsets carry no 0.01·sx1 margin, so these surfaces lie inside the
                // oversized swept profile and the split trims that margin away.
                var deltar = 0.5 * (kk3 - d1);
                var deltax = deltar * Math.Tan(an);
                var xk = 0.5 * d1 + deltar;
                var xx = sx1 - deltar * Math.Tan(an);
                var xxx = xk;
                var i1 = 0;
                double yk = 0;
                // Axial positions run from -0.005·L to L over 50 samples (L = b1 + 2πm); i1 = 49
                // lands exactly on L and sets k to stop.
                while (jj <= b1 + 2 * Math.PI * m && k == 0)
                {
                    var listmm = b1 + 2 * Math.PI * m;
                    var z1i = 1.005 * listmm * i1 / (nume2 - 1) - 0.005 * listmm;
                    i1++;
                    jj = z1i;
                    var phim1 = -2 * z1i / Math.Tan(phii) * directioni / d1;
                    double pmx;
                    double pmy;
                    double pmz;

                    // Rotates the flank points by phim1, the helix rate with the sign opposite to
                    // the sweep path, then adds the axial position z1i.
                    Global.Algorithm.Matrixrotation(yk, xk, deltax, 3, phim1, out pmx, out pmy, out pmz);
                    pointsml.Add(new Vector3(pmx, pmy, pmz + z1i));
                    double pmm1X;
                    double pmm1Y;
                    double pmm1Z;
                    Global.Algorithm.Matrixrotation(yk, xxx, xx, 3, phim1, out pmm1X,
                                                    out pmm1Y, out pmm1Z);
                    pointsmr.Add(new Vector3(pmm1X, pmm1Y, pmm1Z + z1i));
                    if (Global.Methods.CheckIfEquals(jj, listmm))
                    {
                        k = 1;
                    }
                }

                // jj and k must be reset, or the second row's inner loop would not run.
                jj = 0;
                k = 0;
                if (Global.Methods.CheckIfEquals(kk3, kk2))
                {
                    k = 1;
                }
            }

            // Profile coordinates are written as (0, y, x), which puts the trapezoid in the YZ
            // plane with its axial extent along z, matching the helix path.
            var ml1 = GlobalInstance.BrepTools.MakeLine(new Vector3(0, ya, xa), new Vector3(0, yb, xb));
            var ml2 = GlobalInstance.BrepTools.MakeLine(new Vector3(0, yb, xb), new Vector3(0, yc, xc));
            var ml3 = GlobalInstance.BrepTools.MakeLine(new Vector3(0, yc, xc), new Vector3(0, yd, xd));
            var ml4 = GlobalInstance.BrepTools.MakeLine(new Vector3(0, yd, xd), new Vector3(0, ya, xa));
            var cximaywire = new TopoShapeGroup();
            cximaywire.Add(ml1);
            cximaywire.Add(ml2);
            cximaywire.Add(ml3);
            cximaywire.Add(ml4);
            var percruve = GlobalInstance.BrepTools.MakeWire(cximaywire);
            GlobalInstance.BrepTools.MakeFace(percruve);
            var mllh = GlobalInstance.BrepTools.MakeSpline(pointss);
            // Sweeps the closed wire percruve along the helix spline.
            var sweptShape = GlobalInstance.BrepTools.Sweep(percruve, mllh, true);
            var toporightsur = GlobalInstance.BrepTools.MakeSurfaceFromPoints(pointsml, nume2, nume1);
            var topoleftsur = GlobalInstance.BrepTools.MakeSurfaceFromPoints(pointsmr, nume2, nume1);
            var fencishe = GlobalInstance.BrepTools.MakeCompound(toporightsur, topoleftsur);
            // Splits the swept thread with both flank surfaces and keeps the largest piece.
            var spolit = GlobalInstance.BrepTools.MakeSplit(sweptShape, fencishe);

            spolit = FindBigstSolid(spolit, 0);

            // Discs at z = πm and z = πm + b1 with radius (da1 + m)/2, larger than the tip, cut
            // the thread; the largest piece is kept, which is the b1-long span between them when
            // it outweighs each end piece.
            var facec2 = GlobalInstance.BrepTools.MakeCircle(new Vector3(0, 0, Math.PI * m),
                                                             0.5 * (da1 + m), new Vector3(0, 0, 1));
            var facec1 = GlobalInstance.BrepTools.MakeCircle(new Vector3(0, 0, Math.PI * m + b1),
                                                             0.5 * (da1 + m), new Vector3(0, 0, 1));
            var fa1 = GlobalInstance.BrepTools.MakeFace(facec2);
            var fa2 = GlobalInstance.BrepTools.MakeFace(facec1);
            var split1 = GlobalInstance.BrepTools.MakeCompound(fa1, fa2);
            var finalsoid = GlobalInstance.BrepTools.MakeSplit(spolit, split1);

            finalsoid = FindBigstSolid(finalsoid, 0);

            // The root cylinder spans the full length b1 + 2πm from z = 0.
            var yuangang = GlobalInstance.BrepTools.MakeCylinder(new Vector3(0, 0, 0 * m),
                                                                 new Vector3(0, 0, 1), 0.5 * df1,
                                                                 b1 + 2 * Math.PI * m);
            var transform = new MatrixBuilder();
            TopoShape endshape;
            // Copies the thread z1 - 1 times around the z axis through (0, 0, πm) in steps of
            // 360/z1 degrees; for example, z1 = 2 adds one copy at 180°.
            if (z1 > 1)
            {
                var listall2 = new TopoShapeGroup();
                listall2.Add(yuangang);
                listall2.Add(finalsoid);
                var angle = 360.0 / z1;
                for (var i = 1; i < z1; i++)
                {
                    var axis99 = new Vector3(0, 0, 1);
                    var pos99 = new Vector3(0, 0, Math.PI * m);
                    var rotate = transform.MakeRotation(angle * i, axis99, pos99);
                    var listfin = GlobalInstance.BrepTools.Transform(finalsoid, rotate);
                    listall2.Add(listfin);
                }

                endshape = GlobalInstance.BrepTools.MakeCompound(listall2);
            }
            else
            {
                endshape = GlobalInstance.BrepTools.MakeCompound(yuangang, finalsoid);
            }

            // Math.Round rounds halves to even. Example: b1=40, m=4 give 1.59, which rounds to 2,
            // so the shape moves by -3·4π ≈ -37.70 along z.
            var percentage = Math.Round(b1 * 0.5 / (Math.PI * m));
            var matrixadjust = transform.MakeTranslate(0.0, 0.0,
                                                       -(percentage + 1.0) * Math.PI * m -
                                                       0.0 * m);
            endshape = GlobalInstance.BrepTools.Transform(endshape, matrixadjust);
            return endshape;
        }

        /// <summary>
        /// Golden-section search for the side x of a triangle with sides x and rv, included angle
        /// xv2 and opposite side dv/2. It then returns the angle between the sides dv/2 and rv by
        /// the law of cosines, negated when rv &lt; dv/2.
        /// </summary>
        private double Anglemoveans(double rv, double dv, double ax)
        {
            double xv1, xv2, xv13;
            // Bracket: the lower end is |rv - dv/2|; the upper end is √(rv² - dv²/4) when rv >
            // dv/2, otherwise rv + dv/2, with the angle taken as π - ax.
            var pv = Math.Abs(rv - dv * 0.5);
            if (rv > 0.5 * dv)
            {
                xv1 = Math.Sqrt(rv * rv - 0.25 * dv * dv);
                xv2 = ax;
            }
            else
            {
                xv1 = rv + 0.5 * dv;
                xv2 = Math.PI - ax;
            }

            var xv3 = pv + 0.382 * (xv1 - pv);
            var xv4 = pv + 0.618 * (xv1 - pv);
            double nv = 1;
            var xv5 = xv1 - pv;
            // Stops when the bracket is narrower than 1e-10 or after 1000 steps; a width of 10
            // needs about 53 steps, since 0.618ⁿ ≤ 1e-11.
            while (xv5 > 0.0000000001 && nv < 1000)
            {
                var y1 = Math.Abs(xv3 * xv3 + rv * rv - 2.0 * xv3 * rv * Math.Cos(xv2) - 0.25 * dv * dv);
                xv13 = Math.Abs(xv4 * xv4 + rv * rv - 2.0 * xv4 * rv * Math.Cos(xv2) - 0.25 * dv * dv);
                if (y1 > xv13)
                {
                    pv = xv3;
                    xv3 = xv4;
                    xv4 = pv + 0.618 * (xv1 - pv);
                }
                else
                {
                    xv1 = xv4;
                    xv4 = xv3;
                    xv3 = pv + 0.382 * (xv1 - pv);
                }

                nv = nv + 1;
                xv5 = Math.Abs(xv1 - pv);
            }

            // (dv²/4 + rv² - p²)·0.5/(0.5·dv·rv) equals (a² + b² - c²)/(2ab) with a = dv/2, b =
            // rv, c = p.
            var pvv = 0.5 * (pv + xv1);
            var fx = Math.Acos((0.25 * dv * dv + rv * rv - pvv * pvv) * 0.5 / (0.5 * dv * rv));
            if (rv < 0.5 * dv)
            {
                fx = -fx;
            }

            return fx;
        }

        /// <summary>
        /// Involute function tan α - α; for example, α = 20° ≈ 0.3491 rad gives ≈ 0.0149.
        /// </summary>
        private double Invans(double angle)
        {
            return Math.Tan(angle) - angle;
        }

        /// <summary>
        /// Samples worm-wheel tooth points over 50 sections across the face, with 200 diameters
        /// each, for two flanks. Each full-side point is also passed to Addpoint, and the view is
        /// then refit. ax is in degrees; xuanxiang signs the hand.
        /// </summary>
        public void WormGearZa(double d1, int z1, int z2, double m, double ax, double ap, double b2, double da2,
                               double df2, double de2, double rouf, int xuanxiang)
        {
            // daratio = 0.01·m clamped to [0.01, 0.5]; for example, m=0.5 gives 0.01 and m=60
            // gives 0.5.
            var daratio = 0.01 * m;
            if (daratio > 0.5)
            {
                daratio = 0.5;
            }

            if (daratio < 0.01)
            {
                daratio = 0.01;
            }

            // angle is half the face width b2 seen from distance ra = ap - de2/2.
            ax = ax * Math.PI / 180;
            var ra = ap - 0.5 * de2;
            var angle = Math.Atan(0.5 * b2 / ra);
            var pointsfull = new List<Vector3>();
            var pointsempty = new List<Vector3>();

            var n1 = 50;
            var n3 = 200;

            //    相应于齿顶、节点、齿根三处蜗杆上的圆弧所展开的蜗杆螺旋展开线
            var angle0 = angle + 0.02;
            // Sections run from angle0 down to -angle0, 0.02 rad beyond the face on each side, in
            // 49 steps.
            var d00 = 2 * angle0 / (n1 - 1);

            //    蜗轮顶尖和根部的径向差值
            var ddd = 2 * ap - m * z2;

            var ttt = d1 / m;
            var rad = 0.5 * (ttt + z2) * m;
            var ram = (ap - rad) / m;
            var radd = Math.Atan(z1 / (ttt + 2 * ram));
            var tan = Math.Tan(radd);
            var zi1 = Math.PI * m * z2 / tan;

            var zi2 = Math.PI * m * z1;
            for (var i = 0; i < n1; i++)
            {
                var angle00 = angle0 - d00 * i;
                var rx = m * z2 / Math.Cos(angle00);

                var rt = rx / m;
                // Root and tip diameters grow by 2ap(1/cos - 1) away from the centre section, and
                // both are padded by daratio.
                var diameterf = ap * 2 / Math.Cos(angle00) - (ap * 2 - (df2 - (4 * daratio)));
                var diametera = ap * 2 / Math.Cos(angle00) - (ap * 2 - (da2 + (2 * daratio)));
                var zapoint = m * z1 * angle00 * 0.5;

                var gmax = ap / Math.Cos(angle00) - ddd * 0.5 + zapoint / Math.Tan(
                    ax);
                var xp = 0.5 * rx * Math.Cos(ax);
                var gg1 = Math.Sqrt(gmax * gmax + xp * xp - 2 * gmax * xp *
                                    Math.Cos(ax));

                var angle1 = Math.Acos((gg1 * gg1 + xp * xp - gmax * gmax) * 0.5 /
                                       (gg1 * xp)) - 1.5707963267948966192313216916398;
                var b = Math.Atan(gg1 * Math.Cos(angle1) / xp);

                var rg = xp / Math.Cos(b);
                var ddx = Math.Acos(xp * 2 / rx);
                var daddim = de2 / Math.Cos(angle00);
                // The tip diameter is capped by the outer diameter de2 projected onto this
                // section.
                if (daddim < diametera)
                {
                    diametera = daddim + 2 * daratio;
                }

                var rstg = (ap * 2 / Math.Cos(angle00) - rx - d1) * 0.5;
                var ninmm = Math.Tan(ax);
                for (var i1 = 0; i1 < n3; i1++)
                {
                    var angle11 = diametera - ((i1 - 1) * (diametera - diameterf) / (n3 - 1));
                    var diadd = angle11 * Math.Cos(angle00);
                    // Converts the section's axial shift zapoint into a wheel rotation (arc over
                    // pitch radius), signed by -xuanxiang.
                    var movvd = -xuanxiang * (zapoint / (z2 * m * 0.5));
                    // Each sample runs the WormTrajectoryspot search twice, once directly and once
                    // inside Thta2Ans, so one call of this method performs 10,000 pairs of nested
                    // searches.
                    var ans = WormTrajectoryspot(angle00, diadd, ap, m, z1, z2, ax,
                                                 df2 - (4 * daratio), xuanxiang, d1, out var r, rouf);
                    var ans1 = Thta2Ans(z1, df2 - (4 * daratio), xuanxiang, angle00, ans, d1, ap,
                                        z2, m, ax, zi2, rouf);
                    var anss = ans + movvd;
                    var anss1 = ans1 + movvd;

                    // Maps diameter angle11 and angle anss to a point: x is across the face, and
                    // y/z lie in the section plane, rotated by anss and offset by -ap.
                    var xk = (ap / Math.Cos(angle00) - angle11 * 0.5) * Math.Sin(angle00);
                    var yk = Math.Cos(angle00) * angle11 * Math.Cos(anss) * 0.5 - ap;
                    var zk = Math.Cos(angle00) * angle11 * Math.Sin(anss) * 0.5;

                    pointsfull.Add(new Vector3(xk, yk, zk));
                    Addpoint(xk, yk, zk);
                    var xk1 = (ap / Math.Cos(angle00) - angle11 * 0.5) * Math.Sin(angle00);
                    var yk1 = Math.Cos(angle00) * angle11 * Math.Cos(anss1) * 0.5 - ap;
                    var zk1 = Math.Cos(angle00) * angle11 * Math.Sin(anss1) * 0.5;

                    pointsempty.Add(new Vector3(xk1, yk1, zk1));
                }
            }

            // Hides the working grid, then redraws and fits the view to what was added.
            RenderView.Renderer.ShowWorkingGrid(false);
            RenderView.RequestDraw();
            RenderView.FitAll();
        }

        /// <summary>
        /// Returns the flank offset at radius rx: a straight flank tan(ax)·k1 + sn/2 up to
        /// maxLength, then a fillet of radius rf. The square-root term is clamped at zero once the
        /// fillet is passed.
        /// </summary>
        private double ZaWormMoveAns(double rf, double d, double rx, double ax, double sn, double rmax)
        {
            double k;
            var k1 = rx - 0.5 * d;
            // At k1 = maxLength the fillet term is rf·cos(ax) - √(rf²cos²ax) = 0, so both branches
            // meet without a jump.
            var maxLength = rmax - rf * (1.0 - Math.Sin(ax)) - 0.5 * d;
            var moveLength = k1 - maxLength;
            if (k1 < maxLength)
            {
                k = Math.Tan(ax) * k1 + sn * 0.5;
            }
            else
            {
                var i = (rf * rf - ((rf * Math.Sin(ax) + moveLength) * (rf * Math.Sin(ax) + moveLength)));
                if (i < 0)
                {
                    i = 0;
                }

                k = Math.Tan(ax) * maxLength + sn * 0.5 + (rf * Math.Cos(ax) - Math.Sqrt(i));
            }

            return k;
        }

        /// <summary>
        /// Returns a wheel angle for worm radius rx. WormTrajectoryspot passes its own h0 into l0
        /// and its d into h0, so the parameter names shift between the two methods.
        /// </summary>
        private double WormAngleAns(double m, double d1, double z2, double ax, double l0, double rx,
                                    double h0, double d0, double angleworm, double p1, double ap, double xuanxiang,
                                    double rmax, double rf)
        {
            // Within the caller's bracket, rx ≥ rr and l0 = rr·sin(angleworm), so l0/rx stays
            // within [-1, 1].
            var a = Math.Asin(l0 / rx);
            var bb1 = rx * Math.Cos(a) - h0;
            var d = d0 - (2 * bb1);
            var ttt = m * z2;
            var rr = ttt / Math.Cos(a);
            var diametera = 2 * ap / Math.Cos(a) - rr;
            var rstg = (diametera - d1) * 0.5;
            var ninmm = Math.PI * m * 0.5 + 2.0 * rstg * Math.Tan(ax);
            int xd1;
            // The sign of b is + when d0 is at least the pitch diameter m·z2, and - otherwise.
            if (d0 >= ttt)
            {
                xd1 = 1;
            }
            else
            {
                xd1 = -1;
            }

            // The clamp keeps d/d0 at most 1 for Acos.
            if (d > d0)
            {
                d = d0;
            }

            var b = xd1 * Math.Acos(d / d0);
            var s = Math.Sin(b) * d0 * 0.5;
            // fd is the axial advance over the angle difference angleworm - a along lead p1.
            var fd = (angleworm - a) * p1 * 0.5 / Math.PI;
            var sm = ZaWormMoveAns(rf, diametera, rx, ax, ninmm, rmax);
            // The length offsets are turned into an angle on the pitch radius m·z2/2, and that
            // angle is taken from b.
            var s2 = (s - (fd * xuanxiang) - sm) * 2 / ttt;
            return b - s2;
        }

        /// <summary>
        /// Returns the opposite-flank angle: 2·d0 - thta1 - 2·thta2, which mirrors thta1 about the
        /// pitch-circle angle d0 and then shifts it by twice the half-space angle thta2.
        /// </summary>
        private double Thta2Ans(double z1, double df2, int xuanxiang, double angleworm, double thta1,
                                double d1, double ap, double z2, double m,
                                double ax, double p1, double rf)
        {
            var ttt = m * z2;
            double rr;
            // d0 is the search result at the pitch diameter m·z2, and rr receives its radius.
            var d0 = WormTrajectoryspot(angleworm, ttt, ap, m, z1, z2, ax, df2, xuanxiang, d1,
                                        out rr, rf);
            // a is the angle asin(h0/rr), the same as WormAngleAns computes at the found radius.
            var a = Math.Asin((ap - (0.5 * m * z2)) / Math.Cos(angleworm) * Math.Sin(angleworm) /
                              rr);
            var s1 = angleworm - a;
            var rr1 = ttt / Math.Cos(a);
            var diametera = 2 * ap / Math.Cos(a) - rr1;
            var rstg = (diametera - d1) * 0.5;
            var ninmm = (Math.PI * m * 0.5 + 2.0 * rstg * Math.Tan(ax)) / ttt;

            // The worm rotation s1 is carried to the wheel by the ratio z1/z2.
            var thta2 = ninmm + (xuanxiang * s1 * z1 / z2);
            return -(thta1 - d0) - (2.0 * thta2) + d0;
        }

        /// <summary>
        /// Golden-section search for the worm radius between rr and ap - df2/2 that minimises
        /// WormAngleAns. The radius is returned in r and the minimum value as the result.
        /// </summary>
        private double WormTrajectoryspot(double angleworm, double d0, double ap, double m, double z1,
                                          double z2, double ax, double df2, int xuanxiang, double d1,
                                          out double r, double rf)
        {
            var d = ap - 0.5 * d0;
            var rr = d / Math.Cos(angleworm);
            var h0 = rr * Math.Sin(angleworm);
            var p1 = Math.PI * m * z1;
            // When the outer bound falls below rr, it is moved to rr + 2m so the bracket is not
            // empty.
            var diameterf = ap - 0.5 * df2;
            var dfhalf = rr;
            if (diameterf < dfhalf)
            {
                diameterf = dfhalf + 2 * m;
            }

            var rmin = dfhalf;
            var rmax = diameterf;
            double rpx;
            var x1 = rmin + 0.382 * (rmax - rmin);
            var x2 = rmin + 0.618 * (rmax - rmin);
            double iii1 = 1;
            var ixx = rmax - rmin;

            // Both probes are recomputed every step, giving two WormAngleAns calls per step; the
            // search stops below a bracket width of 1e-10 or after 1000 steps.
            while (ixx > 0.0000000001 && iii1 < 1000)
            {
                rpx = WormAngleAns(m, d1, z2, ax, h0, x1, d, d0, angleworm, p1, ap, xuanxiang,
                                   diameterf, rf);
                var rpx1 = WormAngleAns(m, d1, z2, ax, h0, x2, d, d0, angleworm, p1, ap, xuanxiang,
                                        diameterf, rf);
                if (rpx > rpx1)
                {
                    rmin = x1;
                    x1 = x2;
                    x2 = rmin + 0.618 * (rmax - rmin);
                }
                else
                {
                    rmax = x2;
                    x2 = x1;
                    x1 = rmin + 0.382 * (rmax - rmin);
                }

                iii1++;
                ixx = Math.Abs(rmax - rmin);
            }

            // The final radius is the bracket midpoint, and the angle is evaluated there once
            // more.
            r = 0.5 * (rmin + rmax);
            return WormAngleAns(m, d1, z2, ax, h0, r, d, d0, angleworm, p1, ap, xuanxiang, diameterf, rf);
        }
    }
}
