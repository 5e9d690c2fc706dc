// One-tooth-difference cycloidal pin-wheel reducer (摆线针轮行星传动), per the textbook method that
// GB/T 10107.1/.2 (摆线针轮行星传动 terms and geometry) names: zp pins on the pin circle of radius rp,
// pin sleeves of radius rrp, a cycloid disc of zc = zp - 1 teeth on the eccentric a, short-width
// coefficient K1 = a zp / rp, pin-diameter coefficient K2 = rp sin(pi/zp) / rrp. The disc profile
// is modified by equidistant (deltarrp, the pin radius the disc is cut with grows by it) and shift
// (deltarp, the pin circle the disc is cut with grows by it) modification.
// Units: mm, N, N*mm, MPa, angles in radians unless a comment says otherwise.
#include <algorithm>
#include <cmath>
#include <vector>

#include "export.h"

namespace
{
    const double Pi = 3.14159265358979323846;

    // Share of the output torque taken by one of the two discs (textbook load factor 0.55).
    const double DiscLoadShare = 0.55;

    // Relative arm below which a pin counts as lying on the line of centres (phi = 0 or pi, where
    // sin phi is a rounding residue), so it carries no load.
    const double Loaded = 1e-9;

    // Rounding half up to a step of 1/multiplier (multiplier 1, 10, 100 keeps 0, 1, 2 decimals).
    double RoundTo(double value, double multiplier)
    {
        double scaled = value * multiplier;
        double result = std::floor(scaled);
        if (scaled - result >= 0.5)
        {
            result += 1;
        }
        return result / multiplier;
    }

    // S = 1 + K1^2 - 2 K1 cos(phi), the square of the distance (over rp/zp) from the meshing
    // point to the pitch point, phi being the angle of a pin from the line of centres.
    double S(double k1, double phi)
    {
        return 1 + k1 * k1 - 2 * k1 * std::cos(phi);
    }

    // Normal clearance of the modified disc at pin angle phi before the disc is turned into
    // contact: deltarrp - deltarp (1 - K1 cos phi) / sqrt(S).
    double NormalClearance(double k1, double phi, double deltarrp, double deltarp)
    {
        return deltarrp - deltarp * (1 - k1 * std::cos(phi)) / std::sqrt(S(k1, phi));
    }

    // Arm of the normal force of pin phi about the disc centre, l = rc' sin(phi) / sqrt(S), rc' = a zc.
    double Arm(double k1, double rcPrime, double phi)
    {
        return rcPrime * std::sin(phi) / std::sqrt(S(k1, phi));
    }

    // Backlash angle of the modified disc: the smallest turn that closes the normal clearance on
    // the loaded half (0 < phi < pi), min(clearance / arm), found on a 0.05 degree grid and refined.
    double BacklashAngle(double k1, double rcPrime, double deltarrp, double deltarp)
    {
        const int samples = 3600;
        double best = HUGE_VAL;
        double bestPhi = Pi / 2;
        for (int j = 1; j < samples; ++j)
        {
            double phi = Pi * j / samples;
            double value = NormalClearance(k1, phi, deltarrp, deltarp) / Arm(k1, rcPrime, phi);
            if (value < best)
            {
                best = value;
                bestPhi = phi;
            }
        }
        double lo = std::max(bestPhi - Pi / samples, 1e-9);
        double hi = std::min(bestPhi + Pi / samples, Pi - 1e-9);
        for (int j = 0; j < 100; ++j)
        {
            double m1 = lo + (hi - lo) / 3;
            double m2 = hi - (hi - lo) / 3;
            double f1 = NormalClearance(k1, m1, deltarrp, deltarp) / Arm(k1, rcPrime, m1);
            double f2 = NormalClearance(k1, m2, deltarrp, deltarp) / Arm(k1, rcPrime, m2);
            if (f1 < f2)
            {
                hi = m2;
            }
            else
            {
                lo = m1;
            }
        }
        double phi = (lo + hi) / 2;
        return std::min(best, NormalClearance(k1, phi, deltarrp, deltarp) / Arm(k1, rcPrime, phi));
    }

    // Signed curvature radius of the actual disc profile at pin angle phi (positive: concave, near
    // the root; negative: convex, near the tip): rho = rp S^1.5 / (K1 (1 + zp) cos phi - (1 + zp K1^2))
    // + rrp, with the modified rp + deltarp and rrp + deltarrp.
    double ProfileCurvatureRadius(double rp, double zp, double a, double rrp, double phi)
    {
        double k1 = a * zp / rp;
        double denominator = k1 * (1 + zp) * std::cos(phi) - (1 + zp * k1 * k1);
        return rp * std::pow(S(k1, phi), 1.5) / denominator + rrp;
    }

