// External cylindrical gear pairs: profile shifts for a centre distance, gear sizes, the geometry
// check with size deviations, the recommended accuracy grade, and the load capacity (ISO 6336
// method B, as GB/T 3480). Angles arrive in degrees unless a comment says otherwise, lengths in mm.
//
// Backlash: jt is the transverse circumferential backlash on the working pitch circle (ISO 21771),
// jt = 2*a'*((inv(alphawt) - inv(alphat)) - 2*(xn1 + xn2)*tan(an)/(z1 + z2)), zero at the standard
// centre distance with xn1 + xn2 = 0. The panes show the normal backlash as jn = jt*cos(bety), so
// every "jn" argument here is jt*cos(bety).
#include <algorithm>
#include <cmath>

#include "export.h"
#include "iso6336.h"

using namespace iso6336;

namespace
{
    const double Pi = 3.14159265358979323846;

    // Smallest safety factors of GB/T 3480 for normal reliability (failure probability 1/1000):
    // contact 1.0, bending 1.25. The permissible stresses are the limit stresses over these.
    const double MinimumContactSafety = 1.0;
    const double MinimumBendingSafety = 1.25;

    // Stress correction factor of the reference test gear, ISO 6336-3.
    const double TestGearStressCorrection = 2.0;

    double Rad(double degrees)
    {
        return degrees * Pi / 180;
    }

    double Deg(double radians)
    {
        return radians * 180 / Pi;
    }

    double Involute(double alpha)
    {
        return std::tan(alpha) - alpha;
    }

    // The angle in (0, pi/2) whose involute function is value, by Newton's method from above
    // (see conversions.cpp).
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

    // Basic sizes of a pair (ISO 21771), from the normal pressure angle and helix angle in
    // degrees.
    struct Pair
    {
        Pair(int z1, int z2, double anDegrees, double betyDegrees, double mn)
            : z1(z1), z2(z2), mn(mn), an(Rad(anDegrees)), bety(Rad(betyDegrees))
        {
            mt = mn / std::cos(bety);
            alphat = std::atan(std::tan(an) / std::cos(bety));
            betab = std::asin(std::sin(bety) * std::cos(an));
            d1 = z1 * mt;
            d2 = z2 * mt;
            db1 = d1 * std::cos(alphat);
            db2 = d2 * std::cos(alphat);
            a = 0.5 * (d1 + d2);
        }

        int z1;
        int z2;
        double mn;
        double an;
        double bety;
        double mt;
        double alphat;
        double betab;
        double d1;
        double d2;
        double db1;
        double db2;
        double a;

        // Working transverse pressure angle at centre distance ap: cos(alphawt) = a*cos(alphat)/ap.
        double WorkingPressureAngle(double ap) const
        {
            return std::acos(a * std::cos(alphat) / ap);
        }

        double Backlash(double ap, double totalShift) const
        {
            return 2 * ap * (Involute(WorkingPressureAngle(ap)) - Involute(alphat) - 2 * totalShift * std::tan(an) / (z1 + z2));
        }

        // The total shift that leaves the transverse backlash jt at centre distance ap.
        double TotalShift(double ap, double jt) const
        {
            return (z1 + z2) / (2 * std::tan(an)) * (Involute(WorkingPressureAngle(ap)) - Involute(alphat) - jt / (2 * ap));
        }

        // Centre distance at which the shifts give the transverse backlash jt; the backlash grows
        // with the centre distance by 2*tan(alphawt), so Newton's method from the zero-backlash
        // estimate a + totalShift*mn converges.
        double CentreDistance(double totalShift, double jt) const
        {
            double ap = a + totalShift * mn;
            for (int i = 0; i < 100; i++)
            {
                double lowest = a * std::cos(alphat) * (1 + 1e-12);
                ap = std::max(ap, lowest);
                double step = (Backlash(ap, totalShift) - jt) / (2 * std::tan(WorkingPressureAngle(ap)));
                ap -= step;
                if (std::fabs(step) < 1e-12)
                {
                    break;
                }
            }
            return ap;
        }

        // Virtual number of teeth of the helical gear, zn = z/(cos^2(betab)*cos(bety)).
        double Virtual(int z) const
        {
            return z / (std::cos(betab) * std::cos(betab) * std::cos(bety));
        }

        // Normal jn = jt*cos(bety) and back.
        double Normal(double jt) const
        {
            return jt * std::cos(bety);
        }

        double Transverse(double jn) const
        {
            return jn / std::cos(bety);
        }

        // Reference diameter of gear 1 or 2.
        double D(int gear) const
        {
            return gear == 1 ? d1 : d2;
        }

        double Db(int gear) const
        {
            return gear == 1 ? db1 : db2;
        }

        int Z(int gear) const
        {
            return gear == 1 ? z1 : z2;
        }

        // Profile shift from the base tangent length wk over k teeth (ISO 21771).
        double ShiftFromSpan(int gear, double k, double wk) const
        {
            return (wk / (mn * std::cos(an)) - (k - 0.5) * Pi - Z(gear) * Involute(alphat)) / (2 * std::tan(an));
        }

        double Span(int gear, double k, double xn) const
        {
            return mn * std::cos(an) * ((k - 0.5) * Pi + Z(gear) * Involute(alphat) + 2 * xn * std::tan(an));
        }

        // Span count whose caliper touches near d + 2*xn*mn (DIN 3960): zn' = z*inv(alphat)/inv(an),
        // k = zn'*alphax/pi + 0.5 to the nearest whole number, cos(alphax) = zn'*cos(an)/(zn' + 2*xn);
        // at least 1.
        int SpanCount(int gear, double xn) const
        {
            double zn = Z(gear) * Involute(alphat) / Involute(an);
            double k = std::floor(zn * std::acos(zn * std::cos(an) / (zn + 2 * xn)) / Pi + 1.0);
            return k >= 1 ? static_cast<int>(k) : 1;
        }

        // Transverse tooth thickness on the reference circle, st = mt*(pi/2 + 2*xn*tan(an)).
        double TransverseThickness(double xn) const
        {
            return mt * (0.5 * Pi + 2 * xn * std::tan(an));
        }

