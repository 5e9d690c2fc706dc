// Geometry, checks, default design and accuracy of bevel gear pairs, for the straight, helical,
// Gleason spiral and equal-pitch (Archimedean spiral) bevel gear panes and their parameter classes.
// Lengths in mm, angles in degrees at the interface. Gear 1 drives; suffixes E, M and S are the
// outer end (cone distance Re), the mean point (Rm = Re - b/2) and the inner end (Ri = Re - b).
//
// Tooth system (ISO 23509, GB/T 12369): pitch cones tan(d1) = sin(S) / (z2/z1 + cos(S)),
// d2 = S - d1; outer pitch diameters de = me z; Re = de1 / (2 sin d1). Radial profile shift
// x2 = -x1 and tangential shift xt2 = -xt1 (both per me): outer addenda hae = (ha* +- x) me,
// dedenda hfe = (hf* -+ x) me, clearance c = (hf* - ha*) me. Equal clearance taper: dedendum
// angles tan(thf) = hfe / Re, addendum angle of each gear = dedendum angle of the other, so the
// clearance stays c along the face; tip cone da = d + tha, root cone df = d - thf.
// Outer transverse tooth thickness ste = me (pi/2 + 2 x tan(ate) + xt) - jte/2 with
// tan(at) = tan(an) / cos(beta); thicknesses shrink with the cone distance (s ~ R).
// The checks use the virtual spur gears on the back cone (Tredgold) at each section: pitch radius
// rv = R tan(d) (negative, an internal gear, past 90 degrees), module me R / Re, transverse
// pressure angle at(R) from the spiral angle there.
#include <algorithm>
#include <cmath>

#include "export.h"

namespace
{
    const double Pi = 3.14159265358979323846;
    const double Deg = Pi / 180.0;

    double Inv(double a)
    {
        return std::tan(a) - a;
    }

    // Spiral angle (radians) at cone distance r of the tooth traces (as in bevel.cpp):
    // 1 helical (skew, straight line tangent to a circle): r sin(beta) constant, given at ref;
    // 2 Gleason face milling: arc of radius rc, given at ref: sin(beta) = (r^2 - ref^2 +
    //   2 ref rc sin(beta_ref)) / (2 r rc) (ISO 23509);
    // 3 equal pitch (Archimedean spiral about the apex): tan(beta) / r constant, given at ref.
    // Straight teeth are kind 1 with beta_ref = 0.
    double SpiralAngleAt(int kind, double r, double ref, double betaRef, double rc)
    {
        switch (kind)
        {
            case 1:
                return std::asin(ref * std::sin(betaRef) / r);
            case 2:
                return std::asin((r * r - ref * ref + 2.0 * ref * rc * std::sin(betaRef)) / (2.0 * r * rc));
            default:
                return std::atan(r * std::tan(betaRef) / ref);
        }
    }

    struct Gear
    {
        double z, delta, hae, hfe, tha, thf, ste;
    };

    // Checks at one section of cone distance r: undercut margin, normal tip thickness, contact
    // ratio, greatest specific sliding, transverse backlash, tip clearance and interference margin.
    struct Section
    {
        double cut1, cut2, sna1, sna2, epsilon, eta1, eta2, jt, cn1, cn2, gan1, gan2;
    };

