/*
 * Row types for gear accuracy tables: one abstract base holds an Id and the thirteen grade
 * columns, and each subclass adds the two ranges that pick a row. A caller finds the row whose
 * ranges contain its inputs, then calls GetQValue with the wanted grade to read one cell. All
 * members are public get/set properties, so rows can be filled by assignment.
 */
using System;
using System.Reflection;
using Ixritra.Client.Global.Enumerations;

namespace Ixritra.Client.Global.Models.AccuracyModels
{
    /// <summary>
    /// One row of an ISO 1328-1:1995 table: the permitted value in µm for each accuracy grade,
    /// one column per grade (Q0 to Q12). A row covers inputs with Min &lt; x &lt;= Max.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public abstract class CylindricalGearGradeValues
    {
        /// <summary>
        /// Row key only. GetQValue never reads it, so the range bounds, not Id, decide which row
        /// applies.
        /// </summary>
        public int Id { get; set; }

        public double Q0 { get; set; }

        public double Q1 { get; set; }

        public double Q2 { get; set; }

        public double Q3 { get; set; }

        public double Q4 { get; set; }

        public double Q5 { get; set; }

        public double Q6 { get; set; }

        public double Q7 { get; set; }

        public double Q8 { get; set; }

        public double Q9 { get; set; }

        public double Q10 { get; set; }

        public double Q11 { get; set; }

        public double Q12 { get; set; }

        /// <summary>
        /// Maps a grade to its column, with one case per grade; for example, Q7 returns the Q7
        /// property. An integer cast to the enum that names no grade hits the default and throws
        /// ArgumentOutOfRangeException, so a caller gets an error rather than a silent 0.
        /// </summary>
        public double GetQValue(CylindricalGearAccuracyGrades grade)
        {
            switch (grade)
            {
                case CylindricalGearAccuracyGrades.Q0:
                    return Q0;
                case CylindricalGearAccuracyGrades.Q1:
                    return Q1;
                case CylindricalGearAccuracyGrades.Q2:
                    return Q2;
                case CylindricalGearAccuracyGrades.Q3:
                    return Q3;
                case CylindricalGearAccuracyGrades.Q4:
                    return Q4;
                case CylindricalGearAccuracyGrades.Q5:
                    return Q5;
                case CylindricalGearAccuracyGrades.Q6:
                    return Q6;
                case CylindricalGearAccuracyGrades.Q7:
                    return Q7;
                case CylindricalGearAccuracyGrades.Q8:
                    return Q8;
                case CylindricalGearAccuracyGrades.Q9:
                    return Q9;
                case CylindricalGearAccuracyGrades.Q10:
                    return Q10;
                case CylindricalGearAccuracyGrades.Q11:
                    return Q11;
                case CylindricalGearAccuracyGrades.Q12:
                    return Q12;
                default:
                    throw new ArgumentOutOfRangeException(nameof(grade), grade, null);
            }
        }
    }

    /// <summary> 齿廓总偏差Fα, 按参考圆直径和法向模数分段 </summary>
    [Obfuscation(Exclude = true)]
    public class Fa : CylindricalGearGradeValues
    {
        /// <summary>
        /// A row applies only when the inputs fall inside both the d range and the mn range, so a
        /// lookup needs both values.
        /// </summary>
        public double Min_d { get; set; }

        public double Max_d { get; set; }

        public double Min_mn { get; set; }

        public double Max_mn { get; set; }
    }

    /// <summary> 螺旋线总偏差Fβ, 按参考圆直径和齿宽分段 </summary>
    [Obfuscation(Exclude = true)]
    public class Fb : CylindricalGearGradeValues
    {
        /// <summary>
        /// Fb differs from the other tables: its second range is on b instead of mn, so a lookup
        /// over d and mn does not fit this table.
        /// </summary>
        public double Min_d { get; set; }

        public double Max_d { get; set; }

        public double Min_b { get; set; }

        public double Max_b { get; set; }
    }

    /// <summary> 齿廓形状偏差ffα, 按参考圆直径和法向模数分段 </summary>
    [Obfuscation(Exclude = true)]
    public class Ffa : CylindricalGearGradeValues
    {
        /// <summary>
        /// Same d and mn bounds as Fa; each table still has its own row type, so rows of different
        /// tables cannot be mixed up.
        /// </summary>
        public double Min_d { get; set; }

        public double Max_d { get; set; }

        public double Min_mn { get; set; }

        public double Max_mn { get; set; }
    }

    /// <summary> 齿距累积总偏差Fp, 按参考圆直径和法向模数分段 </summary>
    [Obfuscation(Exclude = true)]
    public class Fp : CylindricalGearGradeValues
    {
        public double Min_d { get; set; }

        public double Max_d { get; set; }

        public double Min_mn { get; set; }

        public double Max_mn { get; set; }
    }

    /// <summary> 单个齿距偏差fpt, 按参考圆直径和法向模数分段 </summary>
    [Obfuscation(Exclude = true)]
    public class Fpt : CylindricalGearGradeValues
    {
        public double Min_d { get; set; }

        public double Max_d { get; set; }

        public double Min_mn { get; set; }

        public double Max_mn { get; set; }
    }

    /// <summary> 径向跳动公差Fr, 按参考圆直径和法向模数分段 </summary>
    [Obfuscation(Exclude = true)]
    public class Fr : CylindricalGearGradeValues
    {
        /// <summary>
        /// Fr uses the same d and mn pair as Fa, Ffa, Fp and Fpt.
        /// </summary>
        public double Min_d { get; set; }

        public double Max_d { get; set; }

        public double Min_mn { get; set; }

        public double Max_mn { get; set; }
    }
}