    // Hertz: the approach of two parallel cylinders of radii r1 and r2 (r2 < 0: concave) pressed by
    // force f over length b (Johnson, Contact Mechanics, 5.4): half width c = sqrt(4 f Re / (pi b E*)),
    // E* = E / (2 (1 - u^2)), w = 2 f (1 - u^2) / (pi E b) (ln(16 r1 |r2| / c^2) - 1).
    double ContactApproach(double f, double b, double r1, double r2, double u, double e)
    {
        double inverseRe = 1 / r1 + 1 / r2;
        double re = 1 / inverseRe;
        double eStar = e / (2 * (1 - u * u));
        double c2 = 4 * f * re / (Pi * b * eStar);
        return 2 * f * (1 - u * u) / (Pi * e * b) * (std::log(16 * r1 * std::fabs(r2) / c2) - 1);
    }

    // Hertz contact stress of two cylinders, sigmaH = sqrt(E F / (2 pi (1 - u^2) b rhoE)),
    // 1/rhoE = 1/rrp - 1/rho (rho signed as in ProfileCurvatureRadius); 0.418 sqrt(E F / (b rhoE))
    // for u = 0.3.
    double ContactStress(double f, double b, double rrp, double rho, double u, double e)
    {
        double inverseRhoE = 1 / rrp - 1 / rho;
        return std::sqrt(e * f * inverseRhoE / (2 * Pi * (1 - u * u) * b));
    }

    // Recommended K1 and K2 ranges by the number of pins (textbook table).
    void K1K2Ranges(double zp, double* k1Max, double* k2Max, double* k1Min, double* k2Min)
    {
        if (zp < 12)
        {
            *k1Min = 0.42; *k1Max = 0.55; *k2Min = 2.85; *k2Max = 3.85;
        }
        else if (zp < 24)
        {
            *k1Min = 0.48; *k1Max = 0.74; *k2Min = 2.0; *k2Max = 2.8;
        }
        else if (zp < 36)
        {
            *k1Min = 0.65; *k1Max = 0.9; *k2Min = 1.25; *k2Max = 2.0;
        }
        else if (zp < 60)
        {
            *k1Min = 0.75; *k1Max = 0.9; *k2Min = 1.0; *k2Max = 1.6;
        }
        else
        {
            *k1Min = 0.8; *k1Max = 0.9; *k2Min = 0.99; *k2Max = 1.5;
        }
    }

    // Smallest |rho0| of the convex part of the theoretical profile and the pin angle where it lies:
    // for K1 >= (zp - 2)/(2 zp - 1) at cos phi = ((2 zp - 1) K1^2 - (zp - 2)) / (K1 (zp + 1)),
    // |rho0|min = rp sqrt(27 (1 - K1^2)(zp - 1) / (zp + 1)^3); below that at phi = pi,
    // |rho0|min = rp (1 + K1)^2 / (1 + zp K1).
    void MinimumCurvatureRadius(double rp, double zp, double k1, double* phi, double* rho)
    {
        if (k1 >= (zp - 2) / (2 * zp - 1))
        {
            *phi = std::acos(((2 * zp - 1) * k1 * k1 - (zp - 2)) / (k1 * (zp + 1)));
            *rho = rp * std::sqrt(27 * (1 - k1 * k1) * (zp - 1) / std::pow(zp + 1, 3));
        }
        else
        {
            *phi = Pi;
            *rho = rp * (1 + k1) * (1 + k1) / (1 + zp * k1);
        }
    }

    // Equidistant and shift modification that give the radial clearance cn at the root
    // (deltarrp - deltarp) and the backlash angle jn at the pin of largest arm (cos phi0 = K1,
    // (deltarrp - deltarp sqrt(1 - K1^2)) / (a zc)). False when the pair does not exist.
    bool ModificationFor(double rp, double zp, double zc, double a, double rrp, double jn, double cn, double* deltarrp, double* deltarp)
    {
        double k1 = a * zp / rp;
        if (!(k1 > 0 && k1 < 1) || !(zc > 0))
        {
            return false;
        }
        *deltarp = (jn * a * zc - cn) / (1 - std::sqrt(1 - k1 * k1));
        *deltarrp = cn + *deltarp;
        return std::isfinite(*deltarp) && rrp + *deltarrp > 0;
    }

    struct PinForces
    {
        std::vector<double> phi;
        std::vector<double> deformation;
        std::vector<double> clearance;
        std::vector<double> force;
        int count = 0;
        int first = -1;
        int last = -1;
        double fmax = 0;
        double sigmaHMax = 0;
    };