    Section Check(const Gear& g1, const Gear& g2, double re, double r, double me, double an, double beta,
                  double c, double jte)
    {
        Section s;
        double m = me * r / re;
        double at = std::atan(std::tan(an) / std::cos(beta));
        double sinAt = std::sin(at);
        const Gear* gears[2] = { &g1, &g2 };
        double rv[2], ra[2], rb[2], rhoA[2], rhoF[2], sna[2], ha[2], hf[2];
        for (int k = 0; k < 2; k++)
        {
            const Gear& g = *gears[k];
            double sign = std::tan(g.delta) < 0 ? -1.0 : 1.0;
            ha[k] = g.hae - (re - r) * std::tan(g.tha);
            hf[k] = g.hfe - (re - r) * std::tan(g.thf);
            rv[k] = r * std::tan(g.delta);
            rb[k] = rv[k] * std::cos(at);
            ra[k] = rv[k] + ha[k];
            // Distance from the interference point N along the line of action to the tip, and to
            // the form point where the crown gear's tooth (depth hf - c) stops generating the
            // involute: rv sin(at) - (hf - c) / sin(at). Signed like rv.
            rhoA[k] = sign * std::sqrt(ra[k] * ra[k] - rb[k] * rb[k]);
            rhoF[k] = sign * (std::fabs(rv[k]) * sinAt - (hf[k] - c) / sinAt);
            double st = g.ste * r / re;
            double aa = std::acos(std::fabs(rb[k] / ra[k]));
            double sat = 2.0 * std::fabs(ra[k]) * (st / (2.0 * std::fabs(rv[k])) + Inv(at) - Inv(aa));
            double betaA = std::atan(std::tan(beta) * ra[k] / rv[k]);
            sna[k] = sat * std::cos(betaA);
            if (k == 0)
            {
                s.cut1 = std::fabs(rv[k]) * sinAt * sinAt - (hf[k] - c);
            }
            else
            {
                s.cut2 = std::fabs(rv[k]) * sinAt * sinAt - (hf[k] - c);
            }
        }
        // Line of action N1N2 = (rv1 + rv2) sin(at); contact starts at A (tip of gear 2) and ends
        // at E (tip of gear 1): rho1 + rho2 = g at every point.
        double g = (rv[0] + rv[1]) * sinAt;
        double rho1A = g - rhoA[1];
        double rho2A = rhoA[1];
        double rho1E = rhoA[0];
        double rho2E = g - rhoA[0];
        s.epsilon = (rho1E - rho1A) / (Pi * m * std::cos(at));
        // Specific sliding of each gear at its own root end of the path, (v_other - v_own) / v_own.
        s.eta1 = rho2A * rb[0] / (rho1A * rb[1]) - 1.0;
        s.eta2 = rho1E * rb[1] / (rho2E * rb[0]) - 1.0;
        s.sna1 = sna[0];
        s.sna2 = sna[1];
        s.jt = jte * r / re;
        s.cn1 = hf[1] - ha[0];
        s.cn2 = hf[0] - ha[1];
        // Gear 1's tip against gear 2's root: the contact at E stays on gear 2's involute while
        // rho2E is past gear 2's form point; likewise gear 2's tip at A.
        s.gan1 = (rho2E - rhoF[1]) * (rv[1] < 0 ? -1.0 : 1.0);
        s.gan2 = rho1A - rhoF[0];
        return s;
    }

    struct Pair
    {
        double mm, ms, re, de1, de2, dae1, dae2, ste1, ste2, stm1, stm2, ds1, ds2, dfs1, dfs2;
        double betaE, betaM, betaS, h, ha1, ha2, hf1, hf2, d1, d2, da1, da2, df1, df2;
        Section e, m, s;
    };

