/*
 * Builds 3D B-rep models of a worm paired with a helical gear, a cycloidal pin-wheel reducer and
 * an involute spline pair, shows them in RenderView, animates them and writes them to STEP. Each
 * build method clears the scene, creates the parts, places them and stores them in the shared
 * fields _gearshape1.._gearshape3. It also stores the tooth counts in _d1, _d2 and _d3 and the
 * centre distance in _ap. The animation initializers re-show those stored shapes and keep the
 * returned scene objects in _mObject1.._mObject3. Each RenderTick handler then accumulates an
 * angle from _stopWatch into _lastAnimationAngle and sets absolute transforms on those objects. A
 * build method must therefore run before its matching subscribe or STEP export, because those read
 * only what the build left in the fields.
 */
using AnyCAD.Platform;
using AnyCAD.Presentation;
using Ixritra.Client.Global;
using Ixritra.Client.Gui.Mvvm;
using NLog;
using System;
using System.Collections.Generic;
using static System.Math;

namespace Ixritra.Client.ThreeD.ThreeDView
{
    public sealed partial class ThreeDPaneModel : PaneModel<NoNeedParameters>
    {
        /// <summary>
        /// 画蜗杆与斜齿轮三维椭图
        /// </summary>
        /// <param name="z1">蜗杆头数</param>
        /// <param name="z2">齿轮齿数</param>
        /// <param name="mn">模数</param>
        /// <param name="mx">轴向模数</param>
        /// <param name="an">压力角</param>
        /// <param name="ax">齿形角/导程角</param>
        /// <param name="bety">螺旋角</param>
        /// <param name="xn2">斜齿轮变位系数</param>
        /// <param name="ap">中心距</param>
        /// <param name="d1">蜗杆分度圆直径</param>
        /// <param name="da1">蜗杆齿顶圆直径</param>
        /// <param name="da2">斜齿轮齿顶圆直径</param>
        /// <param name="df1">蜗杆齿根圆直径</param>
        /// <param name="df2">斜齿轮齿根圆直径</param>
        /// <param name="rf2">斜齿轮齿根圆角半径</param>
        /// <param name="sx1">蜗杆齿根许用齿厚</param>
        /// <param name="b1">蜗杆螺纹部分长度</param>
        /// <param name="b2">斜齿轮齿宽</param>
        /// <param name="directioni">左右旋</param>
        public void ZaWormWithHelicalGear3D(
            int z1,
            int z2,
            double mn,
            double mx,
            double an,
            double ax,
            double bety,
            double xn2,
            double ap,
            double d1,
            double da1,
            double da2,
            double df1,
            double df2,
            double rf2,
            double sx1,
            double b1,
            double b2,
            int directioni)
        {
            //停止动画防止卡死
            Animation_Stop_Auto();
            //清除之前的图形
            RenderView.ClearScene();
            // Maps the input to a sign: 0 becomes +1 and any other value becomes -1, so 2 also
            // gives -1. The sign flips the gear phase term and is passed to both shape builders.
            if (directioni == 0)
            {
                directioni = 1;
            }
            else
            {
                directioni = -1;
            }
            // Converts degrees to radians. With bety = 0, Tan(beta0) is 0, so p1z2 becomes
            // +Infinity and the helix term of angle1 falls to 0.
            double beta0 = (bety * PI) / 180.0;
            //端面压力角
            double alphat = Atan(Tan((an * PI) / 180) / Cos(beta0));
            //齿轮分度圆直径
            double d = (mn / Cos(beta0)) * z2;
            //齿轮渐开线基圆直径
            double db = d * Cos(alphat);
            //齿轮齿顶圆直径
            double da = mx * z2;
            //齿轮渐开线起始压力角
            double alphat0 = Acos(db / d);
            //齿轮渐开线压力角
            double alphat1 = Acos(db / da);
            //齿轮渐开线[invalphat0]函数值
            double invalphat0 = Tan(alphat0) - alphat0;
            //齿轮渐开线[invalphat1]函数值
            double invalphat1 = Tan(alphat1) - alphat1;
            //齿轮渐开线极限点展角
            double involutea2 = invalphat0 - invalphat1;
            //齿轮参数转换，用于计算蜗杆展角
            //齿轮参数
            double p1z2 = PI * d / Tan(beta0);
            //蜗杆偏移参数
            double y = ((ap * 2 - da - d1) * 0.5) * Tan((ax * PI) / 180);
            //蜗杆参数
            double p2z1 = PI * mx * z1;
            //转换值
            double p1z = y * 0 * z1 / z2 / p2z1;
            //蜗杆展角
            double angle1 = directioni * 0.5 * b2 * 360 / p1z2 - 90 + involutea2 * 180 / PI + p1z;

            // The worm is left where its builder puts it, and only the gear is moved afterwards.
            // Both builders receive the normalized ±1 sign.
            TopoShape gearShape1 = WormZa3D(z1, mx, ax, d1, da1, df1, sx1, b1, directioni);
            TopoShape gearShape2 = SingleCylindricalGear3D(z2, mn, an, bety, directioni, xn2, b2, da2, df2, rf2);
            //齿轮坐标转换
            MatrixBuilder mb = new MatrixBuilder();
            //齿轮轴线位置转换
            Matrix4 mp3 = mb.MakeTranslate(new Vector3(0.0, ap, 0));
            //齿轮调整位置转换
            double num13 = 90.0;
            // The gear is translated to y = ap, turned 90° about Y so its axis crosses the worm
            // axis, phased by angle1 about Z, and shifted by -0.5*b2 along Z so its face width
            // straddles the worm axis.
            Vector3 axis5 = new Vector3(0, 1, 0);
            Vector3 center4 = new Vector3(0, 0, 0);
            Matrix4 mp4 = mb.MakeRotation(num13, axis5, center4);
            //变换生成
            Matrix4 transf = mb.Multiply(mp3, mp4);
            Vector3 axis2 = new Vector3(0, 0, 1);
            Vector3 center1 = new Vector3(0, 0, 0);
            // angle1 is in degrees, as MakeRotation takes it. For example, b2 = 20 and p1z2 = 1172
            // give a helix term of 0.5*20*360/1172 ≈ 3.07°, before the -90° and involute offsets
            // are added.
            Matrix4 transf2 = mb.MakeRotation(angle1, axis2, center1);
            transf = mb.Multiply(transf, transf2);
            Matrix4 transf3 = mb.MakeTranslate(new Vector3(0.0, 0, -0.5 * b2));
            transf = mb.Multiply(transf, transf3);
            // Transform returns a new shape, so the variable is replaced by the placed copy.
            gearShape2 = GlobalInstance.BrepTools.Transform(gearShape2, transf);

            // These fields carry the pair into the animation and STEP export. The tick turns the
            // gear by angle*_d1/_d2, which are the tooth counts z1 and z2, about an axis through
            // (0, _ap, 0).
            _d1 = z1;
            _d2 = z2;
            _gearshape1 = gearShape1;
            _gearshape2 = gearShape2;
            _ap = ap;
            // The id is incremented before each ShowGeometry, so every displayed shape gets a new
            // id.
            ShapeId++;
            RenderView.ShowGeometry(gearShape1, ShapeId);
            ShapeId++;
            RenderView.ShowGeometry(gearShape2, ShapeId);
            // Hides the grid, redraws, then fits the camera to the freshly shown parts.
            RenderView.Renderer.ShowWorkingGrid(false);
            RenderView.RequestDraw();
            RenderView.FitAll();
        }
        /// <summary>
        /// 生成step
        /// </summary>
        /// <param name="path">文件生成路径</param>
        public void ZaWormWithHelicalGearStepOut(string path)
        {
            // Overwrites the stored shapes with the BoolenaddGears result, so a second export
            // passes the already processed shapes through again. Either worm build method must
            // have filled the fields first.
            _gearshape1 = BoolenaddGears(_gearshape1);
            _gearshape2 = BoolenaddGears(_gearshape2);
            TopoShape result = GlobalInstance.BrepTools.MakeCompound(_gearshape1, _gearshape2);

            // The worm and gear are written as one compound. No boolean fusion is done between the
            // two.
            WriteStepFile(result, path);
        }
        /// <summary>
        /// 初始化动画
        /// </summary>
        private void InitializeWormWithHelicalGearAnimation()
        {
            // Re-shows the stored shapes and keeps the scene objects, because the tick moves them
            // through SetTransform rather than rebuilding geometry.
            RenderView.ClearScene();
            ShapeId++;
            var mObject1 = RenderView.ShowGeometry(_gearshape1, ShapeId);
            ShapeId++;
            var mObject2 = RenderView.ShowGeometry(_gearshape2, ShapeId);

            _mObject1 = mObject1;
            _mObject2 = mObject2;

            // Restarting here makes the first tick measure only the time since initialization.
            _stopWatch.Restart();
        }
        /// <summary>
        /// 动画执行过程
        /// </summary>
        private void WormWithHelicalGear_RenderTick()
        {
            // The angle grows by AnimationSpeed times the seconds since the last tick, and is
            // applied as an absolute rotation each time. For example, with z1 = 1 and z2 = 40, a
            // worm angle of 360° turns the gear 360*1/40 = 9°.
            var angle = _lastAnimationAngle + AnimationSpeed * _stopWatch.Elapsed.TotalSeconds;
            var ws = angle * _d1 / _d2;
            var axis = new Vector3(0, 0, 1);
            var axis2 = new Vector3(1, 0, 0);
            var center = new Vector3(0, 0, 0);
            var center2 = new Vector3(0, _ap, 0);
            Matrix4 m2 = GlobalInstance.MatrixBuilder.MakeRotation(angle, axis, center);
            // The gear spins about X through its own centre (0, _ap, 0). _rotationofdirection sets
            // its sign relative to the worm, which turns about Z through the origin.
            Matrix4 m3 = GlobalInstance.MatrixBuilder.MakeRotation(ws * _rotationofdirection, axis2, center2);
            _mObject1.SetTransform(m2);
            _mObject2.SetTransform(m3);
            RenderView.RequestDraw();

            // Saving the angle and restarting the watch makes the next tick add only the time
            // elapsed since this one, so the motion does not jump.
            _lastAnimationAngle = angle;

            _stopWatch.Restart();
        }
        /// <summary>
        /// 订阅蜗杆动画
        /// </summary>
        public void SubscribeWormWithHelicalGearAnimation()
        {
            // The flag keeps at most one handler attached and avoids clearing and re-showing the
            // scene on a repeated call.
            if (!_wormWithHelicalGearAnimationSubscribed)
            {
                InitializeWormWithHelicalGearAnimation();
                RenderView.RenderTick += new RenderEventHandler(WormWithHelicalGear_RenderTick);
                _wormWithHelicalGearAnimationSubscribed = true;
            }
        }
        /// <summary>
        /// 取消蜗杆动画
        /// </summary>
        private void UnsubscribeWormGearAnimation()
        {
            if (_wormWithHelicalGearAnimationSubscribed)
            {
                // A new delegate for the same method on the same instance compares equal, so this
                // removes the handler added in the subscribe method.
                RenderView.RenderTick -= new RenderEventHandler(WormWithHelicalGear_RenderTick);
                _wormWithHelicalGearAnimationSubscribed = false;
            }
        }
        /// <summary>
        /// 使用螺旋齿面方法生成蜗杆上某点（dx，Z）坐标
        /// </summary>
        /// <param name="dx">该点到蜗杆轴线的距离，参数为半径。</param>
        /// <param name="p">蜗杆导程</param>
        /// <param name="db">蜗杆齿根圆直径，由于渐开线方程计算至蜗杆齿顶会出现奇点，故用齿顶圆直径代替蜗杆齿根圆直径</param>
        /// <returns>返回计算出来的Z坐标</returns>
        private double ZiwormPoint(double dx, double p, double db)
        {
            // Clamps the input to the base value so the square root below never gets a negative
            // argument; at or below db the result is 0.
            if (dx < db)
            {
                dx = db;
            }
            // rc is the tangent of the involute pressure angle at dx, and phi0 = tan α − α is the
            // involute function. For example, dx = 2*db gives rc = √3 ≈ 1.732, phi0 ≈ 1.732 −
            // 1.047 = 0.685, and Z ≈ 0.109*p.
            double rc = Sqrt((dx / db) * (dx / db) - 1);
            double phi0 = rc - Atan(rc);
            double Z = (p * 0.5 / PI) * phi0;

            return Z;
        }
        /// <summary>
        /// 阿基米德蜗杆齿圈渐开线生成方法
        /// </summary>
        /// <param name="z1">蜗杆头数</param>
        /// <param name="mx">蜗杆轴向模数</param>
        /// <param name="ax">齿形角/导程角</param>
        /// <param name="d1">蜗杆分度圆直径</param>
        /// <param name="da1">蜗杆齿顶圆直径</param>
        /// <param name="df1">蜗杆齿根圆直径</param>
        /// <param name="sx1">蜗杆齿根许用齿厚</param>
        /// <param name="b1">蜗杆螺纹部分长度</param>
        /// <param name="directioni">左右旋</param>
        /// <returns>返回生成的蜗杆</returns>
        public TopoShape WormZi3D(int z1, double mx, double ax, double d1, double da1, double df1, double sx1, double b1, int directioni)
        {
            // Stores the opposite of the worm hand, and the worm-gear tick reads it as the gear's
            // spin sign.
            _rotationofdirection = -directioni;
            // Sets the number of sample points per tooth flank. It also fixes the index of the
            // last, innermost point used to close the profile.
            int Sideofjunction = 200;
            //导程
            double p_ = PI * mx * z1;
            //螺线升角
            double _u = Atan((z1 * mx) / d1);
            //螺线升角
            ax = (ax * PI) / 180;
            //靠近齿根的螺纹齿面的全齿高h，其偏差不大。以ax替换为齿条法向齿形角αn
            double _c = Acos(Cos(Atan(Tan(ax) * Cos(_u))) * Cos(_u));
            //ρo,采用延伸外摆线轨迹计算
            double _s = d1 * Tan(_u) / Tan(_c);
            //齿轮最小工作半径rw1
            double rw1 = ZiwormPoint(d1, p_, _s);

            //导程采用厘米计算齿形
            //计算齿顶根弦齿厚
            double xd1 = ((da1 - df1) * 0.5 + 0.01 * mx) / (Sideofjunction - 1);
            List<Vector3> pointList1 = new List<Vector3>();
            List<Vector3> pointList2 = new List<Vector3>();

            // Samples both flanks in the YZ plane (x = 0), from the tip inward. The y coordinate
            // is the radius xc, and ZiwormPoint receives the diameter 2*xc.
            for (int j = 0; j < Sideofjunction; j++)
            {
                double xc = 0.5 * da1 - j * xd1;
                double rc = ZiwormPoint(2 * xc, p_, _s);
                //转换变量
                double z0 = rc - rw1;
                double z2 = sx1 + rw1 - rc;

                pointList1.Add(new Vector3(0, xc, z0));
                pointList2.Add(new Vector3(0, xc, z2));
            }

            TopoShape b1Spline = GlobalInstance.BrepTools.MakeSpline(pointList1);
            TopoShape b2Spline = GlobalInstance.BrepTools.MakeSpline(pointList2);
            // A line across the innermost points and another across the tip points close the two
            // flank splines into one loop, which MakeWire turns into the tooth profile.
            TopoShape b1b2Line = GlobalInstance.BrepTools.MakeLine(pointList1[Sideofjunction - 1], pointList2[Sideofjunction - 1]);
            TopoShape b2b1Line = GlobalInstance.BrepTools.MakeLine(pointList2[0], pointList1[0]);

            TopoShapeGroup wireList = new TopoShapeGroup();
            wireList.Add(b1Spline);
            wireList.Add(b1b2Line);
            wireList.Add(b2Spline);
            wireList.Add(b2b1Line);

            TopoShape wire = GlobalInstance.BrepTools.MakeWire(wireList);


            //路径曲线
            List<Vector3> points = new List<Vector3>();
            // Samples the helix path with an axial step of at most 0.1. For example, b1 = 60 and
            // mx = 4 give a length of 85.13; 85.13/199 ≈ 0.43 exceeds 0.1, so 851 points are used
            // instead, at a step of about 0.1.
            int Numberofturns = 199;
            double xuanTZ = (b1 + 2 * PI * mx) / Numberofturns;
            if (xuanTZ > 0.1)
            {
                Numberofturns = (int)((b1 + 2 * PI * mx) / 0.1);
                xuanTZ = (b1 + 2 * PI * mx) / Numberofturns;
            }
            for (int i = 0; i < Numberofturns; ++i)
            {
                double tang = xuanTZ * i;
                // Converts axial travel to a polar angle on the pitch circle as tang/((d1/2)*tan
                // u), signed by the hand. One full turn is reached at tang = π*d1*tan u = π*mx*z1,
                // which equals the lead p_.
                double angle = 2 * tang / Tan(_u) * directioni / d1;
                double xx = 0.5 * d1 * Sin(angle);
                double yy = 0.5 * d1 * Cos(angle);
                points.Add(new Vector3(xx, yy, tang + 0.5 * sx1));
            }

            TopoShape pathCurve = GlobalInstance.BrepTools.MakeSpline(points);
            // Sweeps the closed tooth profile along the pitch-circle helix to make the thread of
            // one start.
            TopoShape baseblock1 = GlobalInstance.BrepTools.Sweep(wire, pathCurve, true);

            //偏移坐标
            TopoShape sideCircleShape1 = GlobalInstance.BrepTools.MakeCircle(
                new Vector3(0, 0, PI * mx),
                0.5 * (da1 + mx),
                new Vector3(0, 0, 1)
                );

            TopoShape sideCircleShape2 = GlobalInstance.BrepTools.MakeCircle(
                new Vector3(0, 0, PI * mx + b1),
                0.5 * (da1 + mx),
                new Vector3(0, 0, 1)
                );

            TopoShape sideCircleFace1 = GlobalInstance.BrepTools.MakeFace(sideCircleShape1);
            TopoShape sideCircleFace2 = GlobalInstance.BrepTools.MakeFace(sideCircleShape2);
            TopoShape sideCircleCompound = GlobalInstance.BrepTools.MakeCompound(sideCircleFace1, sideCircleFace2);
            TopoShape myResult = GlobalInstance.BrepTools.MakeSplit(baseblock1, sideCircleCompound);
            // The split pieces go to FindBigstSolid with index 0, and its result replaces
            // myResult.
            myResult = FindBigstSolid(myResult, 0);

            // The root cylinder of diameter df1 spans the same z range, 0 to b1 + 2π*mx, as the
            // swept path.
            TopoShape wormCylinder = GlobalInstance.BrepTools.MakeCylinder(
                new Vector3(0, 0, 0 * mx),
                new Vector3(0, 0, 1),
                0.5 * df1, b1 + 2 * PI * mx,
                360
                );
            MatrixBuilder mb = new MatrixBuilder();
            // Each extra start is a copy of the single thread turned by 360/z1 degrees about Z.
            // For example, z1 = 3 gives copies at 120° and 240° beside the original. The parts are
            // grouped as a compound and are not fused.
            if (z1 > 1)
            {
                TopoShapeGroup topoShapeGroup = new TopoShapeGroup();
                topoShapeGroup.Add(wormCylinder);
                topoShapeGroup.Add(myResult);
                double angle2 = 360.0 / z1;
                for (int i = 1; i < z1; i++)//绕Z轴旋转进行齿圈分布
                {
                    Vector3 axis1 = new Vector3(0, 0, 1);
                    Vector3 center1 = new Vector3(0, 0, 0);
                    Matrix4 transf = mb.MakeRotation(angle2 * i, axis1, center1);
                    TopoShape myResultCopy1 = GlobalInstance.BrepTools.Transform(myResult, transf);
                    topoShapeGroup.Add(myResultCopy1);
                }
                myResult = GlobalInstance.BrepTools.MakeCompound(topoShapeGroup);
            }
            else
            {
                myResult = GlobalInstance.BrepTools.MakeCompound(wormCylinder, myResult);
            }
            // Round uses banker's rounding, so exact halves go to the even value. For example, b1
            // = 60 and mx = 4 give 2.387, which rounds to 2. The shift is then -3*12.566 ≈ -37.7,
            // moving the thread span from 12.57..72.57 to about -25.1..34.9.
            double offset1 = Round(b1 * 0.5 / (PI * mx));
            Matrix4 transf1 = mb.MakeTranslate(0, 0, -(offset1 + 1) * PI * mx - 0 * mx);

            myResult = GlobalInstance.BrepTools.Transform(myResult, transf1);

            return myResult;
        }
        /// <summary>
        /// 阿基米德蜗杆斜齿轮橡皮图
        /// </summary>
        /// <param name="z1">蜗杆头数</param>
        /// <param name="z2">齿轮齿数</param>
        /// <param name="mn">模数</param>
        /// <param name="mx">轴向模数</param>
        /// <param name="an">压力角</param>
        /// <param name="ax">齿形角/导程角</param>
        /// <param name="bety">螺旋角</param>
        /// <param name="xn2">斜齿轮变位系数</param>
        /// <param name="ap">中心距</param>
        /// <param name="d1">蜗杆分度圆直径</param>
        /// <param name="da1">蜗杆齿顶圆直径</param>
        /// <param name="da2">斜齿轮齿顶圆直径</param>
        /// <param name="df1">蜗杆齿根圆直径</param>
        /// <param name="df2">斜齿轮齿根圆直径</param>
        /// <param name="rf2">斜齿轮齿根圆角半径</param>
        /// <param name="sx1">蜗杆齿根许用齿厚</param>
        /// <param name="b1">蜗杆螺纹部分长度</param>
        /// <param name="b2">斜齿轮齿宽</param>
        /// <param name="directioni">左右旋</param>
        public void ZiWormWithHelicalGear3D(
            int z1,
            int z2,
            double mn,
            double mx,
            double an,
            double ax,
            double bety,
            double xn2,
            double ap,
            double d1,
            double da1,
            double da2,
            double df1,
            double df2,
            double rf2,
            double sx1,
            double b1,
            double b2,
            int directioni)
        {
            //停止动画防止卡死
            Animation_Stop_Auto();
            //清除之前的图形
            RenderView.ClearScene();
            // Maps 0 to +1 and any other value to -1, as in the other worm method. WormZi3D then
            // stores the negation of this sign for the animation.
            if (directioni == 0)
            {
                directioni = 1;
            }
            else
            {
                directioni = -1;
            }
            double beta0 = (bety * PI) / 180.0;
            //端面压力角
            double alphat = Atan(Tan((an * PI) / 180) / Cos(beta0));
            //齿轮分度圆直径
            double d = (mn / Cos(beta0)) * z2;
            //齿轮渐开线基圆直径
            double db = d * Cos(alphat);
            //齿轮齿顶圆直径
            double da = mx * z2;
            //齿轮渐开线起始压力角
            double alphat0 = Acos(db / d);
            //齿轮渐开线压力角
            double alphat1 = Acos(db / da);
            //齿轮渐开线[invalphat0]函数值
            double invalphat0 = Tan(alphat0) - alphat0;
            //齿轮渐开线[invalphat1]函数值
            double invalphat1 = Tan(alphat1) - alphat1;
            //齿轮渐开线极限点展角
            double involutea2 = invalphat0 - invalphat1;
            //齿轮参数转换，用于计算蜗杆展角
            //齿轮参数
            double p1z2 = PI * d / Tan(beta0);
            //蜗杆展角
            double angle1 = directioni * 0.5 * b2 * 360 / p1z2 - 90 + involutea2 * 180 / PI;

            // WormZi3D sets _rotationofdirection as a side effect, and the worm-gear tick relies
            // on it.
            TopoShape gearShape1 = WormZi3D(z1, mx, ax, d1, da1, df1, sx1, b1, directioni);
            TopoShape gearShape2 = SingleCylindricalGear3D(z2, mn, an, bety, directioni, xn2, b2, da2, df2, rf2);
            //齿轮坐标转换
            MatrixBuilder mb = new MatrixBuilder();
            //齿轮轴线位置转换
            Matrix4 mp3 = mb.MakeTranslate(new Vector3(0.0, ap, 0));
            //齿轮调整位置转换
            double num13 = 90.0;
            Vector3 axis5 = new Vector3(0, 1, 0);
            Vector3 center4 = new Vector3(0, 0, 0);
            Matrix4 mp4 = mb.MakeRotation(num13, axis5, center4);
            //变换生成
            Matrix4 transf = mb.Multiply(mp3, mp4);
            Vector3 axis2 = new Vector3(0, 0, 1);
            Vector3 center1 = new Vector3(0, 0, 0);
            Matrix4 transf2 = mb.MakeRotation(angle1, axis2, center1);
            transf = mb.Multiply(transf, transf2);
            Matrix4 transf3 = mb.MakeTranslate(new Vector3(0.0, 0, -0.5 * b2));
            transf = mb.Multiply(transf, transf3);
            gearShape2 = GlobalInstance.BrepTools.Transform(gearShape2, transf);

            _d1 = z1;
            _d2 = z2;
            _gearshape1 = gearShape1;
            _gearshape2 = gearShape2;
            _ap = ap;
            ShapeId++;
            RenderView.ShowGeometry(gearShape1, ShapeId);
            ShapeId++;
            RenderView.ShowGeometry(gearShape2, ShapeId);
            RenderView.Renderer.ShowWorkingGrid(false);
            RenderView.RequestDraw();
            RenderView.FitAll();
        }
        #region  摆线针轮行星减速器及其传动参数设计

