using System.Collections.Generic;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Models;
using Ixritra.Client.ZiWormWithHelicalGear.CalculateHelicalBevelGearByZiWorm;
using Ixritra.Client.ZiWormWithHelicalGear.CalculateZiWormByHelicalBevelGear;

namespace Ixritra.Client.ZiWormWithHelicalGear
{
    /// <summary>
    /// Registers the ZI worm with helical gear module; each PaneDescription maps a view and view
    /// model pair to the parameter type it can open. The titles follow the calculation: the first
    /// pane works out the worm for a known gear, the second the gear for a known worm.
    /// </summary>
    public class ZiWormWithHelicalGearModule : Global.Interfaces.IModule
    {
        public ZiWormWithHelicalGearModule()
        {
            // Both panes handle the same parameter type, so one parameters file can be opened in
            // either of them.
            Panes = new List<PaneDescription>
            {
                new()
                {
                    Name = "已有斜齿轮计算ZI蜗杆",
                    Title = "ZI蜗杆配斜齿轮 已有斜齿轮计算ZI蜗杆",
                    ViewType = typeof(CalculateHelicalBevelGearByZiWormPane),
                    ViewModelType = typeof(CalculateHelicalBevelGearByZiWormPaneViewModel),
                    ModelTypesCanHandle = new[] { typeof(ZiWormWithHelicalGearParameters) },
                    IconSource = "/Resources/Icons/ZiWormWithHelicalGear.png"
                },
                new()
                {
                    Name = "已有ZI蜗杆计算斜齿轮",
                    Title = "ZI蜗杆配斜齿轮 已有ZI蜗杆计算斜齿轮",
                    ViewType = typeof(CalculateZiWormByHelicalBevelGearPane),
                    ViewModelType = typeof(CalculateZiWormByHelicalBevelGearPaneViewModel),
                    ModelTypesCanHandle = new[] { typeof(ZiWormWithHelicalGearParameters) },
                    IconSource = "/Resources/Icons/ZiWormWithHelicalGear.png"
                },
            };
        }

        /// <summary>
        /// Display name of the module; pane titles repeat it as a prefix.
        /// </summary>
        public string Name => "ZI蜗杆配斜齿轮";
        public IEnumerable<PaneDescription> Panes { get; }
    }
}