    // The pair's geometry and checks. beta (degrees) is the spiral angle at the cone distance
    // given by atMean (mean) or else the outer end, of the trace kind (see SpiralAngleAt); d0 is
    // the cutter diameter of kind 2. jnm is the least normal backlash over the three sections:
    // jn(R) = jt(R) cos(an) cos(beta(R)) with jt(R) = jte R / Re.
    Pair Geometry(int z1, int z2, double eps, double me, double an, double beta, bool atMean, int kind, double d0,
                  double b, double x, double xt, double hax, double hfx, double jnm)
    {
        Pair p;
        double sigma = eps * Deg;
        double alpha = an * Deg;
        Gear g1, g2;
        g1.z = z1;
        g2.z = z2;
        g1.delta = std::atan2(std::sin(sigma), (double)z2 / z1 + std::cos(sigma));
        g2.delta = sigma - g1.delta;
        p.de1 = me * z1;
        p.de2 = me * z2;
        p.re = p.de1 / (2.0 * std::sin(g1.delta));
        double rm = p.re - 0.5 * b;
        double ri = p.re - b;
        p.mm = me * rm / p.re;
        p.ms = me * ri / p.re;
        g1.hae = (hax + x) * me;
        g2.hae = (hax - x) * me;
        g1.hfe = (hfx - x) * me;
        g2.hfe = (hfx + x) * me;
        double c = (hfx - hax) * me;
        g1.thf = std::atan(g1.hfe / p.re);
        g2.thf = std::atan(g2.hfe / p.re);
        g1.tha = g2.thf;
        g2.tha = g1.thf;

        double ref = atMean ? rm : p.re;
        double bet = beta * Deg;
        double rc = 0.5 * d0;
        double betaE = SpiralAngleAt(kind, p.re, ref, bet, rc);
        double betaM = SpiralAngleAt(kind, rm, ref, bet, rc);
        double betaS = SpiralAngleAt(kind, ri, ref, bet, rc);
        double k = std::min({ std::cos(betaE), rm / p.re * std::cos(betaM), ri / p.re * std::cos(betaS) });
        double jte = jnm / (std::cos(alpha) * k);

        double ate = std::atan(std::tan(alpha) / std::cos(betaE));
        g1.ste = me * (0.5 * Pi + 2.0 * x * std::tan(ate) + xt) - 0.5 * jte;
        g2.ste = me * (0.5 * Pi - 2.0 * x * std::tan(ate) - xt) - 0.5 * jte;
        p.ste1 = g1.ste;
        p.ste2 = g2.ste;
        p.stm1 = g1.ste * rm / p.re;
        p.stm2 = g2.ste * rm / p.re;
        p.dae1 = p.de1 + 2.0 * g1.hae * std::cos(g1.delta);
        p.dae2 = p.de2 + 2.0 * g2.hae * std::cos(g2.delta);
        p.ds1 = p.ms * z1;
        p.ds2 = p.ms * z2;
        p.dfs1 = p.ds1 - 2.0 * (g1.hfe - b * std::tan(g1.thf)) * std::cos(g1.delta);
        p.dfs2 = p.ds2 - 2.0 * (g2.hfe - b * std::tan(g2.thf)) * std::cos(g2.delta);
        p.betaE = betaE / Deg;
        p.betaM = betaM / Deg;
        p.betaS = betaS / Deg;
        p.h = g1.hae + g1.hfe;
        p.ha1 = g1.hae;
        p.ha2 = g2.hae;
        p.hf1 = g1.hfe;
        p.hf2 = g2.hfe;
        p.d1 = g1.delta / Deg;
        p.d2 = g2.delta / Deg;
        p.da1 = (g1.delta + g1.tha) / Deg;
        p.da2 = (g2.delta + g2.tha) / Deg;
        p.df1 = (g1.delta - g1.thf) / Deg;
        p.df2 = (g2.delta - g2.thf) / Deg;
        p.e = Check(g1, g2, p.re, p.re, me, alpha, betaE, c, jte);
        p.m = Check(g1, g2, p.re, rm, me, alpha, betaM, c, jte);
        p.s = Check(g1, g2, p.re, ri, me, alpha, betaS, c, jte);
        return p;
    }