        /// <summary>
        /// 画摆线针轮-行星减速器三维图
        /// </summary>
        /// <param name="rp">针轮齿廓圆弧所在分布圆半径</param>
        /// <param name="zp">针轮齿数</param>
        /// <param name="zc">摆线轮齿数</param>
        /// <param name="bc">摆线轮齿宽</param>
        /// <param name="a">传动中心距</param>
        /// <param name="rrp">针齿半径</param>
        /// <param name="deltarrp">针齿修正值</param>
        /// <param name="deltarp">针轮修正值</param>
        /// <param name="zw">输出轴孔个数</param>
        /// <param name="bigdw">输出轴孔中心圆直径</param>
        /// <param name="d1">摆线轮直径</param>
        /// <param name="drw">输出轴孔直径</param>
        /// <param name="dw">输出轴直径</param>
        public void CycloidalGear3D(
            double rp,
            int zp,
            int zc,
            double bc,
            double a,
            double rrp,
            double deltarrp,
            double deltarp,
            int zw,
            double bigdw,
            double d1,
            double drw,
            double dw)
        {
            //清除之前的图形
            RenderView.ClearScene();
            //绘制摆线轮齿廓曲线
            double delta = 0f;
            // phi is in degrees and advances by PhiI = 0.5 inside the body before the loop's own
            // update. It runs from 0 to 360*(zp − 1). For example, zp = 12 gives a range up to
            // 3960°, which would be 7921 points if the accuracy function leaves phi unchanged.
            double PhiI = 0.5;
            double xc, yc;
            List<Vector3> Listc = new List<Vector3>();
            for (double phi = 0; (phi - (360 * (zp - 1))) <= 0.001; phi = Algorithm.CalculationAccuracyFunction(phi))
            {
                // delta is 0 here, so the profile is computed without a turning offset.
                CycloidalGearPointCalculate(rp, deltarp, rrp, deltarrp, a, zp, (phi * PI) / 180, zc, delta, out xc, out yc);
                Listc.Add(new Vector3(xc, yc, 0));
                phi = phi + PhiI;
            }
            TopoShape spline = GlobalInstance.BrepTools.MakeSpline(Listc);
            TopoShape splinewire = GlobalInstance.BrepTools.MakeWire(spline);
            // The sampled closed spline becomes a wire and then a planar face. The centre circle
            // and the hole circles are cut from it before extrusion.
            TopoShape faceShape = GlobalInstance.BrepTools.MakeFace(splinewire);

            //绘制修形圆
            TopoShapeGroup topoShapeGroup = new TopoShapeGroup();
            TopoShapeGroup topoShapeGroup2 = new TopoShapeGroup();
            TopoShapeGroup topoShapeGroup3 = new TopoShapeGroup();
            TopoShape sideCircleShape = GlobalInstance.BrepTools.MakeCircle(new Vector3(0, 0, 0), 0.5 * d1, new Vector3(0, 0, 1));
            TopoShape sideCircleFace = GlobalInstance.BrepTools.MakeFace(sideCircleShape);
            topoShapeGroup.Add(sideCircleFace);
            //绘制输出轴孔
            for (int i = 0; i < zw; ++i)
            {
                // Spaces the holes evenly on the circle of diameter bigdw. For example, zw = 6
                // places them every 60°.
                double jiao = i * 2 * PI / zw;
                double x = bigdw * 0.5 * Cos(jiao);
                double y = bigdw * 0.5 * Sin(jiao);
                TopoShape sideCircleShape2 = GlobalInstance.BrepTools.MakeCircle(new Vector3(x, y, 0), 0.5 * drw, new Vector3(0, 0, 1));
                TopoShape sideCircleFace2 = GlobalInstance.BrepTools.MakeFace(sideCircleShape2);
                topoShapeGroup.Add(sideCircleFace2);
                // These pins are built with diameter dw, while the holes use drw. They go into a
                // separate compound and stay stationary in the animation.
                TopoShape cylinderShape = GlobalInstance.BrepTools.MakeCylinder(
                    new Vector3(x, y, 0),
                    new Vector3(0, 0, 1),
                    0.5 * dw,
                    bc,
                    360
                    );
                topoShapeGroup2.Add(cylinderShape);
            }
            TopoShape topocompound = GlobalInstance.BrepTools.MakeCompound(topoShapeGroup);
            // Removes the centre disc of diameter d1 and every hole from the profile face, then
            // extrudes the result by the wheel width bc along +Z.
            TopoShape resultShape1 = GlobalInstance.BrepTools.BooleanCut(faceShape, topocompound);
            TopoShape extrudeShape = GlobalInstance.BrepTools.Extrude(resultShape1, bc, new Vector3(0, 0, 1));
            MatrixBuilder mp = new MatrixBuilder();
            //针齿轮坐标平移
            Matrix4 transf = mp.MakeTranslate(new Vector3(a, 0, 0));

            //计算修形转角
            double alpha0 = 0.004363323129985824;
            double rg, rh, rx, b, fai, ksi1, ram, rf;
            int n0;
            Algorithm.CycloidalWheelReShapeCalculate(alpha0, rp, zp, zc, a, rrp, out rg, deltarrp, deltarp, out b, out fai, out ksi1,
                out ram, out rf, out rh, out rx, out n0);
            // Algorithm returns b in radians, and it is converted to degrees for MakeRotation. The
            // wheel gets both the offset and this rotation, while the output pins receive only the
            // rotation.
            double angle1 = b * 180 / PI;
            Vector3 axis = new Vector3(0, 0, 1);
            Vector3 center1 = new Vector3(0, 0, 0);
            Matrix4 transf2 = mp.MakeRotation(angle1, axis, center1);
            Matrix4 transf3 = mp.Multiply(transf, transf2);

            extrudeShape = GlobalInstance.BrepTools.Transform(extrudeShape, transf3);

            TopoShape compound = GlobalInstance.BrepTools.MakeCompound(topoShapeGroup2);
            //修形
            compound = GlobalInstance.BrepTools.Transform(compound, transf2);

            //针轮
            for (int i = 0; i < zp; ++i)
            {
                double jiao = i * 2 * PI / zp;
                double x = rp * Cos(jiao);
                double y = rp * Sin(jiao);
                TopoShape cylinderShape = GlobalInstance.BrepTools.MakeCylinder(
                    new Vector3(x, y, 0),
                    new Vector3(0, 0, 1),
                    rrp,
                    bc,
                    360
                    );
                topoShapeGroup3.Add(cylinderShape);
            }
            TopoShape resultShape2 = GlobalInstance.BrepTools.MakeCompound(topoShapeGroup3);

            //设置参数
            _gearshape1 = extrudeShape;
            _gearshape2 = compound;
            _gearshape3 = resultShape2;
            _d1 = zc;
            _d3 = zp;
            _ap = a;
            //绘制
            ShapeId++;
            RenderView.ShowGeometry(extrudeShape, ShapeId);
            ShapeId++;
            RenderView.ShowGeometry(compound, ShapeId);
            ShapeId++;
            RenderView.ShowGeometry(resultShape2, ShapeId);
            RenderView.Renderer.ShowWorkingGrid(false);
            RenderView.RequestDraw();
            RenderView.FitAll();
        }


