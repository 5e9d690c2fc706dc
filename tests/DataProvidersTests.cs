/*
 * Tests for the client's data providers. A module initializer first copies the shipped Data,
 * ReportTemplates and Help files to the paths the client builds from CurrentDirectory. The tests
 * then cover four areas: the materials database upgrade from its backup file, cylindrical gear
 * accuracy values from table rows or ISO formulas, worm grades and the hardness table, and
 * application settings saved as JSON. All tests share one non-parallel collection, because they
 * change the materials file, its backup and the settings file.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Ixritra.Client.DataProviders;
using Ixritra.Client.DataUpgrade.MaterialsDb;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models;
using Ixritra.Shared.NetStandard.Enumerations;
using Microsoft.Data.Sqlite;
using Xunit;

namespace Ixritra.Tests
{
    /// <summary>
    /// The client looks for its shipped files at CurrentDirectory + "\\Data\\*.db" (and
    /// "\\ReportTemplates\\", "\\Help\\"). On Linux that is a file whose name holds the
    /// backslashes, beside the output folder, so the shipped files are copied there before any test
    /// runs (the accuracy and hardness providers read their file once per process).
    /// </summary>
    internal static class DataFiles
    {
        /// <summary>
        /// Runs once when the test assembly loads, before any test, so every provider finds its
        /// files on the first read.
        /// </summary>
        [ModuleInitializer]
        internal static void Install()
        {
            foreach (string folder in new[] { "Data", "ReportTemplates", "Help" })
            {
                string shipped = Path.Combine(AppContext.BaseDirectory, folder);
                // A folder that is not in the output is skipped rather than failing the whole run.
                if (!Directory.Exists(shipped))
                {
                    continue;
                }

                foreach (string file in Directory.GetFiles(shipped))
                {
                    // The path is built the way the client builds it, with backslashes, whatever
                    // the platform.
                    string target = ConstantValues.CurrentDirectory + "\\" + folder + "\\" + Path.GetFileName(file);
                    // Where the built path resolves to the shipped file itself, the copy is
                    // skipped, since copying a file onto itself fails.
                    if (Path.GetFullPath(target) != Path.GetFullPath(file))
                    {
                        // Overwrite is on, so copies left by an earlier run are replaced.
                        File.Copy(file, target, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The tests change the process environment and the shared backup file, so they run alone.
    /// </summary>
    [CollectionDefinition(nameof(DataProvidersTests), DisableParallelization = true)]
    public class DataProvidersCollection
    {
    }

    /// <summary>
    /// Joins the collection defined above, whose DisableParallelization keeps these tests from
    /// overlapping.
    /// </summary>
    [Collection(nameof(DataProvidersTests))]
    public sealed class DataProvidersTests : UserDataTests
    {
        #region Materials database upgrade

        [Fact]
        public void MaterialsDatabase_IsCreatedFromTheBackupAtStartAndKeptOnTheNextStart()
        {
            // Precondition: the test starts with no materials file, so Upgrade has to create it.
            Assert.False(File.Exists(ConstantValues.MaterialsDataPath));

            new MaterialsDbUpgradeManagement().Upgrade();

            // Checked before any read: MaterialsDbContext would restore a missing file by itself.
            Assert.True(File.Exists(ConstantValues.MaterialsDataPath));
            var materials = MaterialsProvider.Materials.ToList();
            // Single needs exactly one row with this name and heat treatment in the backup.
            var carburized = materials.Single(x => x.Name == "20CrMnTi" && x.HeatTreatment == "渗碳淬火");
            Assert.Equal(1500, carburized.SigmaHlim);
            Assert.Equal(1080, carburized.Sigmab);
            Assert.Equal(YaOptions.Sixth, carburized.Ya);

            // The user's edits survive the next start.
            carburized.SigmaHlim = 1450;
            // The edited list is saved, then Upgrade runs again; the next assertion shows that an
            // existing file is not replaced by the backup.
            MaterialsProvider.Save(materials);
            new MaterialsDbUpgradeManagement().Upgrade();

            Assert.Equal(1450, MaterialsProvider.Materials.Single(x => x.Name == "20CrMnTi").SigmaHlim);

            // A save that fails on its new rows (a material without a name) keeps the stored ones.
            Assert.ThrowsAny<Exception>(() => MaterialsProvider.Save(new[] { new Material { Name = null } }));
            // An unchanged count shows that the failed save rolled back and the stored rows
            // survive.
            Assert.Equal(materials.Count, MaterialsProvider.Materials.Count());
        }

        [Fact]
        public void MaterialsUpgrade_FileWithoutMaterialsTable_IsReplacedByTheBackup()
        {
            // Opening the connection creates the materials file, here holding only an unrelated
            // table.
            Execute("CREATE TABLE Other (Id INTEGER)");

            new MaterialsDbUpgradeManagement().Upgrade();

            // The rows now come from the backup, so a known backup material is present.
            Assert.Contains(MaterialsProvider.Materials, x => x.Name == "45" && x.HeatTreatment == "调质");
        }

        [Fact]
        public void MaterialsUpgrade_OldTable_GetsStrengthColumnsWithBackupValuesAndKeepsOtherRows()
        {
            // The old table has no Sigmab column. The two inserted rows stand for user data that
            // must survive the upgrade.
            Execute("CREATE TABLE Materials (Id INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, Name TEXT NOT NULL, " +
                    "HeatTreatment TEXT NOT NULL, Density REAL NOT NULL, ElasticModulus REAL NOT NULL, " +
                    "PoissonsRatio REAL NOT NULL, Sigma02 REAL NOT NULL, SigmaFlim REAL NOT NULL, " +
                    "SigmaHlim REAL NOT NULL, SigmaS REAL NOT NULL, Ya INTEGER NOT NULL, YDeltaRelT INTEGER NOT NULL, " +
                    "Ynt INTEGER NOT NULL, YRrelT INTEGER NOT NULL, Yx INTEGER NOT NULL, Znt INTEGER NOT NULL, " +
                    "Zx INTEGER NOT NULL)",
                "INSERT INTO Materials VALUES (1, '40Cr', '调质', 7.85, 206000, 0.3, 785, 310, 750, 500, 2, 2, 1, 1, 1, 1, 1)",
                "INSERT INTO Materials VALUES (2, 'QT600-3', '正火', 7.1, 173000, 0.3, 370, 220, 560, 370, 3, 2, 1, 1, 1, 1, 1)");

            new MaterialsDbUpgradeManagement().Upgrade();

            var materials = MaterialsProvider.Materials.ToList();
            // Exactly the two old rows remain: the backup's rows are not merged into an existing
            // table.
            Assert.Equal(2, materials.Count);
            var steel = materials.Single(x => x.Name == "40Cr");
            Assert.Equal(785, steel.SigmaS);
            // 40Cr gets its Sigmab from the backup, 980. The test expects 0 for QT600-3.
            Assert.Equal(980, steel.Sigmab);
            var iron = materials.Single(x => x.Name == "QT600-3");
            Assert.Equal(370, iron.SigmaS);
            Assert.Equal(0, iron.Sigmab);
        }

        [Fact]
        public void MaterialsUpgrade_WithoutBackup_ThrowsAndCreatesNothing()
        {
            string backup = ConstantValues.BackupMaterialsDataPath;
            string moved = backup + ".moved";
            // The backup is moved aside, so Upgrade has no source to copy from.
            File.Move(backup, moved);
            try
            {
                Assert.Throws<FileNotFoundException>(() => new MaterialsDbUpgradeManagement().Upgrade());
                // A failed upgrade leaves no partial materials file behind.
                Assert.False(File.Exists(ConstantValues.MaterialsDataPath));
            }
            finally
            {
                // Restored in finally, so later tests still find the backup even when an assertion
                // above fails.
                File.Move(moved, backup);
            }
        }

        /// <summary>
        /// Runs raw SQL against the materials file, to set up old or foreign layouts before an
        /// upgrade.
        /// </summary>
        private static void Execute(params string[] commands)
        {
            // Pooling=False closes the underlying connection on dispose, so no pooled handle keeps
            // the file open for the upgrade that follows.
            using (var connection = new SqliteConnection($"Data Source={ConstantValues.MaterialsDataPath};Pooling=False"))
            {
                connection.Open();
                foreach (string text in commands)
                {
                    using (var command = new SqliteCommand(text, connection))
                    {
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        #endregion

        #region Accuracy grades

        [Fact]
        public void CylindricalGearAccuracy_ComesFromTheTableRowThatCoversTheInput()
        {
            // ISO 1328-1:1995 tables, 50 < d <= 125, 2 < mn <= 3.5 (Fβ: 20 < b <= 40).
            Assert.Equal(12, AccuracyGradesProvider.GetFpt(100, 3, CylindricalGearAccuracyGrades.Q7));
            // 125 and 3.5 lie on the row's inclusive upper bounds, so they still read the 50 < d
            // <= 125, 2 < mn <= 3.5 row.
            Assert.Equal(19, AccuracyGradesProvider.GetFp(125, 3.5, CylindricalGearAccuracyGrades.Q5));
            Assert.Equal(16, AccuracyGradesProvider.GetFa(100, 3, CylindricalGearAccuracyGrades.Q7));
            Assert.Equal(8.5, AccuracyGradesProvider.GetFfa(100, 3, CylindricalGearAccuracyGrades.Q6));
            Assert.Equal(17, AccuracyGradesProvider.GetFb(100, 30, CylindricalGearAccuracyGrades.Q7));
            Assert.Equal(30, AccuracyGradesProvider.GetFr(100, 3, CylindricalGearAccuracyGrades.Q7));
        }

        [Fact]
        public void CylindricalGearAccuracy_OutsideEveryRow_ComesFromTheIsoFormulas()
        {
            // d = 100, mn = 2 (lower bounds are exclusive), grade 6 = grade 5 value * sqrt(2).
            // fpt = 0.3 (2 + 0.4 * 10) + 4 = 5.8; * 1.41421 = 8.2024.
            Assert.Equal(8.2024, AccuracyGradesProvider.GetFpt(100, 2, CylindricalGearAccuracyGrades.Q6), 3);
            // Fp = 0.3 * 2 + 1.25 * 10 + 7 = 20.1; * 1.41421 = 28.4257.
            Assert.Equal(28.4257, AccuracyGradesProvider.GetFp(100, 2, CylindricalGearAccuracyGrades.Q6), 3);
            // Fα = 3.2 * 1.41421 + 0.22 * 10 + 0.7 = 7.4255; * 1.41421 = 10.5012.
            Assert.Equal(10.5012, AccuracyGradesProvider.GetFa(100, 2, CylindricalGearAccuracyGrades.Q6), 3);
            // ffα = 2.5 * 1.41421 + 0.17 * 10 + 0.5 = 5.7355; * 1.41421 = 8.1113.
            Assert.Equal(8.1113, AccuracyGradesProvider.GetFfa(100, 2, CylindricalGearAccuracyGrades.Q6), 3);
            // Fr = 0.8 Fp (ISO 1328-2) = 22.7406.
            Assert.Equal(22.7406, AccuracyGradesProvider.GetFr(100, 2, CylindricalGearAccuracyGrades.Q6), 3);
            // Fβ, b = 50: 0.1 * 10 + 0.63 * 7.07107 + 4.2 = 9.6548; * 1.41421 = 13.6539.
            Assert.Equal(13.6539, AccuracyGradesProvider.GetFb(100, 50, CylindricalGearAccuracyGrades.Q6), 3);
            // d = 50 is below the row: Fp = 0.9 + 1.25 * 7.07107 + 7 = 16.7388 at grade 5.
            Assert.Equal(16.7388, AccuracyGradesProvider.GetFp(50, 3, CylindricalGearAccuracyGrades.Q5), 3);
        }

        [Fact]
        public void WormAccuracy_IsReadFromTheGbt10089Rows()
        {
            // mx 4 lies in 3.5 < mx <= 6.3, d1 40 in 31.5 < d <= 50 (modules 1 to 10); grade 7.
            Assert.Equal(22.0, WormAccuracyGradesProvider.GetFf1(4, WormAccuracyGrades.Q7));
            Assert.Equal(40.0, WormAccuracyGradesProvider.GetFhL(4, WormAccuracyGrades.Q7));
            Assert.Equal(14.0, WormAccuracyGradesProvider.GetFpx(4, WormAccuracyGrades.Q7));
            // The runout value also depends on the worm diameter: d1 = 40 selects the 31.5 < d <=
            // 50 column.
            Assert.Equal(17.0, WormAccuracyGradesProvider.GetFr(4, 40, WormAccuracyGrades.Q7));
            // Module 30 lies outside every row (1 to 10), so no value is found and null is
            // returned.
            Assert.Null(WormAccuracyGradesProvider.GetFf1(30, WormAccuracyGrades.Q7));
        }

        #endregion

        [Fact]
        public void Hardnesses_AreReadFromTheConversionTable()
        {
            // Single needs exactly one conversion row with HRC 40.
            var hardness = HardnessesProvider.Hardnesses.Single(x => x.HRC == 40);

            Assert.Equal(371.0, hardness.HB);
            Assert.Equal(392.0, hardness.HV);
            // The table row has no Rockwell B value, so it reads back as null.
            Assert.Null(hardness.HRB);
        }

        #region Application settings

        [Fact]
        public void ApplicationSettings_AreSavedAndReadBack()
        {
            var settings = ApplicationSettingsProvider.ApplicationSettings;
            settings.ApplicationEdition = ApplicationEditions.Enterprise;
            settings.CalculationAccuracy = CalculationAccuracy._6;

            // Save writes the changed settings to the settings file.
            ApplicationSettingsProvider.Save(settings);

            // Read again from the provider, so both values must survive the save and read back
            // unchanged.
            var read = ApplicationSettingsProvider.ApplicationSettings;
            Assert.Equal(ApplicationEditions.Enterprise, read.ApplicationEdition);
            Assert.Equal(CalculationAccuracy._6, read.CalculationAccuracy);
        }

        [Fact]
        public void ApplicationSettings_UnreadableFile_IsReplacedByDefaults()
        {
            // A truncated JSON text stands for a damaged settings file.
            File.WriteAllText(ConstantValues.ApplicationSettingsPath, "{ not json");

            var settings = ApplicationSettingsProvider.ApplicationSettings;

            Assert.Equal(ApplicationEditions.Free, settings.ApplicationEdition);
            Assert.Equal(CalculationAccuracy._4, settings.CalculationAccuracy);
            // Read directly from the file, bypassing the provider: the defaults were written back
            // to disk, not only returned.
            Assert.Equal(CalculationAccuracy._4, JsonFileProvider.ReadFile<ApplicationSettings>(ConstantValues.ApplicationSettingsPath).CalculationAccuracy);
        }

        #endregion
    }
}