    // Writes the outputs shared by the three geometry checks, in their order; beta10 and beta17
    // are the two spiral angles each check reports (its 10th and 17th outputs).
    void Write(const Pair& p, double beta10, double beta17, double* mm, double* ms, double* re, double* de1, double* de2,
               double* dae1, double* dae2, double* ste1, double* ste2, double* b10, double* stm1, double* stm2,
               double* ds1, double* ds2, double* dfs1, double* dfs2, double* b17, double* h, double* ha1, double* ha2,
               double* hf1, double* hf2, double* thta1, double* thta2, double* thtaa1, double* thtaa2, double* thtaf1,
               double* thtaf2, double* cute1, double* cute2, double* cutm1, double* cutm2, double* cuts1, double* cuts2,
               double* snae1, double* snae2, double* snam1, double* snam2, double* snas1, double* snas2,
               double* epsiloneae, double* epsiloneam, double* epsiloneas, double* etae1, double* etae2, double* etam1,
               double* etam2, double* etas1, double* etas2, double* jte, double* jtm, double* jts, double* cne1,
               double* cne2, double* cnm1, double* cnm2, double* cns1, double* cns2, double* ganshee1,
               double* ganshee2, double* ganshem1, double* ganshem2, double* ganshes1, double* ganshes2)
    {
        *mm = p.mm; *ms = p.ms; *re = p.re; *de1 = p.de1; *de2 = p.de2; *dae1 = p.dae1; *dae2 = p.dae2;
        *ste1 = p.ste1; *ste2 = p.ste2; *b10 = beta10; *stm1 = p.stm1; *stm2 = p.stm2;
        *ds1 = p.ds1; *ds2 = p.ds2; *dfs1 = p.dfs1; *dfs2 = p.dfs2; *b17 = beta17;
        *h = p.h; *ha1 = p.ha1; *ha2 = p.ha2; *hf1 = p.hf1; *hf2 = p.hf2;
        *thta1 = p.d1; *thta2 = p.d2; *thtaa1 = p.da1; *thtaa2 = p.da2; *thtaf1 = p.df1; *thtaf2 = p.df2;
        *cute1 = p.e.cut1; *cute2 = p.e.cut2; *cutm1 = p.m.cut1; *cutm2 = p.m.cut2; *cuts1 = p.s.cut1; *cuts2 = p.s.cut2;
        *snae1 = p.e.sna1; *snae2 = p.e.sna2; *snam1 = p.m.sna1; *snam2 = p.m.sna2; *snas1 = p.s.sna1; *snas2 = p.s.sna2;
        *epsiloneae = p.e.epsilon; *epsiloneam = p.m.epsilon; *epsiloneas = p.s.epsilon;
        *etae1 = p.e.eta1; *etae2 = p.e.eta2; *etam1 = p.m.eta1; *etam2 = p.m.eta2; *etas1 = p.s.eta1; *etas2 = p.s.eta2;
        *jte = p.e.jt; *jtm = p.m.jt; *jts = p.s.jt;
        *cne1 = p.e.cn1; *cne2 = p.e.cn2; *cnm1 = p.m.cn1; *cnm2 = p.m.cn2; *cns1 = p.s.cn1; *cns2 = p.s.cn2;
        *ganshee1 = p.e.gan1; *ganshee2 = p.e.gan2; *ganshem1 = p.m.gan1; *ganshem2 = p.m.gan2;
        *ganshes1 = p.s.gan1; *ganshes2 = p.s.gan2;
    }

    double Round(double v, double step)
    {
        return std::round(v / step) * step;
    }

    // Default design shared by the three modification-coefficient functions: face width
    // b = 0.3 Re (to 0.1 mm, at most 10 me); radial shift x1 = 0.46 ha* (1 - 1/uv) with the
    // virtual ratio uv = z2 cos(d1) / (z1 cos(d2)) (the Gleason / AGMA addendum rule, 0.46 for
    // ha* = 1 and 0.39 for ha* = 0.85), to 0.01; tangential shift xt1 (to 0.001) that makes the
    // tooth thickness of both virtual gears equal at their form circles (where the generated
    // involute starts) at the mean point, balancing the roots of pinion and wheel. The backlash
    // allowance is taken as in Geometry; the panes fix the pressure angle at 20 degrees before
    // this step, and so does the design.
    void DefaultDesign(double hax, double hfx, double me, int z1, int z2, double eps, double jnm, int kind,
                       double beta, bool atMean, double d0, double* b, double* x, double* xt, double* ha1, double* ha2)
    {
        double sigma = eps * Deg;
        double d1 = std::atan2(std::sin(sigma), (double)z2 / z1 + std::cos(sigma));
        double d2 = sigma - d1;
        double re = me * z1 / (2.0 * std::sin(d1));
        *b = std::min(Round(0.3 * re, 0.1), 10.0 * me);
        double uv = z2 * std::cos(d1) / (z1 * std::cos(d2));
        *x = Round(0.46 * hax * (1.0 - 1.0 / uv), 0.01);
        // Thickness at the form circle of a virtual gear: sF = rF (s / rv + 2 (inv(at) - inv(aF))),
        // linear in s; with s1 + s2 = pt - jt the equal value gives s1, then xt1.
        Pair p = Geometry(z1, z2, eps, me, 20.0, beta, atMean, kind, d0, *b, *x, 0.0, hax, hfx, jnm);
        double rm = p.re - 0.5 * *b;
        double m = p.mm;
        double alpha = 20.0 * Deg;
        double betaM = p.betaM * Deg;
        double at = std::atan(std::tan(alpha) / std::cos(betaM));
        double c = (hfx - hax) * me;
        double rv[2] = { rm * std::tan(d1), rm * std::fabs(std::tan(d2)) };
        double hfm[2] = { p.hf1 * rm / p.re, p.hf2 * rm / p.re };
        double a[2], q[2];
        for (int k = 0; k < 2; k++)
        {
            double rb = rv[k] * std::cos(at);
            double rhoF = std::max(0.0, rv[k] * std::sin(at) - (hfm[k] - c) / std::sin(at));
            double rF = std::sqrt(rb * rb + rhoF * rhoF);
            double aF = std::acos(std::min(1.0, rb / rF));
            a[k] = rF / rv[k];
            q[k] = 2.0 * rF * (Inv(at) - Inv(aF));
        }
        double jtm = p.m.jt;
        double total = Pi * m - jtm;
        double s1 = (a[1] * total + q[1] - q[0]) / (a[0] + a[1]);
        double s1NoXt = p.stm1;
        *xt = Round((s1 - s1NoXt) / m, 0.001);
        *ha1 = (hax + *x) * me;
        *ha2 = (hax - *x) * me;
    }

