/*
 * Groups the 3D modeling screens into one module. The constructor builds a fixed list of twelve
 * pane descriptions and registers the AnyCAD SDK. Each description pairs a view type with its view
 * model type, the parameter model types it accepts and an icon path. The module exposes that list
 * through the read-only Panes property and a constant Name. All of its state is set once in the
 * constructor, and nothing changes afterwards.
 */
using System.Collections.Generic;
using System.Reflection;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.ThreeD.ExternalCylindricalGear3DModeling;
using Ixritra.Client.ThreeD.GleasonSpiralBevelGear3DModeling;
using Ixritra.Client.ThreeD.HelicalBevelGear3DModeling;
using Ixritra.Client.ThreeD.NgwPlanetaryGearTrain3DModeling;
using Ixritra.Client.ThreeD.SingleCylindricalGear3DModeling;
using Ixritra.Client.ThreeD.StraightBevelGear3DModeling;
using Ixritra.Client.ThreeD.ThreeDView;
using Ixritra.Client.ThreeD.ZaWormWithHelicalGear3DModeling;
using Ixritra.Client.ThreeD.ZiWormWithHelicalGear3DModeling;
using Ixritra.Client.ThreeD.OneToothDifferenceCycloidalGear3DModeling;
using Ixritra.Client.ThreeD.InvoluteSpline3DModeling;
using AnyCAD.Platform;
using Ixritra.Client.ThreeD.EqualPitchBevelGear3DModeling;

