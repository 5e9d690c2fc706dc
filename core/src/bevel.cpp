// Flank points of bevel gear teeth for the 3D models: the transverse profile at a cone distance,
// either on the back cone (Tredgold: the involute of the virtual spur gear) or on the sphere about
// the cone apex (spherical involute), with a root fillet and the tooth trace of the gear type.
// Lengths in mm, angles in radians. The profile angle is the angle about the gear axis, measured
// from the tooth centre line at the reference cone distance rm; the tooth lies between the two
// flanks, and growing angles go from the tooth into the space on the +1 flank.
#include <algorithm>
#include <cmath>

#include "export.h"

namespace
{
    // Tooth trace in the developed pitch cone (ISO 23509): the angle about the apex between the
    // tooth centre line at cone distance r and at rm, growing with r, for the spiral angle bety at
    // rm. gearsty 0 straight: 0. 1 helical (skew): a straight line tangent to the circle of radius
    // rm sin bety. 2 spiral (Gleason face milling): an arc of the cutter radius d0 / 2 whose centre
    // is at q^2 = rm^2 + rc^2 - 2 rm rc sin bety from the apex. 3 equal pitch (Archimedean spiral
    // about the apex): r tan(beta) / rm constant. Another gearsty gives NaN.
    double ToothTraceAngle(int gearsty, double r, double rm, double bety, double d0)
    {
        switch (gearsty)
        {
            case 0:
                return 0.0;
            case 1:
            {
                double e = rm * std::sin(bety);
                return std::acos(e / r) - std::acos(e / rm);
            }
            case 2:
            {
                double rc = 0.5 * d0;
                double q = std::sqrt(rm * rm + rc * rc - 2.0 * rm * rc * std::sin(bety));
                return std::acos((rm * rm + q * q - rc * rc) / (2.0 * rm * q))
                    - std::acos((r * r + q * q - rc * rc) / (2.0 * r * q));
            }
            case 3:
                return (r - rm) * std::tan(bety) / rm;
            default:
                return NAN;
        }
    }

    // Spiral angle at cone distance r of the tooth traces above: 0; sin = rm sin(bety) / r;
    // sin = (r^2 - rm^2 + rm d0 sin bety) / (r d0); tan = r tan(bety) / rm.
    double SpiralAngle(int gearsty, double r, double rm, double bety, double d0)
    {
        switch (gearsty)
        {
            case 0:
                return 0.0;
            case 1:
                return std::asin(rm * std::sin(bety) / r);
            case 2:
                return std::asin((r * r - rm * rm + rm * d0 * std::sin(bety)) / (r * d0));
            case 3:
                return std::atan(r * std::tan(bety) / rm);
            default:
                return NAN;
        }
    }

    // Turn of the gear about its axis that moves the tooth centre line along the trace from rm to
    // ri: the angle in the developed pitch cone divided by sin(thta). sign +1 turns the outer half
    // of the tooth clockwise seen from the apex (right hand, ISO 23509), -1 counterclockwise (left
    // hand).
    double TraceTurn(int gearsty, double ri, double rm, double bety, double d0, double thta, double sign)
    {
        return sign * ToothTraceAngle(gearsty, ri, rm, bety, d0) / std::sin(thta);
    }

    // Transverse pressure angle at cone distance ri: tan(at) = tan(an) / cos(beta(ri)).
    double TransversePressureAngle(double an, int gearsty, double ri, double rm, double bety, double d0)
    {
        return std::atan(std::tan(an) / std::cos(SpiralAngle(gearsty, ri, rm, bety, d0)));
    }

    // +1 flank of the virtual spur gear on the back cone at cone distance ri (Tredgold): pitch
    // radius rv = ri tan(thta), base radius rv cos(at), tooth thickness snm ri / rm on the pitch
    // circle, root radius rv - hf. Above the base circle the involute, half angle
    // s / (2 rv) + inv(at) - inv(ay); below it the radial line from the base circle; at the root
    // a fillet of radius rf tangent to the flank and to the root circle.
    struct VirtualFlank
    {
        double rb;      // base radius
        double psi0;    // angle of the flank at the base circle
        double rt;      // radius where the fillet meets the flank
        double rc;      // radius of the fillet centre
        double psic;    // angle of the fillet centre
        double rf;      // fillet radius