        // Normal tooth thickness on the tip circle (ISO 21771), as snaans.
        double TipThickness(int gear, double xn, double da) const
        {
            double d = D(gear);
            double alphaat = std::acos(Db(gear) / da);
            double sat = da * (TransverseThickness(xn) / d + Involute(alphat) - Involute(alphaat));
            return sat * std::cos(std::atan(std::tan(bety) * da / d));
        }

        // Roll length (distance from the base circle's tangent point along the line of action) of
        // the lowest involute point a rack with the ISO 53 tip radius 0.38*mn cuts when its tip line
        // makes the root circle df: its straight flank ends hs = (d - df)/2 - 0.38*mn*(1 - sin(an))
        // below the reference circle, and that end generates the point hs/sin(alphat) before the
        // pitch point.
        double FormRollLength(int gear, double df) const
        {
            double hs = 0.5 * (D(gear) - df) - 0.38 * mn * (1 - std::sin(an));
            return 0.5 * D(gear) * std::sin(alphat) - hs / std::sin(alphat);
        }

        // Roll length of gear's tip circle da.
        double TipRollLength(int gear, double da) const
        {
            double rb = 0.5 * Db(gear);
            return std::sqrt(0.25 * da * da - rb * rb);
        }

        // Transverse contact ratio at centre distance ap with tip circles da1, da2.
        double ContactRatio(double ap, double da1, double da2) const
        {
            double pathOfContact = TipRollLength(1, da1) + TipRollLength(2, da2) - ap * std::sin(WorkingPressureAngle(ap));
            return pathOfContact / (Pi * mt * std::cos(alphat));
        }

        double OverlapRatio(double b) const
        {
            return b * std::sin(bety) / (Pi * mn);
        }

        // Specific sliding at the root of gear (1 or 2), where the mate's tip circle daMate meets
        // it: with tan(alphaa) of the mate's tip and u = z2/z1, eta1 = (1 + u)*(tan(alphaa2) -
        // tan(alphawt))/((1 + u)*tan(alphawt) - u*tan(alphaa2)) and eta2 = (1 + u)*(tan(alphaa1) -
        // tan(alphawt))/((1 + u)*tan(alphawt) - tan(alphaa1)).
        double SpecificSliding(int gear, double ap, double daMate) const
        {
            int mate = gear == 1 ? 2 : 1;
            double u = static_cast<double>(z2) / z1;
            double tanAlphaw = std::tan(WorkingPressureAngle(ap));
            double tanAlphaa = std::tan(std::acos(Db(mate) / daMate));
            double weight = gear == 1 ? u : 1.0;
            return (1 + u) * (tanAlphaa - tanAlphaw) / ((1 + u) * tanAlphaw - weight * tanAlphaa);
        }

        // Interference margin at the root of gear: roll length of the first contact point (where
        // the mate's tip meets the line of action) minus that of the lowest generated involute
        // point; negative when the mate's tip reaches the root fillet.
        double InterferenceMargin(int gear, double ap, double df, double daMate) const
        {
            int mate = gear == 1 ? 2 : 1;
            double firstContact = ap * std::sin(WorkingPressureAngle(ap)) - TipRollLength(mate, daMate);
            return firstContact - FormRollLength(gear, df);
        }

        // Undercut margin as a diameter (see rootcutans): positive without undercut.
        double UndercutMargin(int gear, double df) const
        {
            return 2 * std::sin(alphat) * FormRollLength(gear, df);
        }
    };

    // Profile shifts for a total shift (Niemann, DIN 3992): xn1 = xt/2 + (0.5 - xt/2)*lg(u)/lg(zn1*zn2/100)
    // with the virtual numbers of teeth, so the pinion takes more and the specific sliding is about
    // balanced; the weight lg(u)/lg(zn1*zn2/100) is kept within [-1, 1] (z1*z2 near or under 100).
    // Each gear keeps at least the shift that avoids undercut with addendum coefficient hax,
    // hax - zn*sin^2(an)/2 (ISO 21771); the pinion first, then the wheel at the pinion's expense.
    void DistributeShift(const Pair& pair, double hax, double totalShift, double* xn1, double* xn2)
    {
        double zn1 = pair.Virtual(pair.z1);
        double zn2 = pair.Virtual(pair.z2);
        double numerator = std::log10(zn2 / zn1);
        double denominator = std::log10(zn1 * zn2 / 100);
        double weight = denominator > 0 ? numerator / denominator : (numerator > 0 ? 1.0 : (numerator < 0 ? -1.0 : 0.0));
        weight = std::max(-1.0, std::min(1.0, weight));
        double x1 = 0.5 * totalShift + (0.5 - 0.5 * totalShift) * weight;
        double sin2 = std::sin(pair.an) * std::sin(pair.an);
        double x1Min = hax - 0.5 * zn1 * sin2;
        double x2Min = hax - 0.5 * zn2 * sin2;
        x1 = std::max(x1, x1Min);
        double x2 = totalShift - x1;
        if (x2 < x2Min)
        {
            x2 = x2Min;
            x1 = totalShift - x2;
        }
        *xn1 = x1;
        *xn2 = x2;
    }

    // Smallest normal backlash along the line of action for industrial drives (ISO/TR 10064-2):
    // jbn,min = 2/3*(0.06 + 0.0005*a' + 0.03*mn), returned as jn = jt*cos(bety) through
    // jbn = jt*cos(alphawt)*cos(betab).
    double RecommendedMinimumBacklash(const Pair& pair, double ap)
    {
        double jbn = 2.0 / 3.0 * (0.06 + 0.0005 * ap + 0.03 * pair.mn);
        double jt = jbn / (std::cos(pair.WorkingPressureAngle(ap)) * std::cos(pair.betab));
        return pair.Normal(jt);
    }

