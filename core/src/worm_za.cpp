// ZA worm (Archimedean, straight flanks in the axial section) paired with a helical cylindrical
// gear at 90 degree crossed axes (DIN 3975, GB/T 10085, GB/T 10087), and the functions the ZA and
// ZI panes share: geometric check, efficiency, recommended accuracy grade.
// Conventions: the worm lead angle on its reference diameter d1 equals the gear helix angle beta,
// the worm axial module mx equals the gear transverse module mn/cos(beta), the worm axial
// pressure angle alphax equals the gear transverse pressure angle, tan(alphax) = tan(an)/cos(beta),
// and the worm works as a rack in the gear's middle plane, rolling on the gear reference circle.
// Lengths in mm, angles in radians unless a comment says degrees.
#include <algorithm>
#include <cmath>

#include "export.h"

extern "C" double CalculationAccuracyFunction(double data);
extern "C" double snaans(double z, double mn, double bety, double an, double xn, double da);
extern "C" double xtowk(double xn, double an, double bety, double z, double k, double mn);

namespace
{
    const double Pi = 3.14159265358979323846;

    // Normal pressure angle of the basic rack (ISO 53, GB/T 1356) the design starts from.
    const double BasicRackPressureAngle = 20.0 * Pi / 180.0;

    // Bottom clearance coefficient of the basic rack (ISO 53, GB/T 1356): c = 0.25*mn.
    const double BasicRackClearance = 0.25;

    // Normal modules, series I of GB/T 1357 (ISO 54).
    const double StandardModules[] = {0.1, 0.12, 0.15, 0.2, 0.25, 0.3, 0.4, 0.5, 0.6, 0.8, 1, 1.25, 1.5, 2,
        2.5, 3, 4, 5, 6, 8, 10, 12, 16, 20, 25, 32, 40, 50};

    // Sliding speed vs (m/s) and friction coefficient fv of a steel worm (hardened, ground)
    // against a tin bronze gear, the table GB/T 10085 design guides give for worm drives
    // (rho_v = atan(fv)).
    const double SlidingSpeeds[] = {0.01, 0.05, 0.1, 0.25, 0.5, 1.0, 1.5, 2.0, 2.5, 3.0, 4.0, 5.0, 8.0, 10.0,
        15.0, 24.0};
    const double FrictionCoefficients[] = {0.11, 0.09, 0.08, 0.065, 0.055, 0.045, 0.04, 0.035, 0.03, 0.028,
        0.024, 0.022, 0.018, 0.016, 0.014, 0.013};

    double NearestStandardModule(double mn)
    {
        double best = StandardModules[0];
        for (double m : StandardModules)
        {
            if (std::fabs(m - mn) < std::fabs(best - mn))
            {
                best = m;
            }
        }
        return best;
    }

    // Transverse pressure angle of the gear = axial pressure angle of the worm.
    double AxialPressureAngle(double an, double bety)
    {
        return std::atan(std::tan(an) / std::cos(bety));
    }

    // Worm reference diameter whose lead angle is bety: tan(bety) = z1*mx/d1, so d1 = z1*mn/sin(bety),
    // rounded to the calculation accuracy; bety then comes back as the lead angle of the rounded
    // diameter, sin(bety) = z1*mn/d1.
    double WormDiameter(int z1, double mn, double* bety)
    {
        double d1 = CalculationAccuracyFunction(z1 * mn / std::sin(*bety));
        *bety = std::asin(z1 * mn / d1);
        return d1;
    }

    // Thread length of the worm: the axial length over which the worm tip cylinder (radius ra1)
    // reaches inside the gear reference circle (radius r2) at centre distance ap, plus one normal
    // pitch for the run-in of the thread.
    double WormThreadLength(double ap, double ra1, double r2, double mn)
    {
        double depth = ap - ra1;
        return 2 * std::sqrt(std::max(0.0, r2 * r2 - depth * depth)) + Pi * mn;
    }