        // Angle of the flank point at radius rho of the virtual gear.
        double At(double rho) const
        {
            if (rho < rt)
            {
                // The sweep of the callers ends on the root circle itself, where the cosine is 1 up
                // to rounding.
                double c = (rho * rho + rc * rc - rf * rf) / (2.0 * rho * rc);
                return psic - std::acos(std::min(1.0, c));
            }
            return Involute(rho);
        }

        double Involute(double rho) const
        {
            if (rho < rb)
            {
                return psi0;
            }
            double ay = std::acos(rb / rho);
            return psi0 - (std::tan(ay) - ay);
        }
    };

    VirtualFlank MakeVirtualFlank(double thta, double ri, double hf, double an, int gearsty, double rm,
                                  double bety, double d0, double snm, double rf)
    {
        VirtualFlank f;
        double at = TransversePressureAngle(an, gearsty, ri, rm, bety, d0);
        double rv = ri * std::tan(thta);
        double s = snm * ri / rm;
        f.rb = rv * std::cos(at);
        f.psi0 = s / (2.0 * rv) + std::tan(at) - at;
        f.rf = rf;
        f.rc = rv - hf + rf;
        // The fillet centre lies on the involute normal, the line tangent to the base circle, at rf
        // beyond the flank point: rb^2 + (l + rf)^2 = rc^2, with l = rb tan(a) the rolled length.
        double l = std::sqrt(std::max(0.0, f.rc * f.rc - f.rb * f.rb)) - rf;
        if (f.rc > f.rb && l >= 0.0)
        {
            f.rt = std::sqrt(f.rb * f.rb + l * l);
            f.psic = f.Involute(f.rt) + std::atan((l + rf) / f.rb) - std::atan(l / f.rb);
        }
        else
        {
            // Fillet tangent to the radial line below the base circle.
            f.rt = std::sqrt(f.rc * f.rc - rf * rf);
            f.psic = f.psi0 + std::asin(rf / f.rc);
        }
        return f;
    }

    // Spherical involute on the sphere of radius ri about the apex: base cone sin(db) =
    // sin(thta) cos(at); a point at polar angle theta from the axis has rolled the great-circle arc
    // t, cos(t) = cos(theta) / cos(db), and lies at the azimuth t / sin(db) - atan(tan(t) / sin(db))
    // from the start of the involute (the spherical counterpart of inv).
    double SphericalInvoluteFunction(double db, double theta)
    {
        double t = std::acos(std::cos(theta) / std::cos(db));
        return t / std::sin(db) - std::atan(std::tan(t) / std::sin(db));
    }

    // +1 flank on the sphere of radius ri: half tooth angle s / (2 ri sin(thta)) at the pitch cone,
    // s = sn ri / rm; the meridian below the base cone; at the root cone (polar angle asin(df /
    // (2 re)), the same at every cone distance) a fillet, a small circle of the arc radius rf / ri
    // tangent to the flank and to the root circle.
    struct SphericalFlank
    {
        double db;      // base cone angle
        double psi0;    // azimuth of the flank at the base cone
        double thetat;  // polar angle where the fillet meets the flank
        double thetac;  // polar angle of the fillet centre
        double psic;    // azimuth of the fillet centre
        double rho;     // fillet radius as an arc angle on the sphere

        double Flank(double theta) const
        {
            if (theta < db)
            {
                return psi0;
            }
            return psi0 - SphericalInvoluteFunction(db, theta);
        }

        // Azimuth on the fillet circle at polar angle theta, from the spherical law of cosines.
        double Fillet(double theta) const
        {
            double c = (std::cos(rho) - std::cos(theta) * std::cos(thetac)) / (std::sin(theta) * std::sin(thetac));
            return psic - std::acos(std::min(1.0, c));
        }
    };