    // Forces of the pins under torque tp on the disc pair (one disc carries 0.55 tp), textbook
    // method with modification: pin i at phi = 2 pi i / zp has the initial clearance
    // delta(phi) = normal clearance - backlash * arm, the disc turns until the pin of largest arm
    // deforms by the contact approach wmax of fmax, pin i deforms by wmax l/rc' and carries
    // fmax (wmax l/rc' - delta)/wmax when positive; fmax is iterated until the forces balance the
    // torque. Contact stresses by Hertz with the profile curvature at each pin.
    PinForces SolvePins(double tp, double a, double zp, double zc, double rp, double u, double e, double rrp, double b, double deltarrp, double deltarp)
    {
        PinForces result;
        int pins = (int)std::lround(zp);
        double k1 = a * zp / rp;
        double rcPrime = a * zc;
        double tc = DiscLoadShare * tp;
        double backlash = BacklashAngle(k1, rcPrime, deltarrp, deltarp);
        std::vector<double> arms(pins);
        result.phi.resize(pins);
        result.clearance.resize(pins);
        result.deformation.assign(pins, 0);
        result.force.assign(pins, 0);
        for (int i = 0; i < pins; ++i)
        {
            double phi = 2 * Pi * i / zp;
            result.phi[i] = phi;
            arms[i] = Arm(k1, rcPrime, phi);
            result.clearance[i] = NormalClearance(k1, phi, deltarrp, deltarp) - backlash * arms[i];
        }
        // The largest force sits at the largest arm, cos phi0 = K1, where the curvature is taken.
        double rho0 = ProfileCurvatureRadius(rp + deltarp, zp, a, rrp + deltarrp, std::acos(k1));
        double fmax = 4 * tc / (zp * rcPrime);
        double wmax = 0;
        for (int iteration = 0; iteration < 500; ++iteration)
        {
            wmax = ContactApproach(fmax, b, rrp, -rho0, u, e);
            double sum = 0;
            for (int i = 0; i < pins; ++i)
            {
                double share = (wmax * arms[i] / rcPrime - result.clearance[i]) / wmax;
                if (arms[i] > Loaded * rcPrime && share > 0)
                {
                    sum += share * arms[i];
                }
            }
            double next = sum > 0 ? tc / sum : 2 * fmax;
            bool done = std::fabs(next - fmax) <= 1e-12 * fmax;
            fmax = next;
            if (done)
            {
                break;
            }
        }
        wmax = ContactApproach(fmax, b, rrp, -rho0, u, e);
        for (int i = 0; i < pins; ++i)
        {
            if (arms[i] <= Loaded * rcPrime)
            {
                continue;
            }
            result.deformation[i] = wmax * arms[i] / rcPrime;
            double f = fmax * (result.deformation[i] - result.clearance[i]) / wmax;
            if (f > 0)
            {
                result.force[i] = f;
                result.count++;
                if (result.first < 0)
                {
                    result.first = i;
                }
                result.last = i;
                result.fmax = std::max(result.fmax, f);
                double rho = ProfileCurvatureRadius(rp + deltarp, zp, a, rrp + deltarrp, result.phi[i]);
                result.sigmaHMax = std::max(result.sigmaHMax, ContactStress(f, b, rrp, rho, u, e));
            }
        }
        return result;
    }

    // Pin of the pin wheel as a beam simply supported at both housing walls, span L = 2 bc (two
    // discs side by side), loaded by fmax at the middle of one disc (L/4 from a support): bending
    // stress 32 M / (pi dsp^3) with M = 3 fmax L / 16, and slope at the near support
    // fmax (L/4)(3L/4)(L + 3L/4) / (6 E I L), I = pi dsp^4 / 64.
    void PinBending(double fmax, double bc, double dsp, double e, double* sigmaF, double* theta)
    {
        double span = 2 * bc;
        double moment = 3 * fmax * span / 16;
        *sigmaF = 32 * moment / (Pi * dsp * dsp * dsp);
        double inertia = Pi * std::pow(dsp, 4) / 64;
        double near = span / 4;
        double far = span - near;
        *theta = fmax * near * far * (span + far) / (6 * e * inertia * span);
    }

    // Profile point of the modified disc (textbook profile equation), turned by -delta:
    // x = (rp' - rrp' / sqrt(S)) cos((1 - i) phi - delta) - (a / rp')(rp' - zp rrp' / sqrt(S)) cos(i phi + delta),
    // y = (rp' - rrp' / sqrt(S)) sin((1 - i) phi - delta) + (a / rp')(rp' - zp rrp' / sqrt(S)) sin(i phi + delta),
    // rp' = rp + deltarp, rrp' = rrp + deltarrp, K1' = a zp / rp', i = zp / zc.
    void ProfilePoint(double rp, double deltarp, double rrp, double deltarrp, double a, double zp, double phi, double zc, double delta, double* x, double* y)
    {
        double rpm = rp + deltarp;
        double rrpm = rrp + deltarrp;
        double k1 = a * zp / rpm;
        double inverseRootS = 1 / std::sqrt(S(k1, phi));
        double ratio = zp / zc;
        double first = rpm - rrpm * inverseRootS;
        double second = a * (rpm - zp * rrpm * inverseRootS) / rpm;
        *x = first * std::cos((1 - ratio) * phi - delta) - second * std::cos(ratio * phi + delta);
        *y = first * std::sin((1 - ratio) * phi - delta) + second * std::sin(ratio * phi + delta);
    }

    struct OutputPinForces
    {
        int count = 0;
        int first = -1;
        int last = -1;
        double qmax = 0;
    };

