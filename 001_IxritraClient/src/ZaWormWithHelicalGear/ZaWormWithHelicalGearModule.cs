/*
 * Registers the ZA worm with helical gear module under its display name, with three panes: design,
 * check, and computing a ZA worm from an existing helical gear. Each pane description pairs a view
 * type with its view model type, declares that it handles ZaWormWithHelicalGearParameters, and
 * uses the same icon.
 */
using System.Collections.Generic;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Models;
using Ixritra.Client.ZaWormWithHelicalGear.CalculateHelicalBevelGearByZaWorm;
using Ixritra.Client.ZaWormWithHelicalGear.ZaWormWithHelicalGearCheck;
using Ixritra.Client.ZaWormWithHelicalGear.ZaWormWithHelicalGearDesign;

namespace Ixritra.Client.ZaWormWithHelicalGear
{
    public class ZaWormWithHelicalGearModule : Global.Interfaces.IModule
    {
        public ZaWormWithHelicalGearModule()
        {
            // The list is built once in the constructor and exposed read-only through Panes; its
            // order is the order in which callers enumerate the panes.
            Panes = new List<PaneDescription>
            {
                new()
                {
                    // Name is the short pane label and Title the longer caption that adds the
                    // module name in front.
                    Name = "设计",
                    Title = "ZA蜗杆配斜齿轮 设计",
                    ViewType = typeof(ZaWormWithHelicalGearDesignPane),
                    ViewModelType = typeof(ZaWormWithHelicalGearDesignPaneViewModel),
                    ModelTypesCanHandle = new[] { typeof(ZaWormWithHelicalGearParameters) },
                    IconSource = "/Resources/Icons/ZaWormWithHelicalGear.png"
                },
                new()
                {
                    Name = "校核",
                    Title = "ZA蜗杆配斜齿轮 校核",
                    ViewType = typeof(ZaWormWithHelicalGearCheckPane),
                    ViewModelType = typeof(ZaWormWithHelicalGearCheckPaneViewModel),
                    ModelTypesCanHandle = new[] { typeof(ZaWormWithHelicalGearParameters) },
                    IconSource = "/Resources/Icons/ZaWormWithHelicalGear.png"
                },
                new()
                {
                    Name = "已有斜齿轮计算ZA蜗杆",
                    Title = "ZA蜗杆配斜齿轮 已有斜齿轮计算ZA蜗杆",
                    ViewType = typeof(CalculateHelicalBevelGearByZaWormPane),
                    ViewModelType = typeof(CalculateHelicalBevelGearByZaWormPaneViewModel),
                    ModelTypesCanHandle = new[] { typeof(ZaWormWithHelicalGearParameters) },
                    IconSource = "/Resources/Icons/ZaWormWithHelicalGear.png"
                },
            };
        }

        public string Name => "ZA蜗杆配斜齿轮";
        public IEnumerable<PaneDescription> Panes { get; }
    }
}
