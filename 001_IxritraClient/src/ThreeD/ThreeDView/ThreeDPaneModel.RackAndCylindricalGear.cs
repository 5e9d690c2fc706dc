/*
 * Builds 3D models of cylindrical gears and racks with the AnyCAD BRep tools, shows them in the
 * render view, animates a gear–rack pair and writes STEP files. For a gear,
 * SingleCylindricalGearWire builds a closed planar tooth profile from flank point lists and arcs,
 * and SingleCylindricalGear3D extrudes it or sweeps it along a helix. Rack3D and RackSingleTeeth
 * build rack outlines the same way, and the Stpout methods pass the results to WriteStepFile. The
 * gear shown by SingleExternalCylindricalGear3DShow is kept in _gearshape1 for later export.
 * Rack_RenderTick runs once per frame and shares _lastAnimationAngle and _stopWatch between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnyCAD.Platform;
using AnyCAD.Presentation;
using Ixritra.Client.Global;
using Ixritra.Client.Gui.Mvvm;
using Point = AnyCAD.Platform.Vector3;
using Part = AnyCAD.Platform.TopoShape;
using Polygon3d = AnyCAD.Platform.Vector3List;
using Axis3d = AnyCAD.Platform.Vector3;
using Vector3d = AnyCAD.Platform.Vector3;
using CompoundPart = AnyCAD.Platform.TopoShapeGroup;

namespace Ixritra.Client.ThreeD.ThreeDView
{
    public sealed partial class ThreeDPaneModel : PaneModel<NoNeedParameters>
    {
        /// <summary>
        /// Per-frame step of the rack animation: turns _mObject1 about Z and slides _mObject2 along
        /// X by the matching arc length so the two move together without slip.
        /// </summary>
        private void Rack_RenderTick()
        {
            var k = _lastAnimationAngle + 10.0 * AnimationSpeed * _stopWatch.Elapsed.TotalSeconds;//rack velocity is 10 times of gear's 
            // k grows without bound. Rounding k/300 and flipping the sign for even n turns it into
            // a triangle wave with amplitude 150 and period 600. Traced: k=100 gives n=0, kb=100;
            // k=300 gives n=1, kb=0; k=449 gives n=1, kb=-149.
            var n = Math.Round(k / 300);
            var kb = n * 300.0 - k;
            // n can be negative once k is negative, so the parity test uses the absolute
            // remainder.
            if (Math.Abs(n % 2) < 1e-13)
            {
                kb = -kb;
            }
            // l2 treats kb as degrees and gives the arc length on a radius of half _d1. For
            // example, kb=90 and _d1=40 give l2 = -90·π·0.5·40/180 ≈ -31.4. The sign makes the
            // slide follow the rotation.
            var l2 = -kb * Math.PI * 0.5 * _d1 / 180;
            var I = new Vector3(0, 0, 1);
            var w = new Vector3(0, 0, 0);
            // The rotation axis is Z and it passes through the origin, which is where the gear
            // models in this file are centred.
            var rotmatrix = GlobalInstance.MatrixBuilder.MakeRotation(kb, I, w);
            var transmatrix = GlobalInstance.MatrixBuilder.MakeTranslate(l2, 0, 0);
            _mObject1.SetTransform(rotmatrix);
            _mObject2.SetTransform(transmatrix);
            RenderView.RequestDraw();
            // Storing k and restarting the stopwatch makes the next tick add only the time since
            // this frame, so speed changes apply from the current position.
            _lastAnimationAngle = k;
            _stopWatch.Restart();

        }
        /// <summary>
        /// Builds a rack with z teeth as one closed outline in the XY plane. The outline is
        /// extruded by b for a straight rack, or swept along a slanted line for a helical one.
        /// Angles arrive in degrees, and direction 1 tilts the sweep toward -X.
        /// </summary>
        private TopoShape Rack3D(int z,double mn,double an,double bety,double ha, double hf,double st2,double b,int direction)
        {
            
            var pi = Math.PI;
            bety = bety * pi / 180;
            an = an * pi / 180;
            // Converts the normal module and pressure angle to transverse values. The rack is laid
            // out in the transverse plane, which is the plane the sweep starts from.
            var mta = mn / Math.Cos(bety);
            var alphat = Math.Atan(Math.Tan(an)/Math.Cos(bety));
            // Gear Parameter
            var p = mta * z;
            // The pitch line lies at y = 0.5·p, half of mta·z, so it touches the pitch circle of a
            // z-tooth gear centred at the origin. Tip points sit ha below it (toward the gear) and
            // root points hf above it, and flanks lean by tan(alphat).
            var hxa = ha * Math.Tan(alphat);
            var yha = 0.5 * p - ha;
            var hxf = -hf * Math.Tan(alphat);
            var yhf = 0.5 * p + hf;
            // The right flank is the left flank mirrored about x = st2/2, so st2 sets the tooth
            // width at the pitch line.
            var hxar = st2 - ha * Math.Tan(alphat);
            var yhar = 0.5 * p - ha;
            var hxfr = st2 + hf * Math.Tan(alphat);
            var yfhr = 0.5 * p + hf;
            // h is the transverse circular pitch. The z teeth therefore span z·π·mta, the length
            // of the matching gear's pitch circle.
            var h = mta * Math.PI;
            var toposhapewire = new TopoShapeGroup();
            //Draw gear
            var point1 = new Point(hxf, yhf + 2*mta, 0);
            // Left end of the outline: a line from the first root point to a back edge 2·mta
            // beyond the root.
            var line1 = GlobalInstance.BrepTools.MakeLine(new Point(hxf, yhf, 0), point1);
            toposhapewire.Add(line1);
            // Each pass adds the left flank, the tip land, the right flank, and the root land up
            // to the next tooth's left root point. After the loop hxf is the root point where an
            // extra tooth would start.
            for (var i=0;i<z;i++)
            {
                var pt1 = new Point(hxa, yha, 0);
                var pt2 = new Point(hxf, yhf, 0);
                var pt3 = new Point(hxar, yhar, 0);
                var pt4 = new Point(hxfr, yfhr, 0);
                var line2 = GlobalInstance.BrepTools.MakeLine(pt1,pt2);
                var line3 = GlobalInstance.BrepTools.MakeLine(pt1,pt3);
                var line4 = GlobalInstance.BrepTools.MakeLine(pt3,pt4);
                // hxa and hxf are advanced before line5 is made, because the root land must end at
                // the next tooth's root point.
                hxa+=h;
                hxf += h;
                var line5 = GlobalInstance.BrepTools.MakeLine(new Point(hxf,yhf,0),pt4);
                hxar+=h;
                hxfr+=h;
                toposhapewire.Add(line2);
                toposhapewire.Add(line3);
                toposhapewire.Add(line5);
                toposhapewire.Add(line4);
            }
            // The right end edge and the back edge close the outline, which MakeWire needs before
            // MakeFace or Sweep can use it.
            var point6 = new Point(hxf, yhf + 2 * mta, 0);
            var line6 = GlobalInstance.BrepTools.MakeLine(new Point(hxf, yhf, 0), point6);
            toposhapewire.Add(line6);
            toposhapewire.Add(GlobalInstance.BrepTools.MakeLine(point6, point1));
            var wire = GlobalInstance.BrepTools.MakeWire(toposhapewire);
            double ratate;
            if (direction==1)
            {
                ratate = -1;
            }
            else
            {
                ratate = 1;
            }

            var axis3D = new Axis3d(0, 0, 1);
            TopoShape xg;
            // bety is in radians by now, so this is the zero test for a straight rack.
            if (Methods.CheckIfEquals(bety, 0)) { 
                var face = GlobalInstance.BrepTools.MakeFace(wire);
                xg = GlobalInstance.BrepTools.Extrude(face, b, axis3D);
            }
            else
            {
                // The sweep path starts on the pitch line at the middle of the first tooth and
                // shifts by tan(bety)·b over the face width. For example, 15° and b=20 give a
                // shift of about 5.36.
                var point11 = new Point(0.5 * st2, 0.5 * p, 0);
                var point12 = new Point(0.5 * st2+ Math.Tan(bety) * b *ratate, 0.5 * p, b);
                var line11 = GlobalInstance.BrepTools.MakeLine(point11, point12);
                xg = GlobalInstance.BrepTools.Sweep(wire, line11, true);
            }

            return xg;
        }


        /// <summary>
        /// Same outline and extrude/sweep steps as Rack3D, but for one tooth: the flanks of one
        /// tooth and the root land to the next root point, one pitch h long, closed by end and back
        /// edges.
        /// </summary>
        private TopoShape RackSingleTeeth(int z, double mn, double an, double bety, double ha, double hf, double st2, double b, int direction)
        {
            var pi = Math.PI;
            bety = bety * pi / 180;
            an = an * pi / 180;
            var mta = mn / Math.Cos(bety);
            var alphat = Math.Atan(Math.Tan(an) / Math.Cos(bety));
            // Gear Parameter
            var p = mta * z;
            var hxa = ha * Math.Tan(alphat);
            var yha = 0.5 * p - ha;
            var hxf = -hf * Math.Tan(alphat);
            var yhf = 0.5 * p + hf;
            var hxar = st2 - ha * Math.Tan(alphat);
            var yhar = 0.5 * p - ha;
            var hxfr = st2 + hf * Math.Tan(alphat);
            var yfhr = 0.5 * p + hf;
            var h = mta * Math.PI;
            var toposhapewire = new TopoShapeGroup();
            //Draw gear
            var point1 = new Point(hxf, yhf + 2 * mta, 0);
            var line1 = GlobalInstance.BrepTools.MakeLine(new Point(hxf, yhf, 0), point1);
            toposhapewire.Add(line1);
            var pt1 = new Point(hxa, yha, 0);
            var pt2 = new Point(hxf, yhf, 0);
            var pt3 = new Point(hxar, yhar, 0);
            var pt4 = new Point(hxfr, yfhr, 0);
            var line2 = GlobalInstance.BrepTools.MakeLine(pt1, pt2);
            var line3 = GlobalInstance.BrepTools.MakeLine(pt1, pt3);
            var line4 = GlobalInstance.BrepTools.MakeLine(pt3, pt4);
            // Only hxf is advanced, because the single root land has to end one pitch further on.
            hxf += h;
            var line5 = GlobalInstance.BrepTools.MakeLine(new Point(hxf, yhf, 0), pt4);
            toposhapewire.Add(line2);
            toposhapewire.Add(line3);
            toposhapewire.Add(line5);
            toposhapewire.Add(line4);
            var point6 = new Point(hxf, yhf + 2 * mta, 0);
            var line6 = GlobalInstance.BrepTools.MakeLine(new Point(hxf, yhf, 0), point6);
            toposhapewire.Add(line6);
            toposhapewire.Add(GlobalInstance.BrepTools.MakeLine(point6, point1));
            var wire = GlobalInstance.BrepTools.MakeWire(toposhapewire);
            double ratate;
            if (direction == 1)
            {
                ratate = -1;
            }
            else
            {
                ratate = 1;
            }

            var axis3D = new Axis3d(0, 0, 1);
            TopoShape xg;
            if (Methods.CheckIfEquals(bety, 0))
            {
                var face = GlobalInstance.BrepTools.MakeFace(wire);
                xg = GlobalInstance.BrepTools.Extrude(face, b, axis3D);
            }
            else
            {
                var point11 = new Point(0.5 * st2, 0.5 * p, 0);
                var point12 = new Point(0.5 * st2 + Math.Tan(bety) * b * ratate, 0.5 * p, b);
                var line11 = GlobalInstance.BrepTools.MakeLine(point11, point12);
                xg = GlobalInstance.BrepTools.Sweep(wire, line11, true);
            }

            return xg;
        }

        /// <summary>
        /// Exports one gear tooth and one rack tooth with matching module, angles, tooth count and
        /// width together in a single STEP file.
        /// </summary>
        private void RackSingleTeethStpout(int z1,double mn, double an, double bety, int direction,int direction2,double xn1, double b1, double da1, double df1, double rf1, double ha, double hf, double st2,string path)
        {
            // Output Stp file
            var gear = SingleCylindricalGearSigleTeeth(z1, mn, an, bety, direction, xn1, b1, da1, df1, rf1);
            var rack = RackSingleTeeth(z1, mn, an, bety, ha, hf, st2,b1,direction2);
            var p1 = GlobalInstance.BrepTools.MakeCompound(gear);
            var axis3D = new Axis3d(0, 0, 1);
            var point3D = new Point(0, 0, 0);
            var matrixBuilder = new MatrixBuilder();
            // The gear's tooth is built near the +X axis. A 90-unit turn about Z through the
            // origin moves it toward +Y, the side where the rack's pitch line lies.
            var matrix =matrixBuilder.MakeRotation(90,axis3D,point3D);
            var boolresult = GlobalInstance.BrepTools.Transform(p1, matrix);
            var toposhapecompound = new CompoundPart();
            toposhapecompound.Add(boolresult);
            toposhapecompound.Add(rack);
            var resultshape = GlobalInstance.BrepTools.MakeCompound(toposhapecompound);
            WriteStepFile(resultshape, path);
        }
        //assembly pictures
        private void RackStpout(string path)
        {
            // Joins whatever gear shapes are stored in _gearshape1 and _gearshape2 into one
            // compound for the assembly STEP file.
            var toposhapecompound = new CompoundPart();
            toposhapecompound.Add(_gearshape1);
            toposhapecompound.Add(_gearshape2);
            var resultshape = GlobalInstance.BrepTools.MakeCompound(toposhapecompound);
            
            WriteStepFile(resultshape, path);

        }
        /// <summary>
        /// Shows a plus-shaped marker of size 10 at the given point, as its own scene node.
        /// </summary>
        private void Addpoint(double x0,double y0,double z0)
        {
            var point = new PointNode();
            point.SetPoint(new AnyCAD.Platform.Vector3(x0, y0, z0));
            var pointstyle = new PointStyle();
            pointstyle.SetMarker("plus");
            pointstyle.SetPointSize(10f);
            point.SetPointStyle(pointstyle);
            RenderView.ShowSceneNode(point);
        }
        
        /// <summary>
        /// Gives the node a face style with the given colour and transparency level, and turns
        /// transparency on.
        /// </summary>
        private void SetGearTransparent(SceneNode node ,ColorValue colorValue,float transparecy)
        {
            FaceStyle Facestyle = new FaceStyle();
            Facestyle.SetColor(colorValue);
            Facestyle.SetTransparecy(transparecy);
            Facestyle.SetTransparent(true);
            node.SetFaceStyle(Facestyle);
        }
        //single side gear
        private TopoShape SingleCylindricalGear3D(int z1, double mn, double an, double bety, int direction, double xn, double b, double da, double df, double rf)
        {
            // r0 is mn/cos(β)·z1, the transverse pitch diameter. Half of it is used as the radius
            // of the helix spine.
            var bethat = bety * Math.PI / 180;
            var r0 = mn / Math.Cos(bethat) * z1;
            var toposhapes = new List<Point>();
            double symbol;
            if (direction == 1)
            {
                symbol = -1;
            }
            else
            {
                symbol = 1;
            }
            var axis3D = new Axis3d(0, 0, 1);
            // Dividing b by 99 gives 100 spine points, from z=0 up to exactly z=b at i=99.
            var s = b / 99;
            for (var i = 0; i < 100; i++)
            {
                var j = s * i;
                // The twist angle is the axial height times tan(β), divided by the pitch radius.
                // For example, β=20°, b=30 and r0=60 give 30·tan20°/30 ≈ 0.364 rad at the top
                // face. direction 1 reverses the hand.
                var k = 2 * j * Math.Tan(bethat) * symbol / r0;
                var x = 0.5 * r0 * Math.Cos(k);
                var y = 0.5 * r0 * Math.Sin(k);
                toposhapes.Add(new Point(x, y, j));
            }
            var spline  = GlobalInstance.BrepTools.MakeSpline(toposhapes);
            // Passing ra=0 builds the profile without tip rounding, with a1 equal to da.
            var bottomwire = SingleCylindricalGearWire(z1, mn, an, bety, xn, da, df, rf, 0.0000);
            TopoShape xg;
            // bety is still in degrees here. Zero extrudes a spur gear; any other value sweeps the
            // profile along the helical spine.
            if (Methods.CheckIfEquals(bety, 0))
            {
                var bottomface = GlobalInstance.BrepTools.MakeFace(bottomwire);
                xg = GlobalInstance.BrepTools.Extrude(bottomface, b, axis3D);
            }
            else
            {
                xg = GlobalInstance.BrepTools.Sweep(bottomwire, spline, true);
            }
            
            return xg;
        }
        /// <summary>
        /// Builds one tooth between two flank surfaces, then a core cylinder, and returns both as a
        /// compound. The flank surfaces are point grids sampled over diameter and height, thickened
        /// into thin slabs, and used to split a ring-shaped blank.
        /// </summary>
        private CompoundPart SingleCylindricalGearSigleTeeth(int z1, double mn, double an, double bety, int direction, double xn, double b1, double da, double df, double rf)
        {
            //相关参数计算
            var tstart = -0.01;
            // The height range overshoots both faces by 0.01 so the flank slabs pass fully through
            // the blank.
            var tend = b1 + 0.01;
            var p = Math.PI;
            // lmd is the slab thickness and overshoot margin, 0.0002·mn but never below 0.001. For
            // example, mn=3 gives 0.0006, which is raised to 0.001.
            var lmd = 0.0002 * mn;
            if (lmd<0.001)
            {
                lmd = 0.001;
            }
            // Lowering df and raising the starting diameter by lmd makes the flank surfaces reach
            // past both the root and the tip.
            df -= lmd;
            var yf = da + lmd;
            var bethat = bety * p / 180;
            var alphat = an * p / 180;
            var mta = mn / Math.Cos(bethat);
            var alpha = Math.Atan(Math.Tan(alphat) / Math.Cos(bethat));
            // Named rb but equal to the transverse pitch diameter. thetat divides sa by half of
            // it, turning the tooth arc width sa into an angle.
            var rb = mta * z1;
            var sa = 0.5 * p * mta + 2 * xn * mn * Math.Tan(alpha);
            var thetat = 2 * sa / rb;
            var spts1 = new List<Point>();
            var spts2 = new List<Point>();
            var i = 0;
            double symbol1;
            if (direction == 1)
            {
                symbol1 = -1;
            }
            else
            {
                symbol1 = 1;
            }
            var t = tstart;
            var j = 0;
            var j1 = 0;
            // The outer loop walks the diameter yf down from da+lmd to the lowered df. Each row
            // holds one inner sweep of t over the face width, in 20 steps clamped to tend. The
            // flag i ends each loop after the clamped end value has been added.
            while (yf >= df && i == 0)
            {
                var trajctoryspot = Algorithm.Trajectoryspot(z1, mn, alphat, df, yf, rf, bethat);
                j = 0;
                while (t <= tend && i == 0)
                {
                    // Same helical twist as the spine in SingleCylindricalGear3D. The two flanks
                    // sit at ±trajctoryspot around this angle, with the second one offset by the
                    // tooth angle thetat.
                    var k = 2 * t * Math.Tan(bethat) * symbol1 / rb;
                    var theta = -trajctoryspot + k;
                    var theta1 = trajctoryspot + k + thetat;
                    var x = 0.5 * yf * Math.Cos(theta);
                    var y = 0.5 * yf * Math.Sin(theta);
                    spts1.Add(new Point(x, y, t));
                    var x1 = 0.5 * yf * Math.Cos(theta1);
                    var y1 = 0.5 * yf * Math.Sin(theta1);
                    spts2.Add(new Point(x1, y1, t));
                    // The point at tend is added before the flag is set, so each row ends exactly
                    // on tend.
                    if (Methods.CheckIfEquals(t, tend))
                    {
                        i = 1;
                    }
                    t += (tend - tstart) / 20;
                    j++;
                    if (t >= tend)
                    {
                        t = tend;
                    }
                }
                t = tstart;
                i = 0;
                // The row at df is sampled before the flag stops the outer loop.
                if (Methods.CheckIfEquals(yf, df))
                {
                    i = 1;
                }
                // The step uses the lowered df, so there are roughly 2000 rows. The clamp makes
                // the last row lie exactly at df.
                yf -= (da - df) / 2000;
                j1++;
                if (yf <= df)
                {
                    yf = df;
                }
            }
            // j is reset for each row, so it holds the per-row point count of the last row. j1
            // counts rows. Every row has the same length, so together they describe the grid
            // shape.
            var surface1 = GlobalInstance.BrepTools.MakeSurfaceFromPoints(spts1, j, j1);
            var surface2 = GlobalInstance.BrepTools.MakeSurfaceFromPoints(spts2, j, j1);
            // The two surfaces are thickened by half of lmd on opposite sides. This gives thin
            // solids that can act as cutting tools.
            var xg1 = GlobalInstance.BrepTools.MakeThicken(surface1, -lmd * 0.5, 0);
            var xg2 = GlobalInstance.BrepTools.MakeThicken(surface2, lmd * 0.5, 0);
            //保证齿坯生成的完全
            var axis3D=new Axis3d(0,0,1);
            var point3D=new Point(0,0,0);
            // The blank is a ring from just above the root circle to the tip circle, with height
            // b1.
            var gearblank = GlobalInstance.BrepTools.MakeCylinder(point3D, axis3D, 0.5*da, b1, 360);
            var gearblank1 = GlobalInstance.BrepTools.MakeCylinder(point3D, axis3D, 0.5 * df+0.25*lmd, b1, 360);
            var gear1 = GlobalInstance.BrepTools.BooleanCut(gearblank, gearblank1);
            var toposhapeGroup = new CompoundPart();
            
            toposhapeGroup.Add(xg1);
            
            toposhapeGroup.Add(xg2);
            
            var toposhape = GlobalInstance.BrepTools.MakeCompound(toposhapeGroup);
            // Splitting the ring with the two flank slabs cuts it into separate solids. Their
            // volumes are then compared.
            var toposhapestp = GlobalInstance.BrepTools.MakeSplit(gear1,  toposhape);
            var testtoposhapegroup = new TopoExplor().ExplorSolids(toposhapestp);
            var num = testtoposhapegroup.Size();
            var toposhapeproperty=new TopoShapeProperty();
            var volumelist=new List<double>();
            for (var i1 = 0;i1<num;i1++)
            {
                toposhapeproperty.SetShape(testtoposhapegroup.GetTopoShape(i1));
                volumelist.Add(toposhapeproperty.SolidVolume());
            }
            var volumelist1=volumelist.ToList();
            // The sort is descending and runs on a copy of the list. FindIndex on the unsorted
            // list maps the second-largest volume back to its solid index, and with equal volumes
            // it takes the first match.
            volumelist.Sort((x, y) => y.CompareTo(x));
            var num2 = 0;
            if (volumelist.Count>=2)
            {
                var secondLargeNumber = volumelist[1];
                num2 = volumelist1.FindIndex(x => Methods.CheckIfEquals(x,secondLargeNumber));
            }
            // With fewer than two solids, num2 stays 0 and the only solid is used.
            toposhapestp = testtoposhapegroup.GetTopoShape(num2);
            // The core cylinder reaches slightly past the ring's inner radius of 0.5·df+0.25·lmd,
            // so the tooth stands on a solid core.
            var shaft = GlobalInstance.BrepTools.MakeCylinder(point3D, axis3D, 0.5 * df + 0.5 * lmd, b1, 360);
            var compound = new CompoundPart();
            compound.Add(shaft);
            compound.Add(toposhapestp);
            return compound;
        }
        //展示齿廓stp
        private void SingleCylindricalGearSingleTeethStpout(int z1, double mn, double an, double bety, int direction, double xn, double b, double da, double df, double rf,string path)
        {
            // Output Stp file
            var gear = SingleCylindricalGearSigleTeeth(z1, mn, an, bety, direction, xn, b, da, df, rf);
            // Writes one gear tooth, built with the same parameters, to the given STEP file.
            WriteStepFile(gear, path);
        }
        /// <summary>
        /// Exports the shape stored by SingleExternalCylindricalGear3DShow. It depends on that
        /// method having run first.
        /// </summary>
        private void SingleCylindricalGearStpout(string path)
        {
            WriteStepFile(_gearshape1, path);
        }
        //产范成轮廓
        private TopoShape SingleCylindricalGearWire(double z1, double mn, double an, double bety, double xn, double da, double df, double rf,double ra)
        {
            // a1 is the diameter where the flank stops. With tip rounding (ra>0) it comes from
            // Algorithm.Ratodx; otherwise it is the tip diameter da.
            var z11 = (int)z1;
            var a1 = ra>0?Algorithm.Ratodx(z11, mn, an, bety, ra, da):da;
            var df1 = df;
            var yf = df1;
            var bethat = bety * Math.PI / 180;
            var alphat = an * Math.PI / 180;
            var mta = mn / Math.Cos(bethat);
            var alpha = Math.Atan(Math.Tan(alphat) / Math.Cos(bethat));
            var rb = mta * z1;
            // Same tooth angle as in SingleCylindricalGearSigleTeeth, except the profile-shift
            // term is subtracted here.
            var sa = 0.5 * Math.PI * mta - 2 * xn * mn * Math.Tan(alpha);
            var thetat = 2 * sa / rb;
            var i = 0;
            var pstart=new Point(0,0,0);
            var pend=new Point(0,0,0);
            var pmid=new Point(0,0,0);
            // per is the angular pitch. All points are placed at height h1, which stays 0, so the
            // profile lies in the plane z=0.
            var per = 2 * Math.PI / z1;
            var yaxis=new Point(0,0,1);
            var centrepoint=new Point(0,0,0);
            var h1 = 0.0;
            var wiregroup=new TopoShapeGroup();
            var pointlist=new List<Point>();
            // Samples the first flank from df1 to a1 in 199 steps, 200 points in all, at angle
            // -trajctoryspot on radius yf/2. Its root point becomes pmid and its tip point becomes
            // pstart.
            while (i == 0)
            {
                var trajctoryspot = Algorithm.Trajectoryspot(z1, mn, alphat, df1, yf, rf, bethat);
                var h0 = h1;

                var theta = -trajctoryspot;
                var x00 = 0.5 * yf * Math.Cos(theta);
                var y00 = 0.5 * yf * Math.Sin(theta);
                pointlist.Add(new Point(x00,y00,h0));
                if (Methods.CheckIfEquals(yf, df1))
                {
                    pmid = new Point(x00, y00, h0);
                }

                if (Methods.CheckIfEquals(yf, a1))
                {
                    var xpoint = 0.0;
                    var ypoint = 0.0;
                    if (ra > 0)
                    {
                        // Law of cosines in the triangle formed by the gear centre, the rounding
                        // arc centre at distance 0.5·da−ra, and the flank tip at radius yf/2. It
                        // gives the angle the rounding spans, which is then stepped in tenths to
                        // add 9 points.
                        var xtheta = Math.Acos(((0.5*da-ra)*(0.5 * da - ra)+0.25*yf*yf-ra*ra)/((0.5*da-ra)*yf));
                        var theta1 = theta;
                        for (var i1 = 1;i1<10;i1++)
                        {
                            theta1 += 0.1 * xtheta;
                            var arcyf = Algorithm.Arcmiddlepoint((10-i1) * 0.1 * xtheta, ra, da, yf);
                            xpoint = 0.5*arcyf*Math.Cos(theta1);
                            ypoint = 0.5 * arcyf * Math.Sin(theta1);
                            pointlist.Add(new Point(xpoint, ypoint, h0));
                        }

                    }

                    // pstart is the last rounding point, or the bare flank tip when ra is zero. It
                    // is used to close the outline after the last tooth.
                    pstart = Methods.CheckIfEquals(ra, 0) ? new Point(x00, y00, h0) : new Point(xpoint, ypoint, h0);
                }
                if (Methods.CheckIfEquals(yf, a1))
                {
                    i = 1;
                }
                yf += (a1-df1)/199;
                if (yf>=a1)
                {
                    yf = a1;
                }
            }
            var wirespline = GlobalInstance.BrepTools.MakeSpline(pointlist);
            wiregroup.Add(wirespline);


            TopoShape curvelineartc=null;
            TopoShape curvelineatip=null;
            // For each k, pointlist2 samples a flank at -per·k+trajctoryspot-thetat, and
            // pointlist1 samples the mirror flank at -per·(k+1)-trajctoryspot. Root arcs and tip
            // arcs centred on the origin join the flank ends.
            for (var k = 0; k < z1; k++)
            {
                var pointlist1=new List<Point>();
                var pointlist2=new List<Point>();
                i = 0;
                yf = df1;
                while (i==0)
                {
                    var trajctoryspot = Algorithm.Trajectoryspot(z1, mn, alphat, df1, yf, rf, bethat);
                    var h0 = h1;
                    var theta = -trajctoryspot - per * (k + 1);
                    var theta1 = -per * k + trajctoryspot - thetat;
                    var x00= 0.5 * yf * Math.Cos(theta);
                    var y00 = 0.5 * yf * Math.Sin(theta);
                    var xx00 = 0.5 * yf * Math.Cos(theta1);
                    var yy00 = 0.5 * yf * Math.Sin(theta1);
                    pointlist2.Add(new Point(xx00, yy00, h0));
                    pointlist1.Add(new Point(x00, y00, h0));
                    // The root arc runs from this pass's pointlist2 root to the pointlist1 root of
                    // the previous pass, which is the first flank when k=0. pmid then moves on for
                    // the next pass.
                    if (Methods.CheckIfEquals(yf, df1))
                    {
                        var rootstart = new Point(xx00, yy00, h0);
                        curvelineartc = GlobalInstance.BrepTools.MakeArc(rootstart,pmid,centrepoint,yaxis);
                        pmid = new Point(x00,y00,h0);
                    }

                    if (Methods.CheckIfEquals(yf, a1))
                    {
                        var endPoint = new Point(0, 0, h0);
                        var endPoint1 = new Point(0, 0, h0);
                        // The rounding points step in opposite angular directions on the two
                        // flanks, so each flank curls toward its own tip arc.
                        if (ra > 0)
                        {
                            var xtheta = Math.Acos(((0.5 * da - ra) * (0.5 * da - ra) + 0.25 * yf * yf - ra * ra) / ((0.5 * da - ra) * yf));
                            var theta2 = theta;
                            var theta3 = theta1;
                            var xpoint = 0.0;
                            var ypoint = 0.0;
                            var xxpoint = 0.0;
                            var yypoint = 0.0;
                            for (var i1 = 1; i1 < 10; i1++)
                            {
                                theta2 += 0.1 * xtheta;
                                theta3 -= 0.1 * xtheta;
                                var arcyf = Algorithm.Arcmiddlepoint((10 - i1) * 0.1 * xtheta, ra, da, yf);
                                xpoint = 0.5 * arcyf * Math.Cos(theta2);
                                ypoint = 0.5 * arcyf * Math.Sin(theta2);
                                xxpoint = 0.5 * arcyf * Math.Cos(theta3);
                                yypoint = 0.5 * arcyf * Math.Sin(theta3);
                                pointlist2.Add(new Point(xxpoint, yypoint, h0));
                                pointlist1.Add(new Point(xpoint, ypoint, h0));
                            }

                            endPoint = new Point(xxpoint,yypoint,h0);
                            endPoint1 = new Point(xpoint,ypoint,h0);
                        }
                        pend = Methods.CheckIfEquals(ra, 0) ? new Point(xx00, yy00, h0) : endPoint;

                        var pend1 = Methods.CheckIfEquals(ra, 0) ? new Point(x00, y00, h0) : endPoint1;
                        // The tip arc joins the ends of this pass's two flanks. That is the
                        // rounding ends when ra>0, or the bare flank tips otherwise.
                        curvelineatip = GlobalInstance.BrepTools.MakeArc(pend1,pend,centrepoint,yaxis);
                        i = 1;
                    }

                    yf += (a1 - df1) / 199;
                    if (yf >= a1)
                    {
                        yf = a1;
                    }
                }
                
                var wiretipspline = GlobalInstance.BrepTools.MakeSpline(pointlist2);
                var wirerootspline = GlobalInstance.BrepTools.MakeSpline(pointlist1);
                wiregroup.Add(curvelineartc);
                wiregroup.Add(wiretipspline);
                // On the last pass, pointlist1 lies at -2π−trajctoryspot, the same place as the
                // first flank. So that spline is left out, and the tip arc goes to pstart instead,
                // closing the loop.
                if (k<(z1-1))
                {
                    wiregroup.Add(curvelineatip);
                    wiregroup.Add(wirerootspline);
                }
                else
                {
                    curvelineatip = GlobalInstance.BrepTools.MakeArc(pstart,pend,centrepoint,yaxis);
                    wiregroup.Add(curvelineatip);
                }

            }
            // The wire takes the first flank, z root arcs, z pointlist2 flanks, z tip arcs and z−1
            // pointlist1 flanks. MakeWire receives them in the order they were added.
            return GlobalInstance.BrepTools.MakeWire(wiregroup);
        }
        /// <summary>
        /// Stops any running animation and clears the scene. Then it shows the new gear with a
        /// fresh ShapeId, hides the working grid and fits the view.
        /// </summary>
        private void SingleExternalCylindricalGear3DShow(int z1, double mn, double an, double bety, int direction1, double xn1, double b1, double da1, double df1, double rf1)
        {
            Animation_Stop_Auto();
            RenderView.ClearScene();
            var gear = SingleCylindricalGear3D(z1, mn, an, bety, direction1, xn1, b1, da1, df1, rf1);
            // Stored so that SingleCylindricalGearStpout and RackStpout can export this gear
            // later.
            _gearshape1 = gear;
            RenderView.ShowGeometry(gear, ++ShapeId);
            RenderView.Renderer.ShowWorkingGrid(false);
            RenderView.RequestDraw();
            RenderView.FitAll();

        }
    }
}