    // Face width of the gear: the width over which the worm tip cylinder (radius ra1) lies inside
    // the gear tip cylinder (radius ra2); no contact is possible beyond it.
    double GearFaceWidth(double ap, double ra1, double ra2)
    {
        double depth = ap - ra2;
        return 2 * std::sqrt(std::max(0.0, ra1 * ra1 - depth * depth));
    }

    // Three-wire measurement of the ZA worm (DIN 3975, lead angle correction neglected): the wire
    // touches the straight axial flanks on the reference line of the basic thread, whose space is
    // pi*mx/2, so dp = pi*mx/(2*cos(alphax)); over the wires, with the actual axial space
    // e = pi*mx - sx1 on d1, M = d1 - e/tan(alphax) + dp*(1 + 1/sin(alphax)).
    void WormWireMeasurement(double mx, double alphax, double d1, double sx1, double* dp1, double* m1)
    {
        *dp1 = 0.5 * Pi * mx / std::cos(alphax);
        double e = Pi * mx - sx1;
        *m1 = d1 - e / std::tan(alphax) + *dp1 * (1 + 1 / std::sin(alphax));
    }

    // Axial tooth thickness of the worm on the tip (sa1) and axial space width on the root (sc1)
    // of the straight-flanked axial profile.
    void WormTipAndRoot(double mx, double alphax, double sx1, double ha1, double hf1, double* sa1, double* sc1)
    {
        *sa1 = sx1 - 2 * ha1 * std::tan(alphax);
        *sc1 = Pi * mx - sx1 - 2 * hf1 * std::tan(alphax);
    }

    // Axial share of a normal backlash jn: jx = jn/(cos(an)*cos(bety)).
    double AxialBacklash(double jn, double an, double bety)
    {
        return jn / (std::cos(an) * std::cos(bety));
    }

    // Span count of the gear for the base tangent length, rounded to the nearest whole count, from
    // the virtual tooth count z*inv(alphat)/inv(an).
    double SpanCount(double z, double an, double bety, double xn)
    {
        double alphat = AxialPressureAngle(an, bety);
        double zv = z * (std::tan(alphat) - alphat) / (std::tan(an) - an);
        double k = zv * std::acos(zv * std::cos(an) / (zv + 2 * xn)) / Pi + 0.5;
        return std::floor(k + 0.5);
    }

    // Centre distance, mx and profile shift for the worm with lead angle bety and the gear z2,
    // shared by the two base calculations.
    void BaseGeometry(int z1, int z2, double mn, double* mx, double* d1, double* ax, double* bety)
    {
        *d1 = WormDiameter(z1, mn, bety);
        *mx = mn / std::cos(*bety);
        *ax = AxialPressureAngle(BasicRackPressureAngle, *bety);
    }
}

// Base design from the centre distance ap (GB/T 10085): the diameter quotient q = z1/tan(bety)
// gives the module for ap with x2 = 0, mx = 2*ap/(q + z2); its normal module mx*cos(bety) is
// taken to the nearest standard module (GB/T 1357), d1 = z1*mn/sin(bety) (bety adjusted to the
// rounded d1, radians) and the gear profile shift x2 = (ap - (d1 + z2*mx)/2)/mn takes up the
// difference. ax is the worm axial pressure angle for an = 20 degrees, radians.
IXRITRA_EXPORT void ZaWormBaseCalculation1(int z1, int z2, double ap, double* mn, double* mx, double* x2, double* d1,
    double* ax, double* bety)
{
    double q = z1 / std::tan(*bety);
    double mxFree = 2 * ap / (q + z2);
    *mn = NearestStandardModule(mxFree * std::cos(*bety));
    BaseGeometry(z1, z2, *mn, mx, d1, ax, bety);
    *x2 = (ap - 0.5 * (*d1 + z2 * *mx)) / *mn;
}

