/*
 * Builds solid bevel gear models with the AnyCAD B-rep tools and shows a meshing pair in
 * RenderView. BevelGear3D and SphericalInvoluteBevelGear3D follow the same path. They sample two
 * tooth flanks as point grids, section by section along the face width, and turn each grid into a
 * surface. They revolve two axial profiles into a ring blank and a body, split the ring with the
 * flanks, keep one tooth by volume rank and copy it around the Z axis. They differ in the flank
 * point formula and in whether profile points lie on cones or on spheres centred at the origin.
 * BevelGears3D builds both gears with BevelGear3D, orients them, stores results in pane fields
 * such as _gearshape1, _teethshape1 and _d1, and then draws; the pitch cone angle must arrive in
 * radians, the other angles in degrees.
 */
using AnyCAD.Platform;
using AnyCAD.Presentation;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixritra.Client.Global;
using Ixritra.Client.Gui.Mvvm;

namespace Ixritra.Client.ThreeD.ThreeDView
{
    /// <summary>
    /// ThreeDPaneModelクラス。
    /// </summary>
    public sealed partial class ThreeDPaneModel : PaneModel<NoNeedParameters> 
    {
        //渐开线球面圆锥齿轮三维模型
        TopoShape BevelGear3D(int gearsty, int z, double me, double an, double bety, double thta, double b, double se, double ha, double hf, double thtaa, double thtaf, double d0, double rf, double hax, double dxiu, double rexiu, double rsxiu, double eps, int direction, out TopoShapeGroup singleToothGroup, out TopoShapeGroup teethGroup,int snrotori)
        {
            //B.精度较高时的点数设置
            int num_bu, num_zhou;
            // Grid density: with me below 10 each flank gets 50 sections of 200 points (10,000
            // points), otherwise 200 sections of 400 points (80,000).
            if (me < 10.0)//在讨论齿数的非突变式变化下讨论模数突变时的曲面点坐标点跨度较小情况引起的齿面减少与齿数突变式增加情况。
            {
                num_bu = 50;
                num_zhou = 200;
            }
            else
            {
                num_bu = 200;
                num_zhou = 400;
            }
            // Degree inputs become radians here; thta goes into Math.Sin and Math.Cos untouched,
            // so callers must pass it in radians, as BevelGears3D does.
            eps = eps * Math.PI / 180;
            an = an * Math.PI / 180;
            bety = bety * Math.PI / 180;
            thtaa = thtaa * Math.PI / 180;
            thtaf = thtaf * Math.PI / 180;

            int jisi;
            // Direction 0 gives jisi = 1 and any other value gives -1; jisi is used only by the
            // two Algorithm.BevelgearTrajectoryspot calls below.
            if (direction == 0)
            {
                jisi = 1;
            }
            else { jisi = -1; }//jisi控制左右旋转向

            // Worked example: z = 20 and me = 3 give d = 60. With thta = 0.4636 rad (26.57°),
            // re_thta = 30 / 0.4472 ≈ 67.08, and with b = 20 the middle and inner cone distances
            // are 57.08 and 47.08.
            double d = z * me;                 //节锥距离
            double re_thta = d * 0.5 / Math.Sin(thta);           //外节圆锥
            double rsx_thta = re_thta - 0.5 * b;				//中节圆锥
            double rf1x_thta = re_thta - b;				//内节圆锥

            // ha_thta and hf_thta are the outer tip and root diameters, pitch diameter plus or
            // minus twice the addendum or dedendum times cos(thta); each section later scales them
            // by r / re. hf1xt_thta is the pitch diameter scaled to the inner end, and hfsxt_thta
            // is the module scaled to the middle cone distance.
            double ha_thta = d + 2 * ha * Math.Cos(thta);
            double hf_thta = d - 2 * hf * Math.Cos(thta);
            double hf1xt_thta = d * rf1x_thta / re_thta;
            double hfsxt_thta = rsx_thta * me / re_thta;

            double dtha = thtaa - thta;		//齿顶角
            double dthf = thta - thtaf;		//齿根角

            // Addendum and dedendum shrunk across the face width by the tip and root angles; they
            // only set the inner end of the axial profile (TD3, TD4, TD5).
            double hax_thta = ha - Math.Tan(dtha) * b;
            double hfx_thta = hf - Math.Tan(dthf) * b;
            double h_thta;

            List<Vector3> pcoords1 = new List<Vector3>();
            List<Vector3> pcoords2 = new List<Vector3>();

            // se scaled to the middle cone distance; used only for the final turn of the whole
            // gear at the end.
            double dxiuxt = se * rsx_thta / re_thta;//desthta
            // Sections run from re_thta + 0.02 down to re_thta - b - 0.02, so the flank surfaces
            // reach 0.02 past both ends of the face width that the blank profile spans.
            double a_thta = re_thta + 0.02;			//设置一个较为接近分母的数
            double b_thta = b + 0.04;
            // Height margin of 1% of the mid module, rounded up to 0.001: hfsxt_thta = 2.4567
            // gives 0.024567, ceil(24.567) = 25, so 0.025. It raises the sampled tip and lowers
            // the sampled root, so the flanks also pass beyond the blank in height.
            double deltarxiu = 0.01 * hfsxt_thta;
            deltarxiu = Math.Ceiling(deltarxiu * 1000) / 1000;
            double ha_thtaxiu = ha_thta + deltarxiu;
            double hf_thtaxiu = hf_thta - deltarxiu;


            // One pass per section; the point lists fill section by section with num_zhou points
            // each, the row layout MakeSurfaceFromPoints receives.
            for (h_thta = 1; h_thta < num_bu + 1; h_thta++)
            {
                // Cone distance of this section, linear from a_thta at h_thta = 1 to a_thta -
                // b_thta at h_thta = num_bu.
                double r_thtax = a_thta - (h_thta - 1) * (b_thta) / (num_bu - 1);
                // Tip, root and pitch diameters scale linearly with cone distance, and hx = h / z
                // is the local module. In the example it is 3 at r = re and about 2.106 at r =
                // 47.08.
                double har = ha_thtaxiu * r_thtax / re_thta;
                double hfr = hf_thtaxiu * r_thtax / re_thta;
                double h = d * r_thtax / re_thta;
                double hx = h / z;

                //这里由于齿轮实际坐标值是从pitch出发的。所以一切锥齿轮控制点后续涉及圆的坐标控制时均应按照基础值和齿根直径皇向量的方式。
                //因此统一按照以下方式重新设计
                double dxiux;
                // Only gearsty 1 picks the outer cone distance; 0, 3 and every other value pick
                // the middle one, so the 0 and 3 branches match the default.
                if (gearsty == 0)
                {
                    dxiux = rsx_thta;
                }
                else if (gearsty == 1)
                {
                    dxiux = re_thta;
                }
                else if (gearsty == 3)
                {
                    dxiux = rsx_thta;
                }
                else { dxiux = rsx_thta; }
                double dxiuxtx = se * dxiux / re_thta;
                //不能按这种方式，中节圆半径值就等于外节圆，此时的中节圆由于不处于节延长线上，会导致计算错误。
                double rexiu_thta;
                // Flank modification is zero at the middle cone distance and grows linearly to
                // rsxiu at the inner end and rexiu at the outer end. With b = 20, a section 5
                // above the inner end gets rsxiu * (1 - 10/20) = 0.5 * rsxiu. Sections in the 0.02
                // margins extrapolate slightly past the end values.
                if (r_thtax < rsx_thta)
                {
                    rexiu_thta = rsxiu * (1.0 - 2 * (r_thtax - rf1x_thta) / b);
                }
                else
                {
                    rexiu_thta = rexiu * (1.0 - 2 * (re_thta - r_thtax) / b);
                }

                // Only 0.5 * (dxt - dx) reaches the trajectory calls; neither value is used
                // otherwise.
                double dxt = h / Math.Cos(thta);
                double dx = hfr / Math.Cos(thta);
                // Tip relief starts 2 * hax local modules below the tip diameter; BevelGears3D
                // divided hax by me, so it is in module units here.
                double ubart0 = har - 2 * hx * hax;
                // Dividing the modification length by the pitch radius h / 2 turns it into an
                // angle shared by every point of the section.
                double dthps = rexiu_thta * 2.0 / h;

                double hadfa = ha * r_thtax / re_thta;
                // Points along tooth height, from har at j = 1 down to hfr at j = num_zhou.
                for (double j = 1; j < num_zhou + 1; j++)
                {
                    double ubart = har - (j - 1) * (har - hfr) / (num_zhou - 1);	//直角坐标系xoy平面斜齿轮中心距

                    // Both calls share every argument except the second-to-last (1 or -1), which
                    // selects the flank; the results are used as angles around the axis.
                    double xt = Algorithm.BevelgearTrajectoryspot(thta, r_thtax, ubart, hadfa, 0.5 * (dxt - dx), an, gearsty, dxiux, bety, d0, dxiuxtx, rf, jisi, 1, eps);
                    double xr = Algorithm.BevelgearTrajectoryspot(thta, r_thtax, ubart, hadfa, 0.5 * (dxt - dx), an, gearsty, dxiux, bety, d0, dxiuxtx, rf, jisi, -1, eps);

                    double ubart0x;
                    // Relief is zero at or below ubart0 and rises linearly above it. At the tip,
                    // ubart = har, so 0.5 * (ubart - ubart0) / (hax * hx) is 1 and ubart0x equals
                    // dxiu * r_thtax / re_thta, the full tip relief scaled to the section.
                    if (ubart > ubart0)
                    {
                        ubart0x = dxiu * (r_thtax / re_thta) * 0.5 * (ubart - ubart0) / (hax * hx);
                    }
                    else
                    {
                        ubart0x = 0;
                    }
                    // Relief length over the radius ubart / 2 gives the relief angle.
                    double dps = ubart0x * 2.0 / ubart;
                    //ans数值控制顶压平了很多
                    double xtx = Math.Sin(xt - dps - dthps) * 0.5 * ubart;
                    double zx = Math.Cos(xt - dps - dthps) * 0.5 * ubart;
                    double xrx = Math.Sin(-xr + dps + dthps) * 0.5 * ubart;
                    double zrx = Math.Cos(-xr + dps + dthps) * 0.5 * ubart;
                    // Axial coordinate, stored as the Z of the vertex and shared by both flanks of
                    // a section.
                    double yx = -r_thtax / Math.Cos(thta) + 0.5 * ubart * Math.Tan(thta);
                    double yrx = yx;
                    pcoords1.Add(new Vector3(xtx, zx, yx));
                    pcoords2.Add(new Vector3(xrx, zrx, yrx));
                }
            }


            // Each list holds num_bu rows of num_zhou points, matching the count order passed
            // here; the two surfaces later cut the blank.
            TopoShape s1 = GlobalInstance.BrepTools.MakeSurfaceFromPoints(pcoords1, num_zhou, num_bu);
            TopoShape s2 = GlobalInstance.BrepTools.MakeSurfaceFromPoints(pcoords2, num_zhou, num_bu);

            double x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6, x7, y7, x8, y8, x9, y9, x10, y10, x11, y11, x12, y12, x13, y13, x14, y14, x15, y15, x16, y16;
            // Axial profile points in the XZ plane at negative Z. TD1 and TD2 are the outer tip
            // and root, TD3 and TD4 the inner tip and root using the shrunk addendum and dedendum.
            // TD5 and TD6 lie a further dedendum below the root at the inner and outer ends.
            x1 = 0.5 * d + ha * Math.Cos(thta);
            y1 = 0.0;
            y2 = 0.5 * d / Math.Tan(thta) - ha * Math.Sin(thta);
            Vector3 TD1 = new Vector3(x1, y1, -y2);
            x3 = 0.5 * d - hf * Math.Cos(thta);
            y3 = 0.0;
            y4 = 0.5 * d / Math.Tan(thta) + hf * Math.Sin(thta);
            Vector3 TD2 = new Vector3(x3, y3, -y4);
            x5 = 0.5 * hf1xt_thta + hax_thta * Math.Cos(thta);
            y5 = 0.0;
            y6 = 0.5 * hf1xt_thta / Math.Tan(thta) - hax_thta * Math.Sin(thta);
            Vector3 TD3 = new Vector3(x5, y5, -y6);
            x7 = 0.5 * hf1xt_thta - hfx_thta * Math.Cos(thta);
            y7 = 0.0;
            y8 = 0.5 * hf1xt_thta / Math.Tan(thta) + hfx_thta * Math.Sin(thta);
            Vector3 TD4 = new Vector3(x7, y7, -y8);
            x9 = 0.5 * hf1xt_thta - 2 * hfx_thta * Math.Cos(thta);
            y9 = 0.0;
            y10 = 0.5 * hf1xt_thta / Math.Tan(thta) + 2 * hfx_thta * Math.Sin(thta);
            Vector3 TD5 = new Vector3(x9, y9, -y10);	//齿顶点，计算安装距要用到
            x13 = 0.5 * d - 2 * hf * Math.Cos(thta);
            y13 = 0.0;
            y14 = 0.5 * d / Math.Tan(thta) + 2 * hf * Math.Sin(thta);
            Vector3 TD6 = new Vector3(x13, y13, -y14);

            // l1 to l4 close the quadrilateral TD1-TD3-TD4-TD2 between the tip and root lines; its
            // revolution is the ring the teeth are cut from.
            TopoShape sWire_l1 = GlobalInstance.BrepTools.MakeLine(TD1, TD3);
            TopoShape sWire_l2 = GlobalInstance.BrepTools.MakeLine(TD3, TD4);
            TopoShape sWire_l3 = GlobalInstance.BrepTools.MakeLine(TD4, TD2);
            TopoShape sWire_l4 = GlobalInstance.BrepTools.MakeLine(TD2, TD1);

            // The body profile reuses l3 and closes through TD6, two points on the Z axis and TD5,
            // so the body meets the ring along the root line.
            TopoShape sWire_l5 = GlobalInstance.BrepTools.MakeLine(TD2, TD6);
            TopoShape sWire_l6 = GlobalInstance.BrepTools.MakeLine(TD6, new Vector3(0, 0, -y14));
            TopoShape sWire_l7 = GlobalInstance.BrepTools.MakeLine(new Vector3(0, 0, -y14), new Vector3(0, 0, -y10));
            TopoShape sWire_l8 = GlobalInstance.BrepTools.MakeLine(new Vector3(0, 0, -y10), TD5);
            TopoShape sWire_l9 = GlobalInstance.BrepTools.MakeLine(TD5, TD4);

            TopoShapeGroup wire_gp1 = new TopoShapeGroup();
            wire_gp1.Add(sWire_l1);
            wire_gp1.Add(sWire_l2);
            wire_gp1.Add(sWire_l3);
            wire_gp1.Add(sWire_l4);
            TopoShapeGroup wire_gp2 = new TopoShapeGroup();
            wire_gp2.Add(sWire_l3);
            wire_gp2.Add(sWire_l5);
            wire_gp2.Add(sWire_l6);
            wire_gp2.Add(sWire_l7);
            wire_gp2.Add(sWire_l8);
            wire_gp2.Add(sWire_l9);
            TopoShape prof1 = GlobalInstance.BrepTools.MakeWire(wire_gp1);
            TopoShape shellf1 = GlobalInstance.BrepTools.MakeFace(prof1);
            TopoShape prof2 = GlobalInstance.BrepTools.MakeWire(wire_gp2);
            TopoShape shellf2 = GlobalInstance.BrepTools.MakeFace(prof2);

            // Tooth pitch angle in degrees, e.g. 18 for z = 20.
            double zphi = 360.0 / z;
            Vector3 axy1 = new Vector3(0, 0, 1);
            Vector3 bxy2 = new Vector3(0, 0, 0);
            // A full 360 degree revolution about Z through the origin gives revolshape1, the ring,
            // and revolshape2, the body; angles in these B-rep and matrix calls are passed in
            // degrees.
            TopoShape revolshape1 = GlobalInstance.BrepTools.Revol(shellf1, bxy2, axy1, 360.0);
            TopoShape revolshape2 = GlobalInstance.BrepTools.Revol(shellf2, bxy2, axy1, 360.0);

            MatrixBuilder builders = new MatrixBuilder();
            //接下来生产齿形。即按照上述提及的方法先去生产单个齿空坯，然后通过对单个齿空坯的切割获得单个的齿形
            TopoShapeGroup toothsurfs = new TopoShapeGroup();
            toothsurfs.Add(s1);
            toothsurfs.Add(s2);
            // The empty shape is replaced at once by the compound of both flank surfaces.
            TopoShape wires_all = new TopoShape();
            wires_all =GlobalInstance.BrepTools.MakeCompound(toothsurfs);

            // Splitting the ring by the flank surfaces yields pieces whose volumes are ranked; the
            // second largest is kept as the tooth. With fewer than two pieces jod1 stays 0 and the
            // first piece is kept. When two volumes compare equal, FindIndex returns the earliest.
            TopoShape cutshape1 = GlobalInstance.BrepTools.MakeSplit(revolshape1,wires_all);
            //MakeSplit工具得到的实际上是一个复合体，先把复合体转换成实体集，再对实体集进行求模运算。
            TopoExplor toppare1 = new TopoExplor();
            TopoShapeGroup solids1 = toppare1.ExplorSolids(cutshape1);
            int solidCount1 = solids1.Size();
            TopoShapeProperty properties1 = new TopoShapeProperty();
            List<double> numbers1 = new List<double>();

            for (int i = 0; i < solidCount1; i++)
            {
                properties1.SetShape(solids1.GetTopoShape(i));

                // Get the volume of each shape, add it to the list
                numbers1.Add(properties1.SolidVolume());
            }
            // ToList makes a separate list, so sorting numbers1 leaves volumes1 in solids1 order.
            List<double> volumes1 = numbers1.ToList();
            // Sort the list in descending order
            numbers1.Sort((double x, double y) => { return y.CompareTo(x); });

            // The second largest number is the second item in the sorted list
            int jod1 = 0;
            if (numbers1.Count >= 2)
            {
                double secondLargeNumber = numbers1[1];
                // FindIndex works on the unsorted copy, so jod1 indexes solids1 directly; if no
                // volume matches, it returns -1 and GetTopoShape below receives -1.
                jod1 = volumes1.FindIndex(x => Methods.CheckIfEquals(x, secondLargeNumber));
            }
            // cutshape1 now holds the single kept tooth, not the split compound.
            cutshape1 = solids1.GetTopoShape(jod1);
            //Build the teeth-group which contains single tooth.
             teethGroup = new TopoShapeGroup();
             // singleToothGroup is then replaced by toothssurf, the same group object that later
             // receives every rotated copy. On return it holds the body and all z teeth, while
             // teethGroup holds only the teeth.
             singleToothGroup = new TopoShapeGroup();
             teethGroup.Add(cutshape1);
            TopoShapeGroup toothssurf = new TopoShapeGroup();
            toothssurf.Add(revolshape2);
            toothssurf.Add(cutshape1);
            singleToothGroup = toothssurf;

            // Adds z - 1 rotated copies; with z = 20 they sit at 18, 36, ... 342 degrees, plus the
            // original at 0.
            for (double toothIndex = 1; toothIndex < z; toothIndex++)
            {
                Matrix4 mats = builders.MakeRotation(zphi * toothIndex, axy1, bxy2);
                TopoShape cutshape1s = GlobalInstance.BrepTools.Transform(cutshape1, mats);
                toothssurf.Add(cutshape1s);
                teethGroup.Add(cutshape1s);
            }
            //final cutshape:the compounded geometry.
            TopoShape cutshapes = GlobalInstance.BrepTools.MakeCompound(toothssurf);
            // Final turn gf1x = dxiuxt * 180 / (π * hfsxt_thta * z) degrees: dxiuxt = 3 with
            // hfsxt_thta * z = 60 gives about 2.86. It applies only to the returned compound; the
            // two output groups keep the unturned teeth.
            double xzz = hfsxt_thta * z;
            double gf1x = dxiuxt * 180 / xzz / Math.PI;

            Matrix4 matss = builders.MakeRotation(gf1x, axy1, bxy2);
            cutshapes = GlobalInstance.BrepTools.Transform(cutshapes, matss);
            return cutshapes;
        }
        /// <summary>
        ///  渐开线球面圆锥齿轮三维模型
        /// </summary>
        void BevelGears3D(int gearsty, int z1, int z2, double me, double an, double bety,
                       double thta1, double thta2, double b, double se1, double se2, double ha1, double ha2, double hf1, double hf2,
                       double thtaa1, double thtaa2, double thtaf1, double thtaf2, double d01, double d02, double rf1, double rf2,
                       double hax1, double hax2, double dxiu1, double dxiu2, double rexiu1, double rexiu2, double rsxiu1, double rsxiu2, double eps, int direction1, int direction2)
        {
            //Sphericalinvolutebevelgears param:d;da1;da2;
            //Note:The thta is not the vertical one
            //3d bevel gear design
            double epsx = eps * Math.PI / 180;
            // Pitch cone angle of gear 1 for shaft angle epsx. With epsx = 90°, z1 = 20 and z2 =
            // 40, deltashaft is atan(1 / 2) ≈ 0.4636 rad (26.57°) and thta ≈ 1.1071 rad (63.43°).
            // The cast keeps z2 / z1 out of integer division, where 30 / 20 would give 1.
            double deltashaft = Math.Atan(Math.Sin(epsx) / ((double)z2 / z1 + Math.Cos(epsx)));
            double thta = epsx - deltashaft;
            // Any running animation is stopped and the scene cleared before the new pair is drawn.
            Animation_Stop_Auto();
            RenderView.ClearScene();
            // Converts relief start heights to module units, since BevelGear3D multiplies hax by
            // the local module.
            hax1 = hax1 / me;
            hax2 = hax2 / me;
            TopoShapeGroup ShapeList1, ShapeList2, ShapeList3, ShapeList4;
            // Gear 1 is built on deltashaft and gear 2 on thta, both in radians; eps and the other
            // angles are still in degrees and are converted inside.
            TopoShape ShapeGear1 = BevelGear3D(gearsty, z1, me, an, bety, deltashaft, b, se1, ha1, hf1, thtaa1,
                thtaf1, d01, rf1, hax1, dxiu1, rexiu1, rsxiu1, eps, direction1, out ShapeList1, out ShapeList3, 1);
            TopoShape ShapeGear2 = BevelGear3D(gearsty, z2, me, an, bety, thta, b, se2, ha2, hf2, thtaa2,
                thtaf2, d02, rf2, hax2, dxiu2, rexiu2, rsxiu2, eps, direction2, out ShapeList2, out ShapeList4, 1);
            Vector3 screwax = new Vector3(1.0, 0.0, 0.0);
            Vector3 origin = new Vector3(0, 0, 0);

            Vector3 nctwax = new Vector3(0.0, 0.0, 1.0);


            MatrixBuilder bds = new MatrixBuilder();
            // Gear 1 is tilted by -eps degrees about X, so the angle between the two gear axes
            // equals eps; gear 2 is turned 180 degrees about its own Z axis.
            Matrix4 screwmat = bds.MakeRotation(-eps, screwax, origin);
            Matrix4 nctwmat = bds.MakeRotation(180, nctwax, origin);

            // Keeps gear 1 before the tilt.
            _gearshapeans1 = ShapeGear1;
            TopoShape ShapeGear1s = GlobalInstance.BrepTools.Transform(ShapeGear1, screwmat);
            TopoShape ShapeGear2s = GlobalInstance.BrepTools.Transform(ShapeGear2, nctwmat);
            // Module at the middle cone distance of gear 1, (re - b/2) * sin(deltashaft) * 2 / z1.
            // With z1 = 20, me = 3, b = 20 and deltashaft = 26.57°, re = 67.08 and 57.08 * 0.4472
            // * 2 / 20 ≈ 2.553, giving _d1 ≈ 51.06 and, for z2 = 40, _d2 ≈ 102.1.
            double dfxfx = (z1 * me * 0.5 / Math.Sin(deltashaft) - 0.5 * b) * Math.Sin(deltashaft) * 2 / z1;
            _d1 = dfxfx * z1;//这是和制造与安装意义相关的一点变化，即得到二级减速器中第二级悬浮位置所在的齿轮跨距主动轴与被动轴悬浮位置不同的计算式。
            _d2 = dfxfx * z2;//反求中心距计算式。
            _gearshape1 = ShapeGear1s;
            _gearshape2 = ShapeGear2s;
            //这里必需并且只能在这里获得齿轮的齿形。
            _teethshape1 = GlobalInstance.BrepTools.MakeCompound(ShapeList1);
            _teethshape2 = GlobalInstance.BrepTools.MakeCompound(ShapeList2);
            _teethshape1 = GlobalInstance.BrepTools.Transform(_teethshape1, screwmat);
            _teethshape2 = GlobalInstance.BrepTools.Transform(_teethshape2, nctwmat);
            // Shaft angle in radians.
            _ap = eps * Math.PI / 180;//传动角度=前进角+后退角
            // ShapeId is incremented before each call, so the two gears get consecutive new ids.
            RenderView.ShowGeometry(ShapeGear1s, ++ShapeId);
            RenderView.ShowGeometry(ShapeGear2s, ++ShapeId);
            // Grid hidden, then a redraw is requested and the view fitted to both gears.
            RenderView.Renderer.ShowWorkingGrid(false);
            RenderView.RequestDraw();
            RenderView.FitAll();
        }
        /// <summary>
        /// 渐开线球面齿轮三维模型
        /// </summary>
        TopoShape SphericalInvoluteBevelGear3D(int gearsty, int z, double me, double an, double bety, double thta, double b,
                   double se, double ha, double hf, double thtaa, double thtaf, double d0, double rf, double hax, double dxiu,
                   double rexiu, double rsxiu, double eps, int direction, out TopoShapeGroup singleToothGroup, out TopoShapeGroup teethGroup, int snrotori)
        {
            //B.精度较高时的点数设置
            int num_bu, num_zhou;
            // Denser than BevelGear3D below me = 10: 100 sections of 200 points, otherwise 200 of
            // 400.
            if (me < 10.0)
            {
                num_bu = 100;
                num_zhou = 200;
            }
            else
            {
                num_bu = 200;
                num_zhou = 400;
            }
            eps = eps * Math.PI / 180;
            an = an * Math.PI / 180;
            bety = bety * Math.PI / 180;
            thtaa = thtaa * Math.PI / 180;
            thtaf = thtaf * Math.PI / 180;
            int jisi;
            // Mapping reversed from BevelGear3D: direction 0 gives jisi = -1, any other value 1.
            if (direction == 0)
            {
                jisi = -1;
            }
            else { jisi = 1; }

            double d = z * me;                 //节锥距离
            double Re_thta = d * 0.5 / Math.Sin(thta);           //外节圆锥
            double Rsx_thta = Re_thta - 0.5 * b;				//中节圆锥
            double rf1x_thta = Re_thta - b;				//内节圆锥
            double dtha = thtaa - thta;		//齿顶角
            double dthf = thta - thtaf;		//齿根角

            double hax_thta = ha - Math.Tan(dtha) * b;

            // Diameters measured on spheres centred at the origin: ha / Re_thta is the addendum as
            // an angle on the outer sphere, so He_thta = 2 Re sin(thta + ha / Re). HaX_thta and
            // HfX_thta repeat this on the inner sphere of radius rf1x_thta with the shrunk
            // addendum.
            double He_thta = 2.0 * Math.Sin(thta + ha / Re_thta) * Re_thta;
            double Hf_thta = 2.0 * Math.Sin(thtaf) * Re_thta;
            double HaX_thta = 2.0 * Math.Sin(thta + hax_thta / rf1x_thta) * rf1x_thta;
            double HfX_thta = 2.0 * Math.Sin(thtaf) * rf1x_thta;
            double h_thta;

            double hfsxt_thta = Rsx_thta * me / Re_thta;

            List<Vector3> pcoords1 = new List<Vector3>();
            List<Vector3> pcoords2 = new List<Vector3>();

            double dxiuxt = se * Rsx_thta / Re_thta;//desthta
            // Section margins scale with the mid module: hfsxt_thta = 2.5 runs sections from
            // Re_thta + 0.25 down to Re_thta - b - 0.25.
            double a_thta = Re_thta + 0.1 * hfsxt_thta;			//设置一个较为接近分母的数
            double b_thta = b + 0.2 * hfsxt_thta;
            // Height margin of 0.5% of me, rounded up to 0.001: me = 2.5 gives 0.0125, ceil(12.5)
            // = 13, so 0.013.
            double deltarxiu = 0.005 * me;
            deltarxiu = Math.Ceiling(deltarxiu * 1000) / 1000;
            // Section tip and root diameters here come from the sphere-based He_thta and Hf_thta.
            double ha_thtaxiu = He_thta + deltarxiu;
            double hf_thtaxiu = Hf_thta - deltarxiu;


            for (h_thta = 1; h_thta < num_bu + 1; h_thta++)
            {
                double r_thtax = a_thta - (h_thta - 1) * (b_thta) / (num_bu - 1);
                double har = ha_thtaxiu * r_thtax / Re_thta;
                double hfr = hf_thtaxiu * r_thtax / Re_thta;
                double h = d * r_thtax / Re_thta;
                double hx = h / z;

                //这里由于齿轮实际坐标值是从pitch出发的。所以一切锥齿轮控制点后续涉及圆的坐标控制时均应按照基础值和齿根直径皇向量的方式。
                double dxiux;
                if (gearsty == 0)
                {
                    dxiux = Rsx_thta;
                }
                else if (gearsty == 1)
                {
                    dxiux = Re_thta;
                }
                else if (gearsty == 3)
                {
                    dxiux = Rsx_thta;
                }
                else { dxiux = Rsx_thta; }
                double dxiuxtx = se * dxiux / Re_thta;
                double Rexiu_thta;
                if (r_thtax < Rsx_thta)
                {
                    Rexiu_thta = rsxiu * (1.0 - 2 * (r_thtax - rf1x_thta) / b);
                }
                else
                {
                    Rexiu_thta = rexiu * (1.0 - 2 * (Re_thta - r_thtax) / b);
                }

                double ubart0 = har - 2 * hx * hax;
                double dthps = Rexiu_thta * 2.0 / h;

                double r1_thta = rf;
                //球面交点
                double angle0s_thta0 = Algorithm.BevelgearSphericalInvoluteTangentSpot(rf, r_thtax, thta, hf_thtaxiu, Re_thta, gearsty,
                    eps, Rsx_thta, bety, d0, jisi, an, dxiuxtx);

                for (double j = 1; j < num_zhou + 1; j++)
                {
                    double ubart = har - (j - 1) * (har - hfr) / (num_zhou - 1);

                    double xts;
                    // One call yields both flanks, xt as the result and xts through the out
                    // parameter.
                    double xt = Algorithm.BevelgearSphericalInvoluteTrajectoryspot(gearsty, eps, dxiux, ubart,
                       r_thtax, thta, an, dxiuxtx, bety, d0, jisi, out xts, r1_thta, hf_thtaxiu, Re_thta, angle0s_thta0);

                    double ubart0x;
                    if (ubart > ubart0)
                    {
                        ubart0x = dxiu * (r_thtax / Re_thta) * 0.5 * (ubart - ubart0) / (hax * hx);
                    }
                    else
                    {
                        ubart0x = 0;
                    }
                    double dps = ubart0x * 2.0 / ubart;
                    //ans数值控制顶压平了很多
                    double xtx = Math.Sin(xt - dps - dthps) * 0.5 * ubart;
                    double zx = Math.Cos(xt - dps - dthps) * 0.5 * ubart;
                    // xts enters with its own sign, unlike xr in BevelGear3D, which is negated.
                    double xrx = Math.Sin(xts + dps + dthps) * 0.5 * ubart;
                    double zrx = Math.Cos(xts + dps + dthps) * 0.5 * ubart;
                    // With x² + y² = (ubart / 2)² from the lines above, this Z puts each point at
                    // distance r_thtax from the origin, on the section's sphere. It needs ubart /
                    // 2 ≤ r_thtax, or Math.Sqrt returns NaN.
                    double yx = -Math.Sqrt(r_thtax * r_thtax - 0.25 * ubart * ubart);
                    double yrx = yx;
                    pcoords1.Add(new Vector3(xtx, zx, yx));
                    pcoords2.Add(new Vector3(xrx, zrx, yrx));
                }
            }
            TopoShape s1 = GlobalInstance.BrepTools.MakeSurfaceFromPoints(pcoords1, num_zhou, num_bu);
            TopoShape s2 = GlobalInstance.BrepTools.MakeSurfaceFromPoints(pcoords2, num_zhou, num_bu);

            double x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6, x7, y7, x8, y8, x9, y9, x10, y10, x11, y11, x12, y12, x13, y13, x14, y14, x15, y15, x16, y16;
            // Since He_thta / 2 = Re sin(angle), y2 equals Re cos(angle), so TD1 is Re * (sin, 0,
            // -cos) of the tip angle. TD2, TD3 and TD4 follow the same pattern for root and inner
            // end.
            x1 = Re_thta * Math.Sin(thta + ha / Re_thta);
            y1 =0;
            y2 = Math.Sqrt(Re_thta * Re_thta - 0.25 * He_thta * He_thta);
            Vector3 TD1 = new Vector3(x1, y1, -y2);

            x3 = Re_thta * Math.Sin(thtaf);
            y3 =0;
            y4 = Math.Sqrt(Re_thta * Re_thta - 0.25 * Hf_thta * Hf_thta);
            Vector3 TD2 = new Vector3(x3, y3, -y4);

            x5 = rf1x_thta * Math.Sin(thta + hax_thta / rf1x_thta);
            y5 = 0;
            y6 = Math.Sqrt(rf1x_thta * rf1x_thta - 0.25 * HaX_thta * HaX_thta);
            Vector3 TD3 = new Vector3(x5, y5, -y6);

            x7 = rf1x_thta * Math.Sin(thtaf);
            y7 = 0;
            y8 = Math.Sqrt(rf1x_thta * rf1x_thta - 0.25 * HfX_thta * HfX_thta);
            Vector3 TD4 = new Vector3(x7, y7, -y8);

            // TD5 and TD6 sit one dedendum angle below the root angle (thtaf - dthf) on the inner
            // and outer spheres.
            x9 = rf1x_thta * Math.Sin(thtaf - dthf);
            y9 = 0;
            y10 = 2.0 * Math.Sin(thtaf - dthf) * rf1x_thta;
            y11 = Math.Sqrt(rf1x_thta * rf1x_thta - 0.25 * y10 * y10);
            Vector3 TD5 = new Vector3(x9, y9, -y11);
            x13 = Re_thta * Math.Sin(thtaf - dthf);
            
            y13 = 0;
            y14 = 2.0 * Math.Sin(thtaf - dthf) * Re_thta;
            y15 = Math.Sqrt(Re_thta * Re_thta - 0.25 * y14 * y14);
            Vector3 TD6 = new Vector3(x13, y13, -y15);

            TopoShape sWire_l1 = GlobalInstance.BrepTools.MakeLine(TD1, TD3);
            TopoShape sWire_l2 = GlobalInstance.BrepTools.MakeLine(TD3, TD4);
            TopoShape sWire_l3 = GlobalInstance.BrepTools.MakeLine(TD4, TD2);
            TopoShape sWire_l4 = GlobalInstance.BrepTools.MakeLine(TD2, TD1);

            TopoShape sWire_l5 = GlobalInstance.BrepTools.MakeLine(TD2, TD6);
            TopoShape sWire_l6 = GlobalInstance.BrepTools.MakeLine(TD6, new Vector3(0, 0, -y15));
            TopoShape sWire_l7 = GlobalInstance.BrepTools.MakeLine(new Vector3(0, 0, -y15), new Vector3(0, 0, -y11));
            TopoShape sWire_l8 = GlobalInstance.BrepTools.MakeLine(new Vector3(0, 0, -y11), TD5);
            TopoShape sWire_l9 = GlobalInstance.BrepTools.MakeLine(TD5, TD4);

            TopoShapeGroup wire_gp1 = new TopoShapeGroup();
            wire_gp1.Add(sWire_l1);
            wire_gp1.Add(sWire_l2);
            wire_gp1.Add(sWire_l3);
            wire_gp1.Add(sWire_l4);
            TopoShapeGroup wire_gp2 = new TopoShapeGroup();
            wire_gp2.Add(sWire_l3);
            wire_gp2.Add(sWire_l5);
            wire_gp2.Add(sWire_l6);
            wire_gp2.Add(sWire_l7);
            wire_gp2.Add(sWire_l8);
            wire_gp2.Add(sWire_l9);
            TopoShape prof1 = GlobalInstance.BrepTools.MakeWire(wire_gp1);
            TopoShape shellf1 = GlobalInstance.BrepTools.MakeFace(prof1);
            TopoShape prof2 = GlobalInstance.BrepTools.MakeWire(wire_gp2);
            TopoShape shellf2 = GlobalInstance.BrepTools.MakeFace(prof2);

            double zphi = 360.0 / z;
            Vector3 axy1 = new Vector3(0, 0, 1);
            Vector3 bxy2 = new Vector3(0, 0, 0);
            TopoShape revolshape1 = GlobalInstance.BrepTools.Revol(shellf1, bxy2, axy1, 360.0);
            TopoShape revolshape2 = GlobalInstance.BrepTools.Revol(shellf2, bxy2, axy1, 360.0);

            MatrixBuilder bdps = new MatrixBuilder();

            //接下来生产齿形。即按照上述提及的方法先去生产单个齿空坯，然后通过对单个齿空坯的切割获得单个的齿形
            TopoShapeGroup toothsurfs = new TopoShapeGroup();
            toothsurfs.Add(s1);
            toothsurfs.Add(s2);
            TopoShape wires_all = new TopoShape();
            wires_all =GlobalInstance.BrepTools.MakeCompound(toothsurfs);

            // Same tooth selection as in BevelGear3D: second largest piece by volume, first piece
            // when fewer than two exist.
            TopoShape cutshape1 = GlobalInstance.BrepTools.MakeSplit(revolshape1,wires_all);
            //MakeSplit工具得到的实际上是一个复合体，先把复合体转换成实体集，再对实体集进行求模运算。
            TopoExplor toppare1 = new TopoExplor();
            TopoShapeGroup solids1 = toppare1.ExplorSolids(cutshape1);
            int solidCount1 = solids1.Size();
            TopoShapeProperty properties1 = new TopoShapeProperty();
            List<double> numbers1 = new List<double>();

            for (int i = 0; i < solidCount1; i++)
            {
                properties1.SetShape(solids1.GetTopoShape(i));

                // Get the volume of each shape, add it to the list
                numbers1.Add(properties1.SolidVolume());
            }
            List<double> volumes1 = numbers1.ToList();
            // Sort the list in descending order
            numbers1.Sort((double x, double y) => { return y.CompareTo(x); });

            // The second largest number is the second item in the sorted list
            int jod1 =0;
            if (numbers1.Count >= 2)
            {
                double secondLargeNumber = numbers1[1];
                // Index is looked up in the unsorted volume list so it matches the order of solids1.
                jod1 = volumes1.FindIndex(x => Methods.CheckIfEquals(x, secondLargeNumber));
            }
            cutshape1 = solids1.GetTopoShape(jod1);
            //Build the teeth-group which contains single tooth.
             teethGroup = new TopoShapeGroup();
             singleToothGroup = new TopoShapeGroup();
             teethGroup.Add(cutshape1);
            TopoShapeGroup toothssurf = new TopoShapeGroup();
            toothssurf.Add(revolshape2);
            toothssurf.Add(cutshape1);
            // As in BevelGear3D, singleToothGroup aliases toothssurf and ends up with body plus
            // all teeth.
            singleToothGroup = toothssurf;

            for (double toothIndex = 1; toothIndex < z; toothIndex++)
            {
                Matrix4 mats = bdps.MakeRotation(zphi * toothIndex, axy1, bxy2);
                TopoShape cutshape1s = GlobalInstance.BrepTools.Transform(cutshape1, mats);
                toothssurf.Add(cutshape1s);
                teethGroup.Add(cutshape1s);
            }
            //final cutshape:the compounded geometry.
            TopoShape cutshapes = GlobalInstance.BrepTools.MakeCompound(toothssurf);
            // Same final turn as in BevelGear3D, from the middle cone module and z.
            double xzz = hfsxt_thta * z;
            double gf1x = dxiuxt * 180 / xzz / Math.PI;

            Matrix4 matss = bdps.MakeRotation(gf1x, axy1, bxy2);
            cutshapes = GlobalInstance.BrepTools.Transform(cutshapes, matss);
            return cutshapes;
        }
        // MENU:show TopoShape at specified point
        void pointToolStripMenuItem_Click(double x1, double y1, double z1)
        {
            // Point node.
            var point1 = new PointNode();
            // Shows a single marker at the given coordinates as a scene node; it takes
            // coordinates, not event arguments.
            point1.SetPoint(new Vector3(x1,y1,z1));

            // Point style.
            var ps = new PointStyle();
            // Plus-shaped marker of size 10; the style is attached before the node is shown.
            ps.SetMarker("plus");
            ps.SetPointSize(10);
            point1.SetPointStyle(ps);

            // Show.
                RenderView.ShowSceneNode(point1);
        }
    }
}
