// Shared helpers: rounding of calculated values and rotation of points for the 3D models.
#include <cmath>

#include "export.h"

namespace
{
    // Multiplier of the global calculation accuracy, 10^decimals. 10000 (four decimals) is the
    // CalculationAccuracy._4 default of ApplicationSettings and holds until SetCalculationAccuracy.
    int currentCalculationAccuracy = 10000;

    // Rounds data to a step of 1/multiplier, with halves going up (towards +infinity):
    // 0.25 at 10 gives 0.3, -0.25 at 10 gives -0.2.
    double RoundHalfUp(double data, double multiplier)
    {
        double scaled = data * multiplier;
        double result = std::floor(scaled);
        if (scaled - result >= 0.5)
        {
            result += 1;
        }
        return result / multiplier;
    }
}

// Global calculation accuracy: the value of the CalculationAccuracy enum, 10^decimals
// (10 = 0.0 up to 1000000 = 0.000000). Later CalculationAccuracyFunction calls round to it.
IXRITRA_EXPORT void SetCalculationAccuracy(int calculationAccuracy)
{
    currentCalculationAccuracy = calculationAccuracy;
}

// Rounding to the global calculation accuracy, half up: at 1000, 1.23456 gives 1.235.
IXRITRA_EXPORT double CalculationAccuracyFunction(double data)
{
    return RoundHalfUp(data, currentCalculationAccuracy);
}

// Rounding to a given number of decimals, half up: 3.14159 at 2 gives 3.14.
IXRITRA_EXPORT double ReservedSignificantDigits(double data, double significantdigits)
{
    return RoundHalfUp(data, std::pow(10.0, significantdigits));
}

// Rounding to a display accuracy given as a multiplier, half up: the OTDCG_*_CalculationAccuracy
// values 1, 10, 100 keep 0, 1, 2 decimals, so 7.25 at 10 gives 7.3.
IXRITRA_EXPORT double ValueDisplayAccuracy(double data, int significantdigits)
{
    return RoundHalfUp(data, significantdigits);
}

// Rotation of the point (x, y, z) about a coordinate axis through the origin (xyz 1 = x, 2 = y,
// 3 = z) by angle in radians, right-handed: positive turns counterclockwise seen from the positive
// axis, so (1, 0, 0) by pi/2 about z gives (0, 1, 0). Another axis number gives NaN.
IXRITRA_EXPORT void Matrixrotation(double x, double y, double z, int xyz, double angle, double* x1, double* y1, double* z1)
{
    double c = std::cos(angle);
    double s = std::sin(angle);
    switch (xyz)
    {
        case 1:
            *x1 = x;
            *y1 = y * c - z * s;
            *z1 = y * s + z * c;
            break;
        case 2:
            *x1 = x * c + z * s;
            *y1 = y;
            *z1 = -x * s + z * c;
            break;
        case 3:
            *x1 = x * c - y * s;
            *y1 = x * s + y * c;
            *z1 = z;
            break;
        default:
            *x1 = NAN;
            *y1 = NAN;
            *z1 = NAN;
            break;
    }
}
