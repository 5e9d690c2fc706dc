using System.Collections.Generic;
using System.Reflection;
using Ixritra.Client.ExternalCylindricalGear.ExternalCylindricalGearAdvanced;
using Ixritra.Client.ExternalCylindricalGear.ExternalCylindricalGearCheck;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.ExternalCylindricalGear
{
    /// <summary>
    /// Module entry for external cylindrical gear pairs: the advanced design pane and the check
    /// pane, both handling ExternalCylindricalGearParameters, so either can open the same parameter
    /// set and the advanced pane can open the check pane with its own parameters.
    /// </summary>
    public class ExternalCylindricalGearModule : IModule
    {
        public ExternalCylindricalGearModule()
        {
            Panes = new List<PaneDescription>
            {
                new PaneDescription
                {
                    Name = "高级",
                    Title = "外啮合圆柱齿轮 高级",
                    ViewType = typeof(ExternalCylindricalGearAdvancedPane),
                    ViewModelType = typeof(ExternalCylindricalGearAdvancedPaneViewModel),
                    ModelTypesCanHandle = new[] { typeof(ExternalCylindricalGearParameters) },
                    IconSource = "/Resources/Icons/ExternalCylindricalGear.png"
                },
                new PaneDescription
                {
                    Name = "校核",
                    Title = "外啮合圆柱齿轮 校核",
                    ViewType = typeof(ExternalCylindricalGearCheckPane),
                    ViewModelType = typeof(ExternalCylindricalGearCheckPaneViewModel),
                    ModelTypesCanHandle = new[] { typeof(ExternalCylindricalGearParameters) },
                    IconSource = "/Resources/Icons/ExternalCylindricalGear.png"
                }
            };
        }

        [Obfuscation]
        public string Name => "外啮合圆柱齿轮";

        [Obfuscation]
        public IEnumerable<PaneDescription> Panes { get; }
    }
}