namespace Ixritra.Client.ThreeD
{
	public class ThreeDModule : IModule
	{
		/// <summary>
		/// All of the module's state is set up here. A new gear modeling screen needs another entry
		/// in this constructor, along with its own pane, view model and parameters types.
		/// </summary>
		public ThreeDModule()
		{
			// The list is built in a local variable first and only assigned to Panes once every
			// entry has been added.
			var panes = new List<PaneDescription>();

			// This display pane is given an empty type array rather than null, so it is tied to no
			// parameter model type at all.
			panes.Add(new PaneDescription { Name = "3D显示",  Title = "3D显示", ViewType = typeof(ThreeDPane), ViewModelType = typeof(ThreeDPaneViewModel), ModelTypesCanHandle = new System.Type[0], IconSource = "/Resources/Icons/3D.png" });
			// Every modeling entry lists exactly one parameters type and uses the same string for
			// Name and Title. Those two values must stay in step if either one is edited.
			panes.Add(new PaneDescription { Name = "单个圆柱齿轮3D造型",  Title = "单个圆柱齿轮3D造型", ViewType = typeof(SingleCylindricalGear3DModelingPane), ViewModelType = typeof(SingleCylindricalGear3DModelingPaneViewModel), ModelTypesCanHandle = new[] { typeof(SingleCylindricalGearParameters) }, IconSource = "/Resources/Icons/SingleCylindricalGear3D.png" });
			panes.Add(new PaneDescription { Name = "外啮合圆柱齿轮3D造型",  Title = "外啮合圆柱齿轮3D造型", ViewType = typeof(ExternalCylindricalGear3DModelingPane), ViewModelType = typeof(ExternalCylindricalGear3DModelingPaneViewModel), ModelTypesCanHandle = new[] { typeof(ExternalCylindricalGearParameters) }, IconSource = "/Resources/Icons/ExternalCylindricalGear3D.png" });
			panes.Add(new PaneDescription { Name = "NGW行星轮系3D造型",  Title = "NGW行星轮系3D造型", ViewType = typeof(NgwPlanetaryGearTrain3DModelingPane), ViewModelType = typeof(NgwPlanetaryGearTrain3DModelingPaneViewModel), ModelTypesCanHandle = new[] { typeof(NgwPlanetaryGearTrainParameters) }, IconSource = "/Resources/Icons/NgwPlanetaryGearTrain3D.png" });
			panes.Add(new PaneDescription { Name = "直齿锥齿轮3D造型",  Title = "直齿锥齿轮3D造型", ViewType = typeof(StraightBevelGear3DModelingPane), ViewModelType = typeof(StraightBevelGear3DModelingPaneViewModel), ModelTypesCanHandle = new[] { typeof(StraightBevelGearParameters) }, IconSource = "/Resources/Icons/StraightBevelGear3D.png" });
			panes.Add(new PaneDescription { Name = "斜齿锥齿轮3D造型",  Title = "斜齿锥齿轮3D造型", ViewType = typeof(HelicalBevelGear3DModelingPane), ViewModelType = typeof(HelicalBevelGear3DModelingPaneViewModel), ModelTypesCanHandle = new[] { typeof(HelicalBevelGearParameters) }, IconSource = "/Resources/Icons/HelicalBevelGear3D.png" });
			panes.Add(new PaneDescription { Name = "格里森弧齿锥齿轮3D造型",  Title = "格里森弧齿锥齿轮3D造型", ViewType = typeof(GleasonSpiralBevelGear3DModelingPane), ViewModelType = typeof(GleasonSpiralBevelGear3DModelingPaneViewModel), ModelTypesCanHandle = new[] { typeof(GleasonSpiralBevelGearParameters) }, IconSource = "/Resources/Icons/GleasonSpiralBevelGear3D.png" });
			panes.Add(new PaneDescription { Name = "等距螺旋锥齿轮3D造型",  Title = "等距螺旋锥齿轮3D造型", ViewType = typeof(EqualPitchBevelGear3DModelingPane), ViewModelType = typeof(EqualPitchBevelGear3DModelingPaneViewModel), ModelTypesCanHandle = new[] { typeof(EqualPitchBevelGearParameters) }, IconSource = "/Resources/Icons/EqualPitchBevelGear3D.png" });
			panes.Add(new PaneDescription { Name = "ZA蜗杆配斜齿轮3D造型",  Title = "ZA蜗杆配斜齿轮3D造型", ViewType = typeof(ZaWormWithHelicalGear3DModelingPane), ViewModelType = typeof(ZaWormWithHelicalGear3DModelingPaneViewModel), ModelTypesCanHandle = new[] { typeof(ZaWormWithHelicalGearParameters) }, IconSource = "/Resources/Icons/ZaWormWithHelicalGear.png" });
			panes.Add(new PaneDescription { Name = "ZI蜗杆配斜齿轮3D造型",  Title = "ZI蜗杆配斜齿轮3D造型", ViewType = typeof(ZiWormWithHelicalGear3DModelingPane), ViewModelType = typeof(ZiWormWithHelicalGear3DModelingPaneViewModel), ModelTypesCanHandle = new[] { typeof(ZiWormWithHelicalGearParameters) }, IconSource = "/Resources/Icons/ZiWormWithHelicalGear.png" });
			panes.Add(new PaneDescription { Name = "一齿差摆线针轮3D造型",  Title = "一齿差摆线针轮3D造型", ViewType = typeof(OneToothDifferenceCycloidalGear3DModelingPane), ViewModelType = typeof(OneToothDifferenceCycloidalGear3DModelingPaneViewModel), ModelTypesCanHandle = new[] { typeof(OneToothDifferenceCycloidalGearParameters) }, IconSource = "/Resources/Icons/OneToothDifferenceCycloidalGear.png" });
			panes.Add(new PaneDescription { Name = "渐开线花键3D造型",  Title = "渐开线花键3D造型", ViewType = typeof(InvoluteSpline3DModelingPane), ViewModelType = typeof(InvoluteSpline3DModelingPaneViewModel), ModelTypesCanHandle = new[] { typeof(InvoluteSplineParameters) }, IconSource = "/Resources/Icons/InvoluteSpline.png" });

			// Panes is a get-only auto-property, so this constructor assignment is the only place
			// it can be set. Callers see the list only as an IEnumerable.
			Panes = panes;

			// The SDK registration runs on every construction of ThreeDModule, after the pane list
			// is in place, and it passes fixed account, serial and key strings to AnyCAD's
			// GlobalInstance.
			GlobalInstance.RegisterSDK("service@vendor.example", "YOUR_ANYCAD_SDK_SERIAL", "YOUR_ANYCAD_SDK_KEY");
		}

		[Obfuscation]
		public string Name
		{
			// The getter returns the same constant string on every call and keeps no backing
			// field.
			get { return "3D造型"; }
		}
		[Obfuscation]
		public IEnumerable<PaneDescription> Panes { get; }
	}
}