    // Standard cutter diameters of CutterDiameterOptions (0.5" ... 18").
    const double CutterDiameters[] = { 12.7, 27.94, 38.1, 50.8, 88.9, 152.4, 190.5, 228.6, 304.8, 457.2 };
}

// Default design of a straight (betyd = 0 on entry) or helical (betyd != 0 on entry) bevel pair,
// see DefaultDesign. For the helical pair betyd returns the outer helix angle (whole degrees) at
// which the face contact ratio b tan(betam) / (pi mm) of the mean point is 1; straight stays 0.
IXRITRA_EXPORT void StraightBevelGearModificationCoefficients(double hax, double hfx, double me, int z1, int z2, double eps, double jnm, double* betyd, double* b, double* x, double* xt, double* ha1, double* ha2)
{
    double beta = 0.0;
    if (*betyd != 0.0)
    {
        double sigma = eps * Deg;
        double d1 = std::atan2(std::sin(sigma), (double)z2 / z1 + std::cos(sigma));
        double re = me * z1 / (2.0 * std::sin(d1));
        double width = std::min(Round(0.3 * re, 0.1), 10.0 * me);
        double rm = re - 0.5 * width;
        double betaM = std::atan(Pi * me * rm / re / width);
        beta = std::round(std::asin(rm * std::sin(betaM) / re) / Deg);
    }
    *betyd = beta;
    DefaultDesign(hax, hfx, me, z1, z2, eps, jnm, 1, beta, false, 0.0, b, x, xt, ha1, ha2);
}

// Gleason spiral bevel pair with the mean spiral angle betyd: DefaultDesign, and the standard
// cutter (index into CutterDiameterOptions) whose radius is nearest (by ratio) to the mean cone
// distance, the usual choice for face-milled gears (the spiral angle then grows to the outer end).
IXRITRA_EXPORT void GleasonSpiralBevelGearModificationCoefficients(double hax, double hfx, double me, int z1, int z2, double eps, double jnm, double betyd, int* d0P, double* b, double* x, double* xt, double* ha1, double* ha2)
{
    double sigma = eps * Deg;
    double d1 = std::atan2(std::sin(sigma), (double)z2 / z1 + std::cos(sigma));
    double re = me * z1 / (2.0 * std::sin(d1));
    double rm = re - 0.5 * std::min(Round(0.3 * re, 0.1), 10.0 * me);
    int best = 0;
    for (int i = 1; i < 10; i++)
    {
        if (std::fabs(std::log(CutterDiameters[i] / (2.0 * rm))) < std::fabs(std::log(CutterDiameters[best] / (2.0 * rm))))
        {
            best = i;
        }
    }
    *d0P = best;
    DefaultDesign(hax, hfx, me, z1, z2, eps, jnm, 2, betyd, true, CutterDiameters[best], b, x, xt, ha1, ha2);
}

// Equal-pitch (Archimedean spiral) bevel pair with the mean spiral angle bety: DefaultDesign.
IXRITRA_EXPORT void EqualPitchBevelGearModificationCoefficients(double hax, double hfx, double me, int z1, int z2, double eps, double jnm, double bety, double* b, double* x, double* xt, double* ha1, double* ha2)
{
    DefaultDesign(hax, hfx, me, z1, z2, eps, jnm, 3, bety, true, 0.0, b, x, xt, ha1, ha2);
}

