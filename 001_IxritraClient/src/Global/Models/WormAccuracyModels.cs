using System;
using System.Reflection;
using Ixritra.Client.Global.Enumerations;

namespace Ixritra.Client.Global.Models.WormAccuracyModels
{
    /// <summary>
    /// One row of a GB/T 10089 table: the permitted value in µm for each accuracy grade, one
    /// column per grade (Q1 to Q12). A grade the standard gives no value for is null. A row
    /// covers inputs with Min &lt; x &lt;= Max.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public abstract class WormGradeValues
    {
        public int Id { get; set; }

        public double? Q1 { get; set; }

        public double? Q2 { get; set; }

        public double? Q3 { get; set; }

        public double? Q4 { get; set; }

        public double? Q5 { get; set; }

        public double? Q6 { get; set; }

        public double? Q7 { get; set; }

        public double? Q8 { get; set; }

        public double? Q9 { get; set; }

        public double? Q10 { get; set; }

        public double? Q11 { get; set; }

        public double? Q12 { get; set; }

        public double? GetQValue(WormAccuracyGrades grade)
        {
            switch (grade)
            {
                case WormAccuracyGrades.Q1:
                    return Q1;
                case WormAccuracyGrades.Q2:
                    return Q2;
                case WormAccuracyGrades.Q3:
                    return Q3;
                case WormAccuracyGrades.Q4:
                    return Q4;
                case WormAccuracyGrades.Q5:
                    return Q5;
                case WormAccuracyGrades.Q6:
                    return Q6;
                case WormAccuracyGrades.Q7:
                    return Q7;
                case WormAccuracyGrades.Q8:
                    return Q8;
                case WormAccuracyGrades.Q9:
                    return Q9;
                case WormAccuracyGrades.Q10:
                    return Q10;
                case WormAccuracyGrades.Q11:
                    return Q11;
                case WormAccuracyGrades.Q12:
                    return Q12;
                default:
                    throw new ArgumentOutOfRangeException(nameof(grade), grade, null);
            }
        }
    }

    /// <summary> 蜗杆齿形公差ff1, 按轴向模数分段 </summary>
    [Obfuscation(Exclude = true)]
    public class Ff1 : WormGradeValues
    {
        public double Min_mx { get; set; }

        public double Max_mx { get; set; }
    }

    /// <summary> 蜗杆螺旋线公差fhL, 按轴向模数分段 </summary>
    [Obfuscation(Exclude = true)]
    public class FhL : WormGradeValues
    {
        public double Min_mx { get; set; }

        public double Max_mx { get; set; }
    }

    /// <summary> 蜗杆轴向齿距极限偏差fpx, 按轴向模数分段 </summary>
    [Obfuscation(Exclude = true)]
    public class Fpx : WormGradeValues
    {
        public double Min_mx { get; set; }

        public double Max_mx { get; set; }
    }

    /// <summary> 蜗杆齿槽径向跳动公差fr, 按轴向模数和分度圆直径分段 </summary>
    [Obfuscation(Exclude = true)]
    public class Fr : WormGradeValues
    {
        public double Min_mx { get; set; }

        public double Max_mx { get; set; }

        public double Min_d { get; set; }

        public double Max_d { get; set; }
    }
}