    // Tooth form and stress correction factors YF and YS (ISO 6336-3 method B, load at the outer
    // point of single tooth contact) of a gear generated by a rack with dedendum hfp, tip radius
    // rhofp and no protuberance.
    void ToothFormFactors(const Pair& pair, int gear, double xn, double da, double hfp, double rhofp, double epsilonAlpha,
                          double* yf, double* ys, double* qs)
    {
        double mn = pair.mn;
        double an = pair.an;
        double zn = pair.Virtual(pair.Z(gear));
        double e = 0.25 * Pi * mn - hfp * std::tan(an) - (1 - std::sin(an)) * rhofp / std::cos(an);
        double g = rhofp / mn - hfp / mn + xn;
        double h = 2 / zn * (0.5 * Pi - e / mn) - Pi / 3;
        double theta = Pi / 6;
        for (int i = 0; i < 100; i++)
        {
            double next = 2 * g / zn * std::tan(theta) - h;
            if (std::fabs(next - theta) < 1e-13)
            {
                theta = next;
                break;
            }
            theta = next;
        }
        double sfn = mn * (zn * std::sin(Pi / 3 - theta) + std::sqrt(3.0) * (g / std::cos(theta) - rhofp / mn));
        double rhoF = rhofp + mn * 2 * g * g / (std::cos(theta) * (zn * std::cos(theta) * std::cos(theta) - 2 * g));
        double cosBetab2 = std::cos(pair.betab) * std::cos(pair.betab);
        double epsilonAlphaN = epsilonAlpha / cosBetab2;
        double d = pair.D(gear);
        double dn = d / cosBetab2;
        double dbn = dn * std::cos(an);
        double dan = dn + da - d;
        double roll = std::sqrt(0.25 * dan * dan - 0.25 * dbn * dbn) - Pi * mn * std::cos(an) * (epsilonAlphaN - 1);
        double den = 2 * std::sqrt(roll * roll + 0.25 * dbn * dbn);
        double alphaen = std::acos(dbn / den);
        double gammae = (0.5 * Pi + 2 * xn * std::tan(an)) / zn + Involute(an) - Involute(alphaen);
        double alphaFen = alphaen - gammae;
        double hfe = 0.5 * mn * ((std::cos(gammae) - std::sin(gammae) * std::tan(alphaFen)) * den / mn - zn * std::cos(Pi / 3 - theta) - g / std::cos(theta) + rhofp / mn);
        *yf = 6 * hfe / mn * std::cos(alphaFen) / ((sfn / mn) * (sfn / mn) * std::cos(an));
        double l = sfn / hfe;
        *qs = sfn / (2 * rhoF);
        *ys = (1.2 + 0.13 * l) * std::pow(*qs, 1 / (1.21 + 2.3 / l));
    }

}

// Total profile shift xn1 + xn2 that meshes without backlash at centre distance ap (ISO 21771):
// inv(alphawt) = inv(alphat) + 2*(xn1 + xn2)*tan(an)/(z1 + z2); atp is alphawt in degrees.
IXRITRA_EXPORT double CalculatedAlfnAndXntol(int z1, int z2, double an, double bety, double mn, double ap, double* atp)
{
    Pair pair(z1, z2, an, bety, mn);
    *atp = Deg(pair.WorkingPressureAngle(ap));
    return pair.TotalShift(ap, 0);
}

// Profile shifts for centre distance ap and normal backlash jnmint: the total shift xntol leaves
// jt = jnmint/cos(bety) at ap, split by DistributeShift; atp is alphawt in degrees. Returns the
// standard centre distance a = mn*(z1 + z2)/(2*cos(bety)).
IXRITRA_EXPORT double CalculatedModificationCoefficients(int z1, int z2, double an, double bety, double mn, double hax, double ap, double jnmint,
                                                         double* xn1T, double* xn2T, double* xntol, double* atp)
{
    Pair pair(z1, z2, an, bety, mn);
    *xntol = pair.TotalShift(ap, pair.Transverse(jnmint));
    *atp = Deg(pair.WorkingPressureAngle(ap));
    DistributeShift(pair, hax, *xntol, xn1T, xn2T);
    return pair.a;
}

// The wheel's profile shift for a given pinion shift xn1: the total shift xntol for ap and the
// normal backlash jnmint, less xn1. atp is alphawt in degrees.
IXRITRA_EXPORT double CalculatedModificationCoefficient2(int z1, int z2, double an, double bety, double mn, double ap, double xn1, double jnmint,
                                                         double* xntol, double* atp)
{
    Pair pair(z1, z2, an, bety, mn);
    *xntol = pair.TotalShift(ap, pair.Transverse(jnmint));
    *atp = Deg(pair.WorkingPressureAngle(ap));
    return *xntol - xn1;
}

// Recommended centre distance: the standard one a, or with jnbool the one for the working
// pressure angle antinput (degrees), a*cos(alphat)/cos(antinput), rounded up to whole millimetres
// (tenths for modules under 1 mm); jnmint is the recommended minimum backlash there
// (RecommendedMinimumBacklash), xn1T and xn2T its shifts (DistributeShift, addendum coefficient
// hax), atp alphawt in degrees, b the centre distance modification coefficient (ap - a)/mn.
// Returns the total shift.
IXRITRA_EXPORT double ExternalCylindricalGearCenterDistanceCalculation(double antinput, int jnbool, int z1, int z2, double an, double bety, double mn, double hax,
                                                                       double* ap, double* a, double* jnmint, double* b, double* xn1T, double* xn2T, double* atp)
{
    Pair pair(z1, z2, an, bety, mn);
    double target = jnbool ? pair.a * std::cos(pair.alphat) / std::cos(Rad(antinput)) : pair.a;
    double step = mn < 1 ? 0.1 : 1.0;
    *ap = std::ceil(target / step - 1e-9) * step;
    *a = pair.a;
    *jnmint = RecommendedMinimumBacklash(pair, *ap);
    double totalShift = pair.TotalShift(*ap, pair.Transverse(*jnmint));
    DistributeShift(pair, hax, totalShift, xn1T, xn2T);
    *atp = Deg(pair.WorkingPressureAngle(*ap));
    *b = (*ap - pair.a) / mn;
    return totalShift;
}

// Transverse backlash jt on the working pitch circle at centre distance ap (see the top).
IXRITRA_EXPORT double jtans(double z1, double z2, double ap, double mn, double bety, double xn1, double xn2, double an)
{
    Pair pair(static_cast<int>(z1), static_cast<int>(z2), an, bety, mn);
    return pair.Backlash(ap, xn1 + xn2);
}

// Centre distance at which the shifts xn1, xn2 leave the transverse backlash jt, the inverse of
// jtans.
IXRITRA_EXPORT double Apans(double z1, double z2, double jt, double mn, double bety, double xn1, double xn2, double an)
{
    Pair pair(static_cast<int>(z1), static_cast<int>(z2), an, bety, mn);
    return pair.CentreDistance(xn1 + xn2, jt);
}

