/*
 * Registers the involute spline feature under one module name with four panes: design, check, and
 * two panes that compute one spline from the other. The list is built once in the constructor and
 * exposed read-only through Panes. All four panes declare InvoluteSplineParameters as the model
 * type they handle and share one icon, so any of them can open the same parameter object.
 */
using System.Collections.Generic;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.InvoluteSpline.ExternalSplineToInternalSpline;
using Ixritra.Client.InvoluteSpline.InternalSplineToExternalSpline;

namespace Ixritra.Client.InvoluteSpline
{
    public class InvoluteSplineModule : IModule
    {
        public InvoluteSplineModule()
        {
            // Panes is assigned this list at the end of the constructor, so the order of the Add
            // calls is the order in which the panes are listed.
            var panes = new List<PaneDescription>();

            // The design pane pairs the view and view model types defined in InvoluteSplineDesign
            // with the shared parameter type.
            panes.Add(new PaneDescription
            {
                Name = "设计", Title = "渐开线花键 设计",
                ViewType = typeof(InvoluteSplineDesign.InvoluteSplineDesignPane),
                ViewModelType = typeof(InvoluteSplineDesign.InvoluteSplineDesignPaneViewModel),
                ModelTypesCanHandle = new[] {typeof(InvoluteSplineParameters)},
                IconSource = "/Resources/Icons/InvoluteSpline.png"
            });

            panes.Add(new PaneDescription
            {
                Name = "校核", Title = "渐开线花键 校核",
                ViewType = typeof(InvoluteSplineCheck.InvoluteSplineCheckPane),
                ViewModelType = typeof(InvoluteSplineCheck.InvoluteSplineCheckPaneViewModel),
                ModelTypesCanHandle = new[] {typeof(InvoluteSplineParameters)},
                IconSource = "/Resources/Icons/InvoluteSpline.png"
            });

            // The last two panes come from separately imported namespaces but still declare the
            // same model type as the first two.
            panes.Add(new PaneDescription
            {
                Name = "已知内花键计算外花键", Title = "渐开线花键 已知内花键计算外花键",
                ViewType = typeof(InternalSplineToExternalSplinePane),
                ViewModelType = typeof(InternalSplineToExternalSplinePaneViewModel),
                ModelTypesCanHandle = new[] {typeof(InvoluteSplineParameters)},
                IconSource = "/Resources/Icons/InvoluteSpline.png"
            });

            panes.Add(new PaneDescription
            {
                Name = "已知外花键计算内花键", Title = "渐开线花键 已知外花键计算内花键",
                ViewType = typeof(ExternalSplineToInternalSplinePane),
                ViewModelType = typeof(ExternalSplineToInternalSplinePaneViewModel),
                ModelTypesCanHandle = new[] {typeof(InvoluteSplineParameters)},
                IconSource = "/Resources/Icons/InvoluteSpline.png"
            });

            Panes = panes;
        }

        public string Name => "渐开线花键";

        public IEnumerable<PaneDescription> Panes { get; }
    }
}