    // Contact approach of an output pin sleeve (drw) in its disc hole (dw = drw + 2 a + deltadw).
    double OutputPinApproach(double q, double bc, double drw, double dw, double u, double e)
    {
        return ContactApproach(q, bc, drw / 2, -dw / 2, u, e);
    }

    // Forces of the zw output (W mechanism) pins under torque tp on the disc pair (one disc 0.55 tp):
    // pin j at alpha = 2 pi j / zw has the radial clearance deltadw / 2, deforms by
    // (wmax + deltadw / 2) sin(alpha) and carries qmax (deformation - clearance) / wmax when positive;
    // qmax, the force of a pin at 90 degrees (the largest when a pin sits there), is iterated until
    // sum(q Rw sin alpha) balances the torque.
    OutputPinForces SolveOutputPins(double tp, double bigdw, int zw, double drw, double u, double e, double bc, double a, double deltadw)
    {
        OutputPinForces result;
        double tc = DiscLoadShare * tp;
        double rw = bigdw / 2;
        double dw = drw + 2 * a + deltadw;
        double clearance = deltadw / 2;
        double qmax = 4 * tc / (zw * rw);
        double wmax = 0;
        for (int iteration = 0; iteration < 500; ++iteration)
        {
            wmax = OutputPinApproach(qmax, bc, drw, dw, u, e);
            double sum = 0;
            for (int j = 0; j < zw; ++j)
            {
                double s = std::sin(2 * Pi * j / zw);
                double share = ((wmax + clearance) * s - clearance) / wmax;
                if (s > Loaded && share > 0)
                {
                    sum += share * rw * s;
                }
            }
            double next = sum > 0 ? tc / sum : 2 * qmax;
            bool done = std::fabs(next - qmax) <= 1e-12 * qmax;
            qmax = next;
            if (done)
            {
                break;
            }
        }
        wmax = OutputPinApproach(qmax, bc, drw, dw, u, e);
        result.qmax = qmax;
        for (int j = 0; j < zw; ++j)
        {
            double s = std::sin(2 * Pi * j / zw);
            double q = qmax * ((wmax + clearance) * s - clearance) / wmax;
            if (s > Loaded && q > 0)
            {
                result.count++;
                if (result.first < 0)
                {
                    result.first = j;
                }
                result.last = j;
            }
        }
        return result;
    }

    // Output pin as a cantilever in the output flange, loaded at the middle of the far disc:
    // sigma = qmax 1.5 bc / (0.1 dsw^3).
    double OutputPinBendingStress(double qmax, double bc, double dsw)
    {
        return qmax * 1.5 * bc / (0.1 * dsw * dsw * dsw);
    }

    // ISO 286 standard tolerance IT5 of diameter d, 7 (0.45 d^(1/3) + 0.001 d) um, in mm: the
    // recommended assembly clearance of the output pins.
    double AssemblyClearance(double d)
    {
        return 7 * (0.45 * std::cbrt(d) + 0.001 * d) / 1000;
    }

    // Output (W) mechanism sizing: hole circle Dw = rfc + d1/2 (midway between the root circle and
    // the bearing bore), the most pins of 12, 10, 8, 6 whose holes leave every web (to the bore, to
    // the root circle, between holes) at least 0.1 dw; pin diameter from the bending stress
    // qmax 1.5 bc / (0.1 dsw^3) = sigmawp with qmax = 4 (0.55 tp) / (zw Dw/2), sleeve drw = dsw /
    // dswcoefficient, hole dw = drw + 2 a + deltadw. Returns the pin's bending stress.
    double SizeOutputMechanism(double dswcoefficient, double tp, double bc, double sigmawp, double rfc, double a, double deltadw, double d1, double* bigdw, double* dw, double* drw, double* dsw, int* zw)
    {
        *bigdw = rfc + d1 / 2;
        const int counts[] = { 12, 10, 8, 6 };
        for (int count : counts)
        {
            double qmax = 4 * DiscLoadShare * tp / (count * *bigdw / 2);
            *zw = count;
            *dsw = std::cbrt(qmax * 1.5 * bc / (0.1 * sigmawp));
            *drw = *dsw / dswcoefficient;
            *dw = *drw + 2 * a + deltadw;
            double toBore = (*bigdw - d1 - *dw) / 2;
            double toRoot = rfc - *bigdw / 2 - *dw / 2;
            double between = *bigdw * std::sin(Pi / count) - *dw;
            if (std::min(std::min(toBore, toRoot), between) >= 0.1 * *dw)
            {
                break;
            }
        }
        return OutputPinBendingStress(4 * DiscLoadShare * tp / (*zw * *bigdw / 2), bc, *dsw);
    }

    // R20 preferred numbers (GB/T 321, ISO 3), the standard values an eccentricity is rounded to.
    double NearestPreferredNumber(double value)
    {
        if (!(value > 0))
        {
            return value;
        }
        const double r20[] = { 1.0, 1.12, 1.25, 1.4, 1.6, 1.8, 2.0, 2.24, 2.5, 2.8, 3.15, 3.55, 4.0, 4.5, 5.0, 5.6, 6.3, 7.1, 8.0, 9.0, 10.0 };
        double decade = std::pow(10.0, std::floor(std::log10(value)));
        double best = r20[0] * decade;
        for (double n : r20)
        {
            if (std::fabs(n * decade - value) < std::fabs(best - value))
            {
                best = n * decade;
            }
        }
        return best;
    }

