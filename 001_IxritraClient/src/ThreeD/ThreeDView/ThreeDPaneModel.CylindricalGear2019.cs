/*
 * Builds a solid cylindrical gear, helical or spur (when the helix angle is zero), out of AnyCAD
 * surfaces. Each private builder samples a grid of points and turns it into one surface with
 * MakeSurfaceFromPoints. Along the gear axis the grid runs from height 0 to the face width b.
 * Every height step is turned about the axis by an angle that grows linearly with height, which
 * gives the helical sweep. The two public methods build one tooth's surfaces: two mirrored flanks,
 * the tip land, the root land, and optional rounding faces. They rotate the second flank across
 * the tooth thickness, copy the whole set around the axis z times, add the two end faces and sew
 * everything into a solid. SingleCylinderGear3D2019 returns that solid, while
 * SingleCylinderGear3D2019Modle also adds root rounding faces and sends the solid to RenderView.
 */
using System;
using System.Collections.Generic;
using AnyCAD.Platform;
using AnyCAD.Presentation;
using Ixritra.Client.Gui.Mvvm;

using Ixritra.Client.Global;


namespace Ixritra.Client.ThreeD.ThreeDView
{
    public sealed partial class ThreeDPaneModel : PaneModel<NoNeedParameters>
    {
        /// <summary>
        /// Takes angles in degrees, with an as the normal pressure angle and bety as the helix
        /// angle. When ra is above its threshold, ra is used as the radius of a rounding circle
        /// that touches the tip circle of diameter da. The result is the solid made from all tooth,
        /// root and end faces.
        /// </summary>
        public TopoShape SingleCylinderGear3D2019(double z, double mn, double an, double bety, double da, double df, double rf, double b, int direction, double xn, double ra)
        {
            #region "圆柱齿轮基本参数"

            var an2 = an * Math.PI / 180.0; //齿形角
            var bet = bety * Math.PI / 180.0; //螺旋角（弧度）
            // Transverse module and pitch diameter: with mn = 2, bety = 15 and z = 20, mtt ≈
            // 2.0706 and ppitch ≈ 41.41; with bety = 0 they reduce to mn and mn*z.
            var mtt = mn / Math.Cos(bet);
            var ppitch = mtt * z;
            // Transverse pressure angle from tan(at) = tan(an)/cos(bet); for an = 20 and bety = 0
            // it stays 20°.
            var abt = Math.Atan(Math.Tan(an2) / Math.Cos(bet)); //端面压力角（弧度）
            // When the tip is rounded, dax is the diameter where the flanks stop and the rounding
            // surface takes over; a radius at or below 0.00001 keeps the plain tip diameter.
            var dax = ra > 0.00001 ? Algorithm.Ratodx((int)z, mn, an, bety, ra, da) : da;
            //对于径向变位齿轮需要重新计算齿顶直径
            var md = 0.5 * Math.PI * mtt + 2 * xn * mn * Math.Tan(abt); //端面分度齿厚

            #endregion
            #region "齿形处理"

            // Converts the pitch-circle tooth thickness into a rotation angle in degrees, dividing
            // the arc by the pitch radius: mn = 2, z = 20, bety = 0 and xn = 0 give md = π, a
            // pitch radius of 20, and md2 = 9°, half of the 18° tooth spacing.
            var md2 = md / (0.5 * mtt * z) * 180 / Math.PI;

            var topoShapeGroup = new TopoShapeGroup();

            //屏幕上生成一个齿形
            //生成齿顶圆柱面
            var cylinderTop = Teethtopcicle3D2019(z, mn, an, bety, b, df, rf, ra, da, md, direction); //生成一个齿的顶部
            topoShapeGroup.Add(cylinderTop);

            //生成齿两侧面
            var toothEdge1 = TeethfaceofCylinderGear3D2019(-1, z, mn, an, bety, dax, df, rf, b, direction); //左侧面

            // The flanks are built with facei -1 and +1, which mirrors the profile angle. The +1
            // flank is then turned by md2 so it lies on the far side of the tooth thickness.
            var toothEdge2 = TeethfaceofCylinderGear3D2019(1, z, mn, an, bety, dax, df, rf, b, direction); //右侧面

            var mb = new MatrixBuilder();
            var uz = new Vector3(0, 0, 1);
            var ppoint = new Vector3(0, 0, 0);
            // MakeRotation is fed degrees here (md2 and deg are both converted to degrees), about
            // the z axis through the origin.
            var rm1 = mb.MakeRotation(md2, uz, ppoint);
            toothEdge2 = GlobalInstance.BrepTools.Transform(toothEdge2, rm1);

            topoShapeGroup.Add(toothEdge1);
            topoShapeGroup.Add(toothEdge2);

            //生成渐开线齿齿根部的齿廓部分
            var teethdftop = TeethDf3D2019(z, mn, an, bety, b, df, rf, md, direction);
            topoShapeGroup.Add(teethdftop);

            //生成渐开线齿齿顶部分
            var teethratop1 = new TopoShape();
            var teethratop2 = new TopoShape();
            // Tip rounding faces are built only above this threshold; otherwise teethratop1 and
            // teethratop2 stay empty shapes and are neither added nor copied.
            if (ra > 0.001)
            {
                teethratop1 = TeethRa3D2019(-1, z, mn, an, bety, b, df, rf, ra, da, direction);

                teethratop2 = TeethRa3D2019(1, z, mn, an, bety, b, df, rf, ra, da, direction);
                // The +1 rounding face gets the same md2 rotation as its flank, so each rounding
                // face meets the flank on its own side.
                teethratop2 = GlobalInstance.BrepTools.Transform(teethratop2, rm1);
                topoShapeGroup.Add(teethratop1);
                topoShapeGroup.Add(teethratop2);
            }

            //生成整个圆柱齿轮
            var deg = 360.0 / z;

            // The surfaces built above are tooth 0, so copies start at i = 1. With z = 20, deg =
            // 18 and the loop adds teeth at 18°, 36°, … 342°. Because z is a double, a fractional
            // z runs the loop up to the last integer below it.
            for (var i = 1; i < z; i++)
            {
                //平移出单个齿，且都被记录了下来
                var rm = mb.MakeRotation(deg * i, uz, ppoint);
                var oneTooth = GlobalInstance.BrepTools.Transform(cylinderTop, rm);

                if (ra > 0.001)
                {
                    var oneteethra1 = GlobalInstance.BrepTools.Transform(teethratop1, rm);
                    var oneteethra2 = GlobalInstance.BrepTools.Transform(teethratop2, rm);
                    topoShapeGroup.Add(oneteethra1);
                    topoShapeGroup.Add(oneteethra2);
                }

                var twoToothe1 = GlobalInstance.BrepTools.Transform(toothEdge1, rm);
                var twoToothe2 = GlobalInstance.BrepTools.Transform(toothEdge2, rm);
                var oneteethdftop = GlobalInstance.BrepTools.Transform(teethdftop, rm);
                topoShapeGroup.Add(oneTooth);
                topoShapeGroup.Add(twoToothe1);
                topoShapeGroup.Add(twoToothe2);
                topoShapeGroup.Add(oneteethdftop);
            }

            // The face made from the single-tooth wire closes one end of the gear. A copy turned
            // by the full helical twist and lifted by b closes the other end, so both ends match
            // the swept surfaces.
            var wire = SingleCylindricalGearWire(z, mn, an, bety, xn, da, df, rf, ra); //单个齿的线
            var face = GlobalInstance.BrepTools.MakeFace(wire); //单个齿的界面
            topoShapeGroup.Add(face);

            // Lead of the helix, π*ppitch/tan(bet). For a spur gear tan(bet) is 0, so diameter1
            // becomes +∞ and AA becomes 0, which means no twist.
            double diameter1 = (Math.PI * ppitch / Math.Tan(bet));
            // Twist in degrees over the face width. It equals the helix angle NN at k = b
            // converted to degrees: 2*b*tan(bet)/ppitch radians.
            var AA = (360.0 * (b) / diameter1);
            double R;
            // The same sign rule as in every surface builder: direction 1 twists one way, and any
            // other value twists the other way.
            if (direction == 1)
            {
                R = -1.0;
            }
            else
            {
                R = 1.0;
            }
            var rm2 = GlobalInstance.MatrixBuilder.MakeRotation(AA * R, uz, ppoint);
            var rm3 = mb.MakeTranslate(0, 0, b);
            // A rotation about z and a translation along z commute, so the order of the product
            // does not change the placed face.
            var rm4 = GlobalInstance.MatrixBuilder.Multiply(rm2, rm3);
            var oneposittion = GlobalInstance.BrepTools.Transform(face, rm4);
            topoShapeGroup.Add(oneposittion);

            #endregion

            // All faces, both original and copied, must join edge to edge for MakeSolid to close
            // the shell.
            return GlobalInstance.BrepTools.MakeSolid(topoShapeGroup);
        }
        /// <summary>
        /// Builds the root land at the constant diameter df, spanning the tooth space between
        /// neighbouring teeth and swept helically over the face width. The st argument is the
        /// pitch-circle tooth thickness md.
        /// </summary>
        private TopoShape TeethDf3D2019(double z, double mn, double an, double bety, double b, double df, double rf, double st, int direction)
        {
            var ronno = an * Math.PI / 180.0; //齿形角
            var bet = bety * Math.PI / 180.0; //螺旋角（弧度）
            var mtt = mn / Math.Cos(bet);
            var ppitch = mtt * z;
            const int layer1 = 100;
            const int layer2 = 3;
            double r;
            double R;
            if (direction == 1)
            {
                R = -1;
            }
            else
            {
                R = 1;
            }

            var topoLine = new List<Vector3>(); //线组

            // x1 is the negated profile angle that Trajectoryspot returns for diameter df, so it
            // marks where a flank meets the root circle.
            var x1 = -Algorithm.Trajectoryspot(z, mn, ronno, df, df, rf, bet);
            // (π*mtt - st) is the space width on the pitch circle, and dividing by the pitch
            // radius turns it into an angle. x2 is placed that far from the mirrored end, so the
            // land spans the whole gap.
            var x2 = -((Math.PI * mtt - st) / (0.5 * mtt * z)) - x1;

            // The outer loop gives 100 heights from 0 to b inclusive. The inner loop gives 3
            // angles at x2, their midpoint and x1.
            for (var i = 0; i < layer1; i++)
            {
                var k = i * b / (layer1 - 1);
                // Helix rotation in radians at height k: with bety = 15, ppitch ≈ 41.41 and k =
                // 10, NN ≈ 2*10*0.2679/41.41 ≈ 0.129 rad ≈ 7.4°. The sign comes from R.
                var NN = 2.0 * k * Math.Tan(bet) * R / ppitch;
                for (var j = 0; j < layer2; j++)
                {
                    var OO = x2 + j * (x1 - x2) / (layer2 - 1);
                    r = df;
                    var x = 0.5 * r * Math.Cos(OO + NN);
                    var y = 0.5 * r * Math.Sin(OO + NN);
                    topoLine.Add(new Vector3(x, y, k));
                }
            }

            // The counts follow the nesting of the loops, layer2 points per height step and layer1
            // height steps. Changing one loop bound without the matching argument breaks the grid.
            var face = GlobalInstance.BrepTools.MakeSurfaceFromPoints(topoLine, layer2, layer1);
            return face;
        }
        /// <summary>
        /// Builds the tip rounding surface for one side (facei -1 or +1). It runs from the flank
        /// end at diameter dax out to the tip circle, along a circle of radius ra whose centre lies
        /// 0.5*da - ra from the axis and so touches the tip circle.
        /// </summary>
        private TopoShape TeethRa3D2019(int facei, double z, double mn, double an, double bety, double b, double df,
            double rf, double ra, double da, int direction)
        {
            var dax = ra > 0.0001 ? Algorithm.Ratodx((int)z, mn, an, bety, ra, da) : da;
            //对于径向变位齿轮需要重新计算齿顶直径

            var ronno = an * Math.PI / 180.0; //齿形角
            var bet = bety * Math.PI / 180.0; //螺旋角（弧度）
            var mtt = mn / Math.Cos(bet);
            var ppitch = mtt * z;
            const int layer1 = 100;
            const int layer2 = 3;
            double r;
            double R;
            if (direction == 1)
            {
                R = -1;
            }
            else
            {
                R = 1;
            }

            var topoLine = new List<Vector3>();

            // Profile angle at dax, mirrored by facei, where the rounding meets the flank.
            var x1 = Algorithm.Trajectoryspot(z, mn, ronno, df, dax, rf, bet) * facei;
            // Law of cosines in the triangle with sides dax/2, the centre distance 0.5*da - ra,
            // and ra. an3 is the angle at the axis between the flank end point and the rounding
            // circle's centre.
            var an3 = Math.Acos(0.5 * (0.25 * dax * dax + (0.5 * da - ra) * (0.5 * da - ra) - ra * ra) /
                          (0.5 * dax * (0.5 * da - ra)));
            // The rounding spans an3 in polar angle, toward the tooth centre for either sign of
            // facei.
            var x2 = x1 - an3 * facei;
            for (var i = 0; i < layer1; i++)
            {
                var k = i * b / (layer1 - 1);
                var NN = 2.0 * k * Math.Tan(bet) * R / ppitch;

                for (var j = 0; j < layer2; j++)
                {
                    var OO = x2 + j * (x1 - x2) / (layer2 - 1);
                    var sita = 0.0;
                    // sita is measured from the line through the rounding centre: it is an3 at OO
                    // = x1 and 0 at OO = x2.
                    sita = an3 - Math.Abs(x1 - OO);
                    var x = (0.5 * da - ra) * Math.Cos(sita);
                    var y = (0.5 * da - ra) * Math.Sin(sita);
                    // Ray-circle intersection: along a ray at angle sita from the axis, the far
                    // hit on the rounding circle lies at c*cos(sita) + sqrt(ra² - (c*sin(sita))²),
                    // where c = 0.5*da - ra. At sita = 0 this is da/2, and at sita = an3 it is
                    // dax/2.
                    var lengthy = Math.Sqrt(ra * ra - y * y);
                    r = 2.0 * (x + lengthy);
                    var x111 = 0.5 * r * Math.Cos(OO + NN);
                    var y111 = 0.5 * r * Math.Sin(OO + NN);
                    topoLine.Add(new Vector3(x111, y111, k));
                }
            }

            var face = GlobalInstance.BrepTools.MakeSurfaceFromPoints(topoLine, layer2, layer1);
            return face;
        }
        /// <summary>
        /// Builds the tip land at the diameter da between the two tip rounding faces, swept
        /// helically like the other surfaces. Without rounding, a is 0 and the land spans the full
        /// tooth tip between the flanks.
        /// </summary>
        private TopoShape Teethtopcicle3D2019(double z, double mn, double an, double bety, double b, double df,
            double rf, double ra, double da, double st, int direction)
        {
            var dax = ra > 0.0001 ? Algorithm.Ratodx((int)z, mn, an, bety, ra, da) : da;
            //对于径向变位齿轮需要重新计算齿顶直径

            var ronno = an * Math.PI / 180.0; //齿形角
            var bet = bety * Math.PI / 180.0; //螺旋角（弧度）
            var mtt = mn / Math.Cos(bet);
            var ppitch = mtt * z;

            const int layer1 = 100;
            const int layer2 = 3;
            double r;

            double R;
            if (direction == 1)
            {
                R = -1;
            }
            else
            {
                R = 1;
            }

            var topoLine = new List<Vector3>(); //线组

            var x11 = -Algorithm.Trajectoryspot(z, mn, ronno, df, dax, rf, bet);
            // st over the pitch radius is the tooth thickness angle. x21 is the mirror end, so the
            // land is centred on the same tooth as the rotated +1 flank.
            var x21 = st / (0.5 * mtt * z) - x11;
            // Same law-of-cosines angle as in TeethRa3D2019. Each end of the land is pulled in by
            // a, so the land starts where the rounding reaches da.
            var a2 = 0.5 * (0.25 * dax * dax + (0.5 * da - ra) * (0.5 * da - ra) - ra * ra) /
                     (0.5 * dax * (0.5 * da - ra));

            // Rounding can push the cosine slightly above 1, and Math.Acos would then return NaN.
            // Clamping yields a = 0 instead.
            if (a2 > 1.0) a2 = 1.0;

            var a = Math.Acos(a2);
            var x2 = x21 - a;
            var x1 = x11 + a;

            for (var i = 0; i < layer1; i++)
            {
                var k = i * b / (layer1 - 1);
                var NN = 2.0 * k * Math.Tan(bet) * R / ppitch;
                for (var j = 0; j < layer2; j++)
                {
                    var OO = x2 + j * (x1 - x2) / (layer2 - 1);
                    r = da;

                    var x = 0.5 * r * Math.Cos(OO + NN);
                    var y = 0.5 * r * Math.Sin(OO + NN);
                    topoLine.Add(new Vector3(x, y, k));
                }
            }

            var face = GlobalInstance.BrepTools.MakeSurfaceFromPoints(topoLine, layer2, layer1);
            return face;
        }
        /// <summary>
        /// Builds one involute flank as a grid of diameter by height: diameters from df to the da
        /// argument, which callers pass as dax. Each point sits at the polar angle Trajectoryspot
        /// gives for its diameter, mirrored by facei and turned by the helix angle N.
        /// </summary>
        private TopoShape TeethfaceofCylinderGear3D2019(int facei, double z, double mn, double an, double bety,
            double da, double df,
            double rf, double b, int direction)
        {
            var ronno = an * Math.PI / 180.0;
            var bet = bety * Math.PI / 180.0;
            int layer1, layer2;
            // Flanks get a denser grid than the three-point lands: 100×100 points below module 10,
            // and 200×400 above it for larger teeth.
            if (mn < 10)
            {
                layer1 = 100;
                layer2 = 100;
            }
            else
            {
                layer1 = 200;
                layer2 = 400;
            }

            double r;

            var topoLine = new List<Vector3>(); //线组

            double R;
            if (direction == 1)
            {
                R = -1;
            }
            else
            {
                R = 1;
            }

            var ppitch = mn / Math.Cos(bet) * z;
            for (var i = 0; i < layer1; i++)
            {
                var k = i * b / (layer1 - 1);
                var N = 2.0 * k * Math.Tan(bet) * R / ppitch;
                for (var j = 0; j < layer2; j++)
                {
                    // j = 0 gives df and j = layer2 - 1 gives the da argument exactly, so the
                    // flank meets the root land and the tip rounding at their diameters.
                    r = df + j * (da - df) / (layer2 - 1);
                    var x00 = Algorithm.Trajectoryspot(z, mn, ronno, df, r, rf, bet) * facei + N; //极坐标角
                    var x = 0.5 * r * Math.Cos(x00);
                    var y = 0.5 * r * Math.Sin(x00);
                    topoLine.Add(new Vector3(x, y, k));
                }
            }

            var edge = GlobalInstance.BrepTools.MakeSurfaceFromPoints(topoLine, layer2, layer1);
            return edge;
        }
        /// <summary>
        /// Same construction as SingleCylinderGear3D2019, but it uses the
        /// CylindricalGearTrajectoryspot2019 profile and, when rf is set, adds root rounding faces
        /// between the flanks and the root land. The solid is shown in RenderView rather than
        /// returned.
        /// </summary>
        public void SingleCylinderGear3D2019Modle(double z, double mn, double an, double bety, double da, double df, double rf, double b, int direction, double xn, double ra)
        {
            var an2 = an * Math.PI / 180.0; //齿形角
            var bet = bety * Math.PI / 180.0; //螺旋角（弧度）
            var mtt = mn / Math.Cos(bet);
            var ppitch = mtt * z;
            var abt = Math.Atan(Math.Tan(an2) / Math.Cos(bet)); //端面压力角（弧度）
            var dax = ra > 0.00001 ? Algorithm.Ratodx((int)z, mn, an, bety, ra, da) : da;
            // Like dax at the tip: with root rounding, dfx is the diameter where the flank ends
            // and the root rounding begins. Otherwise it is df.
            var dfx = rf > 0.00001 ? Algorithm.Rftodx((int)z, mn, an, bety, rf, df) : df;
            var md = 0.5 * Math.PI * mtt + 2 * xn * mn * Math.Tan(abt); //端面分度齿厚
            var md2 = md / (0.5 * mtt * z) * 180 / Math.PI;

            var topoShapeGroup = new TopoShapeGroup();

            //屏幕上生成一个齿形
            //生成齿顶圆柱面
            var cylinderTop = Teethtopcicle3DModle2019(z, mn, an, bety, b, ra, da, md, direction); //生成一个齿的顶部
            topoShapeGroup.Add(cylinderTop);

            //生成两个侧面
            var toothEdge1 = TeethfaceofCylinderGear3DModle2019(-1, z, mn, an, bety, dax, dfx, b, direction); //左侧面

            // The flanks run only from dfx to dax, leaving room for both rounding surfaces.
            var toothEdge2 = TeethfaceofCylinderGear3DModle2019(1, z, mn, an, bety, dax, dfx, b, direction); //右侧面

            var mb = new MatrixBuilder();
            var uz = new Vector3(0, 0, 1);
            var ppoint = new Vector3(0, 0, 0);
            var rm1 = mb.MakeRotation(md2, uz, ppoint);
            toothEdge2 = GlobalInstance.BrepTools.Transform(toothEdge2, rm1);
            topoShapeGroup.Add(toothEdge1);
            topoShapeGroup.Add(toothEdge2);

            //生成渐开线齿沿齿根部的齿廓部分
            var teethdftop = TeethDf3DModle2019(z, mn, an, bety, b, df, rf, md, direction);
            topoShapeGroup.Add(teethdftop);


            //生成渐开线齿沿齿顶部的齿廓部分
            var teethratop1 = new TopoShape();
            var teethratop2 = new TopoShape();
            if (ra > 0.0001)
            {
                teethratop1 = TeethRa3DModle2019(-1, z, mn, an, bety, b, ra, da, direction);

                teethratop2 = TeethRa3DModle2019(1, z, mn, an, bety, b, ra, da, direction);

                teethratop2 = GlobalInstance.BrepTools.Transform(teethratop2, rm1);
                topoShapeGroup.Add(teethratop1);
                topoShapeGroup.Add(teethratop2);

            }

            //生成渐开线齿沿靠近根部厉根部齿面
            var teethrftop1 = new TopoShape();
            var teethrftop2 = new TopoShape();
            // Root rounding faces are made, rotated by md2 and copied only above this threshold.
            // The flank bounds use dfx whenever rf exceeds 0.00001.
            if (rf > 0.0001)
            {
                teethrftop1 = TeethRf3DModle2019(-1, z, mn, an, bety, b, rf, df, direction);
                teethrftop2 = TeethRf3DModle2019(1, z, mn, an, bety, b, rf, df, direction);

                teethrftop2 = GlobalInstance.BrepTools.Transform(teethrftop2, rm1);
                topoShapeGroup.Add(teethrftop1);
                topoShapeGroup.Add(teethrftop2);
            }


            // 360/z degrees between teeth; each copy turns every surface of tooth 0 by deg*i.
            var deg = 360.0 / z;

            for (var i = 1; i < z; i++)
            {
                //平移出单个齿，且都被记录了下来
                var rm = mb.MakeRotation(deg * i, uz, ppoint);
                var oneTooth = GlobalInstance.BrepTools.Transform(cylinderTop, rm);

                var onetoothe1 = GlobalInstance.BrepTools.Transform(toothEdge1, rm);
                var onetoothe2 = GlobalInstance.BrepTools.Transform(toothEdge2, rm);
                var oneteethdftop1 = GlobalInstance.BrepTools.Transform(teethdftop, rm);

                topoShapeGroup.Add(oneTooth);
                topoShapeGroup.Add(onetoothe1);
                topoShapeGroup.Add(onetoothe2);
                topoShapeGroup.Add(oneteethdftop1);
                if (ra > 0.0001)
                {
                    var oneteethra1 = GlobalInstance.BrepTools.Transform(teethratop1, rm);
                    var oneteethra2 = GlobalInstance.BrepTools.Transform(teethratop2, rm);
                    topoShapeGroup.Add(oneteethra1);
                    topoShapeGroup.Add(oneteethra2);
                }

                if (rf > 0.0001)
                {
                    var oneteethrf1 = GlobalInstance.BrepTools.Transform(teethrftop1, rm);
                    var oneteethrf2 = GlobalInstance.BrepTools.Transform(teethrftop2, rm);
                    topoShapeGroup.Add(oneteethrf1);
                    topoShapeGroup.Add(oneteethrf2);
                }
            }

            var wire = SingleCylindricalGearWireModle2019(z, mn, an, bety, xn, da, df, rf, ra); //单个齿的线
            var face = GlobalInstance.BrepTools.MakeFace(wire); //单个齿的界面
            topoShapeGroup.Add(face);

            double diameter1 = (Math.PI * ppitch / Math.Tan(bet));
            var AA = (360.0 * (b) / diameter1);
            double R;
            if (direction == 1)
            {
                R = -1;
            }
            else
            {
                R = 1;
            }
            var rm2 = GlobalInstance.MatrixBuilder.MakeRotation(AA * R, uz, ppoint);
            var rm3 = mb.MakeTranslate(0, 0, b);
            var rm4 = GlobalInstance.MatrixBuilder.Multiply(rm2, rm3);
            var oneposittion = GlobalInstance.BrepTools.Transform(face, rm4);
            topoShapeGroup.Add(oneposittion);

            // MakeSolid needs the full closed set of faces: flanks, lands, roundings for every
            // tooth, plus both end faces.
            var AnyCadFace = GlobalInstance.BrepTools.MakeSolid(topoShapeGroup);

            // ShapeId is incremented before use, so each call shows its solid under a new id.
            RenderView.ShowGeometry(AnyCadFace, ++ShapeId);
        }

