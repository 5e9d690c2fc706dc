using System;
using Microsoft.Data.Sqlite;

namespace Ixritra.Client.DataUpgrade
{
    /// <summary>
    /// SQLite connection opened by file name and not pooled, so disposing it closes the file.
    /// Disposing it also waits for pending finalizers.
    /// </summary>
    public class EtaSqliteConnection : SqliteConnection
    {
        public EtaSqliteConnection(string filename) : base($"Filename = {filename};Pooling=False")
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
