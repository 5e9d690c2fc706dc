/*
 * Base for one step of a SQLite database upgrade. Upgrade calls PreUpgrade, then opens an unpooled
 * EtaSqliteConnection to DbPath and runs UpgradeCore inside one transaction that commits on
 * success. Subclasses decide through NeedUpgrade whether the step runs, and can inspect the file
 * with HasDatabase, HasTable and HasColumn, each of which checks the file on disk before opening
 * it.
 */
using System.Data;
using System.IO;
using Microsoft.Data.Sqlite;
using NLog;

namespace Ixritra.Client.DataUpgrade
{
    public abstract class DbUpgradeProcess
    {
        #region Constants and Fields
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        #endregion

        #region Properties

        public abstract string DbPath { get; }

        public abstract bool NeedUpgrade { get; }

        #endregion

        #region Public Methods

        public void Upgrade()
        {
            // Runs before any connection exists, so an override can create or replace the file at
            // DbPath; an exception here aborts the upgrade with nothing opened.
            PreUpgrade();

            using (var connection = new EtaSqliteConnection(DbPath))
            {
                connection.Open();

                using (var transaction = connection.BeginTransaction())
                {
                    try
                    {
                        // Every change UpgradeCore makes goes through this one transaction, so the
                        // step commits as a whole.
                        UpgradeCore(connection, transaction);

                        transaction.Commit();
                    }
                    catch (SqliteException exception)
                    {
                        // Only SqliteException is caught, logged, rolled back and rethrown; other
                        // exception types pass through with no explicit Rollback.
                        Logger.Error(exception, "Failed to Execute the upgrade process.");
                        transaction.Rollback();
                        throw;
                    }
                }
            }
        }

        #endregion

        #region Protected Methods

        protected virtual void PreUpgrade()
        {
        }

        protected virtual void UpgradeCore(SqliteConnection connection, SqliteTransaction transaction)
        {
        }

        protected virtual void PostUpgrade()
        {
        }

        protected bool HasDatabase()
        {
            return File.Exists(DbPath);
        }

        protected bool HasTable(string table)
        {
            bool result = false;

            // Checked first because opening a missing path with the default mode would create an
            // empty database file.
            if (HasDatabase())
            {
                using (var connection = new EtaSqliteConnection(DbPath))
                {
                    connection.Open();
                    using (var command = new SqliteCommand("SELECT name FROM sqlite_master WHERE type='table' AND name=@name", connection))
                    {
                        // A null table name is bound as an empty string.
                        command.Parameters.AddWithValue("@name", table ?? string.Empty);
                        SqliteDataReader sqlDataReader = command.ExecuteReader();

                        while (sqlDataReader.Read())
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                return false;
            }

            return result;
        }

        /// <summary>
        /// 是否有指定列
        /// </summary>
        /// <param name="table">表名</param>
        /// <param name="column">列名</param>
        protected bool HasColumn(string table, string column)
        {
            bool found = false;

            if (HasDatabase() && HasTable(table))
            {
                using (var connection = new EtaSqliteConnection(DbPath))
                {
                    connection.Open();
                    using (var command = new SqliteCommand("PRAGMA table_info(\"" + table.Replace("\"", "\"\"") + "\")", connection))
                    {
                        var reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            // Column 1 of table_info holds the column name; the match ignores
                            // case, so Name and NAME both count.
                            if (string.Equals(reader.GetString(1), column, System.StringComparison.InvariantCultureIgnoreCase))
                            {
                                found = true;
                                break;
                            }
                        }
                    }

                    connection.Close();
                }
            }

            return found;
        }

        #endregion
    }
}