// Profile shift from the base tangent length wk over k teeth (ISO 21771); as wktox, with ann and
// bety in degrees.
IXRITRA_EXPORT double wk2xn(double ann, double bety, double mn, double z, double k, double wk)
{
    Pair pair(static_cast<int>(z), static_cast<int>(z), ann, bety, mn);
    return pair.ShiftFromSpan(1, k, wk);
}

// Tip, root and span sizes of both gears: da = d + 2*mn*(hax + xn), df = d - 2*mn*(hfx - xn)
// (no tip shortening), k by Pair::SpanCount and Wk over k teeth (ISO 21771).
IXRITRA_EXPORT void GeometricCalculation(int z1, int z2, double an, double bety, double mn, double hax, double hfx, double xn1, double xn2,
                                         double* da1, double* da2, double* df1, double* df2, int* k1, int* k2, double* wk1, double* wk2)
{
    Pair pair(z1, z2, an, bety, mn);
    *da1 = pair.d1 + 2 * mn * (hax + xn1);
    *da2 = pair.d2 + 2 * mn * (hax + xn2);
    *df1 = pair.d1 - 2 * mn * (hfx - xn1);
    *df2 = pair.d2 - 2 * mn * (hfx - xn2);
    *k1 = pair.SpanCount(1, xn1);
    *k2 = pair.SpanCount(2, xn2);
    *wk1 = pair.Span(1, *k1, xn1);
    *wk2 = pair.Span(2, *k2, xn2);
}

// Quick meshing figures before the sizes exist: tip circles da = d + 2*mn*(hax + xn) at centre
// distance ap give the transverse contact ratio and the specific sliding at both roots; the
// overlap ratio is b*sin(bety)/(pi*mn).
IXRITRA_EXPORT void ResultEstimate(int z1, int z2, double an, double bety, double mn, double hax, double xn1, double xn2, double ap, double b,
                                   double* epsilonea, double* epsiloneb, double* eta1, double* eta2)
{
    Pair pair(z1, z2, an, bety, mn);
    double da1 = pair.d1 + 2 * mn * (hax + xn1);
    double da2 = pair.d2 + 2 * mn * (hax + xn2);
    *epsilonea = pair.ContactRatio(ap, da1, da2);
    *epsiloneb = pair.OverlapRatio(b);
    *eta1 = pair.SpecificSliding(1, ap, da2);
    *eta2 = pair.SpecificSliding(2, ap, da1);
}

// Geometry check of a made pair: each figure at the nominal sizes and at both ends of the size
// deviations (each Up/Down is added to its size; the profile shifts follow from the span
// measurements Wk + deviation). Max and Min are the larger and the smaller of the figure at the
// two extreme combinations. Contact ratios (transverse, overlap, total), profile shifts, transverse
// backlash jt on the working circle and the recommended minimum normal backlash jnmint, transverse
// thickness on the reference circle st, undercut margin (diameter, see rootcutans), normal tip
// thickness sna, interference margin (roll length, Pair::InterferenceMargin), specific sliding at
// the roots eta, tip clearance cn1 = ap - da1/2 - df2/2 and cn2 = ap - da2/2 - df1/2.
IXRITRA_EXPORT void GeometryChecking(int z1, int z2, double an, double bety, double mn, double ap, double b, double da1, double da2, double df1, double df2,
                                     int k1, int k2, double wk1, double wk2, double apup, double apdown, double da1Up, double da1Down, double da2Up,
                                     double da2Down, double df1Up, double df1Down, double df2Up, double df2Down, double wk1Up, double wk1Down,
                                     double wk2Up, double wk2Down, double* epsilonea, double* epsiloneamax, double* epsiloneamin, double* epsiloneb,
                                     double* epsilonebmax, double* epsilonebmin, double* epsilonetol, double* epsilonetolmax, double* epsilonetolmin,
                                     double* xn1, double* xn2, double* jt, double* jtmax, double* jtmin, double* jnmint, double* st1, double* st2,
                                     double* st1Max, double* st2Max, double* st1Min, double* st2Min, double* cutans1, double* cutans2,
                                     double* cutans1Max, double* cutans2Max, double* cutans1Min, double* cutans2Min, double* sna1, double* sna2,
                                     double* sna1Max, double* sna2Max, double* sna1Min, double* sna2Min, double* ganshe1, double* ganshe2,
                                     double* ganshe1Max, double* ganshe2Max, double* ganshe1Min, double* ganshe2Min, double* eta1, double* eta2,
                                     double* eta1Max, double* eta2Max, double* eta1Min, double* eta2Min, double* cn1, double* cn2, double* cn1Max,
                                     double* cn2Max, double* cn1Min, double* cn2Min)
{
    Pair pair(z1, z2, an, bety, mn);
    auto set = [](double nominal, double one, double other, double* value, double* max, double* min)
    {
        *value = nominal;
        *max = std::max(one, other);
        *min = std::min(one, other);
    };

    // Sizes at the two ends: "Up" takes every upper deviation, "Down" every lower one.
    double apUp = ap + apup;
    double apDn = ap + apdown;
    double da1Hi = da1 + da1Up;
    double da1Lo = da1 + da1Down;
    double da2Hi = da2 + da2Up;
    double da2Lo = da2 + da2Down;
    double df1Hi = df1 + df1Up;
    double df1Lo = df1 + df1Down;
    double df2Hi = df2 + df2Up;
    double df2Lo = df2 + df2Down;
    double x1 = pair.ShiftFromSpan(1, k1, wk1);
    double x2 = pair.ShiftFromSpan(2, k2, wk2);
    double x1Hi = pair.ShiftFromSpan(1, k1, wk1 + wk1Up);
    double x1Lo = pair.ShiftFromSpan(1, k1, wk1 + wk1Down);
    double x2Hi = pair.ShiftFromSpan(2, k2, wk2 + wk2Up);
    double x2Lo = pair.ShiftFromSpan(2, k2, wk2 + wk2Down);

    double ea = pair.ContactRatio(ap, da1, da2);
    set(ea, pair.ContactRatio(apDn, da1Hi, da2Hi), pair.ContactRatio(apUp, da1Lo, da2Lo), epsilonea, epsiloneamax, epsiloneamin);
    double eb = pair.OverlapRatio(b);
    set(eb, eb, eb, epsiloneb, epsilonebmax, epsilonebmin);
    set(*epsilonea + eb, *epsiloneamax + eb, *epsiloneamin + eb, epsilonetol, epsilonetolmax, epsilonetolmin);

    *xn1 = x1;
    *xn2 = x2;
    set(pair.Backlash(ap, x1 + x2), pair.Backlash(apUp, x1Lo + x2Lo), pair.Backlash(apDn, x1Hi + x2Hi), jt, jtmax, jtmin);
    *jnmint = RecommendedMinimumBacklash(pair, ap);

    *st1 = pair.TransverseThickness(x1);
    *st2 = pair.TransverseThickness(x2);
    *st1Max = pair.TransverseThickness(x1Hi);
    *st2Max = pair.TransverseThickness(x2Hi);
    *st1Min = pair.TransverseThickness(x1Lo);
    *st2Min = pair.TransverseThickness(x2Lo);

    set(pair.UndercutMargin(1, df1), pair.UndercutMargin(1, df1Hi), pair.UndercutMargin(1, df1Lo), cutans1, cutans1Max, cutans1Min);
    set(pair.UndercutMargin(2, df2), pair.UndercutMargin(2, df2Hi), pair.UndercutMargin(2, df2Lo), cutans2, cutans2Max, cutans2Min);

    set(pair.TipThickness(1, x1, da1), pair.TipThickness(1, x1Hi, da1Lo), pair.TipThickness(1, x1Lo, da1Hi), sna1, sna1Max, sna1Min);
    set(pair.TipThickness(2, x2, da2), pair.TipThickness(2, x2Hi, da2Lo), pair.TipThickness(2, x2Lo, da2Hi), sna2, sna2Max, sna2Min);

    set(pair.InterferenceMargin(1, ap, df1, da2), pair.InterferenceMargin(1, apUp, df1Lo, da2Lo), pair.InterferenceMargin(1, apDn, df1Hi, da2Hi),
        ganshe1, ganshe1Max, ganshe1Min);
    set(pair.InterferenceMargin(2, ap, df2, da1), pair.InterferenceMargin(2, apUp, df2Lo, da1Lo), pair.InterferenceMargin(2, apDn, df2Hi, da1Hi),
        ganshe2, ganshe2Max, ganshe2Min);

    set(pair.SpecificSliding(1, ap, da2), pair.SpecificSliding(1, apDn, da2Hi), pair.SpecificSliding(1, apUp, da2Lo), eta1, eta1Max, eta1Min);
    set(pair.SpecificSliding(2, ap, da1), pair.SpecificSliding(2, apDn, da1Hi), pair.SpecificSliding(2, apUp, da1Lo), eta2, eta2Max, eta2Min);

    set(ap - 0.5 * (da1 + df2), apUp - 0.5 * (da1Lo + df2Lo), apDn - 0.5 * (da1Hi + df2Hi), cn1, cn1Max, cn1Min);
    set(ap - 0.5 * (da2 + df1), apUp - 0.5 * (da2Lo + df1Lo), apDn - 0.5 * (da2Hi + df1Hi), cn2, cn2Max, cn2Min);
}

