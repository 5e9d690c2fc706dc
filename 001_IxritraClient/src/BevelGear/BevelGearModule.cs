/*
 * Describes the bevel gear module to the host through IModule: a fixed display name and four pane
 * descriptions. Each PaneDescription pairs a view type with its view model type, lists the one
 * parameter type that pane accepts in ModelTypesCanHandle, and gives a display name, a title and
 * an icon resource path. The list is built once in the constructor and is then only exposed
 * read-only through Panes.
 */
using Ixritra.Client.BevelGear.EqualPitchBevelGear;
using Ixritra.Client.BevelGear.GleasonSpiralBevelGear;
using Ixritra.Client.BevelGear.HelicalBevelGear;
using Ixritra.Client.BevelGear.StraightBevelGear;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using System.Collections.Generic;
using System.Reflection;

namespace Ixritra.Client.BevelGear
{
    public class BevelGearModule : IModule
    {
        /// <summary>
        /// Every entry uses the same display text for Name and Title, and Panes yields the entries
        /// in the order they are written here.
        /// </summary>
        public BevelGearModule()
        {
            Panes = new List<PaneDescription>
            {
                new PaneDescription
                {
                    // Each entry lists a single parameter type in ModelTypesCanHandle, and it
                    // matches the view model named in the same entry.
                    Name = "直齿锥齿轮", Title = "直齿锥齿轮", ViewType = typeof(StraightBevelGearPane),
                    ViewModelType = typeof(StraightBevelGearPaneViewModel),
                    ModelTypesCanHandle = new[] { typeof(StraightBevelGearParameters) },
                    IconSource = @"/Resources/Icons/StraightBevelGear.png"
                },
                new PaneDescription
                {
                    Name = "斜齿锥齿轮", Title = "斜齿锥齿轮",
                    ViewType = typeof(HelicalBevelGearPane), ViewModelType = typeof(HelicalBevelGearPaneViewModel),
                    ModelTypesCanHandle = new[] { typeof(HelicalBevelGearParameters) },
                    IconSource = @"/Resources/Icons/HelicalBevelGear.png"
                },
                new PaneDescription
                {
                    Name = "格里森弧齿锥齿轮", Title = "格里森弧齿锥齿轮",
                    ViewType = typeof(GleasonSpiralBevelGearPane),
                    ViewModelType = typeof(GleasonSpiralBevelGearPaneViewModel),
                    ModelTypesCanHandle = new[] { typeof(GleasonSpiralBevelGearParameters) },
                    IconSource = @"/Resources/Icons/GleasonSpiralBevelGear.png"
                },
                new PaneDescription
                {
                    Name = "等距螺旋锥齿轮", Title = "等距螺旋锥齿轮",
                    ViewType = typeof(EqualPitchBevelGearPane),
                    ViewModelType = typeof(EqualPitchBevelGearPaneViewModel),
                    ModelTypesCanHandle = new[] { typeof(EqualPitchBevelGearParameters) },
                    IconSource = @"/Resources/Icons/EqualPitchBevelGear.png"
                }
            };
        }

        [Obfuscation]
        public string Name => "锥齿轮";

        [Obfuscation]
        public IEnumerable<PaneDescription> Panes { get; }
    }
}
