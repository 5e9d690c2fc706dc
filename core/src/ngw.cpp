// NGW planetary gear trains (sun a = gear 1, planets c = gear 2, ring b = gear 3, the ring fixed and
// the carrier the output): centre distance and profile shifts of both meshes, gear sizes, the
// geometry check with size deviations, the train's backlash and the load capacity (ISO 6336
// method B, as GB/T 3480). The sun-planet mesh (Ac) is an external pair and goes through the
// external pair's functions; the planet-ring mesh (Bc) is an internal pair worked out here.
// Angles arrive in degrees unless a comment says otherwise, lengths in mm.
//
// Ring convention (as conversions.cpp and jt2ans): a positive xn3 deepens the ring's spaces, so its
// space width on the reference circle is mt*(pi/2 + 2*xn3*tan(an)), da3 = d3 - 2*mn*(ha* - xn3) and
// df3 = d3 + 2*mn*(hf* + xn3); its base tangent length over k3 spaces is Wk = mn*cos(an)*((k -
// 0.5)*pi + z*inv(alphat) + 2*xn*tan(an)) as for an external gear.
// Backlash of the internal mesh (ISO 21771, jt2ans): jt = 2*a'*(2*(xn3 - xn2)*tan(an)/(z3 - z2) -
// (inv(alphawt) - inv(alphat))), so the "total shift" of the Bc mesh is xn3 - xn2. "Total shift" of
// a mesh without a backlash is the one that meshes without backlash at a'; the design functions
// reduce the Ac total and raise the Bc total by the shift a backlash jt takes,
// jt*(z1 + z2)/(4*a'*tan(an)) and jt*(z3 - z2)/(4*a'*tan(an)).
#include <algorithm>
#include <cmath>

#include "export.h"
#include "iso6336.h"

using namespace iso6336;

// The external pair's functions (external.cpp) and the internal pair's backlash (cylindrical.cpp).
extern "C"
{
    double CalculatedAlfnAndXntol(int z1, int z2, double an, double bety, double mn, double ap, double* atp);
    double CalculatedModificationCoefficients(int z1, int z2, double an, double bety, double mn, double hax, double ap, double jnmint,
                                              double* xn1T, double* xn2T, double* xntol, double* atp);
    double ExternalCylindricalGearCenterDistanceCalculation(double antinput, int jnbool, int z1, int z2, double an, double bety, double mn,
                                                            double hax, double* ap, double* a, double* jnmint, double* b, double* xn1T,
                                                            double* xn2T, double* atp);
    double jtans(double z1, double z2, double ap, double mn, double bety, double xn1, double xn2, double an);
    double jt2ans(double z1, double z2, double ap, double mn, double bety, double xn1, double xn2, double an);
    void GeometryChecking(int z1, int z2, double an, double bety, double mn, double ap, double b, double da1, double da2, double df1,
                          double df2, int k1, int k2, double wk1, double wk2, double apup, double apdown, double da1Up, double da1Down,
                          double da2Up, double da2Down, double df1Up, double df1Down, double df2Up, double df2Down, double wk1Up,
                          double wk1Down, double wk2Up, double wk2Down, double* epsilonea, double* epsiloneamax, double* epsiloneamin,
                          double* epsiloneb, double* epsilonebmax, double* epsilonebmin, double* epsilonetol, double* epsilonetolmax,
                          double* epsilonetolmin, double* xn1, double* xn2, double* jt, double* jtmax, double* jtmin, double* jnmint,
                          double* st1, double* st2, double* st1Max, double* st2Max, double* st1Min, double* st2Min, double* cutans1,
                          double* cutans2, double* cutans1Max, double* cutans2Max, double* cutans1Min, double* cutans2Min,
                          double* sna1, double* sna2, double* sna1Max, double* sna2Max, double* sna1Min, double* sna2Min,
                          double* ganshe1, double* ganshe2, double* ganshe1Max, double* ganshe2Max, double* ganshe1Min,
                          double* ganshe2Min, double* eta1, double* eta2, double* eta1Max, double* eta2Max, double* eta1Min,
                          double* eta2Min, double* cn1, double* cn2, double* cn1Max, double* cn2Max, double* cn1Min, double* cn2Min);
    void CalculationResultBasicParameter(int z1, int z2, double mn, double an, double betyn, double da1, double da2, double df1, double df2,
                                         int k1, int k2, double wk1, double wk2, double* xn1, double* xn2, double* hax1, double* hax2,
                                         double* hfx1, double* hfx2, double* st1, double* st2, double* speedi);
    double innersnaans(double z, double mn, double bety, double an, double xn, double da, double df, double* snf);
    void NgwPlanetGearAngleCalculation(double za, double zb, double cs, int* cs1, double* angle1, double* angle2);
}

namespace
{
    const double Pi = 3.14159265358979323846;

    // As the external pair: smallest safety factors of GB/T 3480 for normal reliability, contact
    // 1.0 and bending 1.25; stress correction factor of the reference test gear, ISO 6336-3.
    const double MinimumContactSafety = 1.0;
    const double MinimumBendingSafety = 1.25;
    const double TestGearStressCorrection = 2.0;

    // Mean stress factor of a gear loaded on both flanks (the planets), ISO 6336-3 (YM = 0.7 for
    // fully reversed bending, as idler gears).
    const double ReversedBending = 0.7;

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

    // Basic sizes of the train (ISO 21771) from the normal pressure angle and helix angle in
    // degrees.
    struct Train
    {
        Train(int z1, int z2, int z3, double anDegrees, double betyDegrees, double mn)
            : z1(z1), z2(z2), z3(z3), mn(mn), an(Rad(anDegrees)), bety(Rad(betyDegrees))
        {
            mt = mn / std::cos(bety);
            alphat = std::atan(std::tan(an) / std::cos(bety));
            betab = std::asin(std::sin(bety) * std::cos(an));
            d1 = z1 * mt;
            d2 = z2 * mt;
            d3 = z3 * mt;
            db2 = d2 * std::cos(alphat);
            db3 = d3 * std::cos(alphat);
            aAc = 0.5 * (d1 + d2);
            aBc = 0.5 * (d3 - d2);
        }

        int z1;
        int z2;
        int z3;
        double mn;
        double an;
        double bety;
        double mt;
        double alphat;
        double betab;
        double d1;
        double d2;
        double d3;
        double db2;
        double db3;
        double aAc;
        double aBc;

        // Working transverse pressure angle of the planet-ring mesh at centre distance ap:
        // cos(alphawt) = aBc*cos(alphat)/ap.
        double WorkingAngleBc(double ap) const
        {
            return std::acos(aBc * std::cos(alphat) / ap);
        }

        // xn3 - xn2 that meshes without backlash at ap: inv(alphawt) = inv(alphat) + 2*(xn3 -
        // xn2)*tan(an)/(z3 - z2).
        double ZeroBacklashShiftBc(double ap) const
        {
            return (z3 - z2) / (2 * std::tan(an)) * (Involute(WorkingAngleBc(ap)) - Involute(alphat));
        }

        // The shift a transverse backlash jt takes in a mesh of zSum = z1 + z2 or z3 - z2 teeth.
        double BacklashShift(int zSum, double ap, double jt) const
        {
            return jt * zSum / (4 * ap * std::tan(an));
        }

        // Profile shift from the base tangent length wk over k teeth (ISO 21771; over k spaces for
        // the ring).
        double ShiftFromSpan(int z, double k, double wk) const
        {
            return (wk / (mn * std::cos(an)) - (k - 0.5) * Pi - z * Involute(alphat)) / (2 * std::tan(an));
        }

        double Span(int z, double k, double xn) const
        {
            return mn * std::cos(an) * ((k - 0.5) * Pi + z * Involute(alphat) + 2 * xn * std::tan(an));
        }