// The basic parameters of made gears: profile shifts from Wk over k teeth, addendum coefficients
// ha* = (da - d)/(2*mn) - xn, dedendum coefficients hf* = (d - df)/(2*mn) + xn, transverse
// thickness st on the reference circle and the ratio speedi = z2/z1.
IXRITRA_EXPORT void CalculationResultBasicParameter(int z1, int z2, double mn, double an, double betyn, double da1, double da2, double df1, double df2,
                                                    int k1, int k2, double wk1, double wk2, double* xn1, double* xn2, double* hax1, double* hax2,
                                                    double* hfx1, double* hfx2, double* st1, double* st2, double* speedi)
{
    Pair pair(z1, z2, an, betyn, mn);
    *xn1 = pair.ShiftFromSpan(1, k1, wk1);
    *xn2 = pair.ShiftFromSpan(2, k2, wk2);
    *hax1 = (da1 - pair.d1) / (2 * mn) - *xn1;
    *hax2 = (da2 - pair.d2) / (2 * mn) - *xn2;
    *hfx1 = (pair.d1 - df1) / (2 * mn) + *xn1;
    *hfx2 = (pair.d2 - df2) / (2 * mn) + *xn2;
    *st1 = pair.TransverseThickness(*xn1);
    *st2 = pair.TransverseThickness(*xn2);
    *speedi = static_cast<double>(z2) / z1;
}

