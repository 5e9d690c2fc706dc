using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.ThreeD.ThreeDView;
using Xunit;

namespace Ixritra.Tests
{
    public class ThreeDTests
    {
        /// <summary>
        /// As the 3D pane opens a gear's parameters: the model builds it in the background and
        /// clears IsBusy when done.
        /// </summary>
        private static ThreeDPaneModel Build(IParameters parameters)
        {
            var model = new ThreeDPaneModel();
            using (var built = new ManualResetEventSlim())
            {
                model.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == nameof(ThreeDPaneModel.IsBusy) && !model.IsBusy)
                    {
                        built.Set();
                    }
                };
                model.OpenParameters(parameters, null);
                Assert.True(built.Wait(TimeSpan.FromMinutes(1)));
            }

            return model;
        }

        /// <summary>
        /// The export commands stay locked while the licence server refuses, so the tests run the
        /// code behind them.
        /// </summary>
        private static string[] Export(ThreeDPaneModel model, string method)
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                typeof(ThreeDPaneModel).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(model, new object[] { path });
                return File.ReadAllLines(path);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void SingleCylindricalGearIsBuiltAndExportedAsStepAndDxf()
        {
            // The default gear: z = 17, mn = 2, a helix angle of 10 degrees.
            var model = Build(new SingleCylindricalGearParameters());

            // The end face outline (two flanks and a root and a tip arc per tooth) is swept along
            // the pitch helix, one more spline.
            var step = Export(model, "SingleCylindricalGearStpout");
            Assert.StartsWith("Sweep", step[1]);
            Assert.StartsWith("  Wire", step[2]);
            Assert.Equal(2 * 17 + 1, step.Count(x => x.TrimStart().StartsWith("Spline ")));
            Assert.Equal(2 * 17, step.Count(x => x.TrimStart().StartsWith("Arc ")));

            var dxf = Export(model, "ExportSingleCylindricalGearEndFaceToothDxfFile");
            Assert.Contains("ENTITIES", dxf);
            Assert.Equal(2 * 17, dxf.Count(x => x == "POLYLINE"));
            Assert.Equal("EOF", dxf.Last());
        }
    }
}