        // Span count (DIN 3960, as the external pair): zn' = z*inv(alphat)/inv(an), k = zn'*alphax/pi
        // + 0.5 to the nearest whole number, cos(alphax) = zn'*cos(an)/(zn' + 2*xn); at least 1. For
        // the ring the same count of spaces puts the caliper near the reference circle.
        int SpanCount(int z, double xn) const
        {
            double zn = z * Involute(alphat) / Involute(an);
            double k = std::floor(zn * std::acos(zn * std::cos(an) / (zn + 2 * xn)) / Pi + 1.0);
            return k >= 1 ? static_cast<int>(k) : 1;
        }

        // Virtual number of teeth of the helical gear, zn = z/(cos^2(betab)*cos(bety)).
        double Virtual(int z) const
        {
            return z / (std::cos(betab) * std::cos(betab) * std::cos(bety));
        }

        // Roll length along the line of action from the base circle of a point at diameter d.
        static double Roll(double d, double db)
        {
            return std::sqrt(std::max(0.0, 0.25 * (d * d - db * db)));
        }

        // Roll length of the lowest involute point of the planet (rack-generated, ISO 53 tip round
        // 0.38*mn; as the external pair): hs = (d2 - df2)/2 - 0.38*mn*(1 - sin(an)) below the
        // reference circle, 0.5*d2*sin(alphat) - hs/sin(alphat).
        double PlanetFormRoll(double df2) const
        {
            double hs = 0.5 * (d2 - df2) - 0.38 * mn * (1 - std::sin(an));
            return 0.5 * d2 * std::sin(alphat) - hs / std::sin(alphat);
        }

        // Roll length of the ring's outermost involute point, taken the same way from its root
        // circle: the straight flank of the generating profile ends hs = (df3 - d3)/2 - 0.38*mn*(1 -
        // sin(an)) outside the reference circle, 0.5*d3*sin(alphat) + hs/sin(alphat).
        double RingFormRoll(double df3) const
        {
            double hs = 0.5 * (df3 - d3) - 0.38 * mn * (1 - std::sin(an));
            return 0.5 * d3 * std::sin(alphat) + hs / std::sin(alphat);
        }

        // Length of the line of action between the planet's and the ring's tangent points.
        double Gap(double ap) const
        {
            return ap * std::sin(WorkingAngleBc(ap));
        }

        // Transverse contact ratio of the internal mesh: contact runs from where the ring's tip
        // circle cuts the line of action (planet roll Roll(da3) - gap) to where the planet's tip
        // does (Roll(da2)).
        double ContactRatioBc(double ap, double da2, double da3) const
        {
            return (Roll(da2, db2) - Roll(da3, db3) + Gap(ap)) / (Pi * mt * std::cos(alphat));
        }

        // Interference margin (roll length) at the ring's root: its outermost involute point less
        // the ring roll of the planet's tip contact, Roll(da2) + gap.
        double InterferenceRing(double ap, double df3, double da2) const
        {
            return RingFormRoll(df3) - (Roll(da2, db2) + Gap(ap));
        }

        // Interference margin at the planet's root: the planet roll of the ring's tip contact less
        // the planet's lowest involute point.
        double InterferencePlanet(double ap, double df2, double da3) const
        {
            return Roll(da3, db3) - Gap(ap) - PlanetFormRoll(df2);
        }

        // Specific sliding at the ring's root (where the planet's tip works), (v2 - v3)/v3 with the
        // flank speeds rho*omega, omega2/omega3 = u = z3/z2: u*rho2/(rho2 + gap) - 1.
        double SlidingRing(double ap, double da2) const
        {
            double u = static_cast<double>(z3) / z2;
            double rho2 = Roll(da2, db2);
            return u * rho2 / (rho2 + Gap(ap)) - 1;
        }

        // Specific sliding at the planet's root (where the ring's tip works), (v3 - v2)/v2:
        // rho3/(u*(rho3 - gap)) - 1.
        double SlidingPlanet(double ap, double da3) const
        {
            double u = static_cast<double>(z3) / z2;
            double rho3 = Roll(da3, db3);
            return rho3 / (u * (rho3 - Gap(ap))) - 1;
        }

        // Constant chord of the ring's tooth in the normal section, sn*cos^2(an) with sn =
        // mn*(pi/2 - 2*xn3*tan(an)).
        double RingConstantChord(double xn3) const
        {
            return mn * (0.5 * Pi - 2 * xn3 * std::tan(an)) * std::cos(an) * std::cos(an);
        }
    };