    // Largest contact stress and pin bending stress of a trial design (NaN when its modification
    // does not exist or its profile would be undercut, |rho0|min <= rrp).
    void TrialStresses(double a, double zp, double zc, double rp, double rrp, double jn, double cn, double u, double e, double bc, double dsp, double tp, double* sigmaH, double* sigmaF)
    {
        *sigmaH = NAN;
        *sigmaF = NAN;
        double deltarrp, deltarp;
        if (!ModificationFor(rp, zp, zc, a, rrp, jn, cn, &deltarrp, &deltarp))
        {
            return;
        }
        double phi0, rho0;
        MinimumCurvatureRadius(rp + deltarp, zp, a * zp / (rp + deltarp), &phi0, &rho0);
        if (rho0 <= rrp + deltarrp)
        {
            return;
        }
        PinForces forces = SolvePins(tp, a, zp, zc, rp, u, e, rrp, bc, deltarrp, deltarp);
        if (forces.count == 0)
        {
            return;
        }
        double theta;
        PinBending(forces.fmax, bc, dsp, e, sigmaF, &theta);
        *sigmaH = forces.sigmaHMax;
    }
}

// Recommended ranges of the short-width coefficient K1 and the pin-diameter coefficient K2 for zp
// pins (textbook table; zc is zp - 1 and does not change them).
IXRITRA_EXPORT void CycloidalWheelK1K2(double zc, double zp, double* k1Max, double* k2Max, double* k1Min, double* k2Min)
{
    K1K2Ranges(zp, k1Max, k2Max, k1Min, k2Min);
}

// First estimate of the pin circle radius from the output torque t (N*mm): rp = 1.075 t^(1/3), the
// middle of the textbook's (0.85 .. 1.3) t^(1/3), rounded to 1/accuracy.
IXRITRA_EXPORT double CycloidalWheelRp(double t, int accuracy)
{
    return RoundTo(1.075 * std::cbrt(t), accuracy);
}

// Profile point of the disc (textbook profile equation with equidistant and shift modification),
// turned by -delta (rad); phi is the pin angle from the line of centres, one tooth per 2 pi.
IXRITRA_EXPORT void CycloidalWheelShapePointValue(double rp, double deltarp, double rrp, double deltarrp, double a, double zp, double phi, double zc, double delta, double* xc, double* yc)
{
    ProfilePoint(rp, deltarp, rrp, deltarrp, a, zp, phi, zc, delta, xc, yc);
}

// Modified profile against a reference point (xc0, yc0): (xc, yc) is the modified profile (turned
// by -delta) at phi; xc1 is its x where its y equals yc0 (Newton on phi from phi), and errorvalue
// = xc1 - xc0, the profile error along x at the same y.
IXRITRA_EXPORT void CycloidalWheelShapeCoordinatePoint(double xc0, double yc0, double rp, double deltarp, double rrp, double deltarrp, double atr, double zp, double phi, double zc, double delta, double* xc, double* xc1, double* yc, double* errorvalue)
{
    ProfilePoint(rp, deltarp, rrp, deltarrp, atr, zp, phi, zc, delta, xc, yc);
    double t = phi;
    double x = *xc;
    double y = *yc;
    for (int iteration = 0; iteration < 60 && std::fabs(y - yc0) > 1e-12; ++iteration)
    {
        const double h = 1e-7;
        double x2, y2;
        ProfilePoint(rp, deltarp, rrp, deltarrp, atr, zp, t + h, zc, delta, &x2, &y2);
        double slope = (y2 - y) / h;
        if (slope == 0)
        {
            break;
        }
        t -= (y - yc0) / slope;
        ProfilePoint(rp, deltarp, rrp, deltarrp, atr, zp, t, zc, delta, &x, &y);
    }
    *xc1 = x;
    *errorvalue = x - xc0;
}

// Modification for a wanted radial clearance cn (mm) at the root and backlash jn (rad): the
// equidistant and shift amounts from cn = deltarrp - deltarp and jn a zc = deltarrp - deltarp
// sqrt(1 - K1^2) (clearance at the pin of largest arm, cos phi = K1), feic the backlash angle the
// pair actually gives (smallest turn closing a gap on the loaded half); feicresult -1 when K1 is
// not in (0, 1), the amounts do not exist or the backlash is negative (interference), else 0.
IXRITRA_EXPORT void CycloidalWheelShapeCalculate(double rp, double zp, double zc, double a, double rrp, double jn, double cn, double* deltarrp, double* deltarp, double* feic, int* feicresult)
{
    *feicresult = 0;
    if (!ModificationFor(rp, zp, zc, a, rrp, jn, cn, deltarrp, deltarp))
    {
        if (!std::isfinite(*deltarrp) || !std::isfinite(*deltarp) || !(a * zp / rp > 0 && a * zp / rp < 1))
        {
            *deltarrp = 0;
            *deltarp = 0;
        }
        *feic = NAN;
        *feicresult = -1;
        return;
    }
    *feic = BacklashAngle(a * zp / rp, a * zc, *deltarrp, *deltarp);
    if (*feic < 0)
    {
        *feicresult = -1;
    }
}

