/*
 * One candidate row of the tooth-number dialog. UseTeethNumber in the pane model copies its values
 * into the main parameters.
 */
namespace Ixritra.Client.ZiWormWithHelicalGear.CalculateTeethNumber
{
    #region 命名空间

    using System.Reflection;

    #endregion

    /// <summary>
    /// 计算涡轮齿数对话框输出参数
    /// </summary>
    [Obfuscation]
    public sealed class CalculateTeethNumberDialogOutputParameters
    {
        #region 属性

        /// <summary>
        /// The dialog model fills this with 20.0 for every row.
        /// </summary>
        public double AlphaN { get; set; }

        /// <summary>
        /// Holds the row's centre distance aPrime; UseTeethNumber copies it into APrime.
        /// </summary>
        public double B { get; set; }

        public double Beta { get; set; }

        public double Mn { get; set; }

        public double Mx { get; set; }

        public int Z1 { get; set; }

        public int Z2 { get; set; }

        /// <summary>
        /// 变位系数
        /// </summary>
        public double X2 { get; set; }

        /// <summary>
        /// 蜗杆分度圆直径
        /// </summary>
        public double D1 { get; set; }

        /// <summary>
        /// 直齿轮对应的蜗杆齿形角
        /// </summary>
        public double AlphaX { get; set; }

        #endregion
    }
}