    // Tooth form and stress correction factors YF and YS (ISO 6336-3 method B, load at the outer
    // point of single tooth contact) of a gear generated by a rack with dedendum hfp, tip radius
    // rhofp and no protuberance.
    void ToothFormFactors(const Train& pair, int z, double d, double xn, double da, double hfp, double rhofp, double epsilonAlpha,
                          double* yf, double* ys, double* qs)
    {
        double mn = pair.mn;
        double an = pair.an;
        double zn = pair.Virtual(z);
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

    // The value of f at the nominal sizes, and the largest and smallest over every combination of
    // the two limits of its three sizes.
    template <typename F>
    void Range(F f, const double nominal[3], const double one[3], const double other[3], double* value, double* max, double* min)
    {
        *value = f(nominal[0], nominal[1], nominal[2]);
        *max = -INFINITY;
        *min = INFINITY;
        for (int i = 0; i < 8; i++)
        {
            double x = i & 1 ? one[0] : other[0];
            double y = i & 2 ? one[1] : other[1];
            double z = i & 4 ? one[2] : other[2];
            double result = f(x, y, z);
            *max = std::max(*max, result);
            *min = std::min(*min, result);
        }
    }

    // The ring's shift that goes with the planet's shift xn2: the Bc total for ap without
    // backlash, raised by the shift of the transverse backlash jnbc/cos(bety).
    double RingShift(const Train& train, double ap, double xn2, double jnbc)
    {
        double jt = jnbc / std::cos(train.bety);
        return xn2 + train.ZeroBacklashShiftBc(ap) + train.BacklashShift(train.z3 - train.z2, ap, jt);
    }
}

// Recommended centre distance and shifts of the train. The sun-planet mesh decides it as an
// external pair (ExternalCylindricalGearCenterDistanceCalculation): the standard centre distance
// a = mn*(z1 + z2)/(2*cos(bety)), or with jnbool the one for the working pressure angle antinput of
// that mesh, rounded up to whole millimetres (tenths under mn = 1); jnmint the recommended minimum
// normal backlash there (ISO/TR 10064-2) and xn1T, xn2T the sun's and planet's shifts for it
// (addendum coefficient hax). The ring's shift xn3T gives the planet-ring mesh the same backlash.
// atp, atp2 the working pressure angles of both meshes (degrees), the return value and xntol2 the
// totals of both meshes without backlash at ap. b is the face width recommended for it, the face
// width ratio b/d1 = 0.6 of the sun (the middle of the 0.5 to 0.7 the design handbooks give for
// NGW sun gears), rounded up like ap.
IXRITRA_EXPORT double NgwPlanetaryGearTrainCenterDistanceCalculation(double antinput, int jnbool, int z1, int z2, int z3, double an,
                                                                    double bety, double mn, double hax, double* ap, double* a,
                                                                    double* jnmint, double* b, double* xn1T, double* xn2T,
                                                                    double* xn3T, double* atp, double* atp2, double* xntol2)
{
    Train train(z1, z2, z3, an, bety, mn);
    double y;
    ExternalCylindricalGearCenterDistanceCalculation(antinput, jnbool, z1, z2, an, bety, mn, hax, ap, a, jnmint, &y, xn1T, xn2T, atp);
    *xn3T = RingShift(train, *ap, *xn2T, *jnmint);
    *atp2 = Deg(train.WorkingAngleBc(*ap));
    *xntol2 = train.ZeroBacklashShiftBc(*ap);
    double step = mn < 1 ? 0.1 : 1.0;
    *b = std::ceil(0.6 * train.d1 / step - 1e-9) * step;
    double unused;
    return CalculatedAlfnAndXntol(z1, z2, an, bety, mn, *ap, &unused);
}

// Shifts of all three gears for centre distance ap and the normal backlashes jnminac (sun-planet)
// and jnminbc (planet-ring): the sun's and planet's as an external pair
// (CalculatedModificationCoefficients, addendum coefficient hax), the ring's from the planet's.
// xntol, xntol2 the totals of both meshes without backlash, atp, atp2 the working pressure angles
// (degrees). Returns the standard centre distance of the sun-planet mesh.
IXRITRA_EXPORT double CalculatedNgwModificationCoefficients(int z1, int z2, int z3, double an, double bety, double mn, double hax, double ap,
                                                            double jnminac, double jnminbc, double* xn1T, double* xn2T, double* xn3T,
                                                            double* xntol, double* xntol2, double* atp, double* atp2)
{
    Train train(z1, z2, z3, an, bety, mn);
    double withBacklash;
    CalculatedModificationCoefficients(z1, z2, an, bety, mn, hax, ap, jnminac, xn1T, xn2T, &withBacklash, atp);
    *xn3T = RingShift(train, ap, *xn2T, jnminbc);
    *xntol = CalculatedAlfnAndXntol(z1, z2, an, bety, mn, ap, atp);
    *xntol2 = train.ZeroBacklashShiftBc(ap);
    *atp2 = Deg(train.WorkingAngleBc(ap));
    return train.aAc;
}

// For a designer who fixes one gear's shift: the totals of both meshes without backlash at ap
// (xntol, xntol2), and the shifts the normal backlashes take from them, xnac =
// jt*(z1 + z2)/(4*ap*tan(an)) taken off the sun-planet total and xnbc = jt*(z3 - z2)/(4*ap*tan(an))
// added to the planet-ring total (jt = jn/cos(bety)), so xn1 + xn2 = xntol - xnac and xn3 - xn2 =
// xntol2 + xnbc. atp, atp2 the working pressure angles (degrees). Returns the standard centre
// distance of the sun-planet mesh. Nothing is split here, so the addendum coefficient is not
// needed.
IXRITRA_EXPORT double CalculatedNgwModificationCoefficients2(int z1, int z2, int z3, double an, double bety, double mn, double /* hax */, double ap,
                                                             double jnminac, double jnminbc, double* xnac, double* xnbc, double* xntol,
                                                             double* xntol2, double* atp, double* atp2)
{
    Train train(z1, z2, z3, an, bety, mn);
    *xntol = CalculatedAlfnAndXntol(z1, z2, an, bety, mn, ap, atp);
    *xntol2 = train.ZeroBacklashShiftBc(ap);
    *xnac = train.BacklashShift(z1 + z2, ap, jnminac / std::cos(train.bety));
    *xnbc = train.BacklashShift(z3 - z2, ap, jnminbc / std::cos(train.bety));
    *atp2 = Deg(train.WorkingAngleBc(ap));
    return train.aAc;
}

// Totals of both meshes without backlash at centre distance ap (xntol = xn1 + xn2, xntol2 = xn3 -
// xn2) and their working pressure angles atp, atp2 (degrees).
IXRITRA_EXPORT void CalculatedNgwAlfnAndXntol(int z1, int z2, int z3, double an, double bety, double mn, double ap, double* xntol, double* xntol2,
                                              double* atp, double* atp2)
{
    Train train(z1, z2, z3, an, bety, mn);
    *xntol = CalculatedAlfnAndXntol(z1, z2, an, bety, mn, ap, atp);
    *xntol2 = train.ZeroBacklashShiftBc(ap);
    *atp2 = Deg(train.WorkingAngleBc(ap));
}

// Gear sizes: da = d + 2*mn*(hax + xn) and df = d - 2*mn*(hfx - xn) for the sun and the planet,
// da3 = d3 - 2*mn*(hax - xn3) and df3 = d3 + 2*mn*(hfx + xn3) for the ring. At centre distance ap
// each tip is then kept the basic rack's clearance c = (hfx - 1)*mn off its mates' roots (tip
// shortening, ISO 21771; the rack's addendum is 1*mn, ISO 53): da1 <= 2*ap - df2 - 2c, da2 <= 2*ap -
// df1 - 2c and da2 <= df3 - 2*ap - 2c, da3 >= 2*ap + df2 + 2c. c is not taken from hax: the callers
// may hand back an as-made, already shortened addendum, which would widen c and shorten the tips
// again. Span counts k (over spaces for the ring) and base tangent lengths Wk.
IXRITRA_EXPORT void NgwGeometricCalculation(int z1, int z2, int z3, double an, double bety, double mn, double hax, double hfx, double xn1,
                                            double xn2, double xn3, double ap, double* da1, double* da2, double* da3, double* df1,
                                            double* df2, double* df3, int* k1, int* k2, int* k3, double* wk1, double* wk2, double* wk3)
{
    Train train(z1, z2, z3, an, bety, mn);
    double c = (hfx - 1) * mn;
    *df1 = train.d1 - 2 * mn * (hfx - xn1);
    *df2 = train.d2 - 2 * mn * (hfx - xn2);
    *df3 = train.d3 + 2 * mn * (hfx + xn3);
    *da1 = std::min(train.d1 + 2 * mn * (hax + xn1), 2 * ap - *df2 - 2 * c);
    *da2 = std::min(train.d2 + 2 * mn * (hax + xn2), std::min(2 * ap - *df1 - 2 * c, *df3 - 2 * ap - 2 * c));
    *da3 = std::max(train.d3 - 2 * mn * (hax - xn3), 2 * ap + *df2 + 2 * c);
    *k1 = train.SpanCount(z1, xn1);
    *k2 = train.SpanCount(z2, xn2);
    *k3 = train.SpanCount(z3, xn3);
    *wk1 = train.Span(z1, *k1, xn1);
    *wk2 = train.Span(z2, *k2, xn2);
    *wk3 = train.Span(z3, *k3, xn3);
}

// Geometry check of a made train: each figure at the nominal sizes and, as Max and Min, at the
// size limits (each Up/Down added to its size; the shifts follow from the span measurements Wk +
// deviation). The sun-planet mesh is checked as an external pair (GeometryChecking: contact
// ratios, shifts, backlash jt, the recommended minimum backlash jnmint, undercut margins cutans,
// tip thicknesses sna1 and sna2, interference margins ganshe, specific sliding eta at the roots,
// tip clearances cn1 = ap - (da1 + df2)/2, cn2 = ap - (da2 + df1)/2). The planet-ring mesh gives the
// i-figures, 1 for the ring and 2 for the planet: transverse, overlap and total contact ratios,
// backlash jt2 (jt2ans), interference margins and specific sliding at the ring's and the planet's
// roots, tip clearances icn1 = (da3 - df2)/2 - ap and icn2 = (df3 - da2)/2 - ap; its Max and Min
// run over every combination of the limits. sna3 is the ring's normal tip thickness
// (innersnaans), snc3 its constant chord. xn max/min from Wk + Up/Down.
// innergearmvalue: whether the ring can be measured over k3 spaces, the smallest of the margins
// (dW - da3)/2 and (dF3 - dW)/2 of the measuring diameter dW = sqrt(db3^2 + (Wk3/cos(betab))^2)
// within its involute (tip da3 to the involute's end dF3) and, for a helical ring, of b -
// Wk3*sin(betab). gearassyvalue: (z1 + z3)/cs less its nearest whole number, 0 when the planets
// fit evenly spaced. abutvalue: the clearance between the tips of neighbouring planets at the
// smallest mounting angle phi (NgwPlanetGearAngleCalculation), 2*ap*sin(phi/2) - da2.
IXRITRA_EXPORT void NgwGeometryChecking(int z1, int z2, int z3, double an, double bety, double mn, double ap, double b, double cs, double da1,
                                        double da2, double da3, double df1, double df2, double df3, int k1, int k2, int k3, double wk1,
                                        double wk2, double wk3, double apup, double apdown, double da1Up, double da1Down, double da2Up,
                                        double da2Down, double da3Up, double da3Down, double df1Up, double df1Down, double df2Up,
                                        double df2Down, double df3Up, double df3Down, double wk1Up, double wk1Down, double wk2Up,
                                        double wk2Down, double wk3Up, double wk3Down, double* epsilonea, double* epsiloneamax,
                                        double* epsiloneamin, double* epsiloneb, double* epsilonebmax, double* epsilonebmin,
                                        double* epsilonetol, double* epsilonetolmax, double* epsilonetolmin, double* iepsilonea,
                                        double* iepsiloneamax, double* iepsiloneamin, double* iepsiloneb, double* iepsilonebmax,
                                        double* iepsilonebmin, double* iepsilonetol, double* iepsilonetolmax, double* iepsilonetolmin,
                                        double* xn1, double* xn2, double* xn3, double* jt, double* jtmax, double* jtmin, double* jt2,
                                        double* jt2Max, double* jt2Min, double* jnmint, double* xn1max, double* xn2max, double* xn3max,
                                        double* xn1min, double* xn2min, double* xn3min, double* cutans1, double* cutans2,
                                        double* cutans1Max, double* cutans2Max, double* cutans1Min, double* cutans2Min, double* sna1,
                                        double* sna2, double* sna3, double* snc3, double* sna1Max, double* sna2Max, double* sna3Max,
                                        double* snc3Max, double* sna1Min, double* sna2Min, double* sna3Min, double* snc3Min,
                                        double* ganshe1, double* ganshe2, double* ganshe1Max, double* ganshe2Max, double* ganshe1Min,
                                        double* ganshe2Min, double* iganshe1, double* iganshe2, double* iganshe1Max, double* iganshe2Max,
                                        double* iganshe1Min, double* iganshe2Min, double* eta1, double* eta2, double* eta1Max,
                                        double* eta2Max, double* eta1Min, double* eta2Min, double* ieta1, double* ieta2, double* ieta1Max,
                                        double* ieta2Max, double* ieta1Min, double* ieta2Min, double* cn1, double* cn2, double* cn1Max,
                                        double* cn2Max, double* cn1Min, double* cn2Min, double* icn1, double* icn2, double* icn1Max,
                                        double* icn2Max, double* icn1Min, double* icn2Min, double* innergearmvalue,
                                        double* gearassyvalue, double* abutvalue)
{
    Train train(z1, z2, z3, an, bety, mn);
    double st[6];
    GeometryChecking(z1, z2, an, bety, mn, ap, b, da1, da2, df1, df2, k1, k2, wk1, wk2, apup, apdown, da1Up, da1Down, da2Up, da2Down, df1Up,
                     df1Down, df2Up, df2Down, wk1Up, wk1Down, wk2Up, wk2Down, epsilonea, epsiloneamax, epsiloneamin, epsiloneb,
                     epsilonebmax, epsilonebmin, epsilonetol, epsilonetolmax, epsilonetolmin, xn1, xn2, jt, jtmax, jtmin, jnmint, &st[0],
                     &st[1], &st[2], &st[3], &st[4], &st[5], cutans1, cutans2, cutans1Max, cutans2Max, cutans1Min, cutans2Min, sna1,
                     sna2, sna1Max, sna2Max, sna1Min, sna2Min, ganshe1, ganshe2, ganshe1Max, ganshe2Max, ganshe1Min, ganshe2Min, eta1,
                     eta2, eta1Max, eta2Max, eta1Min, eta2Min, cn1, cn2, cn1Max, cn2Max, cn1Min, cn2Min);

    *xn3 = train.ShiftFromSpan(z3, k3, wk3);
    *xn1max = train.ShiftFromSpan(z1, k1, wk1 + wk1Up);
    *xn2max = train.ShiftFromSpan(z2, k2, wk2 + wk2Up);
    *xn3max = train.ShiftFromSpan(z3, k3, wk3 + wk3Up);
    *xn1min = train.ShiftFromSpan(z1, k1, wk1 + wk1Down);
    *xn2min = train.ShiftFromSpan(z2, k2, wk2 + wk2Down);
    *xn3min = train.ShiftFromSpan(z3, k3, wk3 + wk3Down);

    // Nominal sizes and their two limits: ap, da2, da3, df2, df3, xn2, xn3.
    const double apHi = ap + apup;
    const double apLo = ap + apdown;

    const double ea[3] = { ap, da2, da3 };
    const double eaHi[3] = { apHi, da2 + da2Up, da3 + da3Up };
    const double eaLo[3] = { apLo, da2 + da2Down, da3 + da3Down };
    Range([&](double a, double d2, double d3) { return train.ContactRatioBc(a, d2, d3); }, ea, eaHi, eaLo, iepsilonea, iepsiloneamax,
          iepsiloneamin);
    *iepsiloneb = *epsiloneb;
    *iepsilonebmax = *epsilonebmax;
    *iepsilonebmin = *epsilonebmin;
    *iepsilonetol = *iepsilonea + *iepsiloneb;
    *iepsilonetolmax = *iepsiloneamax + *iepsilonebmax;
    *iepsilonetolmin = *iepsiloneamin + *iepsilonebmin;

    const double j[3] = { ap, *xn2, *xn3 };
    const double jHi[3] = { apHi, *xn2max, *xn3max };
    const double jLo[3] = { apLo, *xn2min, *xn3min };
    Range([&](double a, double x2, double x3) { return jt2ans(z2, z3, a, mn, bety, x2, x3, an); }, j, jHi, jLo, jt2, jt2Max, jt2Min);

    const double s[3] = { *xn3, da3, df3 };
    const double sHi[3] = { *xn3max, da3 + da3Up, df3 };
    const double sLo[3] = { *xn3min, da3 + da3Down, df3 };
    Range([&](double x3, double d3, double f3) { double snf; return innersnaans(z3, mn, bety, an, x3, d3, f3, &snf); }, s, sHi, sLo, sna3,
          sna3Max, sna3Min);
    Range([&](double x3, double, double) { return train.RingConstantChord(x3); }, s, sHi, sLo, snc3, snc3Max, snc3Min);

    const double ir[3] = { ap, df3, da2 };
    const double irHi[3] = { apHi, df3 + df3Up, da2 + da2Up };
    const double irLo[3] = { apLo, df3 + df3Down, da2 + da2Down };
    Range([&](double a, double f3, double d2) { return train.InterferenceRing(a, f3, d2); }, ir, irHi, irLo, iganshe1, iganshe1Max,
          iganshe1Min);
    Range([&](double a, double, double d2) { return train.SlidingRing(a, d2); }, ir, irHi, irLo, ieta1, ieta1Max, ieta1Min);
    Range([&](double a, double f3, double d2) { return 0.5 * (f3 - d2) - a; }, ir, irHi, irLo, icn2, icn2Max, icn2Min);

    const double ip[3] = { ap, df2, da3 };
    const double ipHi[3] = { apHi, df2 + df2Up, da3 + da3Up };
    const double ipLo[3] = { apLo, df2 + df2Down, da3 + da3Down };
    Range([&](double a, double f2, double d3) { return train.InterferencePlanet(a, f2, d3); }, ip, ipHi, ipLo, iganshe2, iganshe2Max,
          iganshe2Min);
    Range([&](double a, double, double d3) { return train.SlidingPlanet(a, d3); }, ip, ipHi, ipLo, ieta2, ieta2Max, ieta2Min);
    Range([&](double a, double f2, double d3) { return 0.5 * (d3 - f2) - a; }, ip, ipHi, ipLo, icn1, icn1Max, icn1Min);

    double dW = std::sqrt(train.db3 * train.db3 + std::pow(wk3 / std::cos(train.betab), 2));
    double dF = 2 * std::sqrt(0.25 * train.db3 * train.db3 + std::pow(train.RingFormRoll(df3), 2));
    double margin = std::min(0.5 * (dW - da3), 0.5 * (dF - dW));
    if (std::sin(train.betab) > 0)
    {
        margin = std::min(margin, b - wk3 * std::sin(train.betab));
    }
    *innergearmvalue = margin;

    double perPlanet = (z1 + z3) / cs;
    *gearassyvalue = perPlanet - std::round(perPlanet);
    int cs1;
    double angle1;
    double angle2;
    NgwPlanetGearAngleCalculation(z1, z3, cs, &cs1, &angle1, &angle2);
    double smallest = cs1 > 0 ? angle1 : angle2;
    *abutvalue = 2 * ap * std::sin(0.5 * Rad(smallest)) - da2;
}

// The basic parameters of a made train: the sun's and planet's as an external pair
// (CalculationResultBasicParameter: shifts from Wk, ha* = (da - d)/(2*mn) - xn, hf* = (d - df)/(2*mn)
// + xn, transverse thickness st = mt*(pi/2 + 2*xn*tan(an))); the ring's shift from Wk3 over k3
// spaces, ha3* = (d3 - da3)/(2*mn) + xn3, hf3* = (df3 - d3)/(2*mn) - xn3 and its tooth thickness st3
// = mt*(pi/2 - 2*xn3*tan(an)). speedi = z2/z1, the gear ratio of the sun-planet mesh.
IXRITRA_EXPORT void CalculationNgwResultBasicParameter(int z1, int z2, int z3, double mn, double an, double betyn, double da1, double da2,
                                                       double da3, double df1, double df2, double df3, int k1, int k2, int k3,
                                                       double wk1, double wk2, double wk3, double* xn1, double* xn2, double* xn3,
                                                       double* hax1, double* hax2, double* hax3, double* hfx1, double* hfx2,
                                                       double* hfx3, double* st1, double* st2, double* st3, double* speedi)
{
    Train train(z1, z2, z3, an, betyn, mn);
    CalculationResultBasicParameter(z1, z2, mn, an, betyn, da1, da2, df1, df2, k1, k2, wk1, wk2, xn1, xn2, hax1, hax2, hfx1, hfx2, st1, st2,
                                    speedi);
    *xn3 = train.ShiftFromSpan(z3, k3, wk3);
    *hax3 = (train.d3 - da3) / (2 * mn) + *xn3;
    *hfx3 = (df3 - train.d3) / (2 * mn) - *xn3;
    *st3 = train.mt * (0.5 * Pi - 2 * *xn3 * std::tan(train.an));
}

// Backlash of the train, the angle (arc minutes) the carrier can turn with the sun held and the
// ring fixed. Each planet's centre moves on the circle ap until both its meshes close: with the
// transverse backlashes jac (jtans, sun-planet) and jbc (jt2ans, planet-ring) on the working pitch
// circles, whose radii on the planet are rac = ap*zc/(za + zc) and rbc = ap*zc/(zb - zc), the
// centre moves (rbc*jac + rac*jbc)/(rac + rbc), and the carrier (that)/ap radians. za sun, zc
// planet, zb ring.
IXRITRA_EXPORT double NGWBacklashCalculation(double mn, double an, double bety, double xn1, double xn2, double xn3, double ap, double za,
                                             double zc, double zb)
{
    double jac = jtans(za, zc, ap, mn, bety, xn1, xn2, an);
    double jbc = jt2ans(zc, zb, ap, mn, bety, xn2, xn3, an);
    double rac = ap * zc / (za + zc);
    double rbc = ap * zc / (zb - zc);
    double centre = (rbc * jac + rac * jbc) / (rac + rbc);
    return Deg(centre / ap) * 60;
}

namespace
{
    // One gear's material data and options for the load capacity (as ExternalCylindricalGearCalculation).
    struct Material
    {
        int runningIn;
        int znt;
        int zx;
        int ynt;
        int ydeltaRelT;
        int yx;
        int yrRelT;
        double sigHlim;
        double sigFlim;
        double sigs;
        double sig02;
        double poisson;
        double e;
    };

