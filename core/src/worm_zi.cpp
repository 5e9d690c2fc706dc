// ZI worm (involute helicoid: its transverse section is an involute of the base cylinder db1, as
// a helical gear with z1 teeth and helix angle 90 degrees - gama) paired with a helical
// cylindrical gear at 90 degree crossed axes (DIN 3975, GB/T 10085, ISO/TR 10828). The pair
// follows the conventions of worm_za.cpp, whose shared functions it calls: the worm lead angle on
// d1 equals the gear helix angle, the worm axial module mx is the gear transverse module
// mn/cos(gama), tan(alphax) = tan(an)/cos(gama), and the worm is a rack in the gear's middle
// plane. What is ZI's own is the axial profile of the thread: an involute helicoid of lead pz and
// base diameter db1 (cos(gamab) = cos(an)*cos(gama), db1 = d1*tan(gama)/tan(gamab)) has its
// flank at the axial position pz/(2*pi)*inv(alpha) on the diameter dx, cos(alpha) = db1/dx, so
// the axial thread thickness changes between two diameters by twice the difference of those
// positions. Lengths in mm, angles in radians unless a comment says degrees.
#include <cmath>

#include "export.h"

extern "C" double CalculationAccuracyFunction(double data);
extern "C" double snaans(double z, double mn, double bety, double an, double xn, double da);
extern "C" double xtowk(double xn, double an, double bety, double z, double k, double mn);
extern "C" void ZaWormBaseCalculation1(int z1, int z2, double ap, double* mn, double* mx, double* x2, double* d1,
    double* ax, double* bety);
extern "C" void ZaWormBaseCalculation2(int z1, int z2, double mn, double* ap, double* mx, double* x2, double* d1,
    double* ax, double* bety);
extern "C" void GeartoZaWorm(double z1, double z2, double mn, double an, double bety, double x2, double df2,
    double da2, double jnt, double* ap, double* d1, double* d2, double* q, double* mx, double* ax, double* hf1,
    double* hf2, double* ha1, double* ha2, double* h, double* da1, double* df1, double* sx1, double* sx1real,
    double* sa1, double* sc1, double* dp1, double* m1, double* b1, double* st2, double* sa2, double* b2);
extern "C" void ZaWormGearCheck(double z1, double d1, double mx, double ax, double sx1, double ha1, double hf1,
    double z2, double mn, double an, double bety, double ap, double da2, double df2, double x2, double* q,
    double* d2, double* d1P, double* gama, double* gamap, double* sa1, double* sc1, double* dp1, double* m1,
    double* b1, double* ha2, double* hf2, double* sa2, double* b2);

namespace
{
    const double Pi = 3.14159265358979323846;

    // Bottom clearance coefficient of the basic rack (ISO 53, GB/T 1356): c = 0.25*mn.
    const double BasicRackClearance = 0.25;

    // Axial position of the flank of an involute helicoid of lead p and base diameter db on the
    // diameter dx: p/(2*pi)*inv(alpha), cos(alpha) = db/dx; the involute starts on the base
    // cylinder, so diameters inside it give 0.
    double AxialFlankPosition(double dx, double p, double db)
    {
        if (dx <= db)
        {
            return 0;
        }
        double alpha = std::acos(db / dx);
        return p / (2 * Pi) * (std::tan(alpha) - alpha);
    }

    // Base cylinder of the worm (ISO/TR 10828): base lead angle gamab (radians),
    // cos(gamab) = cos(an)*cos(gama), base diameter db1 = d1*tan(gama)/tan(gamab) and normal base
    // pitch pbn = pi*mx*cos(gamab) = pi*mn*cos(an).
    void BaseCylinder(double d1, double mx, double an, double gama, double* gamab, double* db1, double* pbn)
    {
        *gamab = std::acos(std::cos(an) * std::cos(gama));
        *db1 = d1 * std::tan(gama) / std::tan(*gamab);
        *pbn = Pi * mx * std::cos(*gamab);
    }

    // Axial tooth thickness of the worm on the tip (sa1) and axial space width on the root (sc1)
    // of the involute helicoid thread whose axial thickness on d1 is sx1.
    void WormTipAndRoot(double z1, double mx, double d1, double db1, double sx1, double da1, double df1,
        double* sa1, double* sc1)
    {
        double pz = Pi * mx * z1;
        double onD1 = AxialFlankPosition(d1, pz, db1);
        *sa1 = sx1 - 2 * (AxialFlankPosition(da1, pz, db1) - onD1);
        *sc1 = Pi * mx - sx1 - 2 * (onD1 - AxialFlankPosition(df1, pz, db1));
    }

