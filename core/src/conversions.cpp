// Tooth thickness measurements of cylindrical involute gears (ISO 21771, DIN 3960): base tangent
// length over k teeth, measurement over balls or pins, the automatic ball diameter, the tip tooth
// thickness and the undercut check, and the conversions between them and the profile shift.
// Lengths in mm. The profile shift xn is the normal one; for an internal gear a positive xn moves
// the profile away from the axis (deeper spaces, thinner teeth: da = d - 2*mn*(ha* - xn),
// sn = pi*mn - mn*(pi/2 + 2*xn*tan(an))), as the panes that call these functions have it.
// The sign arguments (wtomi, mtoxi, innergear) are +1 for an external gear and -1 for an internal
// one (negative means internal).
#include <cmath>

#include "export.h"

namespace
{
    const double Pi = 3.14159265358979323846;

    // Tip radius of the ISO 53 basic rack (profile A), 0.38*mn; with hfP* = 1.25 it ends the
    // straight flank 1.0*mn below the pitch line.
    const double BasicRackTipRadius = 0.38;

    double Involute(double alpha)
    {
        return std::tan(alpha) - alpha;
    }

    // The angle alpha in (0, pi/2) with inv(alpha) = value, by Newton's method from above: both
    // cbrt(3*value) (inv(a) >= a^3/3) and atan(value + pi/2) lie above the root, where the
    // convex involute function takes Newton steps monotonically down to it. NaN below 0.
    double InverseInvolute(double value)
    {
        if (value <= 0)
        {
            return value == 0 ? 0.0 : NAN;
        }

        double alpha = std::fmin(std::cbrt(3 * value), std::atan(value + 0.5 * Pi));
        for (int i = 0; i < 100; i++)
        {
            double t = std::tan(alpha);
            double step = (t - alpha - value) / (t * t);
            alpha -= step;
            if (std::fabs(step) < 1e-15)
            {
                break;
            }
        }
        return alpha;
    }

    double TransversePressureAngle(double an, double bety)
    {
        return std::atan(std::tan(an) / std::cos(bety));
    }

    double Hand(double sign)
    {
        return sign < 0 ? -1.0 : 1.0;
    }

    // Balls over an odd number of teeth lie in one transverse plane but not opposite each other:
    // their centres are pi - pi/z apart, so the centre distance is dM*cos(pi/(2z)).
    double OddTeethFactor(double z)
    {
        return std::fmod(z, 2.0) == 0 ? 1.0 : std::cos(0.5 * Pi / z);
    }

    // Transverse pressure angle at the centre of a ball of diameter dp lying in a tooth space
    // (DIN 3960): the centre lies on the flank's parallel helicoid at normal distance dp/2, which
    // is the flank turned by dp/(db*cos(betab)) = dp/(mn*z*cos(an)) about the axis, so
    // inv(alphaMt) = inv(alphat) + hand*(dp/(mn*z*cos(an)) - pi/(2z)) + 2*xn*tan(an)/z.
    // External gears (hand +1) have the space of width mt*(pi/2 - 2*xn*tan(an)) about the centre;
    // in an internal gear (hand -1) the space is shaped like an external tooth of thickness
    // mt*(pi/2 + 2*xn*tan(an)) and the ball sits inside it.
    double BallCentrePressureAngle(double z, double an, double bety, double mn, double xn, double hand, double dp)
    {
        double alphat = TransversePressureAngle(an, bety);
        return InverseInvolute(Involute(alphat) + hand * (dp / (mn * z * std::cos(an)) - 0.5 * Pi / z) + 2 * xn * std::tan(an) / z);
    }

    double BaseDiameter(double z, double mn, double an, double bety)
    {
        return z * mn / std::cos(bety) * std::cos(TransversePressureAngle(an, bety));
    }

    // Diameter of the circle through the ball centres, db/cos(alphaMt).
    double BallCentreDiameter(double z, double an, double bety, double mn, double xn, double hand, double dp)
    {
        return BaseDiameter(z, mn, an, bety) / std::cos(BallCentrePressureAngle(z, an, bety, mn, xn, hand, dp));
    }

    // Measurement over (external) or between (internal) two balls, DIN 3960: M = dM + dp for an
    // even number of teeth, dM*cos(pi/(2z)) + dp for an odd one; dM - dp (times the same factor)
    // between balls of an internal gear.
    double MeasurementOverBalls(double bety, double an, double mn, double z, double xn, double hand, double dp)
    {
        return BallCentreDiameter(z, an, bety, mn, xn, hand, dp) * OddTeethFactor(z) + hand * dp;
    }

