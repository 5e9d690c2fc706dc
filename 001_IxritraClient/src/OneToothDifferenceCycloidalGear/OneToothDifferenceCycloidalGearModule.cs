using System.Collections.Generic;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.OneToothDifferenceCycloidalGear.OneToothDifferenceCycloidalGearDesign;

namespace Ixritra.Client.OneToothDifferenceCycloidalGear
{
    /// <summary>
    /// Registers the one-tooth-difference cycloidal gear module: its design pane handles
    /// OneToothDifferenceCycloidalGearParameters, so such a parameters file opens there.
    /// </summary>
    public class OneToothDifferenceCycloidalGearModule : IModule
    {
        public OneToothDifferenceCycloidalGearModule()
        {
            Panes = new List<PaneDescription>
            {
                new()
                {
                    Name = "设计",
                    Title = "一齿差摆线针轮 设计",
                    ViewType = typeof(OneToothDifferenceCycloidalGearDesignPane),
                    ViewModelType = typeof(OneToothDifferenceCycloidalGearDesignPaneViewModel),
                    ModelTypesCanHandle = new[] { typeof(OneToothDifferenceCycloidalGearParameters) },
                    IconSource = "/Resources/Icons/OneToothDifferenceCycloidalGear.png"
                },
            };
        }

        /// <summary>
        /// Display name of the module; the pane title repeats it as a prefix.
        /// </summary>
        public string Name => "一齿差摆线针轮";

        public IEnumerable<PaneDescription> Panes { get; }
    }
}