        /// <summary>
        /// Tip land for the Modle path. rt plays the role of dax, and the angle ends come from
        /// CylindricalGearTrajectoryspot2019 at rt.
        /// </summary>
        private TopoShape Teethtopcicle3DModle2019(double z, double mn, double an, double bety, double b, double ra,
                                                                                                            double da, double st, int direction)
        {
            var rt = ra > 0.0001 ? Algorithm.Ratodx((int)z, mn, an, bety, ra, da) : da;
            var ronno = an * Math.PI / 180.0; //齿形角
            var bet = bety * Math.PI / 180.0; //螺旋角（弧度）
            var mtt = mn / Math.Cos(bet);
            var ppitch = mtt * z;

            const int layer1 = 100;
            const int layer2 = 3;
            double r;

            double R;
            if (direction == 1)
                R = -1;
            else
                R = 1;
            var topoLine = new List<Vector3>(); //线组

            var x11 = -Algorithm.CylindricalGearTrajectoryspot2019(z, mn, ronno, rt, bet);
            double x21 = st / (0.5 * mtt * z) - x11;
            // Law of cosines as in Teethtopcicle3D2019, clamped to 1 so Math.Acos never gets a
            // value above 1.
            var a2 = 0.5 * (0.25 * rt * rt + (0.5 * da - ra) * (0.5 * da - ra) - ra * ra) / (0.5 * rt * (0.5 * da - ra));
            if (a2 > 1.0) a2 = 1.0;
            var a = Math.Acos(a2);
            var x2 = x21 - a;
            var x1 = x11 + a;

            for (var i = 0; i < layer1; i++)
            {
                var k = i * b / (layer1 - 1);
                var nn = 2.0 * k * Math.Tan(bet) * R / ppitch;
                for (var j = 0; j < layer2; j++)
                {
                    var oo = x2 + j * (x1 - x2) / (layer2 - 1);
                    r = da;


                    var x = 0.5 * r * Math.Cos(oo + nn);
                    var y = 0.5 * r * Math.Sin(oo + nn);
                    topoLine.Add(new Vector3(x, y, k));
                }

            }

            var face = GlobalInstance.BrepTools.MakeSurfaceFromPoints(topoLine, layer2, layer1);
            return face;
        }