// Base design from the normal module mn: d1 = z1*mn/sin(bety) (bety adjusted to the rounded d1,
// radians), mx = mn/cos(bety), no profile shift (x2 = 0) and the centre distance
// ap = (d1 + z2*mx)/2. ax as in ZaWormBaseCalculation1.
IXRITRA_EXPORT void ZaWormBaseCalculation2(int z1, int z2, double mn, double* ap, double* mx, double* x2, double* d1,
    double* ax, double* bety)
{
    BaseGeometry(z1, z2, mn, mx, d1, ax, bety);
    *x2 = 0;
    *ap = 0.5 * (*d1 + z2 * *mx);
}

// Full geometry of the ZA worm pair (GB/T 10085, DIN 3975) at centre distance ap: worm x1 shifts
// the worm thread (axial thickness sx1 = pi*mx/2 + 2*x1*mn*tan(alphax)); an, bety in radians
// (bety adjusted to the rounded d1); hax, hfx addendum and dedendum coefficients (of mn) of
// both members; jn0 the normal backlash, taken from the worm thread (sx1Real). Outputs: q = d1/mx,
// mt = mx, ax = alphax, d2 = z2*mx, d1P = 2*ap - d2 (worm working diameter), gama and gamap the
// lead angles on d1 and d1P, worm ha1, hf1, h, da1, df1, sx1, sx1Real, tip thickness sa1 and root
// space sc1 (axial), thread length b1, wire diameter dp1 and measurement m1; gear x2, hf2, ha2,
// da2, df2, span count k2, base tangent length wk2, transverse thickness st2, normal tip
// thickness sa2 and face width b2.
IXRITRA_EXPORT void ZaWormGeometricCalculation(int z1, int z2, double ap, double x1, double* d1, double an, double mn,
    double hax, double hfx, double jn0, double* bety, double* q, double* mt, double* ax, double* d2, double* d1P,
    double* gama, double* gamap, double* ha1, double* hf1, double* h, double* da1, double* df1, double* sx1,
    double* sx1Real, double* sa1, double* sc1, double* b1, double* dp1, double* m1, double* x2, double* hf2,
    double* ha2, double* da2, double* df2, double* k2, double* wk2, double* st2, double* sa2, double* b2)
{
    *d1 = WormDiameter(z1, mn, bety);
    *mt = mn / std::cos(*bety);
    *ax = AxialPressureAngle(an, *bety);
    *q = *d1 / *mt;
    *d2 = z2 * *mt;
    *x2 = (ap - 0.5 * (*d1 + *d2)) / mn;
    *d1P = 2 * ap - *d2;
    *gama = std::atan(z1 * *mt / *d1);
    *gamap = std::atan(z1 * *mt / *d1P);

    *ha1 = hax * mn;
    *hf1 = hfx * mn;
    *h = *ha1 + *hf1;
    *da1 = *d1 + 2 * *ha1;
    *df1 = *d1 - 2 * *hf1;
    *sx1 = 0.5 * Pi * *mt + 2 * x1 * mn * std::tan(*ax);
    *sx1Real = *sx1 - AxialBacklash(jn0, an, *bety);
    WormTipAndRoot(*mt, *ax, *sx1Real, *ha1, *hf1, sa1, sc1);
    WormWireMeasurement(*mt, *ax, *d1, *sx1Real, dp1, m1);

    *ha2 = (hax + *x2) * mn;
    *hf2 = (hfx - *x2) * mn;
    *da2 = *d2 + 2 * *ha2;
    *df2 = *d2 - 2 * *hf2;
    *k2 = SpanCount(z2, an, *bety, *x2);
    *wk2 = xtowk(*x2, an, *bety, z2, *k2, mn);
    *st2 = (0.5 * Pi + 2 * *x2 * std::tan(an)) * mn / std::cos(*bety);
    *sa2 = snaans(z2, mn, *bety * 180 / Pi, an * 180 / Pi, *x2, *da2);

    *b1 = WormThreadLength(ap, 0.5 * *da1, 0.5 * *d2, mn);
    *b2 = GearFaceWidth(ap, 0.5 * *da1, 0.5 * *da2);
}