// Check of a modified disc: cn the radial clearance at the root (deltarrp - deltarp), feic its
// backlash angle; over the meshing zone [phiB, phiC] (pin angles, rad, where the disc turned into
// contact leaves a gap of at most 0.01 mm) the deviation of its normal clearance from an ideal
// turned profile of backlash jn, e = clearance - jn * arm: cumulativeerror = integral of |e| dphi
// (mm*rad), averageerror = that over the zone width, maxerror = max |e|, standarddeviation of e
// (mm). feicresult -1 when K1 is not in (0, 1) or the zone is empty, else 0. rrp is not used:
// the clearances are first order in the modification amounts.
IXRITRA_EXPORT void CycloidalWheelReShapeCalculate(double jn, double rp, double zp, double zc, double atr, double rrp, double* cn, double deltarrp, double deltarp, double* feic, double* cumulativeerror, double* averageerror, double* maxerror, double* standarddeviation, double* phiB, double* phiC, int* feicresult)
{
    const double tolerance = 0.01;
    const int samples = 1800;
    double k1 = atr * zp / rp;
    double rcPrime = atr * zc;
    *cn = deltarrp - deltarp;
    *feic = NAN;
    *cumulativeerror = NAN;
    *averageerror = NAN;
    *maxerror = NAN;
    *standarddeviation = NAN;
    *phiB = NAN;
    *phiC = NAN;
    *feicresult = -1;
    if (!(k1 > 0 && k1 < 1) || !(rcPrime > 0))
    {
        return;
    }
    *feic = BacklashAngle(k1, rcPrime, deltarrp, deltarp);
    double step = Pi / samples;
    int first = -1;
    int last = -1;
    for (int j = 1; j < samples; ++j)
    {
        double phi = j * step;
        double gap = NormalClearance(k1, phi, deltarrp, deltarp) - *feic * Arm(k1, rcPrime, phi);
        if (gap <= tolerance)
        {
            if (first < 0)
            {
                first = j;
            }
            last = j;
        }
    }
    if (first < 0)
    {
        return;
    }
    *phiB = first * step;
    *phiC = last * step;
    double integral = 0;
    double sum = 0;
    double sumSquares = 0;
    double largest = 0;
    int count = 0;
    double previous = 0;
    for (int j = first; j <= last; ++j)
    {
        double phi = j * step;
        double error = NormalClearance(k1, phi, deltarrp, deltarp) - jn * Arm(k1, rcPrime, phi);
        if (j > first)
        {
            integral += (std::fabs(error) + std::fabs(previous)) / 2 * step;
        }
        previous = error;
        sum += error;
        sumSquares += error * error;
        largest = std::max(largest, std::fabs(error));
        count++;
    }
    double mean = sum / count;
    *cumulativeerror = integral;
    *averageerror = last > first ? integral / (*phiC - *phiB) : std::fabs(previous);
    *maxerror = largest;
    *standarddeviation = std::sqrt(std::max(0.0, sumSquares / count - mean * mean));
    *feicresult = 0;
}

// Force of pin i (phi = 2 pi i / zp) under the output torque tp (N*mm) on the disc pair: faii the
// pin angle (rad), sigmai its deformation, deltafaii its initial clearance (mm), fi its force (N),
// by the textbook method with modification (SolvePins). astr is the eccentricity; dsp is not used
// (forces do not depend on the pin diameter).
IXRITRA_EXPORT void CycloidalWheelFCalculation(int i, double tp, double astr, double zp, double zc, double rp, double u, double e, double rrp, double b, double dsp, double deltarrp, double deltarp, double* faii, double* sigmai, double* deltafaii, double* fi)
{
    PinForces forces = SolvePins(tp, astr, zp, zc, rp, u, e, rrp, b, deltarrp, deltarp);
    int pins = (int)forces.phi.size();
    int index = ((i % pins) + pins) % pins;
    *faii = 2 * Pi * i / zp;
    *sigmai = forces.deformation[index];
    *deltafaii = forces.clearance[index];
    *fi = forces.force[index];
}