        /// <summary>
        /// Flank for the Modle path. Unlike TeethfaceofCylinderGear3D2019, the profile angle
        /// depends only on the sampled diameter r, without df or rf.
        /// </summary>
        private TopoShape TeethfaceofCylinderGear3DModle2019(int facei, double z, double mn, double an, double bety, double da, double df, double b, int direction)
        {
            var ronno = an * Math.PI / 180.0;
            var bet = bety * Math.PI / 180.0;
            int layer1, layer2;
            if (mn < 10)
            {
                layer1 = 100;
                layer2 = 100;
            }
            else
            {
                layer1 = 200;
                layer2 = 400;
            }
            double r;

            var topoLine = new List<Vector3>(); //线组

            double R;
            if (direction == 1)
                R = -1;
            else
                R = 1;
            var ppitch = mn / Math.Cos(bet) * z;
            for (var i = 0; i < layer1; i++)
            {
                var k = i * b / (layer1 - 1);
                var N = 2.0 * k * Math.Tan(bet) * R / ppitch;
                for (var j = 0; j < layer2; j++)
                {
                    r = df + j * (da - df) / (layer2 - 1);
                    var x00 = Algorithm.CylindricalGearTrajectoryspot2019(z, mn, ronno, r, bet) * facei + N; //极坐标角
                    var x = 0.5 * r * Math.Cos(x00);
                    var y = 0.5 * r * Math.Sin(x00);
                    topoLine.Add(new Vector3(x, y, k));
                }
            }
            var edge = GlobalInstance.BrepTools.MakeSurfaceFromPoints(topoLine, layer2, layer1);
            return edge;
        }

