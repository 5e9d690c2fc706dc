/*
 * Registers two calculation panes under one named module group. The constructor builds a fixed
 * list of pane descriptions and stores it once in the read-only Panes property. Each description
 * ties a view type to its view model type, the parameter model types it accepts and an icon path.
 */
using System.Collections.Generic;
using Ixritra.Client.CustomTools.CalculateExternalCylindricalGearCenterDistance;
using Ixritra.Client.CustomTools.OneToothDifferenceCycloidalGearProfileModification;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.CustomTools
{
    public class CustomToolsModule : IModule
    {
        public CustomToolsModule()
        {
            // The list order is the order in which the panes are exposed through Panes, and each
            // entry names exactly one parameter type in ModelTypesCanHandle.
            var panes = new List<PaneDescription>
            {
                
                // 外啮合圆柱齿轮配凑中心距.
                new PaneDescription
                {
                    Name = "外啮合圆柱齿轮配凑中心距",
                    Title = "外啮合圆柱齿轮配凑中心距",
                    ViewType = typeof(CalculateExternalCylindricalGearCenterDistancePane),
                    ViewModelType = typeof(CalculateExternalCylindricalGearCenterDistancePaneViewModel),
                    ModelTypesCanHandle = new []
                    {
                        typeof(ExternalCylindricalGearParameters)
                    },
                    IconSource = "/Resources/Icons/ExternalCylindricalGear.png"
                },
                
                // 一齿差摆线针轮修形分析.
                new PaneDescription
                {
                    Name = "一齿差摆线针轮修形分析",
                    Title = "一齿差摆线针轮修形分析",
                    ViewType = typeof(OneToothDifferenceCycloidalGearProfileModificationPane),
                    ViewModelType = typeof(OneToothDifferenceCycloidalGearProfileModificationPaneViewModel),
                    ModelTypesCanHandle = new []
                    {
                        typeof(OneToothDifferenceCycloidalGearParameters)
                    },
                    IconSource = "/Resources/Icons/OneToothDifferenceCycloidalGear.png"
                }
            };
            Panes = panes;
        }

        /// <summary>
        /// Fixed display name of the module group, separate from the names of the panes it holds.
        /// </summary>
        public string Name => "高级工具";

        /// <summary>
        /// Assigned only in the constructor, so the set of panes cannot change after construction.
        /// </summary>
        public IEnumerable<PaneDescription> Panes { get; }
    }
}