        /// <summary>
        /// 摆线针轮行星减速器的摆线轮初始化
        /// </summary>
        private void InitializeOneToothDifferenceCycloidalGearAnimation()
        {
            // Forces a fixed direction, overriding any sign left by a worm build.
            _rotationofdirection = 1;
            //清除之前的图形
            RenderView.ClearScene();
            ShapeId++;
            var mObject1 = RenderView.ShowGeometry(_gearshape1, ShapeId);
            ShapeId++;
            var mObject2 = RenderView.ShowGeometry(_gearshape2, ShapeId);
            // The third object is stored but never transformed by the tick, so the pin ring stays
            // still.
            ShapeId++;
            var mObject3 = RenderView.ShowGeometry(_gearshape3, ShapeId);
            _mObject1 = mObject1;
            _mObject2 = mObject2;
            _mObject3 = mObject3;

            _stopWatch.Restart();
        }
        /// <summary>
        /// 订阅动画
        /// </summary>
        private void SubscribeOneToothDifferenceCycloidalGearAnimation()
        {
            // The flag prevents attaching the handler twice and re-initializing the scene.
            if (!_oneToothDifferenceCycloidalGearAnimationSubscribed)
            {
                InitializeOneToothDifferenceCycloidalGearAnimation();
                RenderView.RenderTick += new RenderEventHandler(OneToothDifferenceCycloidalGear_RenderTick);
                _oneToothDifferenceCycloidalGearAnimationSubscribed = true;
            }
        }
        /// <summary>
        /// 取消动画
        /// </summary>
        private void UnsubscribeOneToothDifferenceCycloidalGearAnimation()
        {
            if (_oneToothDifferenceCycloidalGearAnimationSubscribed)
            {
                RenderView.RenderTick -= new RenderEventHandler(OneToothDifferenceCycloidalGear_RenderTick);
                _oneToothDifferenceCycloidalGearAnimationSubscribed = false;
            }
        }
        /// <summary>
        /// 行星针轮动画
        /// </summary>
        private void OneToothDifferenceCycloidalGear_RenderTick()
        {
            // The angle advances ten times faster than in the worm-gear animation.
            var angle = _lastAnimationAngle + 10 * AnimationSpeed * _stopWatch.Elapsed.TotalSeconds;
            // Rotations about parallel Z axes add their angles, so the wheel's net turn is angle −
            // angle*zp/zc. With zp = zc + 1 this equals -angle/zc, which is ws2. For example, zp =
            // 12, zc = 11 and angle = 110° give ws = 120° and ws2 = -10°, so the wheel and the
            // output pins both turn by -10°.
            var ws = angle * _d3 / _d1;
            var ws2 = -angle / _d1;
            var axis = new Vector3(0, 0, 1);
            var center = new Vector3(0, 0, 0);
            var center2 = new Vector3(_ap, 0, 0);
            Matrix4 m = GlobalInstance.MatrixBuilder.MakeRotation(angle * _rotationofdirection, axis, center);
            Matrix4 m2 = GlobalInstance.MatrixBuilder.MakeRotation(-ws * _rotationofdirection, axis, center2);
            Matrix4 m3 = GlobalInstance.MatrixBuilder.MakeRotation(ws2 * _rotationofdirection, axis, center);
            // The wheel gets the revolution about the origin combined with its counter-spin about
            // its own centre (_ap, 0, 0). The output pins only turn about the origin.
            Matrix4 m4 = GlobalInstance.MatrixBuilder.Multiply(m, m2);
            _mObject1.SetTransform(m4);
            _mObject2.SetTransform(m3);
            RenderView.RequestDraw();

            _lastAnimationAngle = angle;

            _stopWatch.Restart();
        }
        /// <summary>
        /// 行星针轮Stpout文件生成
        /// </summary>
        /// <param name="path">生成路径</param>
        private void OneToothDifferenceCycloidalGearStpout(string path)
        {
            //部件布尔求和
            TopoShapeGroup topoShapeGroup = new TopoShapeGroup();
            // The three parts are exported as one compound, with no boolean union between them.
            topoShapeGroup.Add(_gearshape1);
            topoShapeGroup.Add(_gearshape2);
            topoShapeGroup.Add(_gearshape3);
            TopoShape result = GlobalInstance.BrepTools.MakeCompound(topoShapeGroup);
            WriteStepFile(result, path);
        }