        /// <summary>
        /// Root land for the Modle path at diameter df. When rf is set, its ends are shortened to
        /// meet the root rounding faces.
        /// </summary>
        private TopoShape TeethDf3DModle2019(double z, double mn, double an, double bety, double b, double df, double rf, double st, int direction)
        {

            var dfx = rf>0.00001? Algorithm.Rftodx((int)z, mn, an, bety, rf, df):df;
            var ronno = an * Math.PI / 180.0; //齿形角
            var bet = bety * Math.PI / 180.0; //螺旋角（弧度）
            var mtt = mn / Math.Cos(bet);
            var ppitch = mtt * z;
            const int layer1 = 100;
            const int layer2 = 3;
            double r;
            double R;
            if (direction == 1)
            {
                R = -1;
            }
            else
            {
                R = 1;
            }

            var topoLine = new List<Vector3>();

            var x11 = -Algorithm.CylindricalGearTrajectoryspot2019(z, mn, ronno, dfx, bet);
            var x21 = -((Math.PI * mtt - st) / (0.5 * mtt * z)) - x11;
            // Triangle with sides dfx/2, the centre distance 0.5*df + rf and rf: the root rounding
            // circle lies outside the root circle and touches it. a is the angle at the axis
            // between the flank end and that centre.
            var a2 = 0.5 * (0.25 * dfx * dfx + (0.5 * df + rf) * (0.5 * df + rf) - rf * rf) / (0.5 * dfx * (0.5 * df + rf));
            if (a2 > 1.0) a2 = 1.0;
            var a = Math.Acos(a2);
            // Each end moves by a in the opposite sense from the tip land, because the root
            // rounding curves toward the gap rather than toward the tooth.
            var x2 = x21 + a;
            var x1 = x11 - a;

            for (var i = 0; i < layer1; i++)
            {
                var k = i * b / (layer1 - 1);
                var NN = 2.0 * k * Math.Tan(bet) * R / ppitch;
                for (var j = 0; j < layer2; j++)
                {
                    var OO = x2 + j * (x1 - x2) / (layer2 - 1);
                    r = df;
                    var x = 0.5 * r * Math.Cos(OO + NN);
                    var y = 0.5 * r * Math.Sin(OO + NN);
                    topoLine.Add(new Vector3(x, y, k));
                }
            }

            var face = GlobalInstance.BrepTools.MakeSurfaceFromPoints(topoLine, layer2, layer1);
            return face;
        }