    // Stresses of one gear of a mesh: contact, its permissible value and safety; root, its
    // permissible value and safety; the same of the static check with the largest load.
    struct Stresses
    {
        double sigH;
        double sigHp;
        double sh;
        double sigF;
        double sigFp;
        double sf;
        double sigHst;
        double sigHpst;
        double sHst;
        double sigFst;
        double sigFpst;
        double sFst;
    };

    // Tooth form and stress correction factors of the ring (ISO 6336-3 method B for internal gears:
    // a rack of the ring's tooth): tooth thickness s0 = mn*(pi/2 - 2*xn3*tan(an)) on the reference
    // line, root hf = (df3 - d3)/2 beyond it, fillet radius rho. The 30 degree tangents touch the
    // fillets at the chord sFn = s0 + 2*(hf - rho)*tan(an) + 2*rho/cos(an) - sqrt(3)*rho, hf - rho/2
    // deep; the load at depth tD, on the flank normal, meets the centre line (s0/2 + tD*tan(an))*tan(an)
    // further in, so hFe = hf - rho/2 - tD - (s0/2 + tD*tan(an))*tan(an), and alphaFen = an.
    void RingFormFactors(const Train& t, double xn3, double df3, double rho, double dLoad, double* yf, double* ys, double* qs)
    {
        double s0 = t.mn * (0.5 * Pi - 2 * xn3 * std::tan(t.an));
        double hf = 0.5 * (df3 - t.d3);
        double tD = 0.5 * (dLoad - t.d3);
        double sfn = s0 + 2 * (hf - rho) * std::tan(t.an) + 2 * rho / std::cos(t.an) - std::sqrt(3.0) * rho;
        double hfe = hf - 0.5 * rho - tD - (0.5 * s0 + tD * std::tan(t.an)) * std::tan(t.an);
        *yf = 6 * hfe / t.mn * std::cos(t.an) / ((sfn / t.mn) * (sfn / t.mn) * std::cos(t.an));
        double l = sfn / hfe;
        *qs = sfn / (2 * rho);
        *ys = (1.2 + 0.13 * l) * std::pow(*qs, 1 / (1.21 + 2.3 / l));
    }

