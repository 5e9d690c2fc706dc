using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Ixritra.Client.DataProviders;
using Ixritra.Client.DataUpgrade.MaterialsDb;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.MainWindow;
using Ixritra.Client.Miscellaneous.Settings;
using NLog;
using Xunit;

namespace Ixritra.Tests
{
    [CollectionDefinition(nameof(StartTests), DisableParallelization = true)]
    public class StartCollection
    {
    }

    /// <summary>
    /// The main window's view model, behind the WPF window, and the settings pane.
    /// </summary>
    [Collection(nameof(StartTests))]
    public sealed class StartTests : UserDataTests
    {
        /// <summary>
        /// As the main window opens a file from the menu or the command line, before it picks the
        /// panes that handle the type.
        /// </summary>
        private IParameters ReadParametersFile(string text)
        {
            string path = Path.Combine(Root, "opened.eta");
            File.WriteAllText(path, text);
            return (IParameters)typeof(MainWindowViewModel).GetMethod("ReadParametersFile", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(new MainWindowViewModel(), new object[] { path });
        }

        [Fact]
        public void SavedParametersFileOpensAsItsType()
        {
            var saved = new SingleCylindricalGearParameters { Z = 31 };
            var opened = ReadParametersFile(JsonFileProvider.Serialize(saved));

            Assert.Equal(31, Assert.IsType<SingleCylindricalGearParameters>(opened).Z);
        }

        [Fact]
        public void FirstVersionCylindricalGearFileOpensWithItsMeasurementOverPins()
        {
            // Type 0, 74 lines: z 30/60, base tangent length 21.778869 over 4 teeth (x = 0.2),
            // mn 2, αn 20°, β 0.
            var lines = Enumerable.Repeat("0", 74).ToArray();
            lines[1] = "30";
            lines[2] = "60";
            lines[3] = "64.8";
            lines[6] = "124.8";
            lines[15] = "4";
            lines[16] = "7";
            lines[18] = "21.778869";
            lines[21] = "46.3";
            lines[30] = "2";
            lines[31] = "20";
            var opened = Assert.IsType<ExternalCylindricalGearParameters>(ReadParametersFile(string.Join("\n", lines)));

            Assert.Equal(4, opened.K1);
            // The automatic pin 3.526376 touches at the shifted reference circle: M = 65.732132.
            Assert.Equal(3.526376, opened.Dp1, 5);
            Assert.Equal(65.732132, opened.M1, 5);
            Assert.Equal(opened.M1, opened.RecommendedM1);
        }

        [Fact]
        public void SettingsPaneListsMaterialsAndSavesThemWithTheSettings()
        {
            new MaterialsDbUpgradeManagement().Upgrade();
            var pane = new SettingsPaneViewModel();
            pane.OnLoaded();
            int shipped = pane.Model.Materials.Count;
            Assert.True(shipped > 0);

            pane.Model.Materials.Add(new Material { Name = "QT600-3" });
            pane.Model.ApplicationSettings.CalculationAccuracy = CalculationAccuracy._2;
            // Leaving the pane saves.
            pane.OnIsSelectedChanged(false);

            Assert.Equal(shipped + 1, MaterialsProvider.Materials.Count());
            Assert.Contains(MaterialsProvider.Materials, x => x.Name == "QT600-3");
            Assert.Equal(CalculationAccuracy._2, ApplicationSettingsProvider.ApplicationSettings.CalculationAccuracy);

            // A pane whose materials were not read, as after a failed load, leaves the stored ones.
            new SettingsPaneViewModel().OnIsSelectedChanged(false);
            Assert.Equal(shipped + 1, MaterialsProvider.Materials.Count());
        }

        [Fact]
        public void ShippedLoggingConfigurationWritesTheLogFileThatFeedbackUploads()
        {
            LogManager.Setup().LoadConfigurationFromFile(Path.Combine(AppContext.BaseDirectory, "NLog.config"));
            try
            {
                LogManager.GetCurrentClassLogger().Error("计算失败");
                LogManager.Flush();

                Assert.Contains("计算失败", File.ReadAllText(ConstantValues.LatestLogFilePath));
            }
            finally
            {
                LogManager.Configuration = null;
            }
        }
    }
}
