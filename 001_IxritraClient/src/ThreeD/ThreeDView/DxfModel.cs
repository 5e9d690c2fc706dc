/*
 * Writes 2D drawings to DXF files with netDxf: a helical gear's transverse outline, a straight
 * rack outline, and a cycloidal disc layout with its pins and holes. Each public method builds a
 * new DxfDocument, adds lines, arcs, circles and splines computed from the passed geometry, and
 * saves it to the given path. The gear outline draws its flanks by sweeping the diameter from root
 * to tip in fixed steps. At each step it places a point at the angle returned by
 * Algorithm.Trajectoryspot. Root and tip arcs then join the flanks of neighbouring teeth. The
 * cycloidal profile is sampled from the private point function in degree steps.
 */
using System;
using System.Collections.Generic;
using netDxf;
using netDxf.Entities;
using Ixritra.Client.Global;


namespace Ixritra.Client.ThreeD.ThreeDView
{
    public class DxfModel
    {
        /// <summary>
        /// Angles bety and an arrive in degrees, and z1 is the tooth count as a double, truncated
        /// to int for Ratodx. When ra is positive, the sweep ends at danew from Algorithm.Ratodx
        /// and each flank gets ten extra points rounding it toward the tip circle. When ra is zero,
        /// the flank runs straight to da.
        /// </summary>
        public void DxfWrite(double z1, double mn, double an, double bety, double xn, double da, double df, double rf, double ra, string path)
        {
            DxfDocument doc = new DxfDocument();

            int z = (int)z1;
            double danew = (ra > 0) ? Algorithm.Ratodx(z, mn, an, bety, ra, da) : da;
            double dflow = df, dfhigh = dflow;

            double betyrad = bety * Math.PI / 180;
            double anrad = an * Math.PI / 180;

            // Transverse module and transverse pressure angle come from the normal values: mt = mn
            // / cos(beta) and tan(alft) = tan(an) / cos(beta). For beta 0 they equal mn and an.
            double mt = mn / Math.Cos(betyrad);
            double alft = Math.Atan(Math.Tan(anrad) / Math.Cos(betyrad));

            double ds = mt * z1;
            // pk is an arc length on the pitch circle: a quarter of the transverse pitch less the
            // profile-shift term. Dividing by the pitch radius ds/2 turns it into the angle
            // deltarp that places each tooth's facing flank. Example: mt 2, xn 0, z 20 gives pk =
            // pi, ds = 40, deltarp = pi/20.
            double pk = mt * Math.PI / 2.0 - (2 * xn * mn * Math.Tan(alft));
            double deltarp = pk * 2 / ds;

            int i = 0;
            double pointsangle = 0;
            double angledfhigh_with_ra = 0;
            double angledfhigh = 0;
            // Angular pitch between teeth; alfta * z1 is a full turn, which the last tooth relies
            // on.
            double alfta = 2 * Math.PI / z1;

            List<SplineVertex> cloudpoints = new List<SplineVertex>();


            // Traces the first flank from root to tip. dfhigh grows by (danew - dflow)/199 per
            // pass, and the pass that reaches danew ends the loop, giving about 200 points plus
            // the rounding points.
            while (i == 0)
            {
                int a = 199;

                double angle = -Algorithm.Trajectoryspot(z1, mn, anrad, dflow, dfhigh, rf, betyrad);

                double x1low = 0.5 * dfhigh * Math.Cos(angle);
                double y1low = 0.5 * dfhigh * Math.Sin(angle);

                cloudpoints.Add(new SplineVertex(new Vector2(x1low, y1low)));


                // The root angle of this flank is kept so the first tooth's root arc can end on
                // it.
                if (Methods.CheckIfEquals( dfhigh, dflow))
                    pointsangle = angle;

                double rac = 0;
                if (Methods.CheckIfEquals( dfhigh, danew))
                {
                    if (ra > 0)
                    {
                        // x0 is the angle at the gear centre, by the law of cosines, in the
                        // triangle with sides 0.5*da - ra (distance to the rounding centre),
                        // 0.5*dfhigh and ra. The ten steps below split it into tenths, each radius
                        // coming from Algorithm.Arcmiddlepoint.
                        double x0 = Math.Acos(((0.5 * da - ra) * (0.5 * da - ra) + 0.25 * dfhigh * dfhigh - ra * ra) / ((0.5 * da - ra) * dfhigh));
                        rac = angle;

                        for (int j = 1; j < 11; j++)
                        {
                            rac = rac + 0.1 * x0;
                            double dex = Algorithm.Arcmiddlepoint((10 - j) * 0.1 * x0, ra, da, dfhigh);

                            double x1lowix = 0.5 * dex * Math.Cos(rac);
                            double y1lowix = 0.5 * dex * Math.Sin(rac);

                            cloudpoints.Add(new SplineVertex(new Vector2(x1lowix, y1lowix)));
                        }
                    }

                    // angledfhigh is where this first flank meets the tip after any rounding; the
                    // last tooth's tip arc starts there.
                    angledfhigh = Methods.CheckIfEquals( ra, 0) ? angle : rac;
                }

                // The flag is set after the tip point is drawn, so the increment below still runs,
                // but its result goes unused.
                if (Methods.CheckIfEquals( dfhigh, danew))
                {
                    i = 1;
                }
                dfhigh = dfhigh + ((danew - dflow) / a);

                // Taşmaları önlemek için
                if (dfhigh >= danew)
                {
                    // Clamping makes the final pass land on danew exactly, so the equality tests
                    // above can match it despite error from the repeated additions.
                    dfhigh = danew;
                }

            }//while bitişi

            // Spline through the first flank; it also stands in for the last tooth's arc1, whose
            // angle is this one shifted by a full turn.
            Spline arcspline = new Spline(cloudpoints);
            doc.AddEntity(arcspline);


            //********************************************************
            //Çarkın Dairesel Kısmı
            Arc bigarc = new Arc();
            Arc smallarc = new Arc();
            Vector2 arccenter = new Vector2(0, 0);

            // For tooth k, arc_v1 takes -Trajectoryspot moved back k+1 pitches, the same side as
            // the first flank. arc_v3 takes +Trajectoryspot moved back k pitches and deltarp, the
            // facing flank. Both use the first flank's steps.
            for (int k = 0; k < z1; k++)
            {
                // Çark tanımlama
                List<SplineVertex> arc_v1_points = new List<SplineVertex>();
                List<SplineVertex> arc_v3_points = new List<SplineVertex>();

                i = 0;
                // Reset so each tooth sweeps from the root again.
                dfhigh = dflow;

                while (i == 0)
                {
                    int a = 199;

                    double dosyaalfta = Algorithm.Trajectoryspot(z1, mn, anrad, dflow, dfhigh, rf, betyrad);
                    double anykalfa = -dosyaalfta - alfta * (k + 1);
                    double anglefix = -alfta * k + dosyaalfta - deltarp;

                    double x1 = 0.5 * dfhigh * Math.Cos(anykalfa);
                    double y1 = 0.5 * dfhigh * Math.Sin(anykalfa);

                    double x3 = 0.5 * dfhigh * Math.Cos(anglefix);
                    double y3 = 0.5 * dfhigh * Math.Sin(anglefix);

                    arc_v3_points.Add(new SplineVertex(new Vector2(x3, y3)));
                    arc_v1_points.Add(new SplineVertex(new Vector2(x1, y1)));

                    if (Methods.CheckIfEquals( dfhigh, dflow))
                    {
                        double endpointangle = anglefix;
                        // Root arc from this tooth's facing flank to the previous flank's root
                        // angle in pointsangle, which then moves to this tooth's arc_v1 root for
                        // the next tooth. netDxf arcs take degrees, hence the conversions.
                        smallarc = new Arc(arccenter, 0.5 * dflow, endpointangle * 180 / Math.PI, pointsangle * 180 / Math.PI);
                        pointsangle = anykalfa;
                    }

                    if (Methods.CheckIfEquals( dfhigh, danew))
                    {
                        double pointangleix = 0;
                        double pointanglex = 0;
                        if (ra > 0)
                        {
                            double x0 = Math.Acos(((0.5 * da - ra) * (0.5 * da - ra) + 0.25 * dfhigh * dfhigh - ra * ra) / ((0.5 * da - ra) * dfhigh));
                            pointanglex = anykalfa;
                            pointangleix = anglefix;

                            // The two flanks step in opposite directions, pointanglex forward and
                            // pointangleix back, so their roundings bend toward each other over
                            // the tip.
                            for (int j = 1; j < 11; j++)
                            {
                                pointanglex = pointanglex + 0.1 * x0;
                                pointangleix = pointangleix - 0.1 * x0;
                                double dex = Algorithm.Arcmiddlepoint((10 - j) * 0.1 * x0, ra, da, dfhigh);

                                double x1ix = 0.5 * dex * Math.Cos(pointanglex);
                                double y1ix = 0.5 * dex * Math.Sin(pointanglex);

                                double x3ix = 0.5 * dex * Math.Cos(pointangleix);
                                double y3ix = 0.5 * dex * Math.Sin(pointangleix);

                                arc_v3_points.Add(new SplineVertex(new Vector2(x3ix, y3ix)));
                                arc_v1_points.Add(new SplineVertex(new Vector2(x1ix, y1ix)));
                            }
                        }

                        angledfhigh_with_ra = Methods.CheckIfEquals( ra, 0) ? anglefix : pointangleix;
                        double pointangles = Methods.CheckIfEquals( ra, 0) ? anykalfa : pointanglex;

                        // Tip arc on the da circle between the two flank ends, rounded or plain.
                        bigarc = new Arc(arccenter, 0.5 * da, pointangles * 180 / Math.PI, angledfhigh_with_ra * 180 / Math.PI);

                        i = 1;
                    }

                    dfhigh = dfhigh + ((danew - dflow) / a);

                    // Taşmaları önlemek için
                    if (dfhigh >= danew)
                    {
                        dfhigh = danew;
                    }

                }//while bitişi

                Spline arc3 = new Spline(arc_v3_points);
                Spline arc1 = new Spline(arc_v1_points);

                doc.AddEntity(smallarc);
                doc.AddEntity(arc3);

                // Çark dişi çizimi
                if (k < z1 - 1)
                {
                    // The tip arc and arc_v1 lie between this tooth and the next; on the last
                    // tooth, the first loop's spline already fills that place.
                    doc.AddEntity(bigarc);
                    doc.AddEntity(arc1);
                }
                else
                {
                    //Son çarktan sonra çark son olarak ra ya kadar çizilir
                    bigarc = new Arc(arccenter, 0.5 * da, angledfhigh * 180 / Math.PI, angledfhigh_with_ra * 180 / Math.PI);
                    // The last tip arc runs from the first flank's tip angle to this tooth's
                    // facing flank, closing the outline.
                    doc.AddEntity(bigarc);
                }


            }//for döngüsü bitişi



            // View is 1.5 times the tip diameter, centred on the gear centre at the origin.
            doc.Viewport.ViewHeight = 1.5 * da;
            doc.Viewport.ViewTarget = new Vector3(0,0,0);


            doc.Save(path);

        }//Fonksiyon bitişi


        
        /// <summary>
        /// Draws z rack teeth along x with the pitch line on y = 0; the first left flank crosses it
        /// at the origin, and st2 is where the right flank crosses. Angles arrive in degrees.
        /// </summary>
        public void RackDxfWrite(int z, double mn, double an, double bety, double ha, double hf, double st2, string path)
        {
            DxfDocument doc = new DxfDocument();

            double pi = Math.PI;

            bety = bety * pi / 180.0;
            an = an * pi / 180.0;
            // p is the transverse module, so pix = p*pi is the transverse pitch; ameb is the
            // transverse pressure angle.
            double p = mn / Math.Cos(bety);
            double ameb = Math.Atan(Math.Tan(an) / Math.Cos(bety));

            // A flank leans tan(ameb) per unit height, so its tip sits ha*tan right and its root
            // hf*tan left of the pitch point. Example: ha 1, hf 1.25, ameb 20° gives x ≈ 0.364 and
            // -0.455.
            double ha_x = ha * Math.Tan(ameb);
            double ha_y = ha;

            double hf_x = -hf * Math.Tan(ameb);
            double hf_y = -hf;

            double st2_x = st2 - ha * Math.Tan(ameb);
            double st2_y = ha;

            double st2p2_x = st2 + hf * Math.Tan(ameb);
            double st2p2_y = -hf;

            double pix = p * Math.PI;

            // The left edge of the body drops 2p below the root line; point_0 is kept to close the
            // bottom.
            Vector2 point_0 = new Vector2(hf_x, hf_y - 2 * p);
            Line line_1 = new Line(new Vector2(hf_x, hf_y), point_0);
            doc.AddEntity(line_1);

            // Each pass draws the left flank, top land and right flank, then shifts x by one pitch
            // before line_5 joins the right flank foot to the next tooth's left foot.
            for (int i = 0; i < z; i++)
            {
                Vector2 point_1 = new Vector2(ha_x, ha_y);
                Vector2 point_2 = new Vector2(hf_x, hf_y);
                Vector2 point_3 = new Vector2(st2_x, st2_y);
                Vector2 point_4 = new Vector2(st2p2_x, st2p2_y);

                Line line_2 = new Line(point_1, point_2);
                Line line_3 = new Line(point_1, point_3);
                Line line_4 = new Line(point_3, point_4);
                ha_x = ha_x + pix;
                hf_x = hf_x + pix;
                Line line_5 = new Line(new Vector2(hf_x, hf_y), point_4);
                st2_x = st2_x + pix;
                st2p2_x = st2p2_x + pix;

                doc.AddEntity(line_2);
                doc.AddEntity(line_3);
                doc.AddEntity(line_5);
                doc.AddEntity(line_4);
            }
            // The right edge falls at the root point one pitch past the last tooth; line_8 then
            // closes the outline back at point_0.
            Vector2 point_6 = new Vector2(hf_x, hf_y - 2 * p);

            Line line_7 = new Line(new Vector2(hf_x, hf_y), point_6);
            doc.AddEntity(line_7);
            Line line_8 = new Line(point_6, point_0);
            doc.AddEntity(line_8);




            doc.Save(path);
        }


