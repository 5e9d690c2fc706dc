/*
 * Writes a SingleCylindricalGearParameters to a temporary .eta file with JsonFileProvider and
 * reads it back in two passes. The first pass reads it as IParameters and gets a plain Parameters
 * that carries only the type name and version. The second pass reads the same text as the concrete
 * type named there, and its fields must match. The finally block deletes the file even when an
 * assertion fails.
 */
using System.IO;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Xunit;

namespace Ixritra.Tests
{
    public class ParametersFileTests
    {
        [Fact]
        public void ParametersWrittenToEtaFileReadBackByTypeName()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".eta");
            var written = new SingleCylindricalGearParameters { Z = 30, Mn = 2, An = 20, X = 0.2, Direction = StraightLeftRight.Left };
            try
            {
                JsonFileProvider.WriteFile(path, written);
                var text = File.ReadAllText(path);

                // As the program opens a file: the declared IParameters gives the type name first.
                var sniffed = JsonFileProvider.Deserialize<IParameters>(text);
                Assert.IsType<Parameters>(sniffed);
                Assert.Equal(nameof(SingleCylindricalGearParameters), sniffed.TypeName);
                // The test sets no VersionNumber, so the 1 comes from the model or from the
                // writer.
                Assert.Equal(1, sniffed.VersionNumber);

                // The same text is deserialized again with the concrete type, so the gear fields
                // are filled this time.
                var read = (SingleCylindricalGearParameters)JsonFileProvider.Deserialize(text, typeof(SingleCylindricalGearParameters));
                Assert.Equal(30, read.Z);
                Assert.Equal(2, read.Mn);
                Assert.Equal(0.2, read.X);
                Assert.Equal(StraightLeftRight.Left, read.Direction);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
