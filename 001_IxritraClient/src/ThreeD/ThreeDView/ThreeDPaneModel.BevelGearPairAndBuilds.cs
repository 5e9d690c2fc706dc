/*
 * Builds 3D gear models in the pane's render view, and exports bevel gear pairs to STEP files. The
 * Build* methods unpack a parameter object into the long argument lists of the 3D builders. For
 * bevel gears they first derive inner-end quantities and the RF1/RF2 values through
 * Algorithm.CalculateRf, then pick the spherical-involute or plain builder from a flag.
 * SphericalInvoluteBevelGears3D stores the placed gear and tooth shapes in fields. BevelGearStpout
 * and BevelGearSingleTeethStpout read those fields, so a build must run before either export.
 * BevelGearTwoSide3D models one gear from two sampled flank surfaces, and BoolenaddGears fuses a
 * gear's loose solids into one body.
 */
using AnyCAD.Platform;
using AnyCAD.Presentation;
using Ixritra.Client.Global;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.ThreeD.ThreeDView;
using MoreLinq;
using Newtonsoft.Json.Linq;
using NLog;
using OxyPlot.Axes;
using OxyPlot;
using OxyPlot.Series;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using System.Windows.Forms;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.ThreeD.ThreeDView
{
    public sealed partial class ThreeDPaneModel : PaneModel<NoNeedParameters>
    {
        /// <summary>
        /// Builds both gears of a bevel pair, places them for the shaft angle eps (in degrees),
        /// shows them, and records the shapes and mid-face diameters in fields for later export.
        /// The thta1 and thta2 arguments are not read here, because the pitch cone angles are
        /// recomputed from eps and the tooth ratio.
        /// </summary>
        private void SphericalInvoluteBevelGears3D(int gearsty, int z1, int z2, double me,
            double an, double bety, double thta1, double thta2, double b, double se1,
            double se2, double ha1, double ha2, double hf1, double hf2,
            double thtaa1, double thtaa2, double thtaf1, double thtaf2,
            double d01, double d02, double rf1, double rf2,
            double hax1, double hax2, double dxiu1, double dxiu2,
            double rexiu1, double rexiu2, double rsxiu1, double rsxiu2,
            double eps, int direction1, int direction2)
        {
            double ap = eps * Math.PI / 180;
            // Pitch cone angle of gear 1 from the shaft angle: tan y = sin Σ / (z2/z1 + cos Σ).
            // Example: eps = 90, z1 = 20, z2 = 40 gives y = atan(1/2) ≈ 26.565° and x ≈ 63.435°,
            // both kept in radians.
            double y = Math.Atan(Math.Sin(ap) / ((1.0 * z2 / z1) + Math.Cos(ap)));
            double x = ap - y;
            // Any running animation is stopped and the scene is emptied before the new pair is
            // drawn, so shapes from an earlier build do not stay on screen.
            Animation_Stop_Auto();
            RenderView.ClearScene();
            // The hax values are divided by the module before they reach the single-gear builder,
            // so that builder receives them relative to me.
            hax1 /= me;
            hax2 /= me;
            TopoShapeGroup whlShapeGroup1, rimShapeGroup1;
            TopoShapeGroup whlShapeGroup2, rimShapeGroup2;
            // Each gear gets its own cone angle (y for gear 1, x for gear 2) and its own tooth
            // count, and it also returns its tooth and rim groups through the out parameters.
            TopoShape teeth1 = SphericalInvoluteBevelGear3D(gearsty, z1, me, an, bety, y, b, se1, ha1, hf1,
                                                        thtaa1, thtaf1, d01, rf1, hax1, dxiu1, rexiu1, rsxiu1,
                                                        eps, direction1, out whlShapeGroup1, out rimShapeGroup1, 1);
            TopoShape teeth2 = SphericalInvoluteBevelGear3D(gearsty, z2, me, an, bety, x, b, se2, ha2, hf2,
                                                        thtaa2, thtaf2, d02, rf2, hax2, dxiu2, rexiu2, rsxiu2,
                                                        eps, direction2, out whlShapeGroup2, out rimShapeGroup2, 1);
            Vector3 xatix = new Vector3(1, 0, 0);
            Vector3 zatix = new Vector3(0, 0, 1);
            Vector3 cat = new Vector3(0, 0, 0);
            // MakeRotation takes degrees here, matching the raw eps and the literal 180. Gear 1 is
            // tilted by −eps about X, and gear 2 is turned half a revolution about Z so its teeth
            // face gear 1.
            Matrix4 xr = new MatrixBuilder().MakeRotation(-eps, xatix, cat); //绕X轴的变换矩阵
            Matrix4 yr = new MatrixBuilder().MakeRotation(180, zatix, cat);
            // Keeps gear 1 as it came from the builder, before the X rotation is applied.
            _gearshapeans1 = teeth1;
            TopoShape gearshape1 = GlobalInstance.BrepTools.Transform(teeth1, xr);
            TopoShape gearshape2 = GlobalInstance.BrepTools.Transform(teeth2, yr);
            // K0 simplifies to me − b·sin(y)/z1. With me = 5, b = 30, z1 = 20 and sin y ≈ 0.4472,
            // K0 ≈ 4.329, giving _d1 ≈ 86.58 and _d2 ≈ 173.17.
            double K0 = (z1 * me * 0.5 / Math.Sin(y) - 0.5 * b) * Math.Sin(y) * 2 / z1;
            _d1 = K0 * z1;
            _d2 = K0 * z2;
            _gearshape1 = gearshape1;
            _gearshape2 = gearshape2;
            // The tooth-only compounds get the same matrices as the gear bodies, so in the
            // exported file they sit where the displayed gears do.
            _teethshape1 = GlobalInstance.BrepTools.MakeCompound(whlShapeGroup1);//齿形
            _teethshape2 = GlobalInstance.BrepTools.MakeCompound(whlShapeGroup2);
            _teethshape1 = GlobalInstance.BrepTools.Transform(_teethshape1, xr);
            _teethshape2 = GlobalInstance.BrepTools.Transform(_teethshape2, yr);
            // The shaft angle is stored again, in radians, for use elsewhere in the class.
            _ap = eps * Math.PI / 180;
            // The pre-increment gives each displayed shape a fresh id.
            RenderView.ShowGeometry(gearshape1, ++ShapeId);
            RenderView.ShowGeometry(gearshape2, ++ShapeId);
            RenderView.Renderer.ShowWorkingGrid(false);
            RenderView.RequestDraw();
            RenderView.FitAll();



        }

        /// <summary>
        /// 输出球面渐开线2维齿形
        /// </summary>
        private void BevelGearSingleTeethStpout(string path)
        {
            // The tooth compounds come from the last SphericalInvoluteBevelGears3D call. Both are
            // bundled into one compound so the pair ends up in a single STEP file.
            TopoShapeGroup group = new TopoShapeGroup();
            group.Add(_teethshape1);
            group.Add(_teethshape2);
            TopoShape group2 = GlobalInstance.BrepTools.MakeCompound(group);
            WriteStepFile(group2, path);

        }

        /// <summary>
        /// 输出球面渐开线3维齿形
        /// </summary>
        private void BevelGearStpout(string path)
        {
            // Each stored gear is replaced by its fused version. A second export therefore starts
            // from shapes that are already merged, and BoolenaddGears returns those unchanged once
            // they hold fewer than two solids.
            _gearshape1 = BoolenaddGears(_gearshape1);
            _gearshape2 = BoolenaddGears(_gearshape2);
            TopoShapeGroup group = new TopoShapeGroup();
            group.Add(_gearshape1);
            group.Add(_gearshape2);
            TopoShape group2 = GlobalInstance.BrepTools.MakeCompound(group);
            WriteStepFile(group2, path);
        }

        /// <summary>
        /// 圆弧法球面渐开线
        /// </summary>
        private TopoShape BevelGearTwoSide3D(int z, double me, double an, double n0, double w0, double fei, double q0, double thta, double b, double ha, double hf,
            double thtaa, double thtaf, double d0, double rf, int direction, out TopoShapeGroup singleToothGroup, out TopoShapeGroup teethGroup)
        {
            // Sets the sampling grid: i10 steps along the cone distance and j10 steps across the
            // tooth depth. A module below 10 gives 50 × 100 points, otherwise 200 × 400.
            int i10, j10;
            if (me < 10)
            {
                i10 = 50;
                j10 = 100;
            }
            else
            {
                i10 = 200;
                j10 = 400;
            }
            // All angle arguments arrive in degrees and are converted here. Later trigonometry
            // relies on them being in radians.
            fei = fei * Math.PI / 180;
            q0 = q0 * Math.PI / 180;
            // TH is the length th1 used in the sr formula inside the loop. th is the gap between
            // half of fei and q0, kept as th2.
            double TH = Math.Sin(0.5 * fei) * 64.0;
            double th = Math.Abs(0.5 * fei - q0);
            thta = thta * Math.PI / 180;
            thtaa = thtaa * Math.PI / 180;
            thtaf = thtaf * Math.PI / 180;
            double H;
            // H is +1 for direction 0 and −1 otherwise. It flips the sign of ksr, and it decides
            // which of xg and RW drives each flank.
            if (direction == 0)
            {
                H = +1.0;
            }
            else
            {
                H = -1.0;
            }

            // c is the full tooth depth and lan is z·me. lg = lan / (2 sin thta) is the cone
            // distance belonging to lan, and tt is that distance shortened by the face width.
            double c = ha + hf;
            double lan = z * me;
            double lg = lan * 0.5 / Math.Sin(thta);
            double tt = lg - b;
            double th1 = TH;
            double th2 = th;
            double iq;
            List<Vector3> surfacePoints = new List<Vector3>();
            List<Vector3> yyy = new List<Vector3>();
            // R3 scales lan by tt/lg, giving the counterpart of lan at the inner end of the face.
            // ha2 and hf2 are the tip and root heights shrunk over the face width by the addendum
            // and dedendum angles.
            double R3 = lan * tt / lg;
            double thetaa2 = thtaa - thta;
            double thetaf2 = thta - thtaf;
            double ha2 = ha - Math.Tan(thetaa2) * b;
            double hf2 = hf - Math.Tan(thetaf2) * b;
            // The sampled cone distances start |c·sin thetaf2| beyond lg and span b plus twice
            // that margin. The flank surfaces therefore overshoot the face on both ends, which
            // lets them cut fully through the revolved blank.
            double RE = lg + Math.Abs(c * Math.Sin(thetaf2));
            double tt2 = b + 2 * Math.Abs(c * Math.Sin(thetaf2));
            iq = 1;
            TopoShape wire1, wire2;
            for (; iq < i10 + 1; iq++)
            {
                //从内向外
                double R = RE - (iq - 1) * tt2 / (i10 - 1);
                // At each cone distance R, RE2 is lan scaled by R/lg and d10 is the local module
                // RE2/z.
                double RE2 = lan * R / lg;
                double d10 = RE2 / z;
                double ha22 = ha - Math.Tan(thetaa2) * (lg - R);
                double hf22 = hf - Math.Tan(thetaf2) * (lg - R);
                // dd is 1% of the local module rounded up to the next thousandth. For example, d10
                // = 4.3291 gives 0.043291, then 43.291 is rounded up to 44, so dd = 0.044. It
                // widens the sampled band beyond the tip and root.
                double dd = 0.01 * d10;
                dd = Math.Ceiling(dd * 1000) / 1000;
                // xd and xe bound the radial sweep of the inner loop. They sit above and below RE2
                // by twice the local addendum and dedendum (projected with cos thtaf) plus the
                // margin dd.
                double xd = RE2 + 2 * ha22 * Math.Cos(thtaf) + dd;
                double xe = RE2 - 2 * hf22 * Math.Cos(thtaf) - dd;
                // This has the law-of-cosines form: the cosine of the angle opposite a side d0/2
                // in a triangle with sides th1 and R.
                double sr = 0.5 * (th1 * th1 + R * R - 0.25 * d0 * d0) / (th1 * R);
                double ksr = H * (th2 - sr) / Math.Sin(thta);
                // Algorithm.TwoSideBevelgearAtAns returns one angle as xg and another through RW,
                // plus the length a2. These feed both flank trajectories.
                double xg = Algorithm.TwoSideBevelgearAtAns(an, R, TH, d0, w0, n0, out double RW, out double a2);
                double xh = RE2 / Math.Cos(thtaf) / d10;
                double xi = xe / Math.Cos(thtaf);
                // xj is the width at the pitch line widened by the root heights along the two
                // angles. Taking xj from the local circular pitch π·d10 and dividing by the radius
                // RE2/2 gives xk, the angle that shifts the second flank around the axis.
                double xj = a2 + hf22 * Math.Tan(xg) + hf22 * Math.Tan(RW);
                double xk = (Math.PI * d10 - xj) * 2 / RE2;
                // The inner loop walks xm from xd down to xe in j10 equal steps, so the outer loop
                // over i10 rows yields i10·j10 points per flank.
                for (double jq = 1; jq < j10 + 1; jq++)
                {
                    double xm = xd - (jq - 1) * (xd - xe) / (j10 - 1);
                    double xn = xm / Math.Cos(thtaf);
                    double r1, r2;
                    // For direction 0 the first flank uses xg and the second uses RW. Otherwise
                    // the two are swapped, which mirrors the tooth.
                    if (Math.Abs(H - 1) < 1e-7)
                    {
                        r1 = xg;
                        r2 = RW;
                    }
                    else
                    {
                        r1 = RW;
                        r2 = xg;
                    }
                    // cs is the trajectory value for the first flank. The second flank's value is
                    // negated and also shifted by −xk, so the two flanks bound one tooth space
                    // apart.
                    double cs = Algorithm.Trajectoryspot(xh, d10, r1, xi, xn, rf, 0.0);
                    double sw = cs / Math.Cos(thta) + ksr;
                    double cx = Algorithm.Trajectoryspot(xh, d10, r2, xi, xn, rf, 0.0) * (-1) / Math.Cos(thta) + ksr - xk;
                    // Each point is placed in polar form: radius xm/2, angle measured from the +Y
                    // axis.
                    double dx = Math.Sin(sw) * 0.5 * xm;
                    double dy = Math.Cos(sw) * 0.5 * xm;
                    double ey = Math.Sin(cx) * 0.5 * xm;
                    double fy = Math.Cos(cx) * 0.5 * xm;
                    // Both flanks use the same height gz for a given (R, xm), so the two point
                    // grids line up row by row.
                    double gz = -R * Math.Cos(thetaf2) / Math.Cos(thtaf) + 0.5 * xm * Math.Tan(thtaf);
                    double hz = gz;
                    surfacePoints.Add(new Vector3(dx, dy, gz));
                    yyy.Add(new Vector3(ey, fy, hz));
                }
            }

            // Points were added with the inner index changing fastest, so the grid sizes are given
            // as j10 then i10. The point count must equal i10·j10.
            wire1 = GlobalInstance.BrepTools.MakeSurfaceFromPoints(surfacePoints, j10, i10);
            wire2 = GlobalInstance.BrepTools.MakeSurfaceFromPoints(yyy, j10, i10);
            //通过面生成实体
            TopoShape solid1 = GlobalInstance.BrepTools.MakeThicken(wire1, 0.01);
            // The flank surfaces are thickened by 0.01 with opposite signs into thin solids that
            // can act as cutting tools for MakeSplit.
            TopoShape solid2 = GlobalInstance.BrepTools.MakeThicken(wire2, -0.01);
            //为沿圆锥体一周旋转拉伸，作准备，先得到圆锥体顶点坐标和小端齿槽形状
            double zhz_z = (0.5 * lan + ha * Math.Cos(thta));
            double zhz_x = 0;
            double zhz_y = (0.5 * lan) / Math.Tan(thta) - ha * Math.Sin(thta);
            // The profile lies in the XZ plane: the first computed value becomes X and the second
            // becomes a negative Z. z1 and z2 are the outer tip and root points on the cone, at
            // heights ha and hf from the pitch point.
            Vector3 z1 = new Vector3(zhz_z, zhz_x, -zhz_y);
            double zhz_z2 = (0.5 * lan - hf * Math.Cos(thta));
            double zhz_x2 = 0;
            double zhz_y2 = (0.5 * lan) / Math.Tan(thta) + hf * Math.Sin(thta);
            Vector3 z2 = new Vector3(zhz_z2, zhz_x2, -zhz_y2);
            // z3 and z4 repeat the tip and root points at the inner end, using R3 and the reduced
            // heights ha2 and hf2.
            double z3_z = (0.5 * R3 + ha2 * Math.Cos(thta));
            double z3_x = 0;
            double z3_y = (0.5 * R3) / Math.Tan(thta) - ha2 * Math.Sin(thta);
            Vector3 z3 = new Vector3(z3_z, z3_x, -z3_y);
            double z4_z = (0.5 * R3 - hf2 * Math.Cos(thta));
            double z4_x = 0;
            double z4_y = (0.5 * R3) / Math.Tan(thta) + hf2 * Math.Sin(thta);
            Vector3 z4 = new Vector3(z4_z, z4_x, -z4_y);
            // z5 and z6 lie a further dedendum below the root at each end, giving the rim a
            // thickness of twice the root height.
            double z5_z = (0.5 * R3 - 2 * hf2 * Math.Cos(thta));
            double z5_x = 0;
            double z5_y = (0.5 * R3) / Math.Tan(thta) + 2 * hf2 * Math.Sin(thta);
            Vector3 z5 = new Vector3(z5_z, z5_x, -z5_y);
            double z6_z = (0.5 * lan - 2 * hf * Math.Cos(thta));
            double z6_x = 0;
            double z6_y = (0.5 * lan) / Math.Tan(thta) + 2 * hf * Math.Sin(thta);
            Vector3 z6 = new Vector3(z6_z, z6_x, -z6_y);
            TopoShape line1 = GlobalInstance.BrepTools.MakeLine(z1, z3);
            TopoShape line2 = GlobalInstance.BrepTools.MakeLine(z3, z4);
            TopoShape line3 = GlobalInstance.BrepTools.MakeLine(z4, z2);
            TopoShape line4 = GlobalInstance.BrepTools.MakeLine(z2, z1);
            TopoShape line5 = GlobalInstance.BrepTools.MakeLine(z2, z6);
            TopoShape line6 = GlobalInstance.BrepTools.MakeLine(z6, new Vector3(0, 0, -z6_y));
            TopoShape line7 = GlobalInstance.BrepTools.MakeLine(new Vector3(0, 0, -z6_y), new Vector3(0, 0, -z5_y));
            TopoShape line8 = GlobalInstance.BrepTools.MakeLine(new Vector3(0, 0, -z5_y), z5);
            TopoShape line9 = GlobalInstance.BrepTools.MakeLine(z5, z4);
            // face1 is the band in which the teeth are cut. face2 is the gear body and shares
            // line3 with face1.
            TopoShapeGroup zhz_g = new TopoShapeGroup();
            zhz_g.Add(line1);
            zhz_g.Add(line2);
            zhz_g.Add(line3);
            zhz_g.Add(line4);
            TopoShapeGroup zhz_g2 = new TopoShapeGroup();
            zhz_g2.Add(line3);
            zhz_g2.Add(line5);
            zhz_g2.Add(line6);
            zhz_g2.Add(line7);
            zhz_g2.Add(line8);
            zhz_g2.Add(line9);
            TopoShape wire_1 = GlobalInstance.BrepTools.MakeWire(zhz_g);
            TopoShape face1 = GlobalInstance.BrepTools.MakeFace(wire_1);
            TopoShape wire_2 = GlobalInstance.BrepTools.MakeWire(zhz_g2);
            TopoShape face2 = GlobalInstance.BrepTools.MakeFace(wire_2);
            // G is the angular pitch in degrees. For z = 20, G = 18.
            double G = 360.0 / z;
            Vector3 zatix = new Vector3(0, 0, 1);
            Vector3 cat = new Vector3(0, 0, 0);
            // A full 360° turn about Z makes a solid ring for the teeth and a solid body beneath
            // it.
            TopoShape revol1 = GlobalInstance.BrepTools.Revol(face1, cat, zatix, 360);
            TopoShape revol2 = GlobalInstance.BrepTools.Revol(face2, cat, zatix, 360);
            MatrixBuilder matrixBuilder = new MatrixBuilder();
            TopoShapeGroup zhz_g3 = new TopoShapeGroup();
            zhz_g3.Add(solid1);
            zhz_g3.Add(solid2);
            TopoShape shape_1 = GlobalInstance.BrepTools.MakeCompound(zhz_g3);

            // Splitting the ring with the two flank solids leaves several pieces. Their volumes
            // are collected below so one piece can be chosen.
            TopoShape shape_2 = GlobalInstance.BrepTools.MakeSplit(revol1, shape_1);
            TopoShapeGroup shape_3 = new TopoExplor().ExplorSolids(shape_2);
            int shape_4 = shape_3.Size();
            TopoShapeProperty get_shapeProperty = new TopoShapeProperty();
            List<double> S = new List<double>();
            //取各实体的体积
            for (int shape_5 = 0; shape_5 < shape_4; shape_5++)
            {
                get_shapeProperty.SetShape(shape_3.GetTopoShape(shape_5));
                S.Add(get_shapeProperty.SolidVolume());
            }

            // s1 keeps the original order before S is sorted in place, so the chosen volume can be
            // mapped back to its solid index.
            List<double> s1 = S.ToList();
            S.Sort((x, y) => y.CompareTo(x));
            //取第二大的
            int t = 0;
            // The second-largest piece is taken as the tooth. If only one solid exists, t stays 0
            // and that solid is used.
            if (S.Count >= 2)
            {
                double secondLargeNumber = S[1];
                t = s1.FindIndex(x => Methods.CheckIfEquals(x, secondLargeNumber));
            }
         

            shape_2 = shape_3.GetTopoShape(t);
            teethGroup = new TopoShapeGroup();
            teethGroup.Add(shape_2);
            TopoShapeGroup Finshape_therevol = new TopoShapeGroup();
            Finshape_therevol.Add(shape_2);
            // singleToothGroup is the same object that the loop below fills, so the caller
            // receives all z teeth in it, not just the first.
            singleToothGroup = Finshape_therevol;
            // Adds z−1 rotated copies of the tooth at G, 2G and so on. For z = 20 that gives
            // copies at 18° through 342°.
            for (int his_p = 0; his_p < z - 1; his_p++)
            {
                Matrix4 matrix_zhz = matrixBuilder.MakeRotation(G * (his_p + 1), zatix, cat);
                TopoShape shape_teeth = GlobalInstance.BrepTools.Transform(shape_2, matrix_zhz);
                Finshape_therevol.Add(shape_teeth);
                teethGroup.Add(shape_teeth);
            }
            TopoShape Finshape_=GlobalInstance.BrepTools.MakeCompound(Finshape_therevol);
            // The teeth compound is fused onto the revolved body. The result is drawn here as well
            // as returned.
            Finshape_ = GlobalInstance.BrepTools.BooleanAdd(revol2,Finshape_ );
            RenderView.ShowGeometry(Finshape_, ++ShapeId);
            return Finshape_;
        }

   

        /// <summary>
        /// Fuses a gear given as several solids: the largest-volume solid is the main body and
        /// every other solid is joined to it. A shape with fewer than two solids is returned
        /// unchanged.
        /// </summary>
        private TopoShape BoolenaddGears(TopoShape gear)
        {
            TopoExplor explor = new TopoExplor();
            TopoShapeGroup explorSolids = explor.ExplorSolids(gear);
            int t = explorSolids.Size();
            if (t < 2)
            {
                return gear;
            }

            TopoShapeProperty get_shapeProperty = new TopoShapeProperty();
            List<double> S = new List<double>();

            for (int i = 0; i < t; i++)
            {
                get_shapeProperty.SetShape(explorSolids.GetTopoShape(i));
                S.Add(get_shapeProperty.SolidVolume());
            }

            // Only the largest volume is needed from the sorted list. The solids are matched back
            // to it by volume in the next loop.
            S.Sort((x, y) => y.CompareTo(x));
            double bigValume = S[0];
            TopoShapeGroup toothGroup = new TopoShapeGroup();
            TopoShape mainGearBody = new TopoShape();

            for (int i = 0; i < t; i++)
            {
                TopoShape curSub = explorSolids.GetTopoShape(i);
                get_shapeProperty.SetShape(curSub);
                // The largest value comes from the same set of volumes, so at least one solid
                // matches within 1e-4 and replaces the empty placeholder. If several match, none
                // of them go into the tooth group and the last one becomes the body.
                if (Math.Abs(get_shapeProperty.SolidVolume() - bigValume) < 1e-4)
                {
                    mainGearBody = curSub;
                    continue;
                }

                toothGroup.Add(curSub);
            }
            TopoShape toothBody = GlobalInstance.BrepTools.MakeCompound(toothGroup);//多齿
            // Joins every remaining solid into one compound and fuses it onto the main body in a
            // single Boolean union.
            return GlobalInstance.BrepTools.BooleanAdd(mainGearBody, toothBody);
        }

        /// <summary>
        /// Equal-pitch bevel pair (style 3). The pitch cone angles are recomputed from the tooth
        /// counts and the shaft angle, and the spiral angle is rescaled to the inner end before RF1
        /// and RF2 are computed.
        /// </summary>
        private void BuildEqualPitchBevelGear3D(EqualPitchBevelGearParameters parameters, bool useSphericalInvolute)
        {
            int gearsty = 3;

            int z1 = parameters.Z1;
            int z2 = parameters.Z2;
            double me = parameters.Me;
            double an = parameters.AlphaN;
            double bety = parameters.Beta;
            double thta1 = parameters.Theta1;
            double thta2 = parameters.Theta2;
            double b = parameters.B;
            double se1 = parameters.StE1;
            double se2 = parameters.StE2;
            double ha1 = parameters.Ha1;
            double hf1 = parameters.Hf1;
            double ha2 = parameters.Ha2;
            double hf2 = parameters.Hf2;
            double thtaa1 = parameters.ThetaA1;
            double thtaf1 = parameters.ThetaF1;
            double thtaa2 = parameters.ThetaA2;
            double thtaf2 = parameters.ThetaF2;
            // These two constants fill the cutter-related slots, in the same argument positions
            // where the other bevel builders pass d01 and d02.
            double d01 = 0.0;
            double rf1 = 1.0;

            double hax1 = parameters.DeltaH1;
            double hax2 = parameters.DeltaH2;
            double dxiu1 = parameters.E1;
            double dxiu2 = parameters.E2;

            double rexiu1 = parameters.CcE1;
            double rexiu2 = parameters.CcE2;
            double rsxiu1 = parameters.CcS1;
            double rsxiu2 = parameters.Ccs2;

            // The shaft angle is the sum of the two cone angles. It is passed on in degrees, while
            // eps below holds it in radians for local use.
            double dta = thta1 + thta2;

            int direction1 = (int)parameters.Direction1;
            int direction2 = (int)parameters.Direction2;

            // rou and xi are the pitch cone angles in radians. With z1 = 20, z2 = 40 and a 90°
            // shaft angle, rou ≈ 26.565° and xi ≈ 63.435°.
            double eps = dta * Math.PI / 180;
            double rou = Math.Atan((Math.Sin(eps)) / ((1.0 * z2 / z1) + Math.Cos(eps)));
            double xi = eps - rou;
            // d is the outer cone distance. lg is d minus the face width (the inner end), and lp
            // is the distance at mid-face. With me = 5: d ≈ 50/0.4472 ≈ 111.80, and for b = 30, lg
            // ≈ 81.80 and lp ≈ 96.80.
            double d = me * z1 * 0.5 / Math.Sin(rou);
            double lg = d - b;
            double lp = d - 0.5 * b;

            // a1 and a2 are the pitch diameters at cone distance lg, and p is the module there.
            // Continuing the example, a1 ≈ 73.17 and p ≈ 3.658.
            double a1 = lg * 2 * Math.Sin(rou);
            double a2 = lg * 2 * Math.Sin(xi);
            double p = a1 / z1;
            // Values given at the outer end are scaled by lg/d so they apply at the inner end.
            double se_1 = se1 * lg / d;
            double se_2 = se2 * lg / d;
            double d1 = a1 / Math.Cos(rou);
            double d2 = a2 / Math.Cos(xi);
            // A cone angle above 90° makes the cosine negative, so d2 is kept as a magnitude.
            if (d2 < 0)
            {
                d2 = -d2;
            }
            double hf22 = hf1 * lg / d;
            double hfp = hf2 * lg / d;
            double hap2 = d1 - 2 * hf22;
            double hfp2 = d2 - 2 * hfp;
            double hap3 = hap2 * Math.Cos(rou);
            double hfp3 = hfp2 * Math.Cos(xi);

            // The spiral angle is moved from mid-face to the inner end through tan r1 = lg·tan β /
            // lp, then converted back to degrees for CalculateRf.
            double r1 = Math.Atan(lg * Math.Tan(bety * Math.PI / 180) / lp);
            r1 = r1 * 180 / Math.PI;
            double RF1 = Algorithm.CalculateRf(z1, p, r1, an, se_1, hap3, rou);
            double RF2 = Algorithm.CalculateRf(z2, p, r1, an, se_2, hfp3, xi);

            // The flag chooses between the spherical-involute builder and BevelGears3D. Both take
            // the same argument list.
            if (useSphericalInvolute)
            {
                SphericalInvoluteBevelGears3D(gearsty, z1, z2, me, an, bety, thta1, thta2, b, se1, se2, ha1, ha2, hf1, hf2, thtaa1, thtaa2, thtaf1, thtaf2, d01, rf1,
                 RF1, RF2, hax1, hax2, dxiu1, dxiu2, rexiu1, rexiu2, rsxiu1, rsxiu2, dta, direction1, direction2);
            }
            else
            {
                BevelGears3D(gearsty, z1, z2, me, an, bety, thta1, thta2, b, se1, se2, ha1, ha2, hf1, hf2, thtaa1, thtaa2, thtaf1, thtaf2, d01, rf1,
                 RF1, RF2, hax1, hax2, dxiu1, dxiu2, rexiu1, rexiu2, rsxiu1, rsxiu2, dta, direction1, direction2);
            }
        }
        /// <summary>
        /// Forwards the ZA worm pair parameters in the order the builder expects, with the hand
        /// enum passed as an int.
        /// </summary>
        private void BuildZaWormWithHelicalGear3D(ZaWormWithHelicalGearParameters parameters)
        {
            ZaWormWithHelicalGear3D(parameters.Z1,
                parameters.Z2,
                parameters.Mn,
                parameters.Mx,
                parameters.AlphaN,
                parameters.AlphaX,
                parameters.Beta,
                parameters.X2,
                parameters.APrime,
                parameters.D1,
                parameters.Da1,
                parameters.Da2,
                parameters.Df1,
                parameters.Df2,
                parameters.Rf2,
                parameters.Sx1Real,
                parameters.B1,
                parameters.B2,
                (int)parameters.Direction);
        }
        /// <summary>
        /// Same mapping as the ZA builder above, but for the ZI worm pair.
        /// </summary>
        private void BuildZiWormWithHelicalGear3D(ZiWormWithHelicalGearParameters parameters)
        {
            ZiWormWithHelicalGear3D(parameters.Z1,
                 parameters.Z2,
                 parameters.Mn,
                 parameters.Mx,
                 parameters.AlphaN,
                 parameters.AlphaX,
                 parameters.Beta,
                 parameters.X2,
                 parameters.APrime,
                 parameters.D1,
                 parameters.Da1,
                 parameters.Da2,
                 parameters.Df1,
                 parameters.Df2,
                 parameters.Rf2,
                 parameters.Sx1Real,
                 parameters.B1,
                 parameters.B2,
                 (int)parameters.Direction);
        }
        /// <summary>
        /// Maps the tip diameters to d1/d2, the root diameters to c1/c2, the root fillets to
        /// cc1/cc2 and the centre distance to x, in that argument order.
        /// </summary>
        private void BuildExternalCylindricalGear3D(ExternalCylindricalGearParameters parameters)
        {
            int z1 = parameters.Z1;
            int z2 = parameters.Z2;
            double mn = parameters.Mn;
            double an = parameters.AlphaN;
            double bety = parameters.Beta;
            int direction1 = (int)parameters.Direction1;
            int direction2 = (int)parameters.Direction2;

            double x1 = parameters.Xn1;
            double x2 = parameters.Xn2;

            double b1 = parameters.B1;
            double b2 = parameters.B2;

            double d1 = parameters.Da1;
            double d2 = parameters.Da2;

            double c1 = parameters.Df1;
            double c2 = parameters.Df2;

            double cc1 = parameters.Rf1;
            double cc2 = parameters.Rf2;

            double x = parameters.APrime;

            ExternalCylindricalGear3D(z1, z2, mn, an, bety, direction1, direction2, x1, x2, b1, b2, d1, d2, c1, c2, cc1, cc2, x);
        }
        /// <summary>
        /// Gleason spiral bevel pair (style 2). A cutter size is chosen from a fixed table, and the
        /// spiral angle for CalculateRf is derived from it.
        /// </summary>
        private void BuildGleasonSpiralBevelGear3D(GleasonSpiralBevelGearParameters parameters, bool useSphericalInvolute)
        {
            int gearsty = 2;

            int z1 = parameters.Z1;
            int z2 = parameters.Z2;
            double me = parameters.Me;
            double an = parameters.AlphaN;
            double bety = parameters.Beta;
            double thta1 = parameters.Theta1;
            double thta2 = parameters.Theta2;
            double b = parameters.B;
            double se1 = parameters.StE1;
            double se2 = parameters.StE2;
            double ha1 = parameters.Ha1;
            double hf1 = parameters.Hf1;
            double ha2 = parameters.Ha2;
            double hf2 = parameters.Hf2;
            double thtaa1 = parameters.ThetaA1;
            double thtaf1 = parameters.ThetaF1;
            double thtaa2 = parameters.ThetaA2;
            double thtaf2 = parameters.ThetaF2;

            // The D0 enum value picks one of ten fixed values. Anything other than 0–8 falls
            // through to the last one. Both gears use the same value.
            int kind = (int)parameters.D0;
            double d01;
            if (kind == 0)
            {
                d01 = 12.7;
            }
            else if (kind == 1)
            {
                d01 = 27.94;
            }
            else if (kind == 2)
            {
                d01 = 38.1;
            }
            else if (kind == 3)
            {
                d01 = 50.8;
            }
            else if (kind == 4)
            {
                d01 = 88.9;
            }
            else if (kind == 5)
            {
                double t1 = 152.4;
                d01 = t1;
            }
            else if (kind == 6)
            {
                double t1 = 190.5;
                d01 = t1;
            }
            else if (kind == 7)
            {
                double t1 = 228.6;
                d01 = t1;
            }
            else if (kind == 8)
            {
                double t1 = 304.8;
                d01 = t1;
            }
            else
            {
                double t1 = 457.2;
                d01 = t1;
            }

            double d02 = d01;

            double hax1 = parameters.DeltaH1;
            double hax2 = parameters.DeltaH2;
            double dxiu1 = parameters.E1;
            double dxiu2 = parameters.E2;

            double rexiu1 = parameters.CcE1;
            double rexiu2 = parameters.CcE2;
            double rsxiu1 = parameters.CcS1;
            double rsxiu2 = parameters.CcS2;

            double dta = thta1 + thta2;

            int direction1 = (int)parameters.Direction1;
            int direction2 = (int)parameters.Direction2;

            //定义需要的参数
            double thta11 = thta1 * Math.PI / 180;
            // Unlike the equal-pitch builder, the cone angles are taken as given, not recomputed
            // from the tooth counts.
            double thta22 = thta2 * Math.PI / 180;
            // Same inner-end quantities as in the equal-pitch builder: outer, inner and mid-face
            // cone distances, inner pitch diameters, inner module and scaled tooth values.
            double d = me * z1 * 0.5 / Math.Sin(thta11);
            double lg = d - b;
            double lp = d - 0.5 * b;
            double a1 = lg * 2 * Math.Sin(thta11);
            double a2 = lg * 2 * Math.Sin(thta22);
            double p = a1 / z1;
            double se_1 = se1 * lg / d;
            double se_2 = se2 * lg / d;
            double d1 = a1 / Math.Cos(thta11);
            double d2 = a2 / Math.Cos(thta22);
            if (d2 < 0)
            {
                d2 = -d2;
            }
            double hf22 = hf1 * lg / d;
            double hfp = hf2 * lg / d;
            double hap2 = d1 - 2 * hf22;
            double hfp2 = d2 - 2 * hfp;
            double hap3 = hap2 * Math.Cos(thta11);
            double hfp3 = hfp2 * Math.Cos(thta22);
            double GAMA = bety * Math.PI / 180;
            // r1 combines lg, lp, d01 and the spiral angle. If the argument leaves [−1, 1],
            // Math.Asin returns NaN.
            double r1 = Math.Asin((lg + lp * (d01 * Math.Sin(GAMA) - lp) / lg) / d01);
            r1 *= 180 / Math.PI;
            double RF1 = Algorithm.CalculateRf(z1, p, r1, an, se_1, hap3, thta11);
            double RF2 = Algorithm.CalculateRf(z2, p, r1, an, se_2, hfp3, thta22);

            if (useSphericalInvolute)
            {
                SphericalInvoluteBevelGears3D(gearsty, z1, z2, me, an, bety, thta1, thta2, b, se1, se2, ha1, ha2, hf1, hf2, thtaa1, thtaa2, thtaf1, thtaf2, d01, d02,
                 RF1, RF2, hax1, hax2, dxiu1, dxiu2, rexiu1, rexiu2, rsxiu1, rsxiu2, dta, direction1, direction2);
            }
            else
            {
                BevelGears3D(gearsty, z1, z2, me, an, bety, thta1, thta2, b, se1, se2, ha1, ha2, hf1, hf2, thtaa1, thtaa2, thtaf1, thtaf2, d01, d02,
                        RF1, RF2, hax1, hax2, dxiu1, dxiu2, rexiu1, rexiu2, rsxiu1, rsxiu2, dta, direction1, direction2);
            }
        }

        /// <summary>
        /// Helical bevel pair (style 1). No cutter is involved, so d01 and d02 are zero.
        /// </summary>
        private void BuildHelicalBevelGear3D(HelicalBevelGearParameters parameters, bool useSphericalInvolute)
        {
            int gearsty = 1;

            int z1 = parameters.Z1;
            int z2 = parameters.Z2;
            double me = parameters.Me;
            double an = parameters.AlphaN;
            double bety = parameters.Beta;
            double thta1 = parameters.Theta1;
            double thta2 = parameters.Theta2;
            double b = parameters.B;
            double se1 = parameters.StE1;
            double se2 = parameters.StE2;
            double ha1 = parameters.Ha1;
            double hf1 = parameters.Hf1;
            double ha2 = parameters.Ha2;
            double hf2 = parameters.Hf2;
            double thtaa1 = parameters.ThetaA1;
            double thtaf1 = parameters.ThetaF1;
            double thtaa2 = parameters.ThetaA2;
            double thtaf2 = parameters.ThetaF2;
            double d01 = 0;
            double d02 = 0;

            double hax1 = parameters.DeltaH1;
            double hax2 = parameters.DeltaH2;
            double dxiu1 = parameters.E1;
            double dxiu2 = parameters.E2;

            double rexiu1 = parameters.CcE1;
            double rexiu2 = parameters.CcE2;
            double rsxiu1 = parameters.CcS1;
            double rsxiu2 = parameters.CcS2;

            double dta = thta1 + thta2;

            int direction1 = (int)parameters.Direction1;
            int direction2 = (int)parameters.Direction2;

            //定义需要的参数
            double thta11 = thta1 * Math.PI / 180;
            double thta22 = thta2 * Math.PI / 180;
            double d = me * z1 * 0.5 / Math.Sin(thta11);
            double lg = d - b;
            double a1 = lg * 2 * Math.Sin(thta11);
            double a2 = lg * 2 * Math.Sin(thta22);
            double p = a1 / z1;
            double se_1 = se1 * lg / d;
            double se_2 = se2 * lg / d;
            double d1 = a1 / Math.Cos(thta11);
            double d2 = a2 / Math.Cos(thta22);
            if (d2 < 0)
            {
                d2 = -d2;
            }
            double hf22 = hf1 * lg / d;
            double hfp = hf2 * lg / d;
            double hap2 = d1 - 2 * hf22;
            double hfp2 = d2 - 2 * hfp;
            double hap3 = hap2 * Math.Cos(thta11);
            double hfp3 = hfp2 * Math.Cos(thta22);
            double beta = bety * Math.PI / 180;
            // sin r1 = d·sin β / lg. With d ≈ 111.80, lg ≈ 81.80 and β = 20°, sin r1 ≈ 0.4674 and
            // r1 ≈ 27.87°. Above about 47° for those sizes the argument exceeds 1 and Math.Asin
            // returns NaN.
            double r1 = Math.Asin((d * Math.Sin(beta)) / lg);
            r1 *= 180 / Math.PI;
            double RF1 = Algorithm.CalculateRf(z1, p, r1, an, se_1, hap3, thta11);
            double RF2 = Algorithm.CalculateRf(z2, p, r1, an, se_2, hfp3, thta22);
            if (useSphericalInvolute)
            {
                SphericalInvoluteBevelGears3D(gearsty, z1, z2, me, an, bety, thta1, thta2, b, se1, se2, ha1, ha2, hf1, hf2, thtaa1, thtaa2, thtaf1, thtaf2, d01, d02,
                 RF1, RF2, hax1, hax2, dxiu1, dxiu2, rexiu1, rexiu2, rsxiu1, rsxiu2, dta, direction1, direction2);
            }
            else
            {
                BevelGears3D(gearsty, z1, z2, me, an, bety, thta1, thta2, b, se1, se2, ha1, ha2, hf1, hf2, thtaa1, thtaa2, thtaf1, thtaf2, d01, d02,
                 RF1, RF2, hax1, hax2, dxiu1, dxiu2, rexiu1, rexiu2, rsxiu1, rsxiu2, dta, direction1, direction2);
            }
        }
        /// <summary>
        /// Collects the three gears' counts, shifts, widths, diameters and fillets and passes them
        /// to NgwPlanetGear3D in one call.
        /// </summary>
        private void BuildNgwPlanetaryGearTrain3D(NgwPlanetaryGearTrainParameters parameters)
        {
            int z1 = parameters.Z1;
            int z2 = parameters.Z2;
            int z3 = parameters.Z3;
            double mn = parameters.Mn;
            double an = parameters.AlphaN;
            double bte = parameters.Beta;
            int dir1 = (int)parameters.Direction1;
            int dir2 = (int)parameters.Direction2;
            int dir3 = (int)parameters.Direction2;
            double x1 = parameters.Xn1;
            double x2 = parameters.Xn2;
            double x3 = parameters.Xn3;
            double b1 = parameters.B1;
            double b2 = parameters.B2;
            double b3 = parameters.B3;

            double d1 = parameters.Da1;
            double d2 = parameters.Da2;
            double d3 = parameters.Da3;
            double c1 = parameters.Df1;
            double c2 = parameters.Df2;
            double c3 = parameters.Df3;

            double cc1 = parameters.Rf1;
            double cc2 = parameters.Rf2;
            double cc3 = parameters.Rf3;

            double ap = parameters.APrime;
            // The Cs setting is passed through unchanged as the builder's last argument, opt.
            int opt = parameters.Cs;
            NgwPlanetGear3D(z1, z2, z3, mn, an, bte, dir1, dir2, dir3, x1, x2, x3, b1, b2, b3, d1, d2, d3, c1, c2, c3, cc1, cc2, cc3, ap, opt);
        }
    }
}