    // Profile shift from a measurement over balls: dM from M, alphaMt = acos(db/dM), and xn from
    // the ball centre's involute function.
    double ShiftFromMeasurementOverBalls(double m, double dp, double z, double hand, double mn, double an, double bety)
    {
        double alphat = TransversePressureAngle(an, bety);
        double centreDiameter = (m - hand * dp) / OddTeethFactor(z);
        double alphaM = std::acos(BaseDiameter(z, mn, an, bety) / centreDiameter);
        double shiftTerm = Involute(alphaM) - Involute(alphat) - hand * (dp / (mn * z * std::cos(an)) - 0.5 * Pi / z);
        return shiftTerm * z / (2 * std::tan(an));
    }

    // Base tangent length over k teeth (ISO 21771):
    // Wk = mn*cos(an)*((k - 0.5)*pi + z*inv(alphat) + 2*xn*tan(an)).
    double BaseTangentLength(double xn, double an, double bety, double z, double k, double mn)
    {
        double alphat = TransversePressureAngle(an, bety);
        return mn * std::cos(an) * ((k - 0.5) * Pi + z * Involute(alphat) + 2 * xn * std::tan(an));
    }
}

// Base tangent length Wk over k teeth of a gear with profile shift xn (ISO 21771). an and bety in
// radians.
IXRITRA_EXPORT double xtowk(double xn, double an, double bety, double z, double k, double mn)
{
    return BaseTangentLength(xn, an, bety, z, k, mn);
}

// Profile shift from the base tangent length wkfun over k teeth, the inverse of xtowk:
// xn = (Wk/(mn*cos(an)) - (k - 0.5)*pi - z*inv(alphat)) / (2*tan(an)). an and bety in radians.
IXRITRA_EXPORT double wktox(double an, double bety, double mn, double wkfun, double z, double k)
{
    double alphat = TransversePressureAngle(an, bety);
    return (wkfun / (mn * std::cos(an)) - (k - 0.5) * Pi - z * Involute(alphat)) / (2 * std::tan(an));
}

// Measurement over two balls of diameter dp of a gear with profile shift xnfun (DIN 3960; for a
// spur gear also over two pins), between the balls for an internal gear (wtomi -1). an and bety
// in radians.
IXRITRA_EXPORT double xtom(double bety, double an, double mn, double z, double xnfun, double wtomi, double dp)
{
    return MeasurementOverBalls(bety, an, mn, z, xnfun, Hand(wtomi), dp);
}

// Profile shift from the measurement m over two balls of diameter dp, the inverse of xtom
// (mtoxi -1: internal gear, m between the balls). an and bety in radians.
IXRITRA_EXPORT double mtox(double m, double dp, double z, double mtoxi, double mn, double an, double bety)
{
    return ShiftFromMeasurementOverBalls(m, dp, z, Hand(mtoxi), mn, an, bety);
}

// Automatic ball (pin) diameter for the measurement over balls (DIN 3960): the ball that touches
// the flanks on the circle dy = d + 2*xn*mn, where the generating rack's reference line rolls,
// about the middle of the flank. The contact point and the ball centre lie on one normal of the
// flank, in the transverse section tan(alphaMt) = tan(alphayt) + hand*dp*cos(betab)/db; with the
// ball centre's involute function (xtom) this gives alphaMt = A - (tan(alphaMt) - tan(alphayt)) *
// tan^2(betab), A = tan(alphayt) - inv(alphat) + hand*pi/(2z) - 2*xn*tan(an)/z, solved by Newton
// (closed form for a spur gear), and dp = hand*(tan(alphaMt) - tan(alphayt))*db/cos(betab).
// The ball must reach beyond the tip circle da (outside it for an external gear, inside it for an
// internal one) to be measurable; where this ball does not (a long addendum), the diameter grows
// to the ball that just reaches da. an and bety in radians; wtomi -1 for an internal gear.
IXRITRA_EXPORT double dpauto(double z, double an, double wtomi, double xn, double mn, double da, double bety)
{
    double hand = Hand(wtomi);
    double alphat = TransversePressureAngle(an, bety);
    double d = z * mn / std::cos(bety);
    double db = d * std::cos(alphat);
    double betab = std::asin(std::sin(bety) * std::cos(an));
    double alphay = std::acos(db / (d + 2 * xn * mn));
    double tanAlphay = std::tan(alphay);
    double a = tanAlphay - Involute(alphat) + hand * 0.5 * Pi / z - 2 * xn * std::tan(an) / z;
    double k = std::tan(betab) * std::tan(betab);
    double alphaM = a;
    for (int i = 0; i < 100; i++)
    {
        double cosAlphaM = std::cos(alphaM);
        double step = (alphaM - a + (std::tan(alphaM) - tanAlphay) * k) / (1 + k / (cosAlphaM * cosAlphaM));
        alphaM -= step;
        if (std::fabs(step) < 1e-15)
        {
            break;
        }
    }
    double dp = hand * (std::tan(alphaM) - tanAlphay) * db / std::cos(betab);

    // How far the ball reaches beyond the tip circle (diameter, positive outwards for an external
    // gear, inwards for an internal one). It grows at least as fast as dp, so the ball that just
    // reaches da lies within dp - reach.
    auto reach = [&](double diameter)
    {
        return hand * (BallCentreDiameter(z, an, bety, mn, xn, hand, diameter) + hand * diameter - da);
    };
    double shortfall = reach(dp);
    if (shortfall < 0)
    {
        double low = dp;
        double high = dp - shortfall;
        for (int i = 0; i < 100; i++)
        {
            double middle = 0.5 * (low + high);
            if (reach(middle) < 0)
            {
                low = middle;
            }
            else
            {
                high = middle;
            }
        }
        dp = high;
    }
    return dp;
}

