/*
 * Builds the closed end-face outline of a cylindrical gear as an AnyCAD wire, and writes AnyCAD
 * shapes to STEP files. The gear routine first samples one tooth flank from the root diameter to
 * the tip diameter into a spline. Then, for every tooth, it samples both flanks and joins them
 * with arcs about the Z axis at root and tip. All edges go into one group that becomes the wire.
 * rp2d, rp2fd and cp2d carry end points from one pass to the next so that neighbouring edges meet.
 * The STEP helpers export to a temporary file first and copy it to the requested path, falling
 * back to a second temporary location.
 */
using System;
using System.Collections.Generic;
using AnyCAD.Platform;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Gui.Mvvm;
using NLog;
using Int32 = System.Int32;
using Path = AnyCAD.Platform.Path;

namespace Ixritra.Client.ThreeD.ThreeDView
{
    public sealed partial class ThreeDPaneModel : PaneModel<NoNeedParameters>
    {

       
        /// <summary>
        /// Every value passed to Cos/Sin as a radius is half of a diameter (rb, d2, l2), so rb, da,
        /// df and the limits are diameters. An ra or rf at or below 0.0001 means no tip rounding or
        /// root fillet, and da or df is then used directly as the limit diameter.
        /// </summary>
        private TopoShape SingleCylindricalGearWireModle2019(double z1, double mn, double an, double bety, double xn, double da, double df, double rf, double ra)
        {
            #region Function
            
            int tabs = (Int32)z1;//齿数 右旋取正 左旋取负
            double realra = (ra>0.0001)?Algorithm.Ratodx(tabs, mn, an, bety, ra, da):da;
            double realrf = (rf>0.0001)?Algorithm.Rftodx(tabs, mn, an, bety, rf, df):df;
            double rb=realrf;//模拟从齿根到齿顶
            double reta=bety *Math.PI/180;
            double ra0=an*Math.PI / 180;
            //计算当量齿轮
            double m_mtn = mn / Math.Cos(reta);//当量模数,也可以说是大端面法向模数
            double aftn =Math.Atan(Math.Tan(ra0) / Math.Cos(reta));//端面压力角
            double dv =m_mtn * z1;
            // xi is half the transverse circular pitch at dv minus the profile-shift term. ah =
            // 2*xi/dv turns that arc length into the angle it spans at radius dv/2, and it offsets
            // the opposite flank in the per-tooth loop.
            double xi =(Math.PI/2 * m_mtn) - 2 * xn * mn * Math.Tan(aftn);
            double ah =(2 * xi / dv);
            int jl = 0;
            Vector3 cp2d = new Vector3(0, 0, 0);
            Vector3 rp2d = new Vector3(0, 0, 0);
            Vector3 rp2fd = new Vector3(0, 0, 0);
            // Angular pitch; for example, z1 = 24 gives 15 degrees per tooth.
            double theta = 2 * Math.PI / z1;
            Vector3 axisZ = new Vector3(0, 0, 1);
            Vector3 origin = new Vector3(0, 0, 0);
            double z = 0;
            TopoShapeGroup tsg = new TopoShapeGroup();
            List<Vector3> arg = new List<Vector3>();
            // rb starts at realrf, grows by (realra-realrf)/199 and is clamped to realra, so 200
            // flank diameters are sampled. For example, realrf = 90 and realra = 110 give a step
            // of about 0.1005. The pass at exactly realra ends the loop.
            while(jl==0)
            {
                double zk=Algorithm.CylindricalGearTrajectoryspot2019(tabs, mn, ra0, rb, reta);
                //先求圆柱齿轮齿廓坐标
                double zc = z;
                double rfp=-zk;
                double yz1 = 0.5* rb * Math.Cos(rfp);
                double zdc1 = 0.5* rb * Math.Sin(rfp);
                // At the root diameter, the fillet points are added before the flank point, so arg
                // runs fillet, then flank, then tip rounding.
                if(Methods.CheckIfEquals(rb,realrf))
                {
                    double lx1=0, ly1=0,lz1=0,lx2=0;
                    if(rf>0.0001)
                    {
                        // Law of cosines: the fillet centre lies 0.5*df+rf from the gear centre,
                        // the fillet radius is rf, and the point lies at half rb. xn1 is the
                        // cosine of the angle at the gear centre between them. It is clamped to 1
                        // so that Acos stays defined when rounding pushes it just over 1.
                        double xn1=((0.5*df + rf)* (0.5 *df + rf)+0.25*rb*rb-rf*rf)/((0.5*df+rf)*rb);
                        if(xn1>1)
                        {
                            xn1 =1;
                        }
                        double d1=Math.Acos(xn1);
                        double h1=rfp;
                        // d2 runs from df in five steps of k1 and stops one step short of realrf,
                        // whose point is added after the loop. For example, df = 100 and realrf =
                        // 102 give 100, 100.4, 100.8, 101.2 and 101.6.
                        double k1 =(realrf -df) / 5;
                        for(int j1=0;j1<5;j1++)
                        {
                            double d2=df+k1*j1;
                            double d22 =((0.5 * df + rf) *(0.5 *df + rf)+0.25*d2*d2-rf*rf)/((0.5*df + rf) * d2);
                            if(d22>1)
                            {
                                d22=1;
                            }
                            double d3=Math.Acos(d22);//d3为第一个角度;
                            // At d2 = realrf, d3 would equal d1 and d4 would equal h1, so the
                            // fillet meets the flank point exactly; smaller d2 turn the point
                            // further back.
                            double d4 =h1 -(d1 -d3);
                           
                            lx1 =0.5 * d2 *Math.Cos(d4);
                            ly1 =0.5 * d2 *Math.Sin(d4);
                            arg.Add(new Vector3(lx1, ly1, zc));
                            if(j1==0)
                            {
                                lz1=lx1;
                                lx2=ly1;
                            }
                        }
                    }
                    // rp2d keeps the first point of this spline (the fillet start, or the flank
                    // root point when rf is 0) as the end of tooth 0's root arc.
                    rp2d =Methods.CheckIfEquals(rf,0)?new Vector3(yz1, zdc1, zc):new Vector3(lz1, lx2, zc);
                }
                
                arg.Add(new Vector3(yz1, zdc1, zc));
                if(Methods.CheckIfEquals(rb,realra))
                {
                    double lz2=0,lz3=0;
                    if(ra>0.0001)
                    {
                        // Same triangle for the tip rounding, with its centre at 0.5*da-ra from
                        // the gear centre; this value is not clamped.
                        double xn2 =Math.Acos(((0.5*da -ra) *(0.5*da - ra) + 0.25 * rb * rb - ra * ra) / ((0.5*da-ra) *rb));
                        double xn3 =rfp;
                        // The angle advances from rfp by 0.2*xn2 five times and ends at rfp+xn2,
                        // while the first Arcmiddlepoint argument falls from 0.8*xn2 to 0. The
                        // result is used as a diameter.
                        for(int j2=1;j2<6;j2++)
                        {
                            xn3 +=0.2 *xn2;
                            double l2 = Algorithm.Arcmiddlepoint((5-j2)*0.2*xn2, ra, da, realra);
                            lz2 =0.5 *l2*Math.Cos(xn3);
                            lz3=0.5 *l2 * Math.Sin(xn3);
                            arg.Add(new Vector3(lz2, lz3, zc));
                        }
                    }
                    // rp2fd keeps the tip end of this spline for the last tooth's closing arc.
                    rp2fd=Methods.CheckIfEquals(ra,0)?new Vector3(yz1, zdc1, zc):new Vector3(lz2, lz3, zc);
                }

                if (Methods.CheckIfEquals(rb,realra))
                {
                    jl = 1;
                }
                rb+=(realra-realrf)/199;
                if(rb>=realra)
                {
                    rb=realra;
                }
            }
            // This spline sits at angle -zk, which is where the last tooth's lm1 flank would lie
            // (-zk - theta*z1 = -zk - 2π), so it takes that flank's place and closes the wire.
            TopoShape pGeomCurves = GlobalInstance.BrepTools.MakeSpline(arg);
            tsg.Add(pGeomCurves);
            TopoShape arc1=null;
            TopoShape arc2 = null;
            for (int i=0;i<z1;i++)//计算螺旋槽齿廓
            {
                List<Vector3> lm1 = new List<Vector3>();
                List<Vector3> lm2 = new List<Vector3>();
                jl = 0;
                rb =realrf;//模拟从齿根到齿顶
                while (jl == 0)
                {
                    double zk = Algorithm.CylindricalGearTrajectoryspot2019(tabs, mn, ra0, rb, reta);
                    //先求圆柱齿轮齿廓左边的一个点坐标
                    double zc = z;
                    // rfp is the first-loop flank turned by one more pitch per tooth. rfp2 is the
                    // facing flank, mirrored about the tooth and offset by ah.
                    double rfp = -zk - theta * (i +1);
                    double rfp2 = -theta * i + zk - ah;
                    double yz1 = 0.5 * rb *Math.Cos(rfp);
                    double zdc1 = 0.5 * rb *Math.Sin(rfp);
                    double yz2 = 0.5 * rb *Math.Cos(rfp2);
                    double zdc2 = 0.5 * rb *Math.Sin(rfp2);
                    if(Methods.CheckIfEquals(rb,realrf))
                    {
                        double lx1=0, ly1=0,lz1=0,lx2=0,ly2=0,lx3=0,ly3=0,lz2=0;
                        if(rf>0.0001)
                        {
                            double xn1=((0.5*df + rf)* (0.5 *df + rf)+0.25*rb*rb-rf*rf)/((0.5*df+rf)*rb);
                            if(xn1>1)
                            {
                                xn1 =1;
                            }
                            double d1=Math.Acos(xn1);
                            double h1=rfp;
                            double r1=rfp2;
                            double k1= (realrf -df) / 5;
                            for(int j1=0;j1<5;j1++)
                            {
                                double d2=df+k1*j1;
                                double d22 =((0.5 * df + rf) *(0.5 *df + rf)+0.25*d2*d2-rf*rf)/((0.5*df + rf) * d2);
                                if(d22>1)
                                {
                                    d22=1;
                                }
                                double d3=Math.Acos(d22);//d3为第一个角度;
                                double d4 =h1 -(d1 -d3);
                                // d5 applies the fillet offset in the opposite direction, so lm2's
                                // fillet bends away from lm1's.
                                double d5 =r1 +(d1 -d3);
                                lx1 =0.5 * d2 *Math.Cos(d4);
                                ly1 =0.5 * d2 *Math.Sin(d4);
                                lx2 =0.5 * d2 *Math.Cos(d5);
                                ly2 =0.5 * d2 *Math.Sin(d5);
                                lm1.Add(new Vector3(lx1, ly1, zc));
                                lm2.Add(new Vector3(lx2, ly2, zc));
                                if(j1==0)
                                {
                                    lx3=lx1;
                                    ly3=ly1;
                                    lz1=lx2;
                                    lz2=ly2;
                                }
                            }
                        }
                        // arc1 joins lm2's root start to rp2d, the root end of the previous flank
                        // (for i = 0, the first-loop spline). rp2d then moves to lm1's root start
                        // for the next tooth.
                        Vector3 rootStart =Methods.CheckIfEquals(rf,0)?new Vector3(yz2, zdc2, zc):new Vector3(lz1, lz2, zc);
                        arc1 = GlobalInstance.BrepTools.MakeArc(rootStart, rp2d, origin, axisZ);
                        rp2d=Methods.CheckIfEquals(rf,0)?new Vector3(yz1, zdc1, zc):new Vector3(lx3, ly3, zc);
                    }
                    lm2.Add(new Vector3(yz2, zdc2, zc));
                    lm1.Add(new Vector3(yz1, zdc1, zc));
                    if(Methods.CheckIfEquals(rb,realra))
                    {
                        Vector3 spz1 = new Vector3(0,0, zc);
                        Vector3 spz2 = new Vector3(0,0, zc);
                        if(ra>0.0001)
                        {
                            double xn2 =Math.Acos(((0.5*da -ra) *(0.5*da - ra) + 0.25 * rb * rb - ra * ra) / ((0.5*da-ra) *rb));
                            double xn3 =rfp;
                            double xn4 =rfp2;
                            double lm3 = 0, lm4 = 0, lm5 = 0, lm6 = 0;
                            for(int j2=1;j2<6;j2++)
                            {
                                xn3+=0.2*xn2;
                                xn4 -=0.2 *xn2;
                                double l2 = Algorithm.Arcmiddlepoint((5-j2)*0.2*xn2, ra, da, rb);
                                lm3 =0.5 *l2*Math.Cos(xn3);
                                lm4=0.5 *l2 * Math.Sin(xn3);
                                lm5 =0.5 *l2*Math.Cos(xn4);
                                lm6=0.5 *l2 * Math.Sin(xn4);
                                lm2.Add(new Vector3(lm5, lm6, zc));
                                lm1.Add(new Vector3(lm3, lm4, zc));
                            }
                            spz1 = new Vector3(lm5, lm6, zc);
                            spz2= new Vector3(lm3, lm4, zc);
                        }
                        // arc2 spans the tip from lm1's tip end to lm2's tip end. cp2d keeps lm2's
                        // tip end for the last tooth's replacement arc.
                        cp2d =Methods.CheckIfEquals(ra,0)?new Vector3(yz2, zdc2, zc):spz1;
                        Vector3 tipStart=Methods.CheckIfEquals(ra,0)?new Vector3(yz1, zdc1, zc):spz2;
                        arc2 = GlobalInstance.BrepTools.MakeArc(tipStart, cp2d, origin, axisZ);
                        jl = 1;
                    }
                    rb+=(realra-realrf)/199;
                    if(rb>=realra)
                    {
                        rb=realra;
                    }
                    
                }
                TopoShape pGeomCurves2 = GlobalInstance.BrepTools.MakeSpline(lm2);//两个曲线都有了
                TopoShape pGeomCurves1 = GlobalInstance.BrepTools.MakeSpline(lm1);
                // The order arc1, lm2, arc2, lm1 makes each edge share an end point with the next
                // one across all teeth.
                tsg.Add(arc1);
                tsg.Add(pGeomCurves2);
                if (i<z1-1)
                {
                    tsg.Add(arc2);
                    tsg.Add(pGeomCurves1);
                }
                else
                {
                    // For the last tooth, lm1 is not added and arc2 starts at rp2fd, so the
                    // first-loop spline closes the outline.
                    arc2= GlobalInstance.BrepTools.MakeArc(rp2fd, cp2d, origin, axisZ);
                    tsg.Add(arc2);
                }
                
            }
            return GlobalInstance.BrepTools.MakeWire(tsg);
            #endregion
        }
        /// <summary>
        /// Both overloads route to one writer, which checks the shape type at run time.
        /// </summary>
        private void WriteStepFile(TopoShape shape, string path)
        {
            WriteStepFileGenerally(shape, path);
        }