// Geometric check of the worm pair in the gear's middle plane, where the worm is a rack of
// pressure angle alphat rolling on the gear reference circle r2 = z2*mn/(2*cos(bety)); an, bety
// in radians, sx1 the actual worm axial thickness on d1, x2 the gear profile shift.
// epsilonea: transverse contact ratio, (min(sqrt(ra2^2 - rb2^2) - r2*sin(alphat), hf1'/sin(alphat))
// + min(ha1'/sin(alphat), r2*sin(alphat))) / (pi*mt*cos(alphat)), ha1' and hf1' the worm tip and
// root depths from the working line d1' = 2*ap - d2. ganshe: interference margin
// r2*sin^2(alphat) - ha1' (negative: the worm tip passes the interference point). cn1, cn2: tip
// clearances ap - (da2 + df1)/2 at the worm root and ap - (da1 + df2)/2 at the gear root.
// jt: circumferential backlash pi*mt - sx1' - st2, sx1' the worm thickness on d1'.
IXRITRA_EXPORT void ZaWormGeometricCheck(double z1, double z2, double mn, double an, double bety, double da1,
    double da2, double df1, double df2, double ap, double d1, double sx1, double x2, double* epsilonea,
    double* ganshe, double* cn1, double* cn2, double* jt)
{
    (void)z1;
    double mt = mn / std::cos(bety);
    double alphat = AxialPressureAngle(an, bety);
    double r2 = 0.5 * z2 * mt;
    double rb2 = r2 * std::cos(alphat);
    double ra2 = 0.5 * da2;
    double d1Working = 2 * ap - 2 * r2;
    double ha1Working = 0.5 * (da1 - d1Working);
    double hf1Working = 0.5 * (d1Working - df1);
    double limit = r2 * std::sin(alphat);
    double gearPart = std::min(std::sqrt(std::max(0.0, ra2 * ra2 - rb2 * rb2)) - limit,
        hf1Working / std::sin(alphat));
    double wormPart = std::min(ha1Working / std::sin(alphat), limit);
    *epsilonea = (gearPart + wormPart) / (Pi * mt * std::cos(alphat));
    *ganshe = limit * std::sin(alphat) - ha1Working;
    *cn1 = ap - 0.5 * (da2 + df1);
    *cn2 = ap - 0.5 * (da1 + df2);
    double sx1Working = sx1 - (d1Working - d1) * std::tan(alphat);
    double st2 = (0.5 * Pi + 2 * x2 * std::tan(an)) * mt;
    *jt = Pi * mt - sx1Working - st2;
}

// Sliding speeds and efficiency of the worm drive (GB/T 10085 design method): n1 worm speed in
// rpm, d1 and d1p reference and working diameters, bety the lead angle on d1 (radians).
// vs = pi*d1*n1/(60000*cos(gama)), vsp the same on d1p with tan(gama') = tan(bety)*d1/d1p (m/s);
// friction angle rho = atan(fv), fv interpolated from vs in the steel / tin bronze table;
// eta1 = tan(gama)/tan(gama + rho) with the worm driving, eta2 = tan(gama - rho)/tan(gama) with
// the gear driving (0 when gama <= rho: self-locking).
IXRITRA_EXPORT void ZawormEfficiencyCalculation(double n1, double d1, double d1p, double bety, double* vs,
    double* vsp, double* eta1, double* eta2)
{
    double gamaP = std::atan(std::tan(bety) * d1 / d1p);
    *vs = Pi * d1 * n1 / (60000 * std::cos(bety));
    *vsp = Pi * d1p * n1 / (60000 * std::cos(gamaP));

    const int count = sizeof(SlidingSpeeds) / sizeof(SlidingSpeeds[0]);
    double fv;
    if (*vs <= SlidingSpeeds[0])
    {
        fv = FrictionCoefficients[0];
    }
    else if (*vs >= SlidingSpeeds[count - 1])
    {
        fv = FrictionCoefficients[count - 1];
    }
    else
    {
        int i = 1;
        while (SlidingSpeeds[i] < *vs)
        {
            i++;
        }
        double t = (*vs - SlidingSpeeds[i - 1]) / (SlidingSpeeds[i] - SlidingSpeeds[i - 1]);
        fv = FrictionCoefficients[i - 1] + t * (FrictionCoefficients[i] - FrictionCoefficients[i - 1]);
    }
    double rho = std::atan(fv);
    *eta1 = std::tan(bety) / std::tan(bety + rho);
    *eta2 = bety > rho ? std::tan(bety - rho) / std::tan(bety) : 0.0;
}