// Straight or helical (skew) bevel pair, betyd the outer helix angle (0: straight): geometry and
// checks (see the file head and Check). betymd and betysd are the helix angles at the mean point
// and the inner end, r sin(beta) constant.
IXRITRA_EXPORT void StraightBevelGearGeometryChecking(int z1, int z2, double eps, double me, double an, double betyd, double b, double x, double xt, double hax, double hfx, double jnm, double* mm, double* ms, double* re, double* de1, double* de2, double* dae1, double* dae2, double* ste1, double* ste2, double* betymd, double* stm1, double* stm2, double* ds1, double* ds2, double* dfs1, double* dfs2, double* betysd, double* h, double* ha1, double* ha2, double* hf1, double* hf2, double* thta1, double* thta2, double* thtaa1, double* thtaa2, double* thtaf1, double* thtaf2, double* cute1, double* cute2, double* cutm1, double* cutm2, double* cuts1, double* cuts2, double* snae1, double* snae2, double* snam1, double* snam2, double* snas1, double* snas2, double* epsiloneae, double* epsiloneam, double* epsiloneas, double* etae1, double* etae2, double* etam1, double* etam2, double* etas1, double* etas2, double* jte, double* jtm, double* jts, double* cne1, double* cne2, double* cnm1, double* cnm2, double* cns1, double* cns2, double* ganshee1, double* ganshee2, double* ganshem1, double* ganshem2, double* ganshes1, double* ganshes2)
{
    Pair p = Geometry(z1, z2, eps, me, an, betyd, false, 1, 0.0, b, x, xt, hax, hfx, jnm);
    Write(p, p.betaM, p.betaS, mm, ms, re, de1, de2, dae1, dae2, ste1, ste2, betymd, stm1, stm2, ds1, ds2, dfs1, dfs2,
          betysd, h, ha1, ha2, hf1, hf2, thta1, thta2, thtaa1, thtaa2, thtaf1, thtaf2, cute1, cute2, cutm1, cutm2, cuts1,
          cuts2, snae1, snae2, snam1, snam2, snas1, snas2, epsiloneae, epsiloneam, epsiloneas, etae1, etae2, etam1,
          etam2, etas1, etas2, jte, jtm, jts, cne1, cne2, cnm1, cnm2, cns1, cns2, ganshee1, ganshee2, ganshem1,
          ganshem2, ganshes1, ganshes2);
}

// Gleason spiral bevel pair, betyd the mean spiral angle, d0P the cutter (CutterDiameterOptions
// index): geometry and checks; betyed and betysd are the spiral angles at the outer and inner
// ends of the circular-arc trace (ISO 23509). A d0P outside 0..9 gives NaN.
IXRITRA_EXPORT void GleasonSpiralBevelGearGeometryChecking(int z1, int z2, double eps, double me, double an, double betyd, double b, double x, double xt, double hax, double hfx, double jnm, int d0P, double* mm, double* ms, double* re, double* de1, double* de2, double* dae1, double* dae2, double* ste1, double* ste2, double* betyed, double* stm1, double* stm2, double* ds1, double* ds2, double* dfs1, double* dfs2, double* betysd, double* h, double* ha1, double* ha2, double* hf1, double* hf2, double* thta1, double* thta2, double* thtaa1, double* thtaa2, double* thtaf1, double* thtaf2, double* cute1, double* cute2, double* cutm1, double* cutm2, double* cuts1, double* cuts2, double* snae1, double* snae2, double* snam1, double* snam2, double* snas1, double* snas2, double* epsiloneae, double* epsiloneam, double* epsiloneas, double* etae1, double* etae2, double* etam1, double* etam2, double* etas1, double* etas2, double* jte, double* jtm, double* jts, double* cne1, double* cne2, double* cnm1, double* cnm2, double* cns1, double* cns2, double* ganshee1, double* ganshee2, double* ganshem1, double* ganshem2, double* ganshes1, double* ganshes2)
{
    double d0 = d0P >= 0 && d0P < 10 ? CutterDiameters[d0P] : NAN;
    Pair p = Geometry(z1, z2, eps, me, an, betyd, true, 2, d0, b, x, xt, hax, hfx, jnm);
    Write(p, p.betaE, p.betaS, mm, ms, re, de1, de2, dae1, dae2, ste1, ste2, betyed, stm1, stm2, ds1, ds2, dfs1, dfs2,
          betysd, h, ha1, ha2, hf1, hf2, thta1, thta2, thtaa1, thtaa2, thtaf1, thtaf2, cute1, cute2, cutm1, cutm2, cuts1,
          cuts2, snae1, snae2, snam1, snam2, snas1, snas2, epsiloneae, epsiloneam, epsiloneas, etae1, etae2, etam1,
          etam2, etas1, etas2, jte, jtm, jts, cne1, cne2, cnm1, cnm2, cns1, cns2, ganshee1, ganshee2, ganshem1,
          ganshem2, ganshes1, ganshes2);
}

