// Forces in the mesh of a bevel gear pair (ISO 10300 / the Gleason force formulas), for the bevel
// gear force analysis pane.
#include <cmath>

#include "export.h"

namespace
{
    const double Pi = 3.14159265358979323846;
}

// Axial and radial forces on the driving gear 1 (z1 teeth, torque t in N*m) and the driven gear 2
// at the mean point of the face, in N. me is the outer transverse module, b the face width (mm),
// an the normal pressure angle, bety the mean spiral angle and eps the shaft angle, in degrees.
// direction is the hand of spiral of gear 1 (0 left, 1 right; LeftRight) and rotordirection its
// direction of rotation seen from its back (0 clockwise, 1 anticlockwise; ClockwiseAnticlockwise).
// Pitch cones: tan(delta1) = sin(eps)/(z2/z1 + cos(eps)), delta2 = eps - delta1; outer cone
// distance Re = me*z1/(2*sin(delta1)), mean pitch diameter dm1 = me*z1*(1 - b/(2*Re)), tangential
// force Ft = 2000*t/dm1. With s = +1 for a left-hand gear 1 turning clockwise or a right-hand one
// turning anticlockwise (its spiral then pushes it away from the apex) and -1 otherwise:
//   fx1 = Ft/cos(bety)*(tan(an)*sin(delta1) + s*sin(bety)*cos(delta1))
//   fr1 = Ft/cos(bety)*(tan(an)*cos(delta1) - s*sin(bety)*sin(delta1))
// and gear 2, of the opposite hand and driven, takes the reaction:
//   fx2 = Ft/cos(bety)*(tan(an)*sin(delta2) - s*sin(bety)*cos(delta2))
//   fr2 = Ft/cos(bety)*(tan(an)*cos(delta2) + s*sin(bety)*sin(delta2))
// (at eps = 90 degrees fx2 = fr1 and fr2 = fx1). Axial forces are positive away from the cone
// apex, radial forces positive away from the mating gear (separating). A pair without two
// positive pitch cones, or with the face reaching the apex (b >= Re), gives NaN.
IXRITRA_EXPORT void CalculatBevelGearForce(int z1, int z2, double me, double an, double bety, double t, double b, double eps, int direction, int rotordirection, double* fr1, double* fr2, double* fx1, double* fx2)
{
    double alpha = an * Pi / 180;
    double beta = bety * Pi / 180;
    double sigma = eps * Pi / 180;
    double delta1 = std::atan2(std::sin(sigma), (double)z2 / z1 + std::cos(sigma));
    double delta2 = sigma - delta1;
    double re = me * z1 / (2 * std::sin(delta1));
    if (!(delta1 > 0 && delta2 > 0 && b < re))
    {
        *fr1 = *fr2 = *fx1 = *fx2 = NAN;
        return;
    }

    double dm1 = me * z1 * (1 - b / (2 * re));
    double forceFactor = 2000 * t / dm1 / std::cos(beta);
    double s = direction == rotordirection ? 1.0 : -1.0;
    double tanAlpha = std::tan(alpha);
    double sinBeta = std::sin(beta);
    *fx1 = forceFactor * (tanAlpha * std::sin(delta1) + s * sinBeta * std::cos(delta1));
    *fr1 = forceFactor * (tanAlpha * std::cos(delta1) - s * sinBeta * std::sin(delta1));
    *fx2 = forceFactor * (tanAlpha * std::sin(delta2) - s * sinBeta * std::cos(delta2));
    *fr2 = forceFactor * (tanAlpha * std::cos(delta2) + s * sinBeta * std::sin(delta2));
}
