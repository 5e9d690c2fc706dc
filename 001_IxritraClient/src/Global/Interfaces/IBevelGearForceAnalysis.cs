/*
 * Bevel gear force analysis contract. Geometry, helix hand, rotation sense, shaft angle, torque
 * and tooth counts sit beside the radial and axial forces of the driving and driven gears.
 */
using System.Reflection;
using Ixritra.Client.Global.Enumerations;

namespace Ixritra.Client.Global.Interfaces
{
    /// <summary>
    /// GearCategory is the only get-only member, so implementers decide it while callers can assign
    /// every other property.
    /// </summary>
    [Obfuscation]
    public interface IBevelGearForceAnalysis
    {
        //啮合中点处法向压力角
        double AlphaN { get; set; }

        //齿宽
        double B { get; set; }

        //中点螺旋角
        double BetaM { get; set; }

        //齿向
        LeftRight Direction1 { get; set; }

        //轴角
        double ShaftAngle { get; set; }

        //主动齿轮径向力
        double Fr1 { get; set; }

        //从动齿轮径向力
        double Fr2 { get; set; }

        //主动齿轮轴向力
        double Fx1 { get; set; }

        //从动齿轮轴向力
        double Fx2 { get; set; }

        //锥齿轮种类
        BevelGearCategories GearCategory { get; }

        //当量齿宽中点分度圆直径
        double Me { get; set; }

        //旋向
        ClockwiseAnticlockwise RotationDirection1 { get; set; }

        //主动齿轮传递最大扭矩
        double T { get; set; }

        //主动轮齿数
        int Z1 { get; set; }

        //从动轮齿数
        int Z2 { get; set; }
    }
}
