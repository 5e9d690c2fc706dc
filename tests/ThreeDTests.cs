using System.Linq;
using Ixritra.Client.Global.Models;
using Ixritra.Client.ThreeD.SingleCylindricalGear3DModeling;
using Xunit;

namespace Ixritra.Tests
{
    public class ThreeDTests
    {
        [Fact]
        public void SingleCylindricalGearIsBuiltAndExportedAsStepAndDxf()
        {
            // The default gear: z = 17, mn = 2, a helix angle of 10 degrees.
            var model = ThreeDModels.Build(new SingleCylindricalGearParameters());

            // The end face outline (two flanks and a root and a tip arc per tooth) is swept along
            // the pitch helix, one more spline.
            var step = ThreeDModels.Export(model, "SingleCylindricalGearStpout");
            Assert.StartsWith("Sweep", step[1]);
            Assert.StartsWith("  Wire", step[2]);
            Assert.Equal(2 * 17 + 1, step.Count(x => x.TrimStart().StartsWith("Spline ")));
            Assert.Equal(2 * 17, step.Count(x => x.TrimStart().StartsWith("Arc ")));

            var dxf = ThreeDModels.Export(model, "ExportSingleCylindricalGearEndFaceToothDxfFile");
            Assert.Contains("ENTITIES", dxf);
            Assert.Equal(2 * 17, dxf.Count(x => x == "POLYLINE"));
            Assert.Equal("EOF", dxf.Last());

            // The fillet radius worked out for x = 0.35 (at most 0.5788) passes the check.
            var parameters = new SingleCylindricalGearParameters { X = 0.35 };
            var modeling = new SingleCylindricalGear3DModelingPaneModel(parameters, null);
            modeling.CalculateRf();
            Assert.Equal(0.57, parameters.Rf);
            modeling.CheckParameters();
        }
    }
}
