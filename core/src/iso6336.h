// Factors of the load capacity calculation (ISO 6336 method B, as GB/T 3480) that the external
// pairs (external.cpp) and the NGW trains (ngw.cpp) share.
#pragma once

#include <algorithm>
#include <cmath>

namespace iso6336
{
    // Linear interpolation in log-log scale between points (n, value) sorted by n; constant
    // outside them.
    inline double LogLog(double n, const double* ns, const double* values, int count)
    {
        if (!(n > ns[0]))
        {
            return values[0];
        }
        for (int i = 1; i < count; i++)
        {
            if (n <= ns[i])
            {
                double t = std::log(n / ns[i - 1]) / std::log(ns[i] / ns[i - 1]);
                return std::exp(std::log(values[i - 1]) + t * std::log(values[i] / values[i - 1]));
            }
        }
        return values[count - 1];
    }
    // Life factor for contact stress ZNT (ISO 6336-2 figure 4) of the ZntOptions material group at
    // nl load cycles: 1 St, V, GGG, GTS, Eh, IF with some pitting allowed; 2 the same without
    // pitting; 3 GG, GGG (ferr.), NT, NV (nitr.); 4 NV (nitrocarb.).
    inline double ContactLifeFactor(int group, double nl)
    {
        static const double n1[] = { 6e5, 1e7, 1e9, 1e10 };
        static const double v1[] = { 1.6, 1.3, 1.0, 0.85 };
        static const double n2[] = { 1e5, 5e7, 1e10 };
        static const double v2[] = { 1.6, 1.0, 0.85 };
        static const double n3[] = { 1e5, 2e6, 1e10 };
        static const double v3[] = { 1.3, 1.0, 0.85 };
        static const double v4[] = { 1.1, 1.0, 0.85 };
        switch (group)
        {
            case 1:
                return LogLog(nl, n1, v1, 4);
            case 2:
                return LogLog(nl, n2, v2, 3);
            case 3:
                return LogLog(nl, n3, v3, 3);
            default:
                return LogLog(nl, n3, v4, 3);
        }
    }
    // Life factor for tooth root stress YNT (ISO 6336-3 figure 1) of the YntOptions group: 1 V,
    // GGG (perl., bain.), GTS; 2 Eh, IF (root); 3 St, NT, NV (nitr.), GG, GGG (ferr.); 4 NV
    // (nitrocarb.).
    inline double BendingLifeFactor(int group, double nl)
    {
        static const double n1[] = { 1e4, 3e6, 1e10 };
        static const double v1[] = { 2.5, 1.0, 0.85 };
        static const double n2[] = { 1e3, 3e6, 1e10 };
        static const double v3[] = { 1.6, 1.0, 0.85 };
        static const double v4[] = { 1.1, 1.0, 0.85 };
        switch (group)
        {
            case 1:
                return LogLog(nl, n1, v1, 3);
            case 2:
                return LogLog(nl, n2, v1, 3);
            case 3:
                return LogLog(nl, n2, v3, 3);
            default:
                return LogLog(nl, n2, v4, 3);
        }
    }
    // Running-in allowances of the YaOptions material class (ISO 6336-1 8.3.5 and 7.5.3): 1, 2, 3
    // structural and through-hardened steel, pearlitic nodular iron; 4, 5 grey and ferritic
    // nodular iron; 6, 7 case-hardened, nitrided or carbonitrided steel. fpb and Fbx in um, v in
    // m/s.
    inline double ProfileRunningIn(int material, double sigmaHlim, double fpb, double v)
    {
        if (material >= 6)
        {
            return std::min(0.075 * fpb, 3.0);
        }
        if (material >= 4)
        {
            double y = 0.275 * fpb;
            return v <= 5 ? y : std::min(y, v <= 10 ? 22.0 : 11.0);
        }
        double y = 160 / sigmaHlim * fpb;
        return v <= 5 ? y : std::min(y, (v <= 10 ? 12800 : 6400) / sigmaHlim);
    }
    inline double HelixRunningIn(int material, double sigmaHlim, double fbx, double v)
    {
        if (material >= 6)
        {
            return std::min(0.15 * fbx, 6.0);
        }
        if (material >= 4)
        {
            double y = 0.55 * fbx;
            return v <= 5 ? y : std::min(y, v <= 10 ? 45.0 : 22.0);
        }
        double y = 320 / sigmaHlim * fbx;
        return v <= 5 ? y : std::min(y, (v <= 10 ? 25600 : 12800) / sigmaHlim);
    }
    // Slip-layer thickness rho' (mm) of the relative notch sensitivity YdeltaRelT (ISO 6336-3
    // method B) for the YDeltaRelTOptions group: 1 St, by the yield point sigmas (300 to 400 MPa);
    // 2 V, GGG (perl., bain.), GTS, by the proof stress sigma02 (500 to 1000 MPa); 3 Eh, IF (root);
    // 4 NT, NV (nitr.); 5 GG, GGG (ferr.).
    inline double SlipLayer(int group, double sigmas, double sigma02)
    {
        switch (group)
        {
            case 1:
            {
                static const double s[] = { 300, 400 };
                static const double r[] = { 0.0833, 0.0445 };
                double t = std::max(0.0, std::min(1.0, (sigmas - s[0]) / (s[1] - s[0])));
                return r[0] + t * (r[1] - r[0]);
            }
            case 2:
            {
                static const double s[] = { 500, 600, 800, 1000 };
                static const double r[] = { 0.0281, 0.0194, 0.0064, 0.0014 };
                if (sigma02 <= s[0])
                {
                    return r[0];
                }
                for (int i = 1; i < 4; i++)
                {
                    if (sigma02 <= s[i])
                    {
                        return r[i - 1] + (sigma02 - s[i - 1]) / (s[i] - s[i - 1]) * (r[i] - r[i - 1]);
                    }
                }
                return r[3];
            }
            case 3:
                return 0.0030;
            case 4:
                return 0.1005;
            default:
                return 0.3124;
        }
    }
    // Static relative notch sensitivity (ISO 6336-3 method B) of the same groups: 0.44*YS + 0.12 (St),
    // 0.20*YS + 0.60 (V, GGG, GTS), 0.075*YS + 0.85 (Eh, IF), 1.0 (NT, NV, GG).
    inline double StaticNotchSensitivity(int group, double ys)
    {
        switch (group)
        {
            case 1:
                return 0.44 * ys + 0.12;
            case 2:
                return 0.20 * ys + 0.60;
            case 3:
                return 0.075 * ys + 0.85;
            default:
                return 1.0;
        }
    }
    // Relative surface factor YRrelT (ISO 6336-3 method B) of the YRrelTOptions group at the root
    // roughness Rz = 6*Ra: 1 V, GGG (perl., bain.), Eh, IF; 2 St; 3 GG, GGG (ferr.), NT, NV.
    inline double RelativeSurfaceFactor(int group, double ra)
    {
        double rz = 6 * ra;
        switch (group)
        {
            case 1:
                return rz < 1 ? 1.120 : 1.674 - 0.529 * std::pow(rz + 1, 0.1);
            case 2:
                return rz < 1 ? 1.070 : 5.306 - 4.203 * std::pow(rz + 1, 0.01);
            default:
                return rz < 1 ? 1.025 : 4.299 - 3.259 * std::pow(rz + 1, 0.0058);
        }
    }
    // Size factor for tooth root stress YX (ISO 6336-3) of the YxOptions group: 1 St, V, GGG, GTS;
    // 2 Eh, IF, NT, NV; 3 GG, GGG (ferr.).
    inline double BendingSizeFactor(int group, double mn)
    {
        switch (group)
        {
            case 1:
                return mn <= 5 ? 1.0 : std::max(0.85, 1.03 - 0.006 * mn);
            case 2:
                return mn <= 5 ? 1.0 : std::max(0.8, 1.05 - 0.01 * mn);
            default:
                return mn <= 5 ? 1.0 : std::max(0.7, 1.075 - 0.015 * mn);
        }
    }
    // Size factor for contact stress ZX (ISO 6336-2) of the ZxOptions group: 1 structural and
    // through-hardened steel 1.0; 2 nitrided 1.08 - 0.011*mn (0.75 to 1); 3 case or surface
    // hardened 1.05 - 0.005*mn (0.9 to 1).
    inline double ContactSizeFactor(int group, double mn)
    {
        switch (group)
        {
            case 2:
                return std::min(1.0, std::max(0.75, 1.08 - 0.011 * mn));
            case 3:
                return std::min(1.0, std::max(0.9, 1.05 - 0.005 * mn));
            default:
                return 1.0;
        }
    }
    // Lubricant, velocity and roughness factors ZL*ZV*ZR (ISO 6336-2 method B) for the material's
    // sigmaHlim, oil viscosity nu40 (mm^2/s), pitch line velocity v (m/s), the mean roughness
    // Rz = 6*Ra of both flanks and the relative radius of curvature rhoRed (mm).
    inline double LubricationFactors(double sigmaHlim, double nu40, double v, double ra1, double ra2, double rhoRed)
    {
        double czl = sigmaHlim < 850 ? 0.83 : (sigmaHlim > 1200 ? 0.91 : sigmaHlim / 4375 + 0.6357);
        double zl = czl + 4 * (1 - czl) / std::pow(1.2 + 134 / nu40, 2);
        double czv = czl + 0.02;
        double zv = czv + 2 * (1 - czv) / std::sqrt(0.8 + 32 / v);
        double rz10 = 0.5 * (6 * ra1 + 6 * ra2) * std::cbrt(10 / rhoRed);
        double czr = sigmaHlim < 850 ? 0.15 : (sigmaHlim > 1200 ? 0.08 : 0.32 - 0.0002 * sigmaHlim);
        double zr = std::pow(3 / rz10, czr);
        return zl * zv * zr;
    }
}