// Base tangent length from a measurement over balls: the profile shift from m over balls of
// diameter dp (mtox), the span count for it (DIN 3960: k = zn*alphax/pi + 0.5 to the nearest
// whole number, zn = z*inv(alphat)/inv(an), cos(alphax) = zn*cos(an)/(zn + 2*xn), so the caliper
// touches near d + 2*xn*mn, as the panes estimate it), then Wk over k teeth (xtowk). The span
// count is returned through k. an and bety in degrees; innergear is the sign argument (+1
// external, -1 internal). da is not needed: the span count follows from the shift.
IXRITRA_EXPORT double MToWk(int z, int innergear, double dp, double m, double an, double bety, double mn, double /* da */, double* k)
{
    double alpha = an * Pi / 180;
    double beta = bety * Pi / 180;
    double xn = ShiftFromMeasurementOverBalls(m, dp, z, Hand(innergear), mn, alpha, beta);
    double zn = z * Involute(TransversePressureAngle(alpha, beta)) / Involute(alpha);
    double span = zn * std::acos(zn * std::cos(alpha) / (zn + 2 * xn)) / Pi + 0.5;
    *k = std::floor(span + 0.5);
    return BaseTangentLength(xn, alpha, beta, z, *k, mn);
}

// Normal tooth thickness on the tip circle da (ISO 21771): the transverse thickness
// sat = da*(st/d + inv(alphat) - inv(alphaat)), st = mt*(pi/2 + 2*xn*tan(an)),
// cos(alphaat) = db/da, turned into the normal section of the helix on da,
// tan(betaa) = tan(bety)*da/d. For an internal gear it is the space width there (the callers take
// pi*da/z minus it). bety and an in degrees.
IXRITRA_EXPORT double snaans(double z, double mn, double bety, double an, double xn, double da)
{
    double alpha = an * Pi / 180;
    double beta = bety * Pi / 180;
    double alphat = TransversePressureAngle(alpha, beta);
    double d = z * mn / std::cos(beta);
    double st = mn / std::cos(beta) * (0.5 * Pi + 2 * xn * std::tan(alpha));
    double alphaat = std::acos(d * std::cos(alphat) / da);
    double sat = da * (st / d + Involute(alphat) - Involute(alphaat));
    double betaa = std::atan(std::tan(beta) * da / d);
    return sat * std::cos(betaa);
}

// Undercut check of an external gear cut by the ISO 53 basic rack (tip radius 0.38*mn) whose tip
// line makes the root circle df: the rack's straight flank ends hs = (d - df)/2 -
// 0.38*mn*(1 - sin(an)) below the reference circle, and the flank is not undercut while that
// end stays above the interference point, (d/2)*sin^2(alphat) below it. Returns the margin as a
// diameter, d*sin^2(alphat) - 2*hs: positive without undercut, negative with. bety and an in
// degrees.
IXRITRA_EXPORT double rootcutans(double z, double mn, double bety, double an, double df)
{
    double alpha = an * Pi / 180;
    double beta = bety * Pi / 180;
    double alphat = TransversePressureAngle(alpha, beta);
    double d = z * mn / std::cos(beta);
    double straightFlankEnd = 0.5 * (d - df) - BasicRackTipRadius * mn * (1 - std::sin(alpha));
    return d * std::sin(alphat) * std::sin(alphat) - 2 * straightFlankEnd;
}
