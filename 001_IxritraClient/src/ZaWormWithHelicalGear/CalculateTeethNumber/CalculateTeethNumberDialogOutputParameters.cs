namespace Ixritra.Client.ZaWormWithHelicalGear.CalculateTeethNumber
{
    /// <summary>
    /// 输出参数视图模型
    /// </summary>
    [System.Reflection.Obfuscation]
    public sealed class CalculateTeethNumberDialogOutputParameters
    {
        /// <summary>
        /// 法面刀具齿形角，单位度
        /// </summary>
        public double AlphaN { get; set; }

        /// <summary>
        /// 中心距,单位：毫米
        /// </summary>
        public double B { get; set; }

        /// <summary>
        /// 螺旋角，单位：度
        /// </summary>
        public double Beta { get; set; }

        /// <summary>
        /// 法面模数，单位：毫米
        /// </summary>
        public double Mn { get; set; }

        /// <summary>
        /// 轴面模数，单位：毫米
        /// </summary>
        public double Mx { get; set; }

        /// <summary>
        /// 蜗杆齿数
        /// </summary>
        public int Z1 { get; set; }

        /// <summary>
        /// 蜗轮齿数
        /// </summary>
        public int Z2 { get; set; }

        /// <summary>
        /// 变位系数
        /// </summary>
        public double X2 { get; set; }

        /// <summary>
        /// 蜗杆分度圆直径,单位：毫米
        /// </summary>
        public double D1 { get; set; }

        /// <summary>
        /// 压力角，单位：度
        /// </summary>
        public double AlphaX { get; set; }
    }
}