// Geometry and strength of the design under the input torque tin (N*mm): K1, K2; pn = 2 pi a the
// pitch on the pitch circles rp' = a zp, rc' = a zc; rac, rfc the tip and root radii of the
// modified disc (rp + deltarp +- a - rrp - deltarrp); rc = rp zc / zp the base circle radius;
// k the pins on the loaded half (0 < phi < pi); wk their backlash angle (arc minutes, smallest
// gap / arm over those pins); the recommended K1/K2 ranges; phirou0 (degrees) and rou0min (mm)
// where and how small the convex profile's |rho0| is; tout = tin zc; the engaged pins, the
// largest pin force, the largest Hertz stress (SolvePins) and the pin's bending stress and slope
// (rad) of the beam model in PinBending.
IXRITRA_EXPORT void CycloidalWheelGeometricParameter(double tin, double zp, double zc, double atr, double rp, double rrp, double deltarp, double deltarrp, double u, double e, double bc, double dsp, double* k1, double* k2, double* pn, double* rpprime, double* rcprime, double* rac, double* rfc, double* rc, int* k, double* wk, double* k1max, double* k1min, double* k2max, double* k2min, double* phirou0, double* rou0min, double* tout, int* numberofengagementteeths, double* fmax, double* sigmahmax, double* sigmaf, double* thetaofpin)
{
    *k1 = atr * zp / rp;
    *k2 = rp * std::sin(Pi / zp) / rrp;
    *pn = 2 * Pi * atr;
    *rpprime = atr * zp;
    *rcprime = atr * zc;
    *rac = rp + deltarp + atr - rrp - deltarrp;
    *rfc = rp + deltarp - atr - rrp - deltarrp;
    *rc = rp * zc / zp;
    int pins = (int)std::lround(zp);
    int loaded = 0;
    double smallest = HUGE_VAL;
    for (int i = 1; i < pins; ++i)
    {
        double phi = 2 * Pi * i / zp;
        if (phi >= Pi - 1e-12)
        {
            break;
        }
        loaded++;
        smallest = std::min(smallest, NormalClearance(*k1, phi, deltarrp, deltarp) / Arm(*k1, *rcprime, phi));
    }
    *k = loaded;
    *wk = smallest * 180 / Pi * 60;
    K1K2Ranges(zp, k1max, k2max, k1min, k2min);
    double phi0;
    MinimumCurvatureRadius(rp, zp, *k1, &phi0, rou0min);
    *phirou0 = phi0 * 180 / Pi;
    *tout = tin * zc;
    PinForces forces = SolvePins(*tout, atr, zp, zc, rp, u, e, rrp, bc, deltarrp, deltarp);
    *numberofengagementteeths = forces.count;
    *fmax = forces.fmax;
    *sigmahmax = forces.sigmaHMax;
    PinBending(forces.fmax, bc, dsp, e, sigmaf, thetaofpin);
}

// Recommended eccentricity for the output torque tp: the K1 of the recommended range (0.001 steps)
// whose design (trial pin sleeve rrp = rp sin(pi/zp) / K2 with K2 the middle of its recommended
// range, pin diameter 2 dspcoefficient rrp, modification for jn and cn) has the smallest largest
// contact stress while its pin bending stress stays within sigmafp and its profile is not
// undercut; a = K1 rp / zp rounded to 1/accuracy, or to the R20 preferred numbers when accuracy is
// -1. sigmamin is that smallest stress; NaN for both when no K1 gives a design. dsp is not used
// (the pin it belongs to may be that of an earlier gear; the pin is chosen after a), nor sigmahp:
// the smallest stress is taken whether or not it is within it.
IXRITRA_EXPORT double CycloidalWheelAstrCalculation(double dspcoefficient, double zp, double zc, double rp, double jn, double cn, double uw, double e, double bc, double dsp, double tp, int accuracy, double sigmafp, double sigmahp, double* sigmamin)
{
    double k1Max, k2Max, k1Min, k2Min;
    K1K2Ranges(zp, &k1Max, &k2Max, &k1Min, &k2Min);
    double rrp = rp * std::sin(Pi / zp) / ((k2Min + k2Max) / 2);
    double bestA = NAN;
    *sigmamin = NAN;
    for (double k1 = k1Min; k1 <= k1Max + 1e-9; k1 += 0.001)
    {
        double a = k1 * rp / zp;
        double sigmaH, sigmaF;
        TrialStresses(a, zp, zc, rp, rrp, jn, cn, uw, e, bc, 2 * dspcoefficient * rrp, tp, &sigmaH, &sigmaF);
        if (std::isfinite(sigmaH) && sigmaF <= sigmafp && !(sigmaH >= *sigmamin))
        {
            *sigmamin = sigmaH;
            bestA = a;
        }
    }
    if (std::isnan(bestA))
    {
        return NAN;
    }
    return accuracy == -1 ? NearestPreferredNumber(bestA) : RoundTo(bestA, accuracy);
}

