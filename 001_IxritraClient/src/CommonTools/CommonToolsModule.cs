/*
 * Declares the common-tools module: a fixed group name plus a list of eight pane descriptions.
 * Each description pairs a view type with its view-model type and adds a display name, a title and
 * an icon path. The list is built once in the constructor and exposed through the read-only Panes
 * property, so its contents are fixed for the life of the instance. Only the bevel gear force
 * analysis entry sets ModelTypesCanHandle, which names four bevel gear parameter types, and only
 * that entry uses the Weight icon instead of the Tool icon.
 */
using System.Collections.Generic;
using System.Reflection;
using Ixritra.Client.CommonTools.BaseTangentLengthConversion;
using Ixritra.Client.CommonTools.BevelGearForceAnalysis;
using Ixritra.Client.CommonTools.CalculateGearParametersByModificationCoefficients;
using Ixritra.Client.CommonTools.ConvertBaseTangentLengthToMeasurementsWithPins;
using Ixritra.Client.CommonTools.ConvertMeasurementsWithPinsToBaseTangentLength;
using Ixritra.Client.CommonTools.CylindricalGearParametersConverter;
using Ixritra.Client.CommonTools.MeasurementsWithPinsConversion;
using Ixritra.Client.CommonTools.ZiWormParametersConverter;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.CommonTools
{
    /// <summary>
    /// Implements IModule by data alone; it has no behaviour beyond returning Name and the pane
    /// list built in the constructor.
    /// </summary>
    public class CommonToolsModule : IModule
    {
        /// <inheritdoc />
        public CommonToolsModule()
        {
            // Entries appear in list order. A new tool is added by appending another
            // PaneDescription whose ViewType and ViewModelType belong to the same tool.
            Panes = new List<PaneDescription>
            {
                new PaneDescription
                {
                    // In every entry Name and Title hold the same string.
                    Name = "圆柱齿轮参数换算工具",
                    Title = "圆柱齿轮参数换算工具",
                    ViewType = typeof(CylindricalGearParametersConverterPane),
                    ViewModelType = typeof(CylindricalGearParametersConverterPaneViewModel),
                    IconSource = "/Resources/Icons/Tool.png"
                },
                new PaneDescription
                {
                    Name = "已知变位系数算齿轮参数",
                    Title = "已知变位系数算齿轮参数",
                    ViewType = typeof(CalculateGearParametersByModificationCoefficientsPane),
                    ViewModelType = typeof(CalculateGearParametersByModificationCoefficientsPaneViewModel),
                    IconSource = "/Resources/Icons/Tool.png"
                },
                new PaneDescription
                {
                    Name = "不同跨齿数公法线换算",
                    Title = "不同跨齿数公法线换算",
                    ViewType = typeof(BaseTangentLengthConversionPane),
                    ViewModelType = typeof(BaseTangentLengthConversionPaneViewModel),
                    IconSource = "/Resources/Icons/Tool.png"
                },
                new PaneDescription
                {
                    Name = "已知公法线换算跨棒距",
                    Title = "已知公法线换算跨棒距",
                    ViewType = typeof(ConvertBaseTangentLengthToMeasurementsWithPinsPane),
                    ViewModelType = typeof(ConvertBaseTangentLengthToMeasurementsWithPinsPaneViewModel),
                    IconSource = "/Resources/Icons/Tool.png"
                },
                new PaneDescription
                {
                    Name = "不同量棒跨棒距换算",
                    Title = "不同量棒跨棒距换算",
                    ViewType = typeof(MeasurementsWithPinsConversionPane),
                    ViewModelType = typeof(MeasurementsWithPinsConversionPaneViewModel),
                    IconSource = "/Resources/Icons/Tool.png"
                },
                new PaneDescription
                {
                    Name = "跨棒距换算成公法线",
                    Title = "跨棒距换算成公法线",
                    ViewType = typeof(ConvertMeasurementsWithPinsToBaseTangentLengthPane),
                    ViewModelType = typeof(ConvertMeasurementsWithPinsToBaseTangentLengthPaneViewModel),
                    IconSource = "/Resources/Icons/Tool.png"
                },
                new PaneDescription
                {
                    Name = "锥齿轮受力计算",
                    Title = "锥齿轮受力计算",
                    ViewType = typeof(BevelGearForceAnalysisPane),
                    ViewModelType = typeof(BevelGearForceAnalysisPaneViewModel),
                    ModelTypesCanHandle = new[] { typeof(StraightBevelGearParameters), typeof(HelicalBevelGearParameters), typeof(GleasonSpiralBevelGearParameters), typeof(EqualPitchBevelGearParameters) },
                    IconSource = "/Resources/Icons/Weight.png"
                },
                new PaneDescription
                {
                    Name = "ZI蜗杆参数换算",
                    Title = "ZI蜗杆参数换算",
                    ViewType = typeof(ZiWormParametersConverterPane),
                    ViewModelType = typeof(ZiWormParametersConverterPaneViewModel),
                    IconSource = "/Resources/Icons/Tool.png"
                }
            };
        }

        /// <summary>
        /// Group label for the module, returned as the same fixed string on every read.
        /// </summary>
        [Obfuscation]
        public string Name => "常用工具";

        /// <summary>
        /// Get-only, so it is assigned only in the constructor; the IEnumerable type gives callers
        /// no Add or Remove through this property.
        /// </summary>
        [Obfuscation]
        public IEnumerable<PaneDescription> Panes { get; }
    }
}
