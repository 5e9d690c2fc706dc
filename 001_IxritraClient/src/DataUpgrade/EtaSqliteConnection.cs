using System;
using Microsoft.Data.Sqlite;

namespace Ixritra.Client.DataUpgrade
{
    /// <summary>
    /// SQLite connection opened by file name. Disposing it also waits for pending finalizers.
    /// </summary>
    public class EtaSqliteConnection : SqliteConnection
    {
        public EtaSqliteConnection(string filename) : base($"Filename = {filename}")
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();

                // 垃圾回收
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }

            base.Dispose(disposing);
        }
    }
}
