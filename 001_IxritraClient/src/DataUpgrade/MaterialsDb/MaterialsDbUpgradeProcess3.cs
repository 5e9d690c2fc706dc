/*
 * Adds the Sigmab, SigmaHp1 and SigmaHp2 columns to the Materials table when Sigmab is missing,
 * then fills them from the backup materials database. Rows are matched on Name and HeatTreatment.
 * Target rows absent from the backup keep 0 in the new columns, and backup rows absent from the
 * target are ignored because their UPDATE touches nothing. The schema changes and updates run on
 * the connection and transaction passed to UpgradeCore.
 */
using System.Collections.Generic;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Models;
using Microsoft.Data.Sqlite;

namespace Ixritra.Client.DataUpgrade.MaterialsDb
{
    public class MaterialsDbUpgradeProcess3 : DbUpgradeProcess
    {
        #region Properties

        public override string DbPath => ConstantValues.MaterialsDataPath;

        /// <summary>
        /// The presence of Sigmab alone marks this upgrade as done; UpgradeCore adds all three
        /// columns together.
        /// </summary>
        public override bool NeedUpgrade => !HasColumn("Materials", "Sigmab");

        #endregion

        #region Methods

        protected override void UpgradeCore(SqliteConnection connection, SqliteTransaction transaction)
        {
            // SQLite only lets ALTER TABLE add a NOT NULL column when it has a non-null default,
            // hence DEFAULT 0. All three columns must exist before UpdateMaterials writes to them.
            using (var command = new SqliteCommand("ALTER TABLE Materials ADD COLUMN Sigmab REAL NOT NULL DEFAULT 0",
                connection, transaction))
            {
                command.ExecuteNonQuery();
            }

            using (var command = new SqliteCommand("ALTER TABLE Materials ADD COLUMN SigmaHp1 REAL NOT NULL DEFAULT 0",
                connection, transaction))
            {
                command.ExecuteNonQuery();
            }

            using (var command = new SqliteCommand("ALTER TABLE Materials ADD COLUMN SigmaHp2 REAL NOT NULL DEFAULT 0",
                connection, transaction))
            {
                command.ExecuteNonQuery();
            }

            var newMaterials = GetNewMaterials();
            UpdateMaterials(connection, transaction, newMaterials);
        }

        private List<Material> GetNewMaterials()
        {
            // The backup is read on its own connection, outside the caller's transaction, and
            // loaded fully into memory before any update runs.
            using (var connection = new SqliteConnection($"Filename = {ConstantValues.BackupMaterialsDataPath}"))
            {
                var materials = new List<Material>();
                connection.Open();
                using (var command = new SqliteCommand("SELECT * FROM Materials", connection))
                {
                    var reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        // Each backup column must hold a non-null value of the cast type, since
                        // the casts unbox directly: text for Name and HeatTreatment, and REAL for
                        // the rest.
                        var material = new Material
                        {
                            Name = (string) reader["Name"], HeatTreatment = (string) reader["HeatTreatment"],
                            Sigmab = (double) reader["Sigmab"],
                            SigmaHp1 = (double) reader["SigmaHp1"],
                            SigmaHp2 = (double) reader["SigmaHp2"],
                            SigmaS = (double) reader["SigmaS"]
                        };
                        materials.Add(material);
                    }
                    return materials;
                }
            }
        }

        private void UpdateMaterials(SqliteConnection connection, SqliteTransaction transaction,
            List<Material> newMaterials)
        {
            foreach (var material in newMaterials)
            {
                // SigmaS is overwritten from the backup along with the three new columns. The
                // values are passed as parameters rather than placed in the SQL text.
                using (var command = new SqliteCommand(
                    "UPDATE Materials SET SigmaS = $sigmaS, Sigmab = $sigmab, SigmaHp1 = $sigmaHp1, SigmaHp2 = $sigmaHp2 WHERE Name = $name AND HeatTreatment = $heatTreatment",
                    connection, transaction))
                {
                    command.Parameters.AddWithValue("$sigmaS", material.SigmaS);
                    command.Parameters.AddWithValue("$sigmab", material.Sigmab);
                    command.Parameters.AddWithValue("$sigmaHp1", material.SigmaHp1);
                    command.Parameters.AddWithValue("$sigmaHp2", material.SigmaHp2);
                    command.Parameters.AddWithValue("$name", material.Name);
                    command.Parameters.AddWithValue("$heatTreatment", material.HeatTreatment);
                    command.ExecuteNonQuery();
                }
            }
        }
        #endregion
    }
}
