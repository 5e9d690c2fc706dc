/*
 * Builds, animates and exports a planetary gear set: a centre gear, planet copies at the ring
 * distance `ap`, and an internal ring, all shown in the AnyCAD render view. NgwPlanetGear3D must
 * run first. It builds the shapes and stores them in _gearshape1 (centre gear), _gearshape2 (ring)
 * and _planetGearGroup. It also stores the pitch diameters _d1.._d3, the distance _ap and the
 * planet spacing angles _palnetgearangles. InitializeNgwPlanetaryGearTrainAnimation then shows
 * those shapes as separate nodes, and NgwPlanetaryGearTrain_RenderTick turns them by the elapsed
 * time on each tick. In the helical case, InnerCylindricalGear3D leaves _teethshape3 and
 * _ringshape3 behind, and the single-tooth STEP export reuses them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Ixritra.Client.Gui;
using Ixritra.Client.Gui.Mvvm;
using Application = System.Windows.Application;
using AnyCAD.Presentation;
using AnyCAD.Platform;
using System.Linq;
using Microsoft.Win32;
using Ixritra.Client.Global;

namespace Ixritra.Client.ThreeD.ThreeDView
{
    public sealed partial class ThreeDPaneModel : PaneModel<NoNeedParameters>
    {
        // 初始化
        private void InitializeNgwPlanetaryGearTrainAnimation()
        {
            // Every angle in NgwPlanetaryGearTrain_RenderTick is multiplied by this sign, so -1
            // here makes the gear train turn the other way from the rack demo, which sets it to 1.
            _rotationofdirection = -1;
            // Removes the single combined compound that NgwPlanetGear3D displayed, so each part
            // can be shown again as its own node with its own transform.
            RenderView.ClearScene();
            // _mObject1 holds the centre gear. The ring (_gearshape2) is shown without keeping its
            // handle, so no tick ever transforms it and it stays fixed.
            _mObject1 = RenderView.ShowGeometry(_gearshape1, ++ShapeId);
            RenderView.ShowGeometry(_gearshape2, ++ShapeId);
            // Planet 0 sits at angle 0 on the carrier circle and is driven through _mObject2.
            var tempShape = _planetGearGroup.GetTopoShape(0);
            _mObject2 = RenderView.ShowGeometry(tempShape, ++ShapeId);
            int i;
            var size = _planetGearGroup.Size();
            // Planets 1 to 7 go to _mObject3 to _mObject9. A planet at index 8 or above is still
            // displayed but gets no handle, so it never moves. The nesting depth in the render
            // tick matches this limit.
            for (i = 1; i < size; i++)
            {
                tempShape = _planetGearGroup.GetTopoShape(i);
                switch (i)
                {
                    case 1:
                        _mObject3 = RenderView.ShowGeometry(tempShape, ++ShapeId);
                        break;
                    case 2:
                        _mObject4 = RenderView.ShowGeometry(tempShape, ++ShapeId);
                        break;
                    case 3:
                        _mObject5 = RenderView.ShowGeometry(tempShape, ++ShapeId);
                        break;
                    case 4:
                        _mObject6 = RenderView.ShowGeometry(tempShape, ++ShapeId);
                        break;
                    case 5:
                        _mObject7 = RenderView.ShowGeometry(tempShape, ++ShapeId);
                        break;
                    case 6:
                        _mObject8 = RenderView.ShowGeometry(tempShape, ++ShapeId);
                        break;
                    case 7:
                        _mObject9 = RenderView.ShowGeometry(tempShape, ++ShapeId);
                        break;
                }
            }

            // 开始转动
            _stopWatch.Restart();
        }

        // 内齿轮环
        private TopoShape InnerCylindricalGear3D(double z1, double mn, double an, double bety, int direction, double xn, double b, double da,
                                             double df, double rf)
        {
            // The tooth surfaces run in z from -0.01 to b + 0.01, past both faces of the 0..b
            // solid, so that the split below cuts all the way through it.
            var b1 = b + 0.01;
            // The flank surfaces are swept radially from df1 = df + 0.006 down to da2 = da -
            // 0.003. This reaches slightly beyond both edges of the annulus profile below, which
            // spans 0.5*(df+0.003) to 0.5*da. The outer loop runs only while df1 >= da2, so it
            // needs the tip diameter da to be smaller than the root diameter df.
            var df1 = df + 0.003 + 0.003;
            var da2 = da - 0.003;
            var dd1 = df1;
            var beta = bety * Math.PI / 180;
            var alpha = an * Math.PI / 180;
            // Converts normal module and pressure angle to transverse values for the helix angle.
            // d1 is the pitch diameter, and c1 is the angle in radians that the thickness s spans
            // on the pitch circle.
            var mt = mn / Math.Cos(beta);
            var alphat = Math.Atan(Math.Tan(alpha) / Math.Cos(beta));
            var d1 = mt * z1;
            var s = 0.5 * Math.PI * mt - 2 * xn * mn * Math.Tan(alphat);
            var c1 = 2.0 * s / d1;
            var z1List = new List<Vector3>();
            var z2List = new List<Vector3>();
            double z = -0.01;
            var zover = 0;
            var i = 0;
            var j = 0;
            // 1左旋，-1右旋
            double tempdirection;
            // Maps direction 1 to a factor of -1 and every other value to +1. The factor sets the
            // sign of the helix twist jt0.
            if (direction == 1)
            {
                tempdirection = 1.0 * (-1);
            }
            else
            {
                tempdirection = 1.0 * 1;
            }
            // 直齿：端面齿形与齿环圆面求差后拉伸
            if (Methods.CheckIfEquals(bety, 0.0))
            {
                // Spur case: the transverse tooth outline is subtracted from a disc of radius
                // 0.5*df + 2*mn and extruded by b. It returns early, so _teethshape3 and
                // _ringshape3 are not updated on this path.
                var gearWire = SingleCylindricalGearWire(z1, mn, an, bety, xn, df, da, 0.01, rf);
                var gearFace = GlobalInstance.BrepTools.MakeFace(gearWire);
                var extrudeAxis = new Vector3(0.0, 0.0, 1.0);
                var ringCircle = GlobalInstance.BrepTools.MakeCircle(new Vector3(0.0, 0.0, 0.0), 0.5 * df + 2 * mn, extrudeAxis);
                var ringFace = GlobalInstance.BrepTools.MakeFace(ringCircle);
                var ringCut = GlobalInstance.BrepTools.BooleanCut(ringFace, gearFace);
                return GlobalInstance.BrepTools.Extrude(ringCut, b, extrudeAxis);
            }
            // 齿轮面
            while (dd1 >= da2 && zover == 0)
            {
                // Each outer pass handles one diameter dd1 and produces one row of points per
                // flank along z. The half-tooth angle at that diameter comes from
                // Algorithm.Trajectoryspot.
                var halfToothAngle = Algorithm.Trajectoryspot(z1, mn, alpha, da2, dd1, rf, beta);
                i = 0;

                // Steps z from -0.01 in increments of (b1 + 0.01)/50, clamps the last value to b1,
                // and stops after the point at b1 is added. This gives about 51 points per row,
                // counted in i.
                while (z <= b1 && zover == 0)
                {
                    // Twist angle of the helix at height z, in radians on the pitch circle. It is
                    // zero when beta is 0 and grows linearly with z.
                    var jt0 = 2.0 * z * Math.Tan(beta) * tempdirection / d1;
                    // 左旋
                    var angrad1 = -halfToothAngle + jt0;
                    // The two flanks sit at -half + jt0 and +half + jt0 - c1. The opposite flank
                    // is therefore shifted by the tooth-thickness angle c1.
                    var angrad2 = halfToothAngle + jt0 - c1;
                    var y11 = 0.5 * dd1 * Math.Sin(angrad1);
                    var x11 = 0.5 * dd1 * Math.Cos(angrad1);
                    z1List.Add(new Vector3(x11, y11, z));
                    var y22 = 0.5 * dd1 * Math.Sin(angrad2);
                    var x22 = 0.5 * dd1 * Math.Cos(angrad2);
                    z2List.Add(new Vector3(x22, y22, z));
                    if (Methods.CheckIfEquals(z, b1))
                    {
                        zover = 1;
                    }
                    // Example: with b = 10, b1 = 10.01 and the step is 10.02/50 = 0.2004. z goes
                    // -0.01, 0.1904, … until the clamp to 10.01.
                    z += (b1 + 0.01) / 50.0;
                    i++;
                    if (z >= b1)
                    {
                        z = b1;
                    }
                }
                z = -0.01;
                zover = 0;
                if (Methods.CheckIfEquals(dd1, da2))
                {
                    zover = 1;
                }
                // Shrinks dd1 by (df1 - da2)/199 per pass and clamps it to da2. The row at da2 is
                // the last one, so j ends at about 200 rows.
                dd1 = dd1 - (df1 - da2) / 199;
                j++;
                if (dd1 <= da2)
                {
                    dd1 = da2;
                }
            }
            // The point lists are read as a grid of i points per row by j rows. i is taken from
            // the last row, so every row must have the same count for the grid to line up.
            var shape1 = GlobalInstance.BrepTools.MakeSurfaceFromPoints(z1List, i, j);
            var shape2 = GlobalInstance.BrepTools.MakeSurfaceFromPoints(z2List, i, j);

            var wireand = new TopoShapeGroup();
            // A rectangular profile in the XZ plane, from radius 0.5*(df+0.003) to 0.5*da and
            // height 0 to b, is revolved 360° about Z into the annular blank that the flank
            // surfaces split.
            wireand.Add(GlobalInstance.BrepTools.MakeLine(
                new Vector3(0.5 * (df + 0.003), 0.0, 0.0),
                new Vector3(0.5 * da, 0.0, 0.0)));
            wireand.Add(GlobalInstance.BrepTools.MakeLine(
                new Vector3(0.5 * da, 0.0, 0.0),
                new Vector3(0.5 * da, 0.0, b)));
            wireand.Add(GlobalInstance.BrepTools.MakeLine(
                new Vector3(0.5 * da, 0.0, b),
                new Vector3(0.5 * (df + 0.003), 0.0, b)));
            wireand.Add(GlobalInstance.BrepTools.MakeLine(
                new Vector3(0.5 * (df + 0.003), 0.0, b),
                new Vector3(0.5 * (df + 0.003), 0.0, 0.0)));
            var wire = GlobalInstance.BrepTools.MakeWire(wireand);
            var face = GlobalInstance.BrepTools.MakeFace(wire);
            var tempvector = new Vector3(0.0, 0.0, 0.0);
            var tempvector2 = new Vector3(0.0, 0.0, 1.0);
            var newshape = GlobalInstance.BrepTools.Revol(face, tempvector, tempvector2, 360);

            var group = new TopoShapeGroup();
            group.Add(shape1);
            group.Add(shape2);
            var cmp2 = GlobalInstance.BrepTools.MakeCompound(group);

            // Splitting the blank by both flank surfaces yields several solids. Their volumes are
            // measured so that one tooth block can be picked out.
            var splitTopoShape = GlobalInstance.BrepTools.MakeSplit(newshape, cmp2);
            // 得到等份个数
            var explor = new TopoExplor();
            var topoShapeGroup = explor.ExplorSolids(splitTopoShape);
            var size = topoShapeGroup.Size();

            var property = new TopoShapeProperty();
            // 存放"体积"的列表
            var volumnList = new List<double>();
            for (var k = 0; k < size; k++)
            {
                property.SetShape(topoShapeGroup.GetTopoShape(k));
                volumnList.Add(property.SolidVolume());
            }
            // 备份一个体积列表，因为要对体积列表进行排序
            var valueList = volumnList.ToList();
            // 对体积列表从大到小排序
            volumnList.Sort((x, y) => y.CompareTo(x));
            // 取数组数据第二大的数(第一大的是指环体)
            var tempMaxVolum = 0;
            // The list is sorted in descending order, and the second value is mapped back to its
            // solid. FindIndex returns the first solid in the unsorted copy whose volume matches
            // within tolerance. With fewer than two solids, index 0 is used.
            if (volumnList.Count >= 2)
            {
                var mySecondLargeNumber = volumnList[1];
                // 利用lambda表达式查找
                tempMaxVolum = valueList.FindIndex(x => Methods.CheckIfEquals(x, mySecondLargeNumber));
            }

            // The chosen piece is kept as the single helical tooth block in _teethshape3, for
            // later reuse by the single-tooth export.
            splitTopoShape = topoShapeGroup.GetTopoShape(tempMaxVolum);
            // 切成齿块
            _teethshape3 = splitTopoShape;
            #region 齿面等分

            var group1 = new TopoShapeGroup();
            // A second annulus from radius 0.5*df out to 0.5*df + 2*mn forms the solid rim outside
            // the teeth. It is kept in _ringshape3.
            var circletangible = 0.5 * df + 2 * mn;
            group1.Add(GlobalInstance.BrepTools.MakeLine(
                new Vector3(circletangible, 0.0, 0.0),
                new Vector3(0.5 * df, 0.0, 0.0)));
            group1.Add(GlobalInstance.BrepTools.MakeLine(
                new Vector3(0.5 * df, 0.0, 0.0),
                new Vector3(0.5 * df, 0.0, b)));
            group1.Add(GlobalInstance.BrepTools.MakeLine(
                new Vector3(0.5 * df, 0.0, b),
                new Vector3(circletangible, 0.0, b)));
            group1.Add(GlobalInstance.BrepTools.MakeLine(
                new Vector3(circletangible, 0.0, b),
                new Vector3(circletangible, 0.0, 0.0)));
            var wireAnd1 = GlobalInstance.BrepTools.MakeWire(group1);
            var faceAnd1 = GlobalInstance.BrepTools.MakeFace(wireAnd1);
            var newshapeAnd1 = GlobalInstance.BrepTools.Revol(faceAnd1, tempvector, tempvector2, 360);
            _ringshape3 = newshapeAnd1;
            var group2 = new TopoShapeGroup();
            group2.Add(newshapeAnd1);
            group2.Add(splitTopoShape);

            var count = 0;
            var matrixBuilder = new MatrixBuilder();
            // 两齿块之间的角度
            var angface = 360 / z1;
            // z轴方向
            var axisvector = new Vector3(0.0, 0.0, 1.0);
            // 齿块复制
            while (count < z1 - 1)
            {
                // Adds z1 - 1 rotated copies at multiples of 360/z1 degrees, so with the original
                // there are z1 tooth blocks. For example, z1 = 80 gives copies at 4.5°, 9°, …
                // 355.5°.
                count += 1;
                var matrix = matrixBuilder.MakeRotation(angface * count, axisvector, tempvector);
                group2.Add(GlobalInstance.BrepTools.Transform(splitTopoShape, matrix));
            }
            var tempReturnShape = GlobalInstance.BrepTools.MakeCompound(group2);

            #endregion
            return tempReturnShape;
        }

        // 外齿轮旋转
        private void NgwPlanetaryGearTrain_RenderTick()
        {
            // The angle accumulates speed times the seconds since the previous tick, because the
            // stopwatch restarts each tick. Changing AnimationSpeed therefore changes the rate
            // without making the gears jump.
            var plantorate = _lastAnimationAngle + AnimationSpeed * _stopWatch.Elapsed.TotalSeconds;
            // Carrier angle with the ring fixed: plantorate*d1/(d1+d3). Example: d1 = 20 and d3 =
            // 80 turn a centre-gear angle of 100 into 100/5 = 20.
            var pin = plantorate / ((_d3 / _d1) + 1);
            // Planet spin relative to the carrier, opposite in sign. With d2 = 30 the same example
            // gives -(100 - 20)/1.5 = -53.33.
            var pout = -1 * ((plantorate - pin) / (_d2 / _d1));
            // Z方向
            var zpos = new Vector3(0.0, 0.0, 1.0);
            // 原点
            var origin = new Vector3(0.0, 0.0, 0.0);
            // 行星轮旋转中心坐标
            var hxpanetCenter = new Vector3(_ap, 0.0, 0.0);
            // 齿轮1的旋转矩阵
            var transform1 = GlobalInstance.MatrixBuilder.MakeRotation(plantorate * _rotationofdirection, zpos, origin);
            // 齿轮2的旋转矩阵
            var transform2 = GlobalInstance.MatrixBuilder.MakeRotation(pin * _rotationofdirection, zpos, origin);
            // 齿轮3旋转矩阵
            var transform3 = GlobalInstance.MatrixBuilder.MakeRotation(pout * _rotationofdirection, zpos, hxpanetCenter);
            // Combines the carrier rotation about the origin with the spin about the planet's rest
            // centre, here (_ap, 0, 0) for planet 0.
            var transformAnd = GlobalInstance.MatrixBuilder.Multiply(transform2, transform3);
            var mstep = _planetGearGroup.Size();
            // 齿轮3初始角度
            var hxpaneti = _palnetgearangles[0];
            _mObject1.SetTransform(transform1);
            _mObject2.SetTransform(transformAnd);

            // Planet k's rest centre lies at the running sum of _palnetgearangles[0..k-1] degrees
            // on radius _ap. This is the same placement NgwPlanetGear3D used when it built the
            // copies. The last spacing angle is never needed.
            var rotaanges = hxpaneti;
            var x1 = _ap * Math.Cos(rotaanges * Math.PI / 180);
            var y1 = _ap * Math.Sin(rotaanges * Math.PI / 180);
            if (mstep > 1)
            {
                transform3 = GlobalInstance.MatrixBuilder.MakeRotation(pout * _rotationofdirection, zpos, new Vector3(x1, y1, 0));
                var transformAnd1 = GlobalInstance.MatrixBuilder.Multiply(transform2, transform3);
                _mObject3.SetTransform(transformAnd1);
                if (mstep > 2)
                {
                    rotaanges = rotaanges + _palnetgearangles[1];
                    x1 = _ap * Math.Cos(rotaanges * Math.PI / 180);
                    y1 = _ap * Math.Sin(rotaanges * Math.PI / 180);
                    transform3 = GlobalInstance.MatrixBuilder.MakeRotation(pout * _rotationofdirection, zpos, new Vector3(x1, y1, 0));
                    var transformAnd2 = GlobalInstance.MatrixBuilder.Multiply(transform2, transform3);
                    _mObject4.SetTransform(transformAnd2);
                    if (mstep > 3)
                    {
                        rotaanges = rotaanges + _palnetgearangles[2];
                        x1 = _ap * Math.Cos(rotaanges * Math.PI / 180);
                        y1 = _ap * Math.Sin(rotaanges * Math.PI / 180);
                        transform3 = GlobalInstance.MatrixBuilder.MakeRotation(pout * _rotationofdirection, zpos, new Vector3(x1, y1, 0));
                        var transformAnd3 = GlobalInstance.MatrixBuilder.Multiply(transform2, transform3);
                        _mObject5.SetTransform(transformAnd3);
                        if (mstep > 4)
                        {
                            rotaanges = rotaanges + _palnetgearangles[3];
                            x1 = _ap * Math.Cos(rotaanges * Math.PI / 180);
                            y1 = _ap * Math.Sin(rotaanges * Math.PI / 180);
                            transform3 = GlobalInstance.MatrixBuilder.MakeRotation(pout * _rotationofdirection, zpos, new Vector3(x1, y1, 0));
                            var transformAnd4 = GlobalInstance.MatrixBuilder.Multiply(transform2, transform3);
                            _mObject6.SetTransform(transformAnd4);
                            if (mstep > 5)
                            {
                                rotaanges = rotaanges + _palnetgearangles[4];
                                x1 = _ap * Math.Cos(rotaanges * Math.PI / 180);
                                y1 = _ap * Math.Sin(rotaanges * Math.PI / 180);
                                transform3 = GlobalInstance.MatrixBuilder.MakeRotation(pout * _rotationofdirection, zpos, new Vector3(x1, y1, 0));
                                var transformAnd5 = GlobalInstance.MatrixBuilder.Multiply(transform2, transform3);
                                _mObject7.SetTransform(transformAnd5);
                                if (mstep > 6)
                                {
                                    rotaanges = rotaanges + _palnetgearangles[5];
                                    x1 = _ap * Math.Cos(rotaanges * Math.PI / 180);
                                    y1 = _ap * Math.Sin(rotaanges * Math.PI / 180);
                                    transform3 = GlobalInstance.MatrixBuilder.MakeRotation(pout * _rotationofdirection, zpos, new Vector3(x1, y1, 0));
                                    var transformAnd6 = GlobalInstance.MatrixBuilder.Multiply(transform2, transform3);
                                    _mObject8.SetTransform(transformAnd6);
                                    if (mstep > 7)
                                    {
                                        rotaanges = rotaanges + _palnetgearangles[6];
                                        x1 = _ap * Math.Cos(rotaanges * Math.PI / 180);
                                        y1 = _ap * Math.Sin(rotaanges * Math.PI / 180);
                                        transform3 = GlobalInstance.MatrixBuilder.MakeRotation(pout * _rotationofdirection, zpos, new Vector3(x1, y1, 0));
                                        var transformAnd7 = GlobalInstance.MatrixBuilder.Multiply(transform2, transform3);
                                        _mObject9.SetTransform(transformAnd7);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // 刷新绘制
            RenderView.RequestDraw();
            // The integrated angle is saved before the stopwatch restarts, so the next tick
            // continues from here.
            _lastAnimationAngle = plantorate;
            _stopWatch.Restart();
        }

        // 行星齿轮3D图形
        private void NgwPlanetGear3D(int z1P, int z2P, int z3P, double mn, double an, double bety, int direction1, int direction2,
            int direction3, double xn1, double xn2,
            double xn3, double b1, double b2, double b3, double da1, double da2, double da3, double df1, double df2,
            double df3, double rf1, double rf2, double rf3, double ap, int cs)
        {
            // Any running animation is stopped before the scene and the shared fields are rebuilt.
            Animation_Stop_Auto();
            double z1 = z1P;
            double z2 = z2P;
            double z3 = z3P;
            RenderView.ClearScene();
            var shape1 = SingleCylindricalGear3D(z1P, mn, an, bety, direction1, xn1, b1, da1, df1, rf1);
            var shape2 = SingleCylindricalGear3D(z2P, mn, an, bety, direction2, xn2, b2, da2, df2, rf2);
            var shape3 = InnerCylindricalGear3D(z3P, mn, an, bety, direction3, xn3, b3, da3, df3, rf3);
            // The second gear is moved out to distance ap on +X, which becomes planet 0's
            // position.
            shape2 = GlobalInstance.BrepTools.Translate(shape2, new Vector3(ap, 0, 0));

            #region 转角计算
            // 齿轮转过角度计算
            var pi = Math.PI;
            var bety1 = bety;
            var beta = bety1 * pi / 180;
            var an1 = an;
            var alpha = an1 * pi / 180;
            var mt = mn / Math.Cos(beta);
            var alphat = Math.Atan(Math.Tan(alpha) / Math.Cos(beta));
            var d1 = mt * z1;
            var d2 = mt * z2;
            var d3 = mt * z3;
            _d1 = d1;
            _d2 = d2;
            _d3 = d3;
            // c is the reference centre distance of gears 1 and 2, and d0 is that of gears 2 and
            // 3. Both are compared with ap to get the working pressure angles.
            var c = 0.5 * (d1 + d2);
            var d0 = 0.5 * (d3 - d2);
            var var1 = c * Math.Cos(alphat) / ap;
            var var2 = d0 * Math.Cos(alphat) / ap;
            // Math.Acos returns NaN unless c*cos(alphat)/ap and d0*cos(alphat)/ap lie in [-1, 1].
            // ap must therefore not be smaller than the reference distance times cos(alphat).
            var alphaat = Math.Acos(var1);
            var alphaatp = Math.Acos(var2);
            var inva = Math.Tan(alphaat) - alphaat;
            var invap = Math.Tan(alphaatp) - alphaatp;
            var invaalphat = Math.Tan(alphat) - alphat;
            // Mounting angle of the planet about its own axis, in degrees: 180 plus a correction
            // from the involute difference between the reference and working pressure angles.
            var ans = 180 + (1 + z2 / z1) / (z2 / z1) * (invaalphat - inva) * 180 / pi;
            #endregion
            #region 旋转齿轮到position1
            var matrixBuilder = new MatrixBuilder();
            Matrix4 matrix;
            // positionans = 概略计算的理论安装角度
            var positionans = ans;
            var vector = new Vector3(0.0, 0.0, 1.0);
            var axis = new Vector3(ap, 0.0, 0.0);
            // Rotates the translated planet about the Z axis through (ap, 0, 0), so it turns in
            // place rather than about the origin.
            matrix = matrixBuilder.MakeRotation(positionans, vector, axis);
            var transformedPosition1 = GlobalInstance.BrepTools.Transform(shape2, matrix);
            #endregion
            #region 行星齿轮单个位置计算
            // Returns a count and two spacing angles. cs - count is the number of gaps that use
            // angles2.
            Algorithm.NgwPlanetGearAngleCalculation(z1, z3, cs, out int hxpanetCounts, out double angles1, out double angles2);

            // 获得每个行星齿轮的角度列表
            var alist = new double[cs];
            // 第二个角度的个数
            var hxfirstangle = cs - hxpanetCounts;
            for (var i = 0; i < cs; i++)
            {
                // count1表示第一个角度的次数
                var count1 = 1;
                // count2表示第二个角度的次数
                var count2 = 0;
                // Odd indices take angles2 while such gaps remain, and all others take angles1.
                // Example: cs = 4 and count = 2 give [a1, a2, a1, a2]. cs = 3 and count = 3 give
                // [a1, a1, a1].
                if (i % 2 > 0)
                {
                    if (hxfirstangle > 0.001)
                    {
                        count1 = 0;
                        count2 = 1;
                        hxfirstangle -= 1;
                    }
                }
                alist[i] = angles1 * count1 + angles2 * count2;
            }
            _palnetgearangles = alist;
            #endregion
            #region 根据不同的分度圆数创建不同数量的行星齿轮的3D图形

            var totalGroup = new TopoShapeGroup();
            totalGroup.Add(transformedPosition1);
            _planetGearGroup.Clear();
            _planetGearGroup.Add(transformedPosition1);
            // 绕原点自转角度
            double hxrotorbitang = 0;
            // 绕行星架旋转的角度
            double rotprbitang = 0;
            // Planet i is placed using alist[0..i-1] only, so alist[cs-1] is not used for
            // positions here.
            for (var i = 1; i < cs; i++)
            {
                var j = alist[i - 1];
                hxrotorbitang += j;
                // j*(1-b/a)/(b/a)+j是固定行星架相对行星轮的旋转角度,b/a为齿数比z2/z1
                var rotprbitang1 = j * (1 - z2 / z1) / (z2 / z1) + j;
                rotprbitang += rotprbitang1;
                var rong = hxrotorbitang;
                // 位置几何中心
                var x1 = ap * Math.Cos(rong * Math.PI / 180);
                var y1 = ap * Math.Sin(rong * Math.PI / 180);
                // First carries the base planet about the origin to its place on the circle, then
                // spins it about its new centre by the accumulated amount so the teeth mesh.
                matrix = matrixBuilder.MakeRotation(rong, vector, new Vector3(0, 0, 0));
                var shapetak = GlobalInstance.BrepTools.Transform(transformedPosition1, matrix);
                var rong2 = rotprbitang;
                matrix = matrixBuilder.MakeRotation(rong2, vector, new Vector3(x1, y1, 0.0));
                shapetak = GlobalInstance.BrepTools.Transform(shapetak, matrix);
                totalGroup.Add(shapetak);
                _planetGearGroup.Add(shapetak);
            }
            #endregion

            #region 齿环的位置绕z轴旋转

            //获得平面旋转角度
            var backlash = Algorithm.jt2ans(z2, z3, ap, mn, bety, xn2, xn3, an);
            //获得齿轮3的绕z轴自转角度
            var hxringnew = ans * z2 / z3 + (-1 + z3 / z2) / (z3 / z2) * (invaalphat - invap) * 180 / pi -
                        backlash * 180 / (pi * ap * z3 / (z3 - z2));
            //获得齿轮3的位置
            var pointorigin = new Vector3(0.0, 0.0, 0.0);
            // Turns the ring about the origin by hxringnew degrees. The angle is built from the
            // scaled planet angle, an involute correction and the clearance value from
            // Algorithm.jt2ans.
            var matrix2 = matrixBuilder.MakeRotation(hxringnew, vector, pointorigin);
            // 执行变换
            var translatetransformed = GlobalInstance.BrepTools.Transform(shape3, matrix2);
            // The compound is made before the centre gear and ring are added, so _gearshape3 holds
            // only the planets while the displayed total holds everything.
            _gearshape3 = GlobalInstance.BrepTools.MakeCompound(totalGroup);
            _gearshape1 = shape1;
            _gearshape2 = translatetransformed;
            totalGroup.Add(shape1);
            totalGroup.Add(translatetransformed);
            #endregion
            var hxtotalshape = GlobalInstance.BrepTools.MakeCompound(totalGroup);
            // _ap is used by the render tick as the radius of every planet's rest centre.
            _ap = ap;
            RenderView.ShowGeometry(hxtotalshape, ++ShapeId);
            //关闭显示坐标轴
            RenderView.Renderer.ShowWorkingGrid(false);
            //刷新显示
            RenderView.RequestDraw();
            //显示所有几何体
            RenderView.FitAll();
        }


        //行星齿轮单个模型输出
        private void NgwPlanetGearSingleTeethStpout(int z1P, int z2P, int z3P, double mn, double an, double bety, int direction1, int direction2,
            int direction3, double xn1, double xn2,
            double xn3, double b1, double b2, double b3, double da1, double da2, double da3, double df1, double df2,
            double df3, double rf1, double rf2, double rf3, double ap, String path)
        {
            double Z1 = z1P;
            double Z2 = z2P;
            double Z3 = z3P;

            // Export variant that builds gears 1 and 2 through SingleCylindricalGearSigleTeeth and
            // only one planet. No carrier copies are made.
            var shape1 = SingleCylindricalGearSigleTeeth(z1P, mn, an, bety, direction1, xn1, b1, da1, df1, rf1);
            var shape2 = SingleCylindricalGearSigleTeeth(z2P, mn, an, bety, direction2, xn2, b2, da2, df2, rf2);
            var simpleShape1 = GlobalInstance.BrepTools.MakeCompound(shape1);
            var simpleShape2 = GlobalInstance.BrepTools.MakeCompound(shape2);
            simpleShape2 = GlobalInstance.BrepTools.Translate(simpleShape2, new Vector3(ap, 0, 0));
            #region 旋转齿轮2到position1
            var matrixBuilder = new MatrixBuilder();
            // The planet's mounting angle comes from Algorithm.Rotationangleans here, rather than
            // from the inline formula in NgwPlanetGear3D.
            var ansp1 = Algorithm.Rotationangleans(z1P, z2P, mn, an, bety, ap);
            var rotadaxis = new Vector3(0.0, 0.0, 1.0);
            var axisPoint = new Vector3(ap, 0.0, 0.0);
            var matrix = matrixBuilder.MakeRotation(ansp1, rotadaxis, axisPoint);
            simpleShape2 = GlobalInstance.BrepTools.Transform(simpleShape2, matrix);
            #endregion

            TopoShape shape3Id;
            // In the spur case the ring is built fresh. Otherwise the ring is assembled from
            // _teethshape3 and _ringshape3, which hold whatever the last helical
            // InnerCylindricalGear3D call produced. NgwPlanetGear3D must therefore have run with
            // the same inputs first.
            if (Methods.CheckIfEquals(bety, 0.0))
            {
                var shape3 = SingleInnerCylindricalGearSigleTeeth(z3P, mn, an, bety, direction3, xn3, b3, da3, df3, rf3);
                shape3Id = GlobalInstance.BrepTools.MakeCompound(shape3);
            }
            else
            {
                var shape3Temp = new TopoShapeGroup();
                shape3Temp.Add(_teethshape3);
                shape3Temp.Add(_ringshape3);
                shape3Id = GlobalInstance.BrepTools.MakeCompound(shape3Temp);
            }
            #region 转角计算

            var pi = Math.PI;
            var bety1 = bety;
            var beta = bety1 * pi / 180;
            var an1 = an;
            var alpha = an1 * pi / 180;
            var mt = mn / Math.Cos(beta);
            var alphat = Math.Atan(Math.Tan(alpha) / Math.Cos(beta));
            var d1 = mt * Z1;
            var d2 = mt * Z2;
            var d3 = mt * Z3;
            var c = 0.5 * (d1 + d2);
            var d0 = 0.5 * (d3 - d2);
            var var1 = c * Math.Cos(alphat) / ap;
            var var2 = d0 * Math.Cos(alphat) / ap;
            var alphaat = Math.Acos(var1);
            var alphaatp = Math.Acos(var2);
            var inva = Math.Tan(alphaat) - alphaat;
            var invap = Math.Tan(alphaatp) - alphaatp;
            var invaalphat = Math.Tan(alphat) - alphat;
            var ans = 180 + (1 + Z2 / Z1) / (Z2 / Z1) * (invaalphat - inva) * 180 / pi;

            var backlash = Algorithm.jt2ans(Z2, Z3, ap, mn, bety, xn2, xn3, an);
            // Same ring angle as in NgwPlanetGear3D, recomputed from the same inputs.
            var hxringnew = ans * Z2 / Z3 + (-1 + Z3 / Z2) / (Z3 / Z2) * (invaalphat - invap) * 180 / pi -
                            backlash * 180 / (pi * ap * Z3 / (Z3 - Z2));

            Vector3 pointOrigin = new Vector3(0.0, 0.0, 0.0);
            matrix = matrixBuilder.MakeRotation(hxringnew, rotadaxis, pointOrigin);
            // 执行变换
            var transFormed = GlobalInstance.BrepTools.Transform(shape3Id, matrix);
            #endregion

            var groupShape = new TopoShapeGroup();
            groupShape.Add(simpleShape1);
            groupShape.Add(simpleShape2);
            groupShape.Add(transFormed);
            var shapetotal = GlobalInstance.BrepTools.MakeCompound(groupShape);
            // Writes the centre gear, the placed planet and the rotated ring as one compound to
            // path.
            WriteStepFile(shapetotal, path);
        }

        //输出行星齿轮
        private void NgwPlanetGearStpout(string path)
        {
            // The result is written back into _gearshape2, so each call applies BoolenaddGears to
            // the previous call's output. The three shape fields must already be set by
            // NgwPlanetGear3D.
            _gearshape2 = BoolenaddGears(_gearshape2);
            var groupShape = new TopoShapeGroup();
            groupShape.Add(_gearshape1);
            groupShape.Add(_gearshape2);
            groupShape.Add(_gearshape3);
            var shapeTatol = GlobalInstance.BrepTools.MakeCompound(groupShape);
            WriteStepFile(shapeTatol, path);
        }

        #region 保存到文件

        //保存AnyCAD模型到文件时，选择要保存的路径文件
        private string OpenSaveStepFileDialog(string info)
        {
            var saveFileDialog = new SaveFileDialog
            {
                Filter = ConstantValues.StepFileFilter,
                FileName = Methods.GenerateDefaultFileName(info, "stp")
            };
            // ShowDialog returns a bool?, and anything but true (cancel, or null) yields null.
            // Callers must handle a null path.
            var answer = saveFileDialog.ShowDialog();
            if (answer != true) return null;
            return saveFileDialog.FileName;
        }
        #endregion

        #region 齿条动画演示
        //齿条动画演示
        private void Rack_Animation()
        {

            // Sets the direction sign to 1 and shows the two stored shapes with handles for
            // Rack_RenderTick.
            _rotationofdirection = 1;
            RenderView.ClearScene();
            _mObject1 = RenderView.ShowGeometry(_gearshape1, ++ShapeId);
            _mObject2 = RenderView.ShowGeometry(_gearshape2, ++ShapeId);
            // 开始转动
            _stopWatch.Restart();
            // Called after the stopwatch restarts, so the first rack tick measures from this
            // point.
            Rack_Animation_Start();
        }

        //在线程中执行动画
        private void Rack_Animation_Start()
        {
            // Each call adds one more handler subscription and Rack_Animation_Stop removes one, so
            // Start and Stop calls must stay paired.
            RenderView.RenderTick += Rack_RenderTick;
            _rackAnimationBool = true;
        }

        //结束动画
        private void Rack_Animation_Stop()
        {
            // Removing the handler stops further rack ticks. The flag records that the rack
            // animation is no longer running.
            RenderView.RenderTick -= Rack_RenderTick;
            _rackAnimationBool = false;
        }
        #endregion
    }
}
