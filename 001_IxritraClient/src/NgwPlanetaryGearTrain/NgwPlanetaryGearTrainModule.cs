/*
 * Describes the NGW planetary gear train module to the host: a fixed display name plus three pane
 * descriptions, each mapping a pane name and title to a view type and its view-model type. All
 * three panes declare they handle NgwPlanetaryGearTrainParameters and share one icon, so they
 * differ only by name, title and the view/view-model pair.
 */
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.NgwPlanetaryGearTrain.NgwPlanetaryGearTrainAdvanced;
using Ixritra.Client.NgwPlanetaryGearTrain.NgwPlanetaryGearTrainCheck;
using Ixritra.Client.NgwPlanetaryGearTrain.NgwPlanetaryGearTrainIntelligent;
using System.Collections.Generic;
using System.Reflection;

namespace Ixritra.Client.NgwPlanetaryGearTrain
{
    public class NgwPlanetaryGearTrainModule : IModule
    {
        public NgwPlanetaryGearTrainModule()
        {
            // The list is built once per module instance, and its order is the order in which code
            // enumerating Panes sees the panes.
            Panes = new List<PaneDescription>()
            {
                new PaneDescription()
                {
                    // ViewType and ViewModelType form a matching pair: this pane's view itself
                    // constructs NgwPlanetaryGearTrainIntelligentPaneViewModel from its
                    // parameters.
                    Name = "智能",
                    Title = $"NGW行星轮系 智能",
                    ViewType = typeof(NgwPlanetaryGearTrainIntelligentPane),
                    ViewModelType = typeof(NgwPlanetaryGearTrainIntelligentPaneViewModel),
                    ModelTypesCanHandle = new[] { typeof(NgwPlanetaryGearTrainParameters) },
                    IconSource = "/Resources/Icons/NgwPlanetaryGearTrain.png"
                },
                new PaneDescription()
                {
                    Name = "高级",
                    Title = $"NGW行星轮系 高级",
                    ViewType = typeof(NgwPlanetaryGearTrainAdvancedPane),
                    ViewModelType = typeof(NgwPlanetaryGearTrainAdvancedPaneViewModel),
                    ModelTypesCanHandle = new[] { typeof(NgwPlanetaryGearTrainParameters) },
                    IconSource = "/Resources/Icons/NgwPlanetaryGearTrain.png"
                },
                new PaneDescription()
                {
                    Name = "校核",
                    Title = $"NGW行星轮系 校核",
                    ViewType = typeof(NgwPlanetaryGearTrainCheckPane),
                    ViewModelType = typeof(NgwPlanetaryGearTrainCheckPaneViewModel),
                    ModelTypesCanHandle = new[] { typeof(NgwPlanetaryGearTrainParameters) },
                    IconSource = "/Resources/Icons/NgwPlanetaryGearTrain.png"
                }
            };
        }

        [Obfuscation]
        public string Name => "NGW行星轮系";

        /// <summary>
        /// Panes is assigned only in the constructor, so every read returns the same list.
        /// </summary>
        [Obfuscation]
        public IEnumerable<PaneDescription> Panes { get; }

    }
}