// ZA worm for a given helical gear (z2, mn, an, bety radians, x2, df2, da2) and normal backlash
// jnt. The worm has lead angle bety on d1 = z1*mn/sin(bety) (rounded), mx = mn/cos(bety);
// ap <= 0 means no centre distance given: ap = (d1 + d2)/2 + x2*mn. On the working diameter
// d1' = 2*ap - d2 the worm thread fills the gear space, sx1' = pi*mx - st2, so on d1
// sx1 = sx1' + (d1' - d1)*tan(alphax) and sx1real = sx1 - jnt/(cos(an)*cos(bety)). Tip and root of
// the worm leave the basic rack clearance 0.25*mn to the gear: da1 = 2*ap - df2 - 0.5*mn,
// df1 = 2*ap - da2 - 0.5*mn. Outputs as in ZaWormGeometricCalculation (q, mx, ax, gear hf2, ha2
// from da2 and df2).
IXRITRA_EXPORT void GeartoZaWorm(double z1, double z2, double mn, double an, double bety, double x2, double df2,
    double da2, double jnt, double* ap, double* d1, double* d2, double* q, double* mx, double* ax, double* hf1,
    double* hf2, double* ha1, double* ha2, double* h, double* da1, double* df1, double* sx1, double* sx1real,
    double* sa1, double* sc1, double* dp1, double* m1, double* b1, double* st2, double* sa2, double* b2)
{
    double beta = bety;
    *d1 = CalculationAccuracyFunction(z1 * mn / std::sin(beta));
    *mx = mn / std::cos(beta);
    *ax = AxialPressureAngle(an, beta);
    *d2 = z2 * *mx;
    *q = *d1 / *mx;
    if (*ap <= 0)
    {
        *ap = 0.5 * (*d1 + *d2) + x2 * mn;
    }
    double d1Working = 2 * *ap - *d2;

    *st2 = (0.5 * Pi + 2 * x2 * std::tan(an)) * *mx;
    *sx1 = Pi * *mx - *st2 + (d1Working - *d1) * std::tan(*ax);
    *sx1real = *sx1 - AxialBacklash(jnt, an, beta);

    double clearance = BasicRackClearance * mn;
    *da1 = 2 * (*ap - clearance) - df2;
    *df1 = 2 * (*ap - clearance) - da2;
    *ha1 = 0.5 * (*da1 - *d1);
    *hf1 = 0.5 * (*d1 - *df1);
    *h = *ha1 + *hf1;
    *ha2 = 0.5 * (da2 - *d2);
    *hf2 = 0.5 * (*d2 - df2);

    WormTipAndRoot(*mx, *ax, *sx1real, *ha1, *hf1, sa1, sc1);
    WormWireMeasurement(*mx, *ax, *d1, *sx1real, dp1, m1);
    *sa2 = snaans(z2, mn, beta * 180 / Pi, an * 180 / Pi, x2, da2);
    *b1 = WormThreadLength(*ap, 0.5 * *da1, 0.5 * *d2, mn);
    *b2 = GearFaceWidth(*ap, 0.5 * *da1, 0.5 * da2);
}