// Recommended pin sleeve radius for the output torque tp: the K2 of the recommended range (0.001
// steps) whose rrp = rp sin(pi/zp) / K2, with pin diameter 2 dspcoefficient rrp, has the smallest
// largest contact stress while its pin bending stress stays within sigmafp and its profile is not
// undercut (modification for jn and cn); rrp rounded to 1/accuracy, sigmamin that stress; NaN for
// both when no K2 gives a design. dsp and sigmahp are not used.
IXRITRA_EXPORT double CorrectCycloidalWheelRrpCalculation(double dspcoefficient, double astr, double zp, double zc, double rp, double jn, double cn, double uw, double e, double bc, double dsp, double tp, int accuracy, double sigmafp, double sigmahp, double* sigmamin)
{
    double k1Max, k2Max, k1Min, k2Min;
    K1K2Ranges(zp, &k1Max, &k2Max, &k1Min, &k2Min);
    double bestRrp = NAN;
    *sigmamin = NAN;
    for (double k2 = k2Min; k2 <= k2Max + 1e-9; k2 += 0.001)
    {
        double rrp = rp * std::sin(Pi / zp) / k2;
        double sigmaH, sigmaF;
        TrialStresses(astr, zp, zc, rp, rrp, jn, cn, uw, e, bc, 2 * dspcoefficient * rrp, tp, &sigmaH, &sigmaF);
        if (std::isfinite(sigmaH) && sigmaF <= sigmafp && !(sigmaH >= *sigmamin))
        {
            *sigmamin = sigmaH;
            bestRrp = rrp;
        }
    }
    return std::isnan(bestRrp) ? NAN : RoundTo(bestRrp, accuracy);
}

// Recommended output (W) mechanism for the output torque tp: bearing bore d1 = 0.9 rp rounded to
// whole mm, assembly clearance deltadw = IT5 of the hole circle, the rest as SizeOutputMechanism
// (zw, Dw, hole dw, sleeve drw, pin dsw). u, e and rp enter only through d1.
IXRITRA_EXPORT void CycloidalWheelWStructureParameterCalculation(double dswcoefficient, double tp, double u, double e, double bc, double sigmawp, double rp, double rfc, double atr, int* zw, double* d1, double* bigdw, double* deltadw, double* dw, double* drw, double* dsw)
{
    *d1 = std::round(0.9 * rp);
    *deltadw = AssemblyClearance(rfc + *d1 / 2);
    SizeOutputMechanism(dswcoefficient, tp, bc, sigmawp, rfc, atr, *deltadw, *d1, bigdw, dw, drw, dsw, zw);
}

// Output mechanism for a given bearing bore d1 and assembly clearance deltadw
// (SizeOutputMechanism); returns the output pins' bending stress (MPa). uw, e and rp are not used.
IXRITRA_EXPORT double CycloidalWheelWStructurePinStress(double dswcoefficient, double tp, double uw, double e, double bc, double sigmawp, double rp, double rfc, double atr, double deltadw, double d1, double* bigdw, double* dw, double* drw, double* dsw, int* zw)
{
    return SizeOutputMechanism(dswcoefficient, tp, bc, sigmawp, rfc, atr, deltadw, d1, bigdw, dw, drw, dsw, zw);
}

// Check of the output mechanism under the output torque tp: engaged pins (count, first m and last
// n index), the force qmax of a pin at 90 degrees (SolveOutputPins), the webs
// delta1 = (Dw - d1 - dw) / 2 between the holes and the bearing bore and delta2 = Dw sin(pi/zw) - dw
// between holes, and the pins' bending stress sigmaw = qmax 1.5 bc / (0.1 dsw^3).
IXRITRA_EXPORT void CycloidalWheelWStructureGeometricParameter(double tp, double d1, double dw, double bigdw, int zw, double drw, double u, double e, double bc, double atr, double dsw, double deltadw, int* numberofengagementteeths, int* m, int* n, double* qmax, double* delta1, double* delta2, double* sigmaw)
{
    OutputPinForces forces = SolveOutputPins(tp, bigdw, zw, drw, u, e, bc, atr, deltadw);
    *numberofengagementteeths = forces.count;
    *m = forces.first;
    *n = forces.last;
    *qmax = forces.qmax;
    *delta1 = (bigdw - d1 - dw) / 2;
    *delta2 = bigdw * std::sin(Pi / zw) - dw;
    *sigmaw = OutputPinBendingStress(forces.qmax, bc, dsw);
}

// Force of output pin i (alpha = 2 pi i / zw) when a pin at 90 degrees carries qmax: alphai (rad),
// deltawi its radial clearance deltadw / 2, sigmai its deformation (wmax + deltadw / 2) sin(alpha)
// and qi its force qmax (deformation - clearance) / wmax (0 when negative), wmax the contact
// approach of qmax of the sleeve drw in the hole drw + 2 a + deltadw. bigdw and dsw are not used.
IXRITRA_EXPORT void CycloidalWheelQCalculation(int i, double zw, double u, double e, double qmax, double drw, double bigdw, double bc, double atr, double dsw, double deltadw, double* alphai, double* deltawi, double* sigmai, double* qi)
{
    double clearance = deltadw / 2;
    double wmax = OutputPinApproach(qmax, bc, drw, drw + 2 * atr + deltadw, u, e);
    *alphai = 2 * Pi * i / zw;
    *deltawi = clearance;
    *sigmai = std::max(0.0, (wmax + clearance) * std::sin(*alphai));
    *qi = std::max(0.0, qmax * (*sigmai - clearance) / wmax);
}