// Equal-pitch bevel pair, betyd the mean spiral angle of the Archimedean spiral trace
// (tan(beta) / R constant): geometry and checks; the 10th and 17th outputs are the spiral angles
// at the outer and inner ends. pitch1 is the constant spacing of neighbouring tooth traces along
// a cone generatrix, 2 pi Rm / (zc tan(betam)) with the crown gear's tooth number
// zc = z1 / sin(d1) (the spiral's lead 2 pi Rm / tan(betam) shared by zc teeth).
IXRITRA_EXPORT void EqualPitchBevelGearGeometryChecking(int z1, int z2, double eps, double me, double an, double betyd, double b, double x, double xt, double hax, double hfx, double jnm, double* mm, double* ms, double* re, double* de1, double* de2, double* dae1, double* dae2, double* ste1, double* ste2, double* betymd, double* stm1, double* stm2, double* ds1, double* ds2, double* dfs1, double* dfs2, double* betysd, double* h, double* ha1, double* ha2, double* hf1, double* hf2, double* thta1, double* thta2, double* thtaa1, double* thtaa2, double* thtaf1, double* thtaf2, double* cute1, double* cute2, double* cutm1, double* cutm2, double* cuts1, double* cuts2, double* snae1, double* snae2, double* snam1, double* snam2, double* snas1, double* snas2, double* epsiloneae, double* epsiloneam, double* epsiloneas, double* etae1, double* etae2, double* etam1, double* etam2, double* etas1, double* etas2, double* jte, double* jtm, double* jts, double* cne1, double* cne2, double* cnm1, double* cnm2, double* cns1, double* cns2, double* ganshee1, double* ganshee2, double* ganshem1, double* ganshem2, double* ganshes1, double* ganshes2, double* pitch1)
{
    Pair p = Geometry(z1, z2, eps, me, an, betyd, true, 3, 0.0, b, x, xt, hax, hfx, jnm);
    Write(p, p.betaE, p.betaS, mm, ms, re, de1, de2, dae1, dae2, ste1, ste2, betymd, stm1, stm2, ds1, ds2, dfs1, dfs2,
          betysd, h, ha1, ha2, hf1, hf2, thta1, thta2, thtaa1, thtaa2, thtaf1, thtaf2, cute1, cute2, cutm1, cutm2, cuts1,
          cuts2, snae1, snae2, snam1, snam2, snas1, snas2, epsiloneae, epsiloneam, epsiloneas, etae1, etae2, etam1,
          etam2, etas1, etas2, jte, jtm, jts, cne1, cne2, cnm1, cnm2, cns1, cns2, ganshee1, ganshee2, ganshem1,
          ganshem2, ganshes1, ganshes2);
    double rm = p.re - 0.5 * b;
    double zc = z1 / std::sin(p.d1 * Deg);
    *pitch1 = 2.0 * Pi * rm / (zc * std::tan(betyd * Deg));
}

