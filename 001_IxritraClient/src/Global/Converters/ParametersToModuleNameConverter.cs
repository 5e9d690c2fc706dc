using System;
using System.Globalization;
using System.Windows.Data;
using Ixritra.Client.Global.Models;
using Ixritra.Shared.NetStandard.Enumerations;

namespace Ixritra.Client.Global.Converters
{
    public class ParametersToModuleNameConverter : IValueConverter
    {
        /// <summary>
        /// Names the design module for a parameters instance. Types not listed, and null, give
        /// null.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                // The order of the cases matters only if one parameters type derives from another,
                // because the first match wins.
                case SingleCylindricalGearParameters _:
                    return ModuleNames.单级圆柱齿轮减速器设计方案;
                case ExternalCylindricalGearParameters _:
                    return ModuleNames.二级外啮合齿轮减速器初步设计;
                case NgwPlanetaryGearTrainParameters _:
                    return ModuleNames.NGW行星齿轮初步传动设计;
                case StraightBevelGearParameters _:
                    return ModuleNames.直齿圆锥齿轮设计及几何参数计算;
                case HelicalBevelGearParameters _:
                    return ModuleNames.弧齿锥齿轮设计及几何参数计算;
                case GleasonSpiralBevelGearParameters _:
                    return ModuleNames.格里高利制弧齿锥齿轮设计及几何参数计算;
                case EqualPitchBevelGearParameters _:
                    return ModuleNames.等顶隙收缩齿弧齿锥齿轮设计及几何参数计算;
                case OneToothDifferenceCycloidalGearParameters _:
                    return ModuleNames.微型少齿差行星齿轮初步设计;
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Used only one way; binding back throws.
            throw new NotImplementedException();
        }
    }
}
