// Part of the stand-in for Spire.Xls, handing on to PDFsharp: gives PDFsharp one installed TrueType
// font that covers Chinese and Latin text (PDFsharp reads .ttf files only, not .ttc collections).
using System;
using System.IO;
using System.Linq;
using PdfSharp.Fonts;

namespace Spire.Xls
{
    internal class CjkFontResolver : IFontResolver
    {
        internal const string FamilyName = "CJK";

        private const string FaceName = "CJK-Regular";

        // Linux: Debian package fonts-arphic-gbsn00lp. Windows: SimHei or KaiTi from the fonts folder.
        private static readonly string[] FontFileNames = { "gbsn00lp.ttf", "simhei.ttf", "simkai.ttf" };

        private static readonly string[] FontDirectories =
        {
            "/usr/share/fonts", "/usr/local/share/fonts", Environment.GetFolderPath(Environment.SpecialFolder.Fonts)
        };

        private byte[] _fontData;

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            return new FontResolverInfo(FaceName);
        }

        public byte[] GetFont(string faceName)
        {
            return _fontData ?? (_fontData = File.ReadAllBytes(FindFontFile()));
        }

        private static string FindFontFile()
        {
            var files = FontDirectories.Where(d => !string.IsNullOrEmpty(d) && Directory.Exists(d))
                .SelectMany(d => Directory.EnumerateFiles(d, "*.ttf", SearchOption.AllDirectories))
                .ToList();
            foreach (var name in FontFileNames)
            {
                var file = files.FirstOrDefault(f => string.Equals(Path.GetFileName(f), name, StringComparison.OrdinalIgnoreCase));
                if (file != null)
                {
                    return file;
                }
            }
            throw new FileNotFoundException("No Chinese TrueType font found (on Debian install fonts-arphic-gbsn00lp).");
        }
    }
}