        #endregion

        /// <summary>
        /// 渐开线花键轴Step文件生成
        /// </summary>
        /// <param name="path">生成文件路径</param>
        private void InvoluteSplineStpOut(string path)
        {
            //部件布尔求和
            TopoShapeGroup topoShapeGroup = new TopoShapeGroup();
            // Exports the two stored spline parts as one compound. InvoluteSpline3D must have set
            // both fields first.
            topoShapeGroup.Add(_gearshape1);
            topoShapeGroup.Add(_gearshape2);
            TopoShape result = GlobalInstance.BrepTools.MakeCompound(topoShapeGroup);
            WriteStepFile(result, path);
        }

        /// <summary>
        /// 计算外摆线轮轮廓上任一点坐标
        /// </summary>
        /// <param name="rp">针轮齿廓圆弧所在分布圆半径</param>
        /// <param name="deltarp">针轮修正值</param>
        /// <param name="rrp">针齿半径</param>
        /// <param name="deltarrp">针齿修正值</param>
        /// <param name="a">传动中心距</param>
        /// <param name="zp">针轮齿数</param>
        /// <param name="phi">啮合点的摆线轮的转角</param>
        /// <param name="zc">摆线轮齿数</param>
        /// <param name="delta">修形转角</param>
        /// <param name="xc">任一点Xc坐标</param>
        /// <param name="yc">任一点Yc坐标</param>
        private void CycloidalGearPointCalculate(
            double rp,
            double deltarp,
            double rrp,
            double deltarrp,
            double a,
            double zp,
            double phi,
            double zc,
            double delta,
            out double xc,
            out double yc)
        {
            // E is the ratio of a*zp to the corrected pin circle radius. miu = zp/zc is real
            // division because both parameters are double, so 12/11 gives 1.0909. For example, rp
            // = 60, a = 2, zp = 12 and deltarp = 0 give E = 0.4, and at phi = 0, rho = 1/√(1 +
            // 0.16 − 0.8) ≈ 1.667.
            double E = a * zp / (rp + deltarp);
            double rho = 1 / Sqrt(1 + E * E - 2 * E * Cos(phi));
            double miu = zp / zc;
            //0 <= phi < 2pi
            xc = ((rp + deltarp - (rrp + deltarrp) * rho) * Cos((1 - miu) * phi - delta) -
                  a *
                  (rp + deltarp - zp * (rrp + deltarrp) * rho) *
                  Cos(miu * phi + delta) /
                  (rp + deltarp));
            // Continuing the example with rrp = 4, zc = 11 and no corrections: at phi = 0, xc =
            // (60 − 6.67) + 2*20/60 ≈ 54.0 = rp − rrp − a, and yc = 0.
            yc = ((rp + deltarp - (rrp + deltarrp) * rho) * Sin((1 - miu) * phi - delta) +
                  a *
                  (rp + deltarp - zp * (rrp + deltarrp) * rho) *
                  Sin(miu * phi + delta) /
                  (rp + deltarp));
        }
        /// <summary>
        /// 渐开线花键轴
        /// </summary>
        /// <param name="z">齿数</param>
        /// <param name="mn">模数</param>
        /// <param name="an">压力角</param>
        /// <param name="bety">螺旋角</param>
        /// <param name="xn1">齿条型刀具齿顶高系数</param>
        /// <param name="xn2">齿廓系数</param>
        /// <param name="da1">齿顶高系数</param>
        /// <param name="da2">齿廓高系数</param>
        /// <param name="df1">齿根高系数</param>
        /// <param name="df2">齿根高系数</param>
        /// <param name="rf1">齿根圆角半径</param>
        /// <param name="rf2">齿根圆角半径</param>
        /// <param name="b1">齿宽</param>
        /// <param name="b2">齿宽</param>
        /// <param name="direction">方向</param>
        public void InvoluteSpline3D(
            double z,
            double mn,
            double an,
            double bety,
            double xn1,
            double xn2,
            double da1,
            double da2,
            double df1,
            double df2,
            double rf1,
            double rf2,
            double b1,
            double b2,
            int direction)
        {
            //清除之前的图形
            RenderView.ClearScene();
            // (int) truncates toward zero, so z = 20.7 gives 20 teeth to the external part, while
            // InnerCylindricalGear3D receives z unchanged. Both parts are shown where the builders
            // place them, with no extra transform.
            TopoShape gearShape1 = SingleCylindricalGear3D((int)z, mn, an, bety, direction, xn1, b1, da1, df1, rf1);
            TopoShape gearShape2 = InnerCylindricalGear3D(z, mn, an, bety, direction, xn2, b2, da2, df2, rf2);
            // Only the two shape fields are set here, and InvoluteSplineStpOut reads them. The
            // tooth-count fields and the distance field are left as they were.
            _gearshape1 = gearShape1;
            _gearshape2 = gearShape2;
            ShapeId++;
            RenderView.ShowGeometry(gearShape1, ShapeId);
            ShapeId++;
            RenderView.ShowGeometry(gearShape2, ShapeId);
            RenderView.Renderer.ShowWorkingGrid(false);
            RenderView.RequestDraw();
            RenderView.FitAll();
        }
    }
}