// Recommended accuracy grade (ISO 17485 / GB/T 11365 numbering) from the mean pitch-line speed
// v = pi dm1 n1 / 60000 (m/s), dm1 = me z1 (1 - b / (2 Re)), as the design handbooks choose it by
// speed; the limits used here: straight teeth (bety = 0) 5 / 7.5 / 10 / 15 m/s and curved teeth
// (which run smoother) 10 / 15 / 20 / 30 m/s for grades 9 / 8 / 7 / 6; faster pairs get grade 5.
IXRITRA_EXPORT int RecommendedBevelGearGearAccuracy(int z1, int z2, double bety, double me, double n1, double eps, double b)
{
    double sigma = eps * Deg;
    double d1 = std::atan2(std::sin(sigma), (double)z2 / z1 + std::cos(sigma));
    double re = me * z1 / (2.0 * std::sin(d1));
    double v = Pi * me * z1 * (1.0 - b / (2.0 * re)) * n1 / 60000.0;
    const double straight[] = { 5.0, 7.5, 10.0, 15.0 };
    const double curved[] = { 10.0, 15.0, 20.0, 30.0 };
    const double* limits = bety == 0.0 ? straight : curved;
    for (int i = 0; i < 4; i++)
    {
        if (v <= limits[i])
        {
            return 9 - i;
        }
    }
    return 5;
}

namespace
{
    // ISO 17485 rounding of tolerances: above 10 um to whole um, 5 to 10 um to 0.5 um, below 5 um
    // to 0.1 um.
    double RoundTolerance(double v)
    {
        if (v > 10.0)
        {
            return std::round(v);
        }
        return v >= 5.0 ? Round(v, 0.5) : Round(v, 0.1);
    }
}

// Tolerances of accuracy grade accuracyGrade (ISO 17485), in um, for each gear: single pitch
// fpt = (0.003 dT + 0.3 mmn + 5) sqrt(2)^(B - 4), total cumulative pitch
// Fp = (0.025 dT + 0.3 mmn + 19) sqrt(2)^(B - 4), runout Fr = 0.8 Fp; dT the tolerance diameter at
// mid working depth of the mean point, dm + 2 (ham - (ham1 + ham2) / 2) cos(d) with the addenda ha
// scaled to the mean point by Rm / Re; mmn = mm cos(bety) the mean normal module, bety the mean
// spiral angle. xa / xb: the contact pattern classes of GB/T 11365 for the grade, along the depth
// (4: 65~85 %, 3: 55~75 %, 2: 40~70 %, 1: 30~60 %) and the length (4: 60~80 %, 3: 50~70 %,
// 2: 35~65 %, 1: 25~55 %) for grades up to 5, 6~7, 8~9 and from 10.
IXRITRA_EXPORT void CalculateBevelGearAccuracyParameters(int accuracyGrade, int z1, int z2, double bety, double me, double eps, double b, double ha1, double ha2, double* fpt1, double* fpt2, double* fp1, double* fp2, double* fr1, double* fr2, int* xb1, int* xb2, int* xa1, int* xa2)
{
    double sigma = eps * Deg;
    double d1 = std::atan2(std::sin(sigma), (double)z2 / z1 + std::cos(sigma));
    double d2 = sigma - d1;
    double re = me * z1 / (2.0 * std::sin(d1));
    double k = 1.0 - b / (2.0 * re);
    double mmn = me * k * std::cos(bety * Deg);
    double ham1 = ha1 * k;
    double ham2 = ha2 * k;
    double half = 0.5 * (ham1 + ham2);
    double dt1 = me * z1 * k + 2.0 * (ham1 - half) * std::cos(d1);
    double dt2 = me * z2 * k + 2.0 * (ham2 - half) * std::cos(d2);
    double f = std::pow(std::sqrt(2.0), accuracyGrade - 4);
    *fpt1 = RoundTolerance((0.003 * dt1 + 0.3 * mmn + 5.0) * f);
    *fpt2 = RoundTolerance((0.003 * dt2 + 0.3 * mmn + 5.0) * f);
    double fpu1 = (0.025 * dt1 + 0.3 * mmn + 19.0) * f;
    double fpu2 = (0.025 * dt2 + 0.3 * mmn + 19.0) * f;
    *fp1 = RoundTolerance(fpu1);
    *fp2 = RoundTolerance(fpu2);
    *fr1 = RoundTolerance(0.8 * fpu1);
    *fr2 = RoundTolerance(0.8 * fpu2);
    int pattern = accuracyGrade <= 5 ? 4 : accuracyGrade <= 7 ? 3 : accuracyGrade <= 9 ? 2 : 1;
    *xa1 = pattern;
    *xa2 = pattern;
    *xb1 = pattern;
    *xb2 = pattern;
}
