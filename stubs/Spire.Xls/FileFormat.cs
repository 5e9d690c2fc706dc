// Stand-in for Spire.Xls (FileFormat), handing on to PDFsharp: only the format ReportFileProvider saves.
namespace Spire.Xls
{
    public enum FileFormat
    {
        /// <summary>
        ///     PDF, written by PDFsharp as a plain table of each sheet's used cells.
        /// </summary>
        PDF
    }
}