        /// <summary>
        /// Gives one profile point for phi in radians, with rp and rrp each enlarged by their
        /// delta, eccentricity a and pin count zp; delta rotates the point. At phi = 0, k3 equals
        /// 1/|1 - k1|.
        /// </summary>
        private void CycloidalGearPointCalculate(double rp, double deltarp, double rrp, double deltarrp, double a, double zp, double phi, double zc, double delta, out double xc, out double yc)
        {
            double k1 = a * zp / (rp + deltarp);

            double k3 = 1 / Math.Sqrt(1 + k1 * k1 - 2 * k1 * Math.Cos(phi));

            double zcp = zp / zc;

            xc = (rp + deltarp - (rrp + deltarrp) * k3) * Math.Cos((1 - zcp) * (phi) - delta) - a * (rp + deltarp - zp * (rrp + deltarrp) * k3) * Math.Cos(zcp * (phi) + delta) / (rp + deltarp);
            yc = (rp + deltarp - (rrp + deltarrp) * k3) * Math.Sin((1 - zcp) * (phi) - delta) + a * (rp + deltarp - zp * (rrp + deltarrp) * k3) * Math.Sin(zcp * (phi) + delta) / (rp + deltarp);
        }






        public void CycloidalWheelDxfWrite(double zp, double rp, double deltarrp, double rrp, double deltarp, double a, double zc, double delta, double d1, int zw, double bigdw, double dw, double drw, string path)
        {
            double xc, yc, ge = 1;//ge karakteristik eğri inceliğini veriyor, başlangıç değeri 1

            DxfDocument DxfDoc = new DxfDocument();

            double p = Math.PI;


            List<SplineVertex> charakteristics = new List<SplineVertex>();

            // phi runs in degrees from 0 to 360*(zp-1) with 0.001 slack. The body adds ge, then
            // the loop passes phi through Algorithm.CalculationAccuracyFunction. Points shift by a
            // in x, centring the disc at (a, 0).
            for (double phi = 0; phi - 360 * (zp - 1) <= 0.001; phi = Algorithm.CalculationAccuracyFunction(phi))
            {
                CycloidalGearPointCalculate(rp, deltarp, rrp, deltarrp, a, zp, phi * Math.PI / 180, zc, delta, out xc, out yc);
                charakteristics.Add(new SplineVertex(new Vector2(xc + a, yc)));
                phi = phi + ge;
            }

            Spline splinecharakter = new Spline(charakteristics);
            DxfDoc.AddEntity(splinecharakter);



            // zp pin circles of radius rrp, evenly spaced on radius rp about the origin.
            for (int i = 0; i < zp; i++)
            {
                double phi1 = 2 * p * i / zp;
                double xrp = rp * Math.Cos(phi1);
                double yrp = rp * Math.Sin(phi1);
                Circle crp = new Circle(new Vector2(xrp, yrp), rrp);
                DxfDoc.AddEntity(crp);
            }

            // Circle of diameter d1 centred on the disc at (a, 0).
            Circle cextrp = new Circle(new Vector2(a, 0), 0.5 * d1);
            DxfDoc.AddEntity(cextrp);

            // zw evenly spaced positions on diameter bigdw: dw circles about the disc centre, drw
            // circles about the origin.
            for (int i = 0; i < zw; i++)
            {
                double phipin = i * 2 * Math.PI / zw;
                double xerg = bigdw * 0.5 * Math.Cos(phipin);
                double yerg = bigdw * 0.5 * Math.Sin(phipin);
                Circle cerg = new Circle(new Vector2(xerg + a, yerg), 0.5 * dw);
                DxfDoc.AddEntity(cerg);
                Circle cdrw = new Circle(new Vector2(xerg, yerg), 0.5 * drw);
                DxfDoc.AddEntity(cdrw);
            }

            // View is three times the pin circle radius.
            DxfDoc.Viewport.ViewHeight = 3 * rp;
            DxfDoc.Viewport.ViewTarget = new Vector3(0, 0, 0);

            DxfDoc.Save(path);
        }


    }//class bitişi
}