        private void WriteStepFile(TopoShapeGroup shapes, string path)
        {
            WriteStepFileGenerally(shapes, path);
        }

        // Define a function to write STEP file for both TopoShape and TopoShapeGroup objects
        private void WriteStepFileGenerally(object obj, string path)
        {
            // Attempt to write STEP file to a temporary path
            string temporaryPath = System.IO.Path.GetTempFileName(); // File path specific to the system

            // The second attempt goes to a randomly named file under the program's temp directory.
            // It is tried only if the first attempt returns false, and the error box appears only
            // when both fail.
            string safeLocation = System.IO.Path.Combine(ConstantValues.ProgramDataTempDirectory, System.IO.Path.GetRandomFileName());
            if (!TryToWriteStepFile(obj, temporaryPath, path) && !TryToWriteStepFile(obj, safeLocation, path))
            {
                ModalMessageBox.Show("无法导出STEP文件到" + path + "，请重试，如果问题依然存在，请联系我们。", MessageLevels.Error, null);
            }
        }
        // Define a function to write STEP file for both TopoShape and TopoShapeGroup objects
        private bool TryToWriteStepFile(object obj, string tempPath, string desiredPath)
        {
            // Check that the input object is either TopoShape or TopoShapeGroup
            bool isStepExportable = false; // Assume not

            // AnyCAD writes to the temporary path; the file is copied to desiredPath only after
            // the export succeeds.
            Path tempAnyCADPath = new Path(tempPath);
            var writer = new TopoDataExchangeStep();
            if (obj is TopoShape topoShape)
            {
                isStepExportable = writer.Write(topoShape, tempAnyCADPath);
            }
            else if (obj is TopoShapeGroup topoShapeGroup)
            {
                isStepExportable = writer.Write(topoShapeGroup, tempAnyCADPath);
            }
            else
            {
                // Not reached through the two overloads, which pass only these two types.
                throw new ArgumentException("The input object must be either TopoShape or TopoShapeGroup.", nameof(obj));
            }

            // OK if the AnyCAD exports STEP file to the temporary path successfully
            if (isStepExportable)
            {
                // The copy overwrites a target the user chose to replace; only access denial is
                // caught, and the method still returns true then.
                try
                {
                    // Move the STEP file to the desired path
                    System.IO.File.Copy(tempPath, desiredPath, true);
                    // Clean out the STEP file in the temporary path
                    System.IO.File.Delete(tempPath);
                }
                // Catch the exception that will be thrown if access to the path is denied
                catch (UnauthorizedAccessException)
                {
                    // Only access denial is reported here; other copy or delete exceptions
                    // propagate to the caller.
                    ModalMessageBox.Show("无法保存STEP文件到" + tempPath + "，错误原因：拒绝访问。", MessageLevels.Error, null);
                }
            }
            else
            {
                // A failed export is logged, not shown, so the caller can try the next location.
                Logger.Error("无法保存STEP文件到路径" + tempPath);
            }
            // The result reflects the export alone, not whether the copy succeeded.
            return isStepExportable;
        }

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
    }
}