    // Three-wire measurement of the worm (DIN 3975): M = d1 - (pi*mx - sx1)/tan(alphax)
    // + dp*(1 + 1/sin(an)); the wire is the one whose measurement first reaches 0.15*mx over the
    // tip diameter, rounded up to 0.1 mm, as the ZI panes size it.
    void WormWireMeasurement(double mx, double ax, double an, double d1, double da1, double sx1, double* dp1,
        double* m1)
    {
        double space = (Pi * mx - sx1) / std::tan(ax);
        double wire = 1 + 1 / std::sin(an);
        *dp1 = std::ceil((da1 + 0.15 * mx - d1 + space) / wire * 10) / 10;
        *m1 = CalculationAccuracyFunction(d1 - space + *dp1 * wire);
    }

    // Span count of the gear for the base tangent length, rounded to the nearest whole count, from
    // the virtual tooth count z*inv(alphat)/inv(an) (DIN 3960).
    int SpanCount(double z, double an, double bety, double xn)
    {
        double alphat = std::atan(std::tan(an) / std::cos(bety));
        double zv = z * (std::tan(alphat) - alphat) / (std::tan(an) - an);
        double k = zv * std::acos(zv * std::cos(an) / (zv + 2 * xn)) / Pi + 0.5;
        return static_cast<int>(std::floor(k + 0.5));
    }
}

// Axial position of a ZI worm flank on the diameter dx (lead p, base diameter db):
// p/(2*pi)*inv(alpha), cos(alpha) = db/dx, 0 inside the base cylinder. Differences between two
// diameters give the change of the axial thread thickness (twice the difference).
IXRITRA_EXPORT double ZiwormPoint(double dx, double p, double db)
{
    return AxialFlankPosition(dx, p, db);
}

// Base design of the ZI pair from the centre distance ap: module, worm diameter and gear shift do
// not depend on the flank form, so they are those of ZaWormBaseCalculation1 (GB/T 10085: the
// nearest standard module, d1 = z1*mn/sin(bety), x2 takes up the difference). ap is read only.
IXRITRA_EXPORT void ZiWormBaseCalculation1(int z1, int z2, double* ap, double* mn, double* mx, double* x2,
    double* d1, double* ax, double* bety)
{
    ZaWormBaseCalculation1(z1, z2, *ap, mn, mx, x2, d1, ax, bety);
}

// Base design of the ZI pair from the normal module mn, as ZaWormBaseCalculation2:
// d1 = z1*mn/sin(bety), no gear shift and ap = (d1 + z2*mx)/2.
IXRITRA_EXPORT void ZiWormBaseCalculation2(int z1, int z2, double mn, double* ap, double* mx, double* x2,
    double* d1, double* ax, double* bety)
{
    ZaWormBaseCalculation2(z1, z2, mn, ap, mx, x2, d1, ax, bety);
}

// ZI worm for a given helical gear (z2, mn, an, bety radians, x2, df2, da2) and normal backlash
// jnt, at the centre distance ap = (d1 + d2)/2 + x2*mn. The pair dimensions (d1, d2, q, mx, ax,
// tips and roots with 0.25*mn clearance, gear ha2, hf2, st2, sa2, b1, b2) are those of
// GeartoZaWorm. The thread: on the working diameter d1' = 2*ap - d2 it fills the gear space,
// sx1' = pi*mx - st2; on d1 it is sx1 = sx1' + 2*(ZiwormPoint(d1') - ZiwormPoint(d1)) and
// sx1real = sx1 - jnt/(cos(an)*cos(bety)); sa1, sc1 along the involute helicoid; dp1, m1 three
// wires. gama, gamap: lead angles on d1 and d1' (radians); gamab: base lead angle (degrees), db1
// base diameter, pbn normal base pitch.
IXRITRA_EXPORT void GeartoZiWorm(double z1, double z2, double mn, double an, double bety, double x2, double df2,
    double da2, double jnt, double* ap, double* d1, double* d2, double* q, double* mx, double* ax, double* hf1,
    double* hf2, double* ha1, double* ha2, double* h, double* da1, double* df1, double* sx1, double* sx1real,
    double* sa1, double* sc1, double* dp1, double* m1, double* b1, double* st2, double* sa2, double* b2,
    double* d1P, double* gamap, double* gama, double* gamab, double* db1, double* pbn)
{
    *ap = 0;
    GeartoZaWorm(z1, z2, mn, an, bety, x2, df2, da2, jnt, ap, d1, d2, q, mx, ax, hf1, hf2, ha1, ha2, h, da1, df1,
        sx1, sx1real, sa1, sc1, dp1, m1, b1, st2, sa2, b2);

    *d1P = 2 * *ap - *d2;
    *gama = std::atan(z1 * *mx / *d1);
    *gamap = std::atan(z1 * *mx / *d1P);
    double gamabRad;
    BaseCylinder(*d1, *mx, an, *gama, &gamabRad, db1, pbn);

    double pz = Pi * *mx * z1;
    *sx1 = Pi * *mx - *st2 + 2 * (AxialFlankPosition(*d1P, pz, *db1) - AxialFlankPosition(*d1, pz, *db1));
    *sx1real = *sx1 - jnt / (std::cos(an) * std::cos(bety));
    WormTipAndRoot(z1, *mx, *d1, *db1, *sx1real, *da1, *df1, sa1, sc1);
    WormWireMeasurement(*mx, *ax, an, *d1, *da1, *sx1real, dp1, m1);

    *gamab = CalculationAccuracyFunction(gamabRad * 180 / Pi);
    *db1 = CalculationAccuracyFunction(*db1);
    *pbn = CalculationAccuracyFunction(*pbn);
}