    SphericalFlank MakeSphericalFlank(double rf, double ri, double thta, double df, double re, int gearsty,
                                      double rm, double bety, double d0, double an, double sn)
    {
        SphericalFlank f;
        double at = TransversePressureAngle(an, gearsty, ri, rm, bety, d0);
        double s = sn * ri / rm;
        f.db = std::asin(std::sin(thta) * std::cos(at));
        f.psi0 = s / (2.0 * ri * std::sin(thta)) + SphericalInvoluteFunction(f.db, thta);
        f.rho = rf / ri;
        f.thetac = std::asin(df / (2.0 * re)) + f.rho;
        // The fillet centre lies on the great circle normal to the flank, which touches the base
        // circle at a right angle: cos(thetac) = cos(db) cos(t + rho).
        double c = std::cos(f.thetac) / std::cos(f.db);
        double t = c <= 1.0 ? std::acos(c) - f.rho : -1.0;
        double sdb = std::sin(f.db);
        if (t >= 0.0)
        {
            f.thetat = std::acos(std::cos(f.db) * std::cos(t));
            f.psic = f.Flank(f.thetat) + std::atan(std::tan(t + f.rho) / sdb) - std::atan(std::tan(t) / sdb);
        }
        else
        {
            // Fillet tangent to the meridian below the base cone.
            f.thetat = std::acos(std::cos(f.thetac) / std::cos(f.rho));
            f.psic = f.psi0 + std::asin(std::sin(f.rho) / std::sin(f.thetac));
        }
        return f;
    }
}

// Tredgold back-cone flank point: the angle about the gear axis of the flank point of diameter dx
// at cone distance ri, the involute of the virtual spur gear (pitch radius ri tan(thta), module
// scaled by ri) with a root fillet rf, turned by the tooth trace of gearsty. The back cone maps a
// virtual radius dx / (2 cos(thta)) and angle psi to the angle psi / cos(thta). i is the flank,
// +1 or -1 (the caller mirrors the -1 result); xuanxiang +1 left hand, -1 right hand. hf is the
// dedendum at ri on the virtual gear; ha and eps do not enter.
IXRITRA_EXPORT double BevelgearTrajectoryspot(double thta, double ri, double dx, double ha, double hf, double an, int gearsty, double rm, double bety, double d0, double snm, double rf, int xuanxiang, int i, double eps)
{
    VirtualFlank flank = MakeVirtualFlank(thta, ri, hf, an, gearsty, rm, bety, d0, snm, rf);
    double psi = flank.At(dx / (2.0 * std::cos(thta))) / std::cos(thta);
    return psi + i * TraceTurn(gearsty, ri, rm, bety, d0, thta, -xuanxiang);
}

// Spherical involute flank point: the angles about the gear axis of both flanks at diameter dx
// (2 x distance from the axis) on the sphere of radius ri, returned for the +1 flank and in
// angle2 for the -1 flank (both as placed, so the tooth lies between angle2 and the result).
// Above the diameter drf (BevelgearSphericalInvoluteTangentSpot) the spherical involute, below it
// the root fillet rf over the root cone of diameter df at the outer cone distance re; both turned
// by the tooth trace of gearsty. xuanxiang -1 left hand, +1 right hand. eps does not enter.
IXRITRA_EXPORT double BevelgearSphericalInvoluteTrajectoryspot(int gearsty, double eps, double rm, double dx, double ri, double thta, double an, double sn, double bety, double d0, int xuanxiang, double* angle2, double rf, double df, double re, double drf)
{
    SphericalFlank flank = MakeSphericalFlank(rf, ri, thta, df, re, gearsty, rm, bety, d0, an, sn);
    double theta = std::asin(dx / (2.0 * ri));
    double psi = dx < drf ? flank.Fillet(theta) : flank.Flank(theta);
    double turn = TraceTurn(gearsty, ri, rm, bety, d0, thta, xuanxiang);
    *angle2 = -psi + turn;
    return psi + turn;
}

// Tangent point of the root fillet on the sphere of radius ri: the diameter (2 x distance from the
// axis) where the fillet circle of radius rf, tangent to the root cone (diameter df at the outer
// cone distance re), meets the spherical involute flank, or the meridian below the base cone.
// xuanxiang and eps do not enter: both flanks meet their fillets at the same diameter.
IXRITRA_EXPORT double BevelgearSphericalInvoluteTangentSpot(double rf, double ri, double thta, double df, double re, int gearsty, double eps, double rm, double bety, double d0, int xuanxiang, double an, double sn)
{
    SphericalFlank flank = MakeSphericalFlank(rf, ri, thta, df, re, gearsty, rm, bety, d0, an, sn);
    return 2.0 * ri * std::sin(flank.thetat);
}
