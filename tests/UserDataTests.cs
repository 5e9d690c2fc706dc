using System;
using System.IO;
using Microsoft.Data.Sqlite;

namespace Ixritra.Tests
{
    /// <summary>
    /// Each test gets an empty per-user data folder. Environment.SpecialFolder.ApplicationData is
    /// XDG_CONFIG_HOME on Linux; the client appends "\IXRITRA\..." to it, which on Linux names a
    /// sibling of that folder, so both lie under Root. The environment is process-wide, so the
    /// classes deriving from this run in collections of their own with parallelization disabled.
    /// </summary>
    public abstract class UserDataTests : IDisposable
    {
        private readonly string _oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        protected UserDataTests()
        {
            string configHome = Path.Combine(Root, "config");
            Directory.CreateDirectory(configHome);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
        }

        protected string Root { get; } = Path.Combine(Path.GetTempPath(), "ixritra-tests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfigHome);
            SqliteConnection.ClearAllPools();
            Directory.Delete(Root, true);
        }
    }
}