// Check of a given ZA worm (z1, d1, mx, axial pressure angle ax radians, actual axial thickness
// sx1, ha1, hf1) with a given helical gear (z2, mn, an, bety radians, da2, df2, x2) at centre
// distance ap: q = d1/mx, d2 = z2*mn/cos(bety), d1P = 2*ap - d2, lead angles gama on d1 and gamap
// on d1P (radians), worm sa1, sc1, dp1, m1 and b1, gear ha2 = (da2 - d2)/2, hf2 = (d2 - df2)/2,
// normal tip thickness sa2 and face width b2, all as in ZaWormGeometricCalculation.
IXRITRA_EXPORT void ZaWormGearCheck(double z1, double d1, double mx, double ax, double sx1, double ha1, double hf1,
    double z2, double mn, double an, double bety, double ap, double da2, double df2, double x2, double* q, double* d2,
    double* d1P, double* gama, double* gamap, double* sa1, double* sc1, double* dp1, double* m1, double* b1,
    double* ha2, double* hf2, double* sa2, double* b2)
{
    *q = d1 / mx;
    *d2 = z2 * mn / std::cos(bety);
    *d1P = 2 * ap - *d2;
    *gama = std::atan(z1 * mx / d1);
    *gamap = std::atan(z1 * mx / *d1P);
    WormTipAndRoot(mx, ax, sx1, ha1, hf1, sa1, sc1);
    WormWireMeasurement(mx, ax, d1, sx1, dp1, m1);
    double ra1 = 0.5 * d1 + ha1;
    *b1 = WormThreadLength(ap, ra1, 0.5 * *d2, mn);
    *ha2 = 0.5 * (da2 - *d2);
    *hf2 = 0.5 * (*d2 - df2);
    *sa2 = snaans(z2, mn, bety * 180 / Pi, an * 180 / Pi, x2, da2);
    *b2 = GearFaceWidth(ap, ra1, 0.5 * da2);
}

// Recommended ISO 1328 accuracy grade of a cylindrical gear (z1 teeth, helix angle bety in
// degrees, normal module mn, speed n1 in rpm) from its pitch line speed v = pi*d*n1/60000,
// d = z1*mn/cos(bety), by the usual speed limits (spur: grade 9 to 2 m/s, 8 to 6, 7 to 10,
// 6 to 15; helical: 9 to 4 m/s, 8 to 10, 7 to 15, 6 to 30; faster: 5). ra1, ra2: the recommended
// maximum flank roughness Ra (um) of both gears for that grade and module (ISO/TR 10064-4).
IXRITRA_EXPORT int RecommendedGearAccuracy(int z1, double bety, double mn, double n1, double* ra1, double* ra2)
{
    double beta = bety * Pi / 180;
    double v = Pi * z1 * mn / std::cos(beta) * n1 / 60000;
    const double spurLimits[] = {15, 10, 6, 2};
    const double helicalLimits[] = {30, 15, 10, 4};
    const double* limits = std::fabs(bety) < 1e-9 ? spurLimits : helicalLimits;
    int grade = 5;
    for (int i = 0; i < 4; i++)
    {
        if (v <= limits[i])
        {
            grade = 6 + i;
        }
    }

    // Ra by grade 5 to 9 for mn <= 6, 6 < mn <= 25, mn > 25.
    const double roughness[3][5] = {
        {0.5, 0.8, 1.25, 2.0, 3.2},
        {0.63, 1.0, 1.6, 2.5, 4.0},
        {0.8, 1.25, 2.0, 3.2, 5.0}};
    int row = mn <= 6 ? 0 : (mn <= 25 ? 1 : 2);
    *ra1 = roughness[row][grade - 5];
    *ra2 = *ra1;
    return grade;
}