    // Load capacity of the planet-ring mesh (ISO 6336-1/2/3 method B, as the external pair, with the
    // rules for internal gears): the planet at n2 (1/min, relative to the carrier), tangential force
    // ft and largest ft of the static check fcal per planet (N), pitch line speed v (m/s), load
    // cycles nl2 and nl3. Internal rules: the ring's mass does not enter the reduced mass (ISO
    // 6336-1), the ring's terms of the single stiffness vanish (zn -> infinity), sigH0 takes (u -
    // 1)/u, ZD = 1 (ISO 6336-2), the relative curvature is that of a concave ring flank, and ZB of
    // the planet is sqrt(rhoC*(rhoC + g)/(rhoB*(rhoB + g))) with rho the planet's roll lengths of
    // the pitch point and the inner point of single contact B and g the gap between the tangent
    // points. The planet's permissible root stresses take YM (both flanks loaded).
    void InternalMesh(const Train& t, double ap, double b, double da2, double da3, double df2, double df3, double x2, double x3, double di2,
                      double di3, double ft, double fcal, double v, double n2, double nl2, double nl3, double ka, double fpt2,
                      double fpt3, double ffa2, double ffa3, double fb2, double vio40, double ra2, double ra3, double hb2, double hb3,
                      double roufp2, double roufp3, double rou2, const Material& planet, const Material& ring, Stresses* p, Stresses* r)
    {
        double u = static_cast<double>(t.z3) / t.z2;
        double alphawt = t.WorkingAngleBc(ap);
        double pbt = Pi * t.mt * std::cos(t.alphat);
        double epsilonAlpha = t.ContactRatioBc(ap, da2, da3);
        double epsilonBeta = b * std::sin(t.bety) / (Pi * t.mn);
        double epsilonGamma = epsilonAlpha + epsilonBeta;
        double lineLoad = ft * ka / b;

        double zn2 = t.Virtual(t.z2);
        double q = 0.04723 + 0.15551 / zn2 - 0.00635 * x2 - 0.11654 * x2 / zn2 + 0.00529 * x2 * x2;
        double hfp2 = 0.5 * (t.d2 - df2) + x2 * t.mn;
        double cb = (1 + 0.5 * (1.2 - hfp2 / t.mn)) * (1 - 0.02 * (20 - Deg(t.an)));
        double stiffness = 1 / q * 0.8 * cb * std::cos(t.bety);
        if (lineLoad < 100)
        {
            stiffness *= std::pow(lineLoad / 100, 0.25);
        }
        double cgammaAlpha = stiffness * (0.75 * epsilonAlpha + 0.25);
        double cgammaBeta = 0.85 * cgammaAlpha;

        double fpb = std::max(fpt2, fpt3) * std::cos(t.alphat);
        double ffa = std::max(ffa2, ffa3);
        double yAlpha = 0.5 * (ProfileRunningIn(planet.runningIn, planet.sigHlim, fpb, v) + ProfileRunningIn(ring.runningIn, ring.sigHlim, fpb, v));

        // Dynamic factor: resonance speed of the planet with the reduced mass of the planet alone.
        double dm2 = 0.5 * (da2 + df2);
        double q2 = di2 / dm2;
        double mred = Pi / 8 * std::pow(dm2 / t.db2, 2) * dm2 * dm2 * (1 - std::pow(q2, 4)) * rou2 * 1e-6;
        double ne = 30000 / (Pi * t.z2) * std::sqrt(cgammaAlpha / mred);
        double n = n2 / ne;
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
        if (n <= ns)
        {
            kv = n * (cv1 * bp + cv2 * bf + cv3 * bk) + 1;
        }
        else if (n <= 1.15)
        {
            kv = kvResonance;
        }
        else if (n < 1.5)
        {
            kv = kvSupercritical + (kvResonance - kvSupercritical) / 0.35 * (1.5 - n);
        }
        else
        {
            kv = kvSupercritical;
        }

        // Face load factors without shaft bending (planets on their pins).
        double fmb = lineLoad * kv;
        double fbx = std::max(0.5 * fb2, 0.005 * fmb);
        double yBeta = 0.5 * (HelixRunningIn(planet.runningIn, planet.sigHlim, fbx, v) + HelixRunningIn(ring.runningIn, ring.sigHlim, fbx, v));
        double fby = fbx - yBeta;
        double ratio = cgammaBeta * fby / (2 * fmb);
        double khBeta = ratio <= 1 ? 1 + ratio : std::sqrt(2 * cgammaBeta * fby / fmb);
        double bh = std::max(3.0, b / (0.5 * (da2 - df2)));
        double kfBeta = std::pow(khBeta, bh * bh / (1 + bh + bh * bh));

        double zEpsilon = epsilonBeta >= 1
                              ? std::sqrt(1 / epsilonAlpha)
                              : std::sqrt((4 - epsilonAlpha) / 3 * (1 - epsilonBeta) + epsilonBeta / epsilonAlpha);
        double fth = lineLoad * kv * khBeta;
        double spread = cgammaAlpha * std::max(0.0, fpb - yAlpha) / fth;
        double kAlpha = overTwo ? 0.9 + 0.4 * std::sqrt(2 * (epsilonGamma - 1) / epsilonGamma) * spread : epsilonGamma / 2 * (0.9 + 0.4 * spread);
        double khAlpha = std::max(1.0, std::min(kAlpha, epsilonGamma / (epsilonAlpha * zEpsilon * zEpsilon)));
        double kfAlpha = std::max(1.0, std::min(kAlpha, epsilonGamma / (0.25 * epsilonAlpha + 0.75)));

        // Contact.
        double g = t.Gap(ap);
        double rhoC = 0.5 * t.db2 * std::tan(alphawt);
        double rhoB = Train::Roll(da2, t.db2) - pbt;
        double m1 = std::sqrt(rhoC * (rhoC + g) / (rhoB * (rhoB + g)));
        double zb = epsilonBeta >= 1 ? 1.0 : std::max(1.0, m1 - epsilonBeta * (m1 - 1));
        double zh = std::sqrt(2 * std::cos(t.betab) * std::cos(alphawt) / (std::pow(std::cos(t.alphat), 2) * std::sin(alphawt)));
        double ze = std::sqrt(1 / (Pi * ((1 - planet.poisson * planet.poisson) / planet.e + (1 - ring.poisson * ring.poisson) / ring.e)));
        double zBeta = 1 / std::sqrt(std::cos(t.bety));
        double zFactors = zh * ze * zEpsilon * zBeta;
        double sigmaH0 = zFactors * std::sqrt(ft / (t.d2 * b) * (u - 1) / u);
        double loadH = std::sqrt(ka * kv * khBeta * khAlpha);
        p->sigH = zb * sigmaH0 * loadH;
        r->sigH = sigmaH0 * loadH;

        double rhoRed = rhoC * (rhoC + g) / g;
        auto workHardening = [](int own, int mate, double hb)
        {
            if (own < 6 && mate >= 6)
            {
                return 1.2 - (std::max(130.0, std::min(470.0, hb)) - 130) / 1700;
            }
            return 1.0;
        };
        double zw2 = workHardening(planet.runningIn, ring.runningIn, hb2);
        double zw3 = workHardening(ring.runningIn, planet.runningIn, hb3);
        double limitH2 = planet.sigHlim * ContactLifeFactor(planet.znt, nl2) * LubricationFactors(planet.sigHlim, vio40, v, ra2, ra3, rhoRed) * zw2
                         * ContactSizeFactor(planet.zx, t.mn);
        double limitH3 = ring.sigHlim * ContactLifeFactor(ring.znt, nl3) * LubricationFactors(ring.sigHlim, vio40, v, ra2, ra3, rhoRed) * zw3
                         * ContactSizeFactor(ring.zx, t.mn);
        p->sigHp = limitH2 / MinimumContactSafety;
        r->sigHp = limitH3 / MinimumContactSafety;
        p->sh = limitH2 / p->sigH;
        r->sh = limitH3 / r->sigH;

        // Tooth root: the planet as an external gear, the ring loaded at the outer point of single
        // contact on it, diameter sqrt(db3^2 + 4*rhoD^2) with its roll rhoD = Roll(da2) + g - pbt.
        double yf2, ys2, qs2, yf3, ys3, qs3;
        ToothFormFactors(t, t.z2, t.d2, x2, da2, hfp2, roufp2, epsilonAlpha, &yf2, &ys2, &qs2);
        double rhoD = Train::Roll(da2, t.db2) + g - pbt;
        RingFormFactors(t, x3, df3, roufp3, std::sqrt(t.db3 * t.db3 + 4 * rhoD * rhoD), &yf3, &ys3, &qs3);
        double epsBeta = std::min(1.0, epsilonBeta);
        double yBetaFactor = std::max(1 - epsBeta * std::min(30.0, Deg(std::fabs(t.bety))) / 120, std::max(1 - 0.25 * epsBeta, 0.75));
        // Rim factors: the planet's as the external pair's (bore di2), the ring's for internal
        // gears (outer rim diameter di3, ISO 6336-3): 1.15*ln(8.324*mn/sR) for sR/mn of 1.75 to 3.5.
        double yb2 = 1.0;
        if (di2 > 0)
        {
            double rim = 0.5 * (df2 - di2) / (0.5 * (da2 - df2));
            yb2 = rim >= 1.2 ? 1.0 : 1.6 * std::log(2.242 / std::max(rim, 0.5));
        }
        double yb3 = 1.0;
        if (di3 > 0)
        {
            double sr = 0.5 * (di3 - df3) / t.mn;
            yb3 = sr >= 3.5 ? 1.0 : 1.15 * std::log(8.324 / std::max(sr, 1.75));
        }
        double loadF = ka * kv * kfBeta * kfAlpha;
        p->sigF = ft / (b * t.mn) * yf2 * ys2 * yBetaFactor * yb2 * loadF;
        r->sigF = ft / (b * t.mn) * yf3 * ys3 * yBetaFactor * yb3 * loadF;
        auto notch = [](const Material& m, double qs)
        {
            double rho = SlipLayer(m.ydeltaRelT, m.sigs, m.sig02);
            return (1 + std::sqrt(rho * (1 + 2 * qs) / 5)) / (1 + std::sqrt(rho * 1.2));
        };
        double limitF2 = planet.sigFlim * TestGearStressCorrection * BendingLifeFactor(planet.ynt, nl2) * notch(planet, qs2)
                         * RelativeSurfaceFactor(planet.yrRelT, ra2) * BendingSizeFactor(planet.yx, t.mn) * ReversedBending;
        double limitF3 = ring.sigFlim * TestGearStressCorrection * BendingLifeFactor(ring.ynt, nl3) * notch(ring, qs3)
                         * RelativeSurfaceFactor(ring.yrRelT, ra3) * BendingSizeFactor(ring.yx, t.mn);
        p->sigFp = limitF2 / MinimumBendingSafety;
        r->sigFp = limitF3 / MinimumBendingSafety;
        p->sf = limitF2 / p->sigF;
        r->sf = limitF3 / r->sigF;

        // Static check with the largest force (KA = 1; ZL*ZV*ZR = YRrelT = YX = 1).
        double sigmaH0st = zFactors * std::sqrt(fcal / (t.d2 * b) * (u - 1) / u);
        p->sigHst = std::max(zb, 1.0) * sigmaH0st * std::sqrt(kv * khBeta * khAlpha);
        r->sigHst = p->sigHst;
        double limitHst2 = planet.sigHlim * ContactLifeFactor(planet.znt, 0) * zw2;
        double limitHst3 = ring.sigHlim * ContactLifeFactor(ring.znt, 0) * zw3;
        p->sigHpst = limitHst2 / MinimumContactSafety;
        r->sigHpst = limitHst3 / MinimumContactSafety;
        p->sHst = limitHst2 / p->sigHst;
        r->sHst = limitHst3 / r->sigHst;
        double loadFst = kv * kfBeta * kfAlpha;
        p->sigFst = fcal / (b * t.mn) * yf2 * ys2 * yBetaFactor * yb2 * loadFst;
        r->sigFst = fcal / (b * t.mn) * yf3 * ys3 * yBetaFactor * yb3 * loadFst;
        double limitFst2 = planet.sigFlim * TestGearStressCorrection * BendingLifeFactor(planet.ynt, 0) * StaticNotchSensitivity(planet.ydeltaRelT, ys2);
        double limitFst3 = ring.sigFlim * TestGearStressCorrection * BendingLifeFactor(ring.ynt, 0) * StaticNotchSensitivity(ring.ydeltaRelT, ys3);
        p->sigFpst = limitFst2 / MinimumBendingSafety;
        r->sigFpst = limitFst3 / MinimumBendingSafety;
        p->sFst = limitFst2 / p->sigFst;
        r->sFst = limitFst3 / r->sigFst;
    }
}

// External pair's load capacity (external.cpp).
extern "C" void ExternalCylindricalGearCalculation(int z1, int z2, double an, double bety, double mn, double ap, double b, double da1,
                                                   double da2, double df1, double df2, int k1, int k2, double wk1, double wk2, double di1,
                                                   double di2, double ka, double p, double n1, double h, double fpt1, double fpt2,
                                                   double ffalf1, double ffalf2, double fb1, double fb2, int kpp, double l, double s,
                                                   double vio40, double ra1, double ra2, double hb1, double hb2, double roufp1,
                                                   double roufp2, double tmax, int material1, int material2, int zntnl1, int zxnl1,
                                                   int yntnl1, int yrelTlei1, int yxlei1, int yRrelTlei1, double sigHlim1,
                                                   double sigFlim1, double sigs1, double sig021, double vio1, double e1, int zntnl2,
                                                   int zxnl2, int yntnl2, int yrelTlei2, int yxlei2, int yRrelTlei2, double sigHlim2,
                                                   double sigFlim2, double sigs2, double sig022, double vio2, double e2, double rou1,
                                                   double rou2, int* qujians, double* sigH1, double* sigH2, double* sigHp1,
                                                   double* sigHp2, double* sh1, double* sh2, double* sigF1, double* sigF2, double* sf1,
                                                   double* sf2, double* sigFp1, double* sigFp2, double* sigHst, double* sigFst1,
                                                   double* sigFst2, double* sigHpst1, double* sigHpst2, double* sigFpst1,
                                                   double* sigFpst2, double* sHst1, double* sHst2, double* sFst1, double* sFst2,
                                                   double* fcal, double* ft, double* n);

// Load capacity of the train (ISO 6336 method B, as GB/T 3480) with the sun driving at n1 (1/min)
// with power p (kW) for h hours, the ring fixed and the load shared equally by the cs planets.
// Relative to the carrier (speed n1*z1/(z1 + z3)) the sun turns at n1*z3/(z1 + z3) and each mesh
// works like a fixed-axis pair with the torque T1/cs, T1 = 9549*p/n1 (Nm); tmax is the largest
// torque of the sun for the static check (0: ka*T1). Ac, the sun-planet mesh, goes through
// ExternalCylindricalGearCalculation (no shaft bending: the sun floats, the planets turn on pins),
// the sun's permissible values with cs*60*n*h load cycles (it meets cs planets a turn) and the
// planet's with 60*n*h; Bc, the planet-ring mesh, through InternalMesh with the same tangential
// force at the reference circles (the planet's torque balance), the ring's cycles cs*60*n3*h. The
// planet's permissible root stresses take YM = 0.7, its flanks being loaded both ways. Outputs
// 1Ac sun, 2Ac planet, 1Bc ring, 2Bc planet (sh2 the planet's in Ac, sh4 in Bc); fb1 and fb2 are
// the helix deviations of sun and planet (the planet's serves the ring mesh); rou1, rou2 the
// densities of sun and planet (the ring's mass does not enter, ISO 6336-1). fcalac and ftac the
// largest and nominal tangential force per planet (N), nac = n/nE1 of the sun mesh and qujian its
// resonance region (as ExternalCylindricalGearCalculation).
IXRITRA_EXPORT void NgwCalculation(int z1, int z2, int z3, double an, double bety, double mn, double ap, double b, double da1, double da2,
                                   double da3, double df1, double df2, double df3, int k1, int k2, int k3, double wk1, double wk2,
                                   double wk3, double di1, double di2, double di3, double ka, double p, double n1, double h, double fpt1,
                                   double fpt2, double fpt3, double ffalf1, double ffalf2, double ffalf3, double fb1, double fb2,
                                   double vio40, double ra1, double ra2, double ra3, double hb1, double hb2, double hb3, double roufp1,
                                   double roufp2, double roufp3, double tmax, double cs, int material1, int material2, int material3,
                                   int zntnl1, int zxnl1, int yntnl1, int yrelTlei1, int yxlei1, int yRrelTlei1, double sigHlim1,
                                   double sigFlim1, double sigs3, double sig023, double vio3, double e3, int zntnl3, int zxnl3,
                                   int yntnl3, int yrelTlei3, int yxlei3, int yRrelTlei3, double sigHlim3, double sigFlim3,
                                   double sigs1, double sig021, double vio1, double e1, int zntnl2, int zxnl2, int yntnl2,
                                   int yrelTlei2, int yxlei2, int yRrelTlei2, double sigHlim2, double sigFlim2, double sigs2,
                                   double sig022, double vio2, double e2, double rou1, double rou2, double* sigmaH1Ac,
                                   double* sigmaH2Ac, double* sigmaH1Bc, double* sigmaH2Bc, double* sigHp1Ac, double* sigHp2Ac,
                                   double* sigHp1Bc, double* sigHp2Bc, double* sh1Ac, double* sh2, double* sh1Bc, double* sh4,
                                   double* sigF1Ac, double* sigF2Ac, double* sigF1Bc, double* sigF2Bc, double* sf1Ac, double* sf2Ac,
                                   double* sf1Bc, double* sf2Bc, double* sigFp1Ac, double* sigFp2Ac, double* sigFp1Bc,
                                   double* sigFp2Bc, double* sigHstac, double* sigHstbc, double* sigFst1Ac, double* sigFst2Ac,
                                   double* sigFst1Bc, double* sigFst2Bc, double* sigHpst1Ac, double* sigHpst2Ac, double* sigHpst1Bc,
                                   double* sigHpst2Bc, double* sigFpst1Ac, double* sigFpst2Ac, double* sigFpst1Bc, double* sigFpst2Bc,
                                   double* sHst1Ac, double* sHst2Ac, double* sHst1Bc, double* sHst2Bc, double* sFst1Ac,
                                   double* sFst2Ac, double* sFst1Bc, double* sFst2Bc, double* fcalac, double* ftac, double* nac,
                                   int* qujian)
{
    Train train(z1, z2, z3, an, bety, mn);
    double nSun = n1 * z3 / (z1 + z3);
    double torque = 9549 * p / n1;
    double pMesh = p / cs * z3 / (z1 + z3);
    double tmaxMesh = (tmax > 0 ? tmax : ka * torque) / cs;

    // Sun (gear 1 of the first call, cs times the cycles) and planet (gear 2 of the second).
    double sun[23];
    double planet[23];
    int region;
    double fcal;
    double ft;
    double n;
    for (int pass = 0; pass < 2; pass++)
    {
        double* o = pass == 0 ? sun : planet;
        ExternalCylindricalGearCalculation(z1, z2, an, bety, mn, ap, b, da1, da2, df1, df2, k1, k2, wk1, wk2, di1, di2, ka, pMesh, nSun,
                                           pass == 0 ? h * cs : h, fpt1, fpt2, ffalf1, ffalf2, fb1, fb2, 0, 0, 0, vio40, ra1, ra2, hb1,
                                           hb2, roufp1, roufp2, tmaxMesh, material1, material2, zntnl1, zxnl1, yntnl1, yrelTlei1,
                                           yxlei1, yRrelTlei1, sigHlim1, sigFlim1, sigs1, sig021, vio1, e1, zntnl2, zxnl2, yntnl2,
                                           yrelTlei2, yxlei2, yRrelTlei2, sigHlim2, sigFlim2, sigs2, sig022, vio2, e2, rou1, rou2,
                                           &region, &o[0], &o[1], &o[2], &o[3], &o[4], &o[5], &o[6], &o[7], &o[8], &o[9], &o[10],
                                           &o[11], &o[12], &o[13], &o[14], &o[15], &o[16], &o[17], &o[18], &o[19], &o[20], &o[21],
                                           &o[22], &fcal, &ft, &n);
    }
    // o: 0 sigH1, 1 sigH2, 2 sigHp1, 3 sigHp2, 4 sh1, 5 sh2, 6 sigF1, 7 sigF2, 8 sf1, 9 sf2, 10 sigFp1,
    // 11 sigFp2, 12 sigHst, 13 sigFst1, 14 sigFst2, 15 sigHpst1, 16 sigHpst2, 17 sigFpst1, 18 sigFpst2,
    // 19 sHst1, 20 sHst2, 21 sFst1, 22 sFst2.
    *sigmaH1Ac = sun[0];
    *sigmaH2Ac = planet[1];
    *sigHp1Ac = sun[2];
    *sigHp2Ac = planet[3];
    *sh1Ac = sun[4];
    *sh2 = planet[5];
    *sigF1Ac = sun[6];
    *sigF2Ac = planet[7];
    *sf1Ac = sun[8];
    *sf2Ac = planet[9] * ReversedBending;
    *sigFp1Ac = sun[10];
    *sigFp2Ac = planet[11] * ReversedBending;
    *sigHstac = sun[12];
    *sigFst1Ac = sun[13];
    *sigFst2Ac = planet[14];
    *sigHpst1Ac = sun[15];
    *sigHpst2Ac = planet[16];
    *sigFpst1Ac = sun[17];
    *sigFpst2Ac = planet[18];
    *sHst1Ac = sun[19];
    *sHst2Ac = planet[20];
    *sFst1Ac = sun[21];
    *sFst2Ac = planet[22];
    *fcalac = fcal;
    *ftac = ft;
    *nac = n;
    *qujian = region;

    // Planet-ring mesh: the planet turns at nSun*z1/z2 relative to the carrier, the ring at
    // nSun*z1/z3 and meets cs planets a turn.
    double xn2 = train.ShiftFromSpan(z2, k2, wk2);
    double xn3 = train.ShiftFromSpan(z3, k3, wk3);
    double nPlanet = nSun * z1 / z2;
    double v = Pi * train.d1 * nSun / 60000;
    Material planetMaterial = { material2, zntnl2, zxnl2, yntnl2, yrelTlei2, yxlei2, yRrelTlei2, sigHlim2, sigFlim2, sigs2, sig022, vio2, e2 };
    Material ringMaterial = { material3, zntnl3, zxnl3, yntnl3, yrelTlei3, yxlei3, yRrelTlei3, sigHlim3, sigFlim3, sigs3, sig023, vio3, e3 };
    Stresses pl;
    Stresses ri;
    InternalMesh(train, ap, b, da2, da3, df2, df3, xn2, xn3, di2, di3, ft, fcal, v, nPlanet, 60 * nPlanet * h, 60 * nSun * z1 / z3 * h * cs,
                 ka, fpt2, fpt3, ffalf2, ffalf3, fb2, vio40, ra2, ra3, hb2, hb3, roufp2, roufp3, rou2, planetMaterial, ringMaterial, &pl, &ri);
    *sigmaH1Bc = ri.sigH;
    *sigmaH2Bc = pl.sigH;
    *sigHp1Bc = ri.sigHp;
    *sigHp2Bc = pl.sigHp;
    *sh1Bc = ri.sh;
    *sh4 = pl.sh;
    *sigF1Bc = ri.sigF;
    *sigF2Bc = pl.sigF;
    *sf1Bc = ri.sf;
    *sf2Bc = pl.sf;
    *sigFp1Bc = ri.sigFp;
    *sigFp2Bc = pl.sigFp;
    *sigHstbc = pl.sigHst;
    *sigFst1Bc = ri.sigFst;
    *sigFst2Bc = pl.sigFst;
    *sigHpst1Bc = ri.sigHpst;
    *sigHpst2Bc = pl.sigHpst;
    *sigFpst1Bc = ri.sigFpst;
    *sigFpst2Bc = pl.sigFpst;
    *sHst1Bc = ri.sHst;
    *sHst2Bc = pl.sHst;
    *sFst1Bc = ri.sFst;
    *sFst2Bc = pl.sFst;
}