        /// <summary>
        /// Tip rounding for the Modle path; the geometry matches TeethRa3D2019, with profile angles
        /// from CylindricalGearTrajectoryspot2019.
        /// </summary>
        private TopoShape TeethRa3DModle2019(int facei, double z, double mn, double an, double bety, double b, double ra, double da, int direction)
        {
            var dax = ra>0.0001? Algorithm.Ratodx((int)z, mn, an, bety, ra, da):da;
            var ronno = an * Math.PI / 180.0; //齿形角
            var bet = bety * Math.PI / 180.0; //螺旋角（弧度）
            var mtt = mn / Math.Cos(bet);
            var ppitch = mtt * z;
            const int layer1 = 100;
            const int layer2 = 3;
            double r;
            double R;
            if (direction == 1)
            {
                R = -1;
            }
            else
            {
                R = 1;
            }

            var topoLine = new List<Vector3>();

            var x1 = Algorithm.CylindricalGearTrajectoryspot2019(z, mn, ronno, dax, bet) *facei;
            var an3 = Math.Acos(0.5 * (0.25 * dax * dax + (0.5 * da - ra) * (0.5 * da - ra) - ra * ra) / (0.5 * dax * (0.5 * da - ra)));
            var x2 = x1 - an3 * facei;
            for (var i = 0; i < layer1; i++)
            {
                var k = i * b / (layer1 - 1);
                var NN = 2.0 * k * Math.Tan(bet) * R / ppitch;

                for (var j = 0; j < layer2; j++)
                {
                    var OO = x2 + j * (x1 - x2) / (layer2 - 1);

                    var sita = 0.0;
                    sita = an3 - Math.Abs(x1 - OO);
                    var x = (0.5 * da - ra) * Math.Cos(sita);
                    var y = (0.5 * da - ra) * Math.Sin(sita);
                    var lengthy = ra * ra - y * y;
                    // Math.Sqrt of a negative value returns NaN. When rounding makes ra² - y²
                    // slightly negative, it is clamped to 0 so the point lands on the tangent.
                    if (lengthy < 0) lengthy = 0;
                    var lengtx =Math.Sqrt(lengthy);
                    r = 2.0 * (x + lengtx);
                    var x111 = 0.5 * r * Math.Cos(OO + NN);
                    var y111 = 0.5 * r * Math.Sin(OO + NN);
                    topoLine.Add(new Vector3(x111, y111, k));
                }
            }

            var face = GlobalInstance.BrepTools.MakeSurfaceFromPoints(topoLine, layer2, layer1);
            return face;

        }
        /// <summary>
        /// Builds the root rounding surface for one side. It runs from the flank end at dfx down to
        /// the root circle, along a circle of radius rf centred 0.5*df + rf from the axis.
        /// </summary>
        private TopoShape TeethRf3DModle2019(int facei, double z, double mn, double an, double bety, double b, double rf, double df, int direction)
        {
            var dfx = rf > 0.00001 ? Algorithm.Rftodx((int)z, mn, an, bety, rf, df) : df;
            var ronno = an * Math.PI / 180.0; //齿形角
            var bet = bety * Math.PI / 180.0; //螺旋角（弧度）
            var mtt = mn / Math.Cos(bet);
            var ppitch = mtt * z;
            const int layer1 = 100;
            const int layer2 = 3;
            double r;
            double R;
            if (direction == 1)
            {
                R = -1;
            }
            else
            {
                R = 1;
            }

            var topoLine = new List<Vector3>();

            var x1 = Algorithm.CylindricalGearTrajectoryspot2019(z, mn, ronno, dfx, bet) * facei;
            // Angle at the axis between the flank end at dfx/2 and the rounding centre, by the law
            // of cosines.
            var an3 = Math.Acos(0.5 * (0.25 * dfx * dfx + (0.5 * df + rf) * (0.5 * df + rf) - rf * rf) / (0.5 * dfx * (0.5 * df + rf)));


            // Opposite sign from the tip rounding: the root rounding spans an3 away from the
            // tooth, into the gap.
            var x2 = x1 + an3 * facei;
            for (var i = 0; i < layer1; i++)
            {
                var k = i * b / (layer1 - 1);
                var NN = 2.0 * k * Math.Tan(bet) * R / ppitch;

                for (var j = 0; j < layer2; j++)
                {
                    var OO = x2 + j * (x1 - x2) / (layer2 - 1);

                    var sita = an3 - Math.Abs(x1 - OO);
                    var x = (0.5 * df + rf) * Math.Cos(sita);
                    var y = (0.5 * df + rf) * Math.Sin(sita);
                    var lengthy = rf * rf - y * y;
                    if (lengthy < 0) lengthy = 0;
                    var lengtx = Math.Sqrt(lengthy);
                    // Near intersection of the ray with the rounding circle, c*cos(sita) -
                    // sqrt(rf² - (c*sin(sita))²), where c = 0.5*df + rf. At sita = 0 this is df/2,
                    // and at sita = an3 it is dfx/2.
                    r = 2.0 * (x - lengtx);
                    var x111 = 0.5 * r * Math.Cos(OO + NN);
                    var y111 = 0.5 * r * Math.Sin(OO + NN);
                    topoLine.Add(new Vector3(x111, y111, k));
                }
            }

            var face = GlobalInstance.BrepTools.MakeSurfaceFromPoints(topoLine, layer2, layer1);
            return face;
        }
    }
}