// Load capacity of an external pair (ISO 6336-1/2/3 method B, as GB/T 3480): pinion z1 drives at
// n1 (1/min) with power p (kW) for h hours; ap, b, da, df, k/Wk are the made sizes, di the rim
// inner diameters (0: solid), ka the application factor, fpt, ffalf, fb the single pitch, profile
// form and total helix deviations (um), kpp the pinion arrangement of ISO 6336-1 figure 13 (1 to 5,
// 0: no shaft bending), l the bearing span and s the pinion's offset (mm), vio40 the oil viscosity
// at 40 C (mm^2/s), ra the flank roughness Ra (um), hb the hardness (HB), roufp the basic rack's
// root radius (mm), tmax the largest torque for the static check (Nm; 0: ka times the nominal
// torque). Per gear: material the running-in class (YaOptions), the option groups of ZNT, ZX,
// YNT, YdeltaRelT, YX, YRrelT, sigHlim, sigFlim, yield sigs and proof sig02 (MPa), Poisson's ratio
// vio, Young's modulus e (MPa), density rou (g/cm^3).
// Out: qujians the resonance region (0 subcritical, 1 main resonance, 2 intermediate,
// 3 supercritical) and n = n1/nE1; sigH contact stress, sigHp permissible (over SHmin), sh safety;
// sigF root stress, sigFp permissible (over SFmin), sf safety; the static check with the largest
// torque (KA = 1; ZL*ZV*ZR = YRrelT = YX = 1): sigHst, sigHpst, sHst, sigFst, sigFpst, sFst;
// fcal the tangential force of the largest torque and ft the nominal one (N).
IXRITRA_EXPORT void ExternalCylindricalGearCalculation(int z1, int z2, double an, double bety, double mn, double ap, double b, double da1, double da2,
                                                       double df1, double df2, int k1, int k2, double wk1, double wk2, double di1, double di2,
                                                       double ka, double p, double n1, double h, double fpt1, double fpt2, double ffalf1,
                                                       double ffalf2, double fb1, double fb2, int kpp, double l, double s, double vio40, double ra1,
                                                       double ra2, double hb1, double hb2, double roufp1, double roufp2, double tmax, int material1,
                                                       int material2, int zntnl1, int zxnl1, int yntnl1, int yrelTlei1, int yxlei1, int yRrelTlei1,
                                                       double sigHlim1, double sigFlim1, double sigs1, double sig021, double vio1, double e1,
                                                       int zntnl2, int zxnl2, int yntnl2, int yrelTlei2, int yxlei2, int yRrelTlei2,
                                                       double sigHlim2, double sigFlim2, double sigs2, double sig022, double vio2, double e2,
                                                       double rou1, double rou2, int* qujians, double* sigH1, double* sigH2, double* sigHp1,
                                                       double* sigHp2, double* sh1, double* sh2, double* sigF1, double* sigF2, double* sf1,
                                                       double* sf2, double* sigFp1, double* sigFp2, double* sigHst, double* sigFst1,
                                                       double* sigFst2, double* sigHpst1, double* sigHpst2, double* sigFpst1, double* sigFpst2,
                                                       double* sHst1, double* sHst2, double* sFst1, double* sFst2, double* fcal, double* ft,
                                                       double* n)
{
    Pair pair(z1, z2, an, bety, mn);
    double u = static_cast<double>(z2) / z1;
    double x1 = pair.ShiftFromSpan(1, k1, wk1);
    double x2 = pair.ShiftFromSpan(2, k2, wk2);
    double alphawt = pair.WorkingPressureAngle(ap);
    double epsilonAlpha = pair.ContactRatio(ap, da1, da2);
    double epsilonBeta = pair.OverlapRatio(b);
    double epsilonGamma = epsilonAlpha + epsilonBeta;

    // Loads: nominal torque T1 = 9549*P/n1 (Nm), Ft = 2000*T1/d1.
    double torque = 9549 * p / n1;
    *ft = 2000 * torque / pair.d1;
    double v = Pi * pair.d1 * n1 / 60000;
    double lineLoad = *ft * ka / b;

    // Mesh stiffness (ISO 6336-1 9): single stiffness of solid steel gears c'th = 1/q' with the
    // virtual numbers of teeth, CM = 0.8, CR = 1, CB for the basic rack dedendum of gear 1, times
    // cos(bety); below 100 N/mm it falls with (Ft*KA/b/100)^0.25. cgamma = c'*(0.75*epsalpha + 0.25).
    double zn1 = pair.Virtual(z1);
    double zn2 = pair.Virtual(z2);
    double q = 0.04723 + 0.15551 / zn1 + 0.25791 / zn2 - 0.00635 * x1 - 0.11654 * x1 / zn1 - 0.00193 * x2 - 0.24188 * x2 / zn2
               + 0.00529 * x1 * x1 + 0.00182 * x2 * x2;
    double hfp1 = 0.5 * (pair.d1 - df1) + x1 * mn;
    double hfp2 = 0.5 * (pair.d2 - df2) + x2 * mn;
    double cb = (1 + 0.5 * (1.2 - hfp1 / mn)) * (1 - 0.02 * (20 - an));
    double stiffness = 1 / q * 0.8 * cb * std::cos(pair.bety);
    if (lineLoad < 100)
    {
        stiffness *= std::pow(lineLoad / 100, 0.25);
    }
    double cgammaAlpha = stiffness * (0.75 * epsilonAlpha + 0.25);
    double cgammaBeta = 0.85 * cgammaAlpha;

    // Running-in: the mean of both gears' allowances; fpb = fpt*cos(alphat), the larger of both.
    double fpb = std::max(fpt1, fpt2) * std::cos(pair.alphat);
    double ffa = std::max(ffalf1, ffalf2);
    double yAlpha = 0.5 * (ProfileRunningIn(material1, sigHlim1, fpb, v) + ProfileRunningIn(material2, sigHlim2, fpb, v));

    // Dynamic factor (ISO 6336-1 6.3, method B): resonance speed nE1 = 30000/(pi*z1)*sqrt(cgamma/mred)
    // with the reduced mass of the pair on the line of action (rims of mean diameter dm and bore di,
    // density in kg/mm^3), N = n1/nE1, NS the end of the subcritical range.
    double dm1 = 0.5 * (da1 + df1);
    double dm2 = 0.5 * (da2 + df2);
    double q1 = di1 / dm1;
    double q2 = di2 / dm2;
    double rho1 = rou1 * 1e-6;
    double rho2 = rou2 * 1e-6;
    double mred = Pi / 8 * std::pow(dm1 / pair.db1, 2) * dm1 * dm1
                  / (1 / ((1 - std::pow(q1, 4)) * rho1) + 1 / ((1 - std::pow(q2, 4)) * rho2 * u * u));
    double ne1 = 30000 / (Pi * z1) * std::sqrt(cgammaAlpha / mred);
    *n = n1 / ne1;
    double ns = lineLoad < 100 ? 0.5 + 0.35 * std::sqrt(lineLoad / 100) : 0.85;
    double bp = stiffness * std::max(0.0, fpb - yAlpha) / lineLoad;
    double bf = stiffness * std::max(0.0, ffa - yAlpha) / lineLoad;
    double bk = 1.0;
    bool overTwo = epsilonGamma > 2;
    double cv1 = 0.32;
    double cv2 = overTwo ? 0.57 / (epsilonGamma - 0.3) : 0.34;
    double cv3 = overTwo ? 0.096 / (epsilonGamma - 1.56) : 0.23;
    double cv4 = overTwo ? (0.57 - 0.05 * epsilonGamma) / (epsilonGamma - 1.44) : 0.90;
    double cv5 = 0.47;
    double cv6 = overTwo ? 0.12 / (epsilonGamma - 1.74) : 0.47;
    double cv7 = epsilonGamma <= 1.5 ? 0.75 : (epsilonGamma <= 2.5 ? 0.125 * std::sin(Pi * (epsilonGamma - 2)) + 0.875 : 1.0);
    double kvResonance = cv1 * bp + cv2 * bf + cv4 * bk + 1;
    double kvSupercritical = cv5 * bp + cv6 * bf + cv7;
    double kv;
    if (*n <= ns)
    {
        *qujians = 0;
        kv = *n * (cv1 * bp + cv2 * bf + cv3 * bk) + 1;
    }
    else if (*n <= 1.15)
    {
        *qujians = 1;
        kv = kvResonance;
    }
    else if (*n < 1.5)
    {
        *qujians = 2;
        kv = kvSupercritical + (kvResonance - kvSupercritical) / 0.35 * (1.5 - *n);
    }
    else
    {
        *qujians = 3;
        kv = kvSupercritical;
    }

    // Face load factors (ISO 6336-1 7.6, method C): pinion shaft bending fsh = Fm/b*0.023*gamma,
    // gamma = (|1 + K'*l*s/d1^2*(d1/dsh)^4 - 0.3| + 0.3)*(b/d1)^2 with dsh = d1 and K' of the
    // arrangement without stiffening; fma = 0.5*Fbeta; Fbx = 1.33*fsh + fma, at least
    // max(0.005*Fm/b, 0.5*Fbeta); Fby = Fbx - ybeta; KHbeta from cgammabeta*Fby/(2*Fm/b);
    // KFbeta = KHbeta^NF with NF = (b/h)^2/(1 + b/h + (b/h)^2), b/h at least 3.
    static const double arrangements[] = { 0, 0.8, -0.8, 1.33, -0.6, -1.0 };
    double kPrime = kpp >= 1 && kpp <= 5 ? arrangements[kpp] : 0.0;
    double fmb = lineLoad * kv;
    double gamma = (std::fabs(1 + kPrime * l * s / (pair.d1 * pair.d1) - 0.3) + 0.3) * std::pow(b / pair.d1, 2);
    double fsh = fmb * 0.023 * gamma;
    double fbeta = std::max(fb1, fb2);
    double fbx = std::max(1.33 * fsh + 0.5 * fbeta, std::max(0.005 * fmb, 0.5 * fbeta));
    double yBeta = 0.5 * (HelixRunningIn(material1, sigHlim1, fbx, v) + HelixRunningIn(material2, sigHlim2, fbx, v));
    double fby = fbx - yBeta;
    double ratio = cgammaBeta * fby / (2 * fmb);
    double khBeta = ratio <= 1 ? 1 + ratio : std::sqrt(2 * cgammaBeta * fby / fmb);
    double bh = std::max(3.0, b / (0.5 * (da1 - df1)));
    double kfBeta = std::pow(khBeta, bh * bh / (1 + bh + bh * bh));

    // Transverse load factors (ISO 6336-1 8, method B), limited by epsgamma/(epsalpha*Zeps^2) and
    // epsgamma/(0.25*epsalpha + 0.75), at least 1.
    double zEpsilon = epsilonBeta >= 1
                          ? std::sqrt(1 / epsilonAlpha)
                          : std::sqrt((4 - epsilonAlpha) / 3 * (1 - epsilonBeta) + epsilonBeta / epsilonAlpha);
    double fth = lineLoad * kv * khBeta;
    double spread = cgammaAlpha * std::max(0.0, fpb - yAlpha) / fth;
    double kAlpha = overTwo ? 0.9 + 0.4 * std::sqrt(2 * (epsilonGamma - 1) / epsilonGamma) * spread : epsilonGamma / 2 * (0.9 + 0.4 * spread);
    double khAlpha = std::max(1.0, std::min(kAlpha, epsilonGamma / (epsilonAlpha * zEpsilon * zEpsilon)));
    double kfAlpha = std::max(1.0, std::min(kAlpha, epsilonGamma / (0.25 * epsilonAlpha + 0.75)));

    // Contact (ISO 6336-2): ZH, ZE, Zeps, Zbeta = 1/sqrt(cos(bety)), single pair contact factors ZB,
    // ZD; sigH0 = ZH*ZE*Zeps*Zbeta*sqrt(Ft/(d1*b)*(u + 1)/u).
    double zh = std::sqrt(2 * std::cos(pair.betab) * std::cos(alphawt) / (std::pow(std::cos(pair.alphat), 2) * std::sin(alphawt)));
    double ze = std::sqrt(1 / (Pi * ((1 - vio1 * vio1) / e1 + (1 - vio2 * vio2) / e2)));
    double zBeta = 1 / std::sqrt(std::cos(pair.bety));
    double root1 = std::sqrt(std::pow(da1 / pair.db1, 2) - 1);
    double root2 = std::sqrt(std::pow(da2 / pair.db2, 2) - 1);
    double m1 = std::tan(alphawt) / std::sqrt((root1 - 2 * Pi / z1) * (root2 - (epsilonAlpha - 1) * 2 * Pi / z2));
    double m2 = std::tan(alphawt) / std::sqrt((root2 - 2 * Pi / z2) * (root1 - (epsilonAlpha - 1) * 2 * Pi / z1));
    auto singlePair = [&](double m)
    {
        if (epsilonBeta >= 1)
        {
            return 1.0;
        }
        return std::max(1.0, m - epsilonBeta * (m - 1));
    };
    double zb = singlePair(m1);
    double zd = singlePair(m2);
    double zFactors = zh * ze * zEpsilon * zBeta;
    double sigmaH0 = zFactors * std::sqrt(*ft / (pair.d1 * b) * (u + 1) / u);
    double loadH = std::sqrt(ka * kv * khBeta * khAlpha);
    *sigH1 = zb * sigmaH0 * loadH;
    *sigH2 = zd * sigmaH0 * loadH;

    // Permissible contact stress: life factor at NL = 60*n*h cycles, lubrication factors at the
    // relative curvature 0.5*db*tan(alphawt) of both flanks, work hardening ZW = 1.2 - (HB - 130)/1700
    // (HB 130 to 470) of a through-hardened gear meshing a surface-hardened one, size factor.
    double nl1 = 60 * n1 * h;
    double nl2 = nl1 / u;
    double rhoA = 0.5 * pair.db1 * std::tan(alphawt);
    double rhoB = 0.5 * pair.db2 * std::tan(alphawt);
    double rhoRed = rhoA * rhoB / (rhoA + rhoB);
    auto workHardening = [](int own, int mate, double hb)
    {
        if (own < 6 && mate >= 6)
        {
            return 1.2 - (std::max(130.0, std::min(470.0, hb)) - 130) / 1700;
        }
        return 1.0;
    };
    double zw1 = workHardening(material1, material2, hb1);
    double zw2 = workHardening(material2, material1, hb2);
    double zx1 = ContactSizeFactor(zxnl1, mn);
    double zx2 = ContactSizeFactor(zxnl2, mn);
    double limitH1 = sigHlim1 * ContactLifeFactor(zntnl1, nl1) * LubricationFactors(sigHlim1, vio40, v, ra1, ra2, rhoRed) * zw1 * zx1;
    double limitH2 = sigHlim2 * ContactLifeFactor(zntnl2, nl2) * LubricationFactors(sigHlim2, vio40, v, ra1, ra2, rhoRed) * zw2 * zx2;
    *sigHp1 = limitH1 / MinimumContactSafety;
    *sigHp2 = limitH2 / MinimumContactSafety;
    *sh1 = limitH1 / *sigH1;
    *sh2 = limitH2 / *sigH2;

    // Tooth root (ISO 6336-3): sigF = Ft/(b*mn)*YF*YS*Ybeta*YB*KA*Kv*KFbeta*KFalpha with
    // Ybeta = 1 - epsbeta*beta/120 (epsbeta at most 1, beta at most 30 degrees, at least
    // max(1 - 0.25*epsbeta, 0.75)) and the rim factor YB = 1.6*ln(2.242*ht/sR) for sR/ht in (0.5, 1.2).
    double yf1, ys1, qs1, yf2, ys2, qs2;
    ToothFormFactors(pair, 1, x1, da1, hfp1, roufp1, epsilonAlpha, &yf1, &ys1, &qs1);
    ToothFormFactors(pair, 2, x2, da2, hfp2, roufp2, epsilonAlpha, &yf2, &ys2, &qs2);
    double epsBeta = std::min(1.0, epsilonBeta);
    double yBetaFactor = std::max(1 - epsBeta * std::min(30.0, std::fabs(bety)) / 120, std::max(1 - 0.25 * epsBeta, 0.75));
    auto rim = [](double da, double df, double di)
    {
        if (di <= 0)
        {
            return 1.0;
        }
        double ht = 0.5 * (da - df);
        double sr = 0.5 * (df - di);
        double r = sr / ht;
        return r >= 1.2 ? 1.0 : 1.6 * std::log(2.242 / std::max(r, 0.5));
    };
    double yb1 = rim(da1, df1, di1);
    double yb2 = rim(da2, df2, di2);
    double loadF = ka * kv * kfBeta * kfAlpha;
    *sigF1 = *ft / (b * mn) * yf1 * ys1 * yBetaFactor * yb1 * loadF;
    *sigF2 = *ft / (b * mn) * yf2 * ys2 * yBetaFactor * yb2 * loadF;

    // Permissible root stress: sigFlim*YST*YNT*YdeltaRelT*YRrelT*YX with the notch sensitivity
    // (1 + sqrt(rho'*chi))/(1 + sqrt(rho'*chiT)), chi = (1 + 2*qs)/5 of the gear's notch
    // parameter qs and chiT = 1.2 of the reference gear (qs = 2.5).
    auto notch = [](int group, double qs, double sigmas, double sigma02)
    {
        double rho = SlipLayer(group, sigmas, sigma02);
        return (1 + std::sqrt(rho * (1 + 2 * qs) / 5)) / (1 + std::sqrt(rho * 1.2));
    };
    double limitF1 = sigFlim1 * TestGearStressCorrection * BendingLifeFactor(yntnl1, nl1) * notch(yrelTlei1, qs1, sigs1, sig021)
                     * RelativeSurfaceFactor(yRrelTlei1, ra1) * BendingSizeFactor(yxlei1, mn);
    double limitF2 = sigFlim2 * TestGearStressCorrection * BendingLifeFactor(yntnl2, nl2) * notch(yrelTlei2, qs2, sigs2, sig022)
                     * RelativeSurfaceFactor(yRrelTlei2, ra2) * BendingSizeFactor(yxlei2, mn);
    *sigFp1 = limitF1 / MinimumBendingSafety;
    *sigFp2 = limitF2 / MinimumBendingSafety;
    *sf1 = limitF1 / *sigF1;
    *sf2 = limitF2 / *sigF2;

    // Static check with the largest torque (KA = 1): life factors at their static values, the
    // static notch sensitivity, ZL*ZV*ZR = YRrelT = YX = 1; one contact stress with the larger of
    // ZB and ZD.
    double torqueMax = tmax > 0 ? tmax : ka * torque;
    *fcal = 2000 * torqueMax / pair.d1;
    double sigmaH0st = zFactors * std::sqrt(*fcal / (pair.d1 * b) * (u + 1) / u);
    *sigHst = std::max(zb, zd) * sigmaH0st * std::sqrt(kv * khBeta * khAlpha);
    double limitHst1 = sigHlim1 * ContactLifeFactor(zntnl1, 0) * zw1;
    double limitHst2 = sigHlim2 * ContactLifeFactor(zntnl2, 0) * zw2;
    *sigHpst1 = limitHst1 / MinimumContactSafety;
    *sigHpst2 = limitHst2 / MinimumContactSafety;
    *sHst1 = limitHst1 / *sigHst;
    *sHst2 = limitHst2 / *sigHst;
    double loadFst = kv * kfBeta * kfAlpha;
    *sigFst1 = *fcal / (b * mn) * yf1 * ys1 * yBetaFactor * yb1 * loadFst;
    *sigFst2 = *fcal / (b * mn) * yf2 * ys2 * yBetaFactor * yb2 * loadFst;
    double limitFst1 = sigFlim1 * TestGearStressCorrection * BendingLifeFactor(yntnl1, 0) * StaticNotchSensitivity(yrelTlei1, ys1);
    double limitFst2 = sigFlim2 * TestGearStressCorrection * BendingLifeFactor(yntnl2, 0) * StaticNotchSensitivity(yrelTlei2, ys2);
    *sigFpst1 = limitFst1 / MinimumBendingSafety;
    *sigFpst2 = limitFst2 / MinimumBendingSafety;
    *sFst1 = limitFst1 / *sigFst1;
    *sFst2 = limitFst2 / *sigFst2;
}