// Helical gear for a given ZI worm (z1, normal module mn, normal pressure angle an, lead angle
// bety radians, actual axial thickness sx1real on d1, df1, da1) with z2 teeth and normal backlash
// jnt. d1 = z1*mn/sin(bety), mx = mn/cos(bety), d2 = z2*mx; the gear reference circle rolls on
// the worm reference cylinder, ap = (d1 + d2)/2, and the gear fills the thread space less the
// backlash: st2 = pi*mx - sx1real - jnt/(cos(an)*cos(bety)), so x2 = (st2/mx - pi/2)/(2*tan(an)).
// Gear tips and roots keep 0.25*mn clearance: da2 = 2*(ap - c) - df1, df2 = 2*(ap - c) - da1.
// sn2 = st2*cos(bety), span count k2 and base tangent length wk2 (DIN 3960), q, d1P = 2*ap - d2,
// gamap, gama (radians), b1, gear ha2, hf2, normal tip thickness sa2 and b2 as in
// ZaWormGearCheck; worm sa1, sc1 along the involute helicoid; gamab (degrees), db1 and pbn as in
// GeartoZiWorm.
IXRITRA_EXPORT void ZiWormToGear(double z1, double z2, double mn, double an, double bety, double sx1real,
    double df1, double da1, double jnt, double* ap, double* d1, double* d2, double* q, double* mx, double* ax,
    double* hf1, double* hf2, double* ha1, double* ha2, double* h, double* da2, double* df2, double* st2,
    double* sn2, double* sa1, double* sc1, int* k2, double* wk2, double* b1, double* sa2, double* b2, double* d1P,
    double* gamap, double* gama, double* gamab, double* db1, double* pbn, double* x2)
{
    *d1 = z1 * mn / std::sin(bety);
    *mx = mn / std::cos(bety);
    *ax = std::atan(std::tan(an) / std::cos(bety));
    *d2 = z2 * *mx;
    *ap = 0.5 * (*d1 + *d2);

    *st2 = Pi * *mx - sx1real - jnt / (std::cos(an) * std::cos(bety));
    *sn2 = *st2 * std::cos(bety);
    *x2 = (*st2 / *mx - 0.5 * Pi) / (2 * std::tan(an));

    double clearance = BasicRackClearance * mn;
    *da2 = 2 * (*ap - clearance) - df1;
    *df2 = 2 * (*ap - clearance) - da1;
    *ha1 = 0.5 * (da1 - *d1);
    *hf1 = 0.5 * (*d1 - df1);
    *h = *ha1 + *hf1;

    *k2 = SpanCount(z2, an, bety, *x2);
    *wk2 = xtowk(*x2, an, bety, z2, *k2, mn);

    double d2Check, zaSa1, zaSc1, zaDp1, zaM1;
    ZaWormGearCheck(z1, *d1, *mx, *ax, sx1real, *ha1, *hf1, z2, mn, an, bety, *ap, *da2, *df2, *x2, q, &d2Check,
        d1P, gama, gamap, &zaSa1, &zaSc1, &zaDp1, &zaM1, b1, ha2, hf2, sa2, b2);

    double gamabRad;
    BaseCylinder(*d1, *mx, an, *gama, &gamabRad, db1, pbn);
    WormTipAndRoot(z1, *mx, *d1, *db1, sx1real, da1, df1, sa1, sc1);

    *gamab = CalculationAccuracyFunction(gamabRad * 180 / Pi);
    *db1 = CalculationAccuracyFunction(*db1);
    *pbn = CalculationAccuracyFunction(*pbn);
}
