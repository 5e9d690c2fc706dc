/*
 * Builds an .xls template whose second column holds brace placeholders, exports a
 * SingleCylindricalGearParameters report through Reports to .xls and .pdf, and checks how each
 * placeholder was replaced. A number standing alone becomes a numeric cell, a format specifier
 * applies, an enum shows its display name, an unknown name becomes empty and a format containing a
 * colon is left untouched. A second test checks that a missing named template throws
 * FileNotFoundException and leaves no output file.
 */
using System.IO;
using System.Text;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Ixritra.Tests
{
    public class ReportFileProviderTests
    {
        [Fact]
        public void ReportExportedToXlsAndPdfFromTemplatePlaceholders()
        {
            // With no template name the report's class name picks the template. On Linux the
            // Windows-style path is one file name with backslashes in the output folder.
            var templatePath = ConstantValues.CurrentReportTemplatesDirectory + "\\" + nameof(SingleCylindricalGearParameters) + ".xls";
            var report = new SingleCylindricalGearParameters { Mn = 2.5, Z = 23, B = 12, Direction = StraightLeftRight.Right };
            try
            {
                WriteTemplate(templatePath,
                    new[] { "单圆柱齿轮报告", "" },
                    new[] { "法向模数", "{Mn}" },
                    new[] { "齿数", "{Z}" },
                    new[] { "齿顶圆直径", "{Da:F1}" },
                    new[] { "齿宽", "齿宽 {B:F3} mm" },
                    new[] { "旋向", "{Direction}" },
                    new[] { "未知", "[{NoSuchProperty}]" },
                    new[] { "时间", "{Time:HH:mm}" });

                // No template name is passed, so the export looks up the template named after the
                // report's class, which is the file written above.
                var (sheet, pdf) = Reports.Export(report);

                Assert.Equal("单圆柱齿轮报告", sheet.GetRow(0).GetCell(0).StringCellValue);
                // A cell that holds only a number after replacement becomes a numeric cell.
                Assert.Equal(CellType.Numeric, Cell(sheet, 1).CellType);
                Assert.Equal(2.5, Cell(sheet, 1).NumericCellValue);
                Assert.Equal(23, Cell(sheet, 2).NumericCellValue);
                // The test does not set Da, yet its F1 text alone in the cell still becomes a
                // number.
                Assert.Equal(38.5, Cell(sheet, 3).NumericCellValue);
                // A formatted value inside other text stays text.
                Assert.Equal(CellType.String, Cell(sheet, 4).CellType);
                Assert.Equal("齿宽 " + 12.0.ToString("F3") + " mm", Cell(sheet, 4).StringCellValue);
                // The property's ValueConverter gives the enum's display name.
                Assert.Equal("右旋", Cell(sheet, 5).StringCellValue);
                // The brackets around the unknown placeholder stay and only the placeholder itself
                // is emptied.
                Assert.Equal("[]", Cell(sheet, 6).StringCellValue);
                // A format holding ':' is rejected, so that cell keeps its placeholder.
                Assert.Equal("{Time:HH:mm}", Cell(sheet, 7).StringCellValue);

                // Every PDF starts with the ASCII header %PDF.
                Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf, 0, 4));
                Assert.Equal(1, Reports.PageCount(pdf));
            }
            finally
            {
                File.Delete(templatePath);
            }
        }

        [Fact]
        public void ExportReportWithMissingTemplateThrowsFileNotFound()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xls");

            Assert.Throws<FileNotFoundException>(() =>
                ReportFileProvider.ExportReport(new SingleCylindricalGearParameters(), ReportFileType.Excel, path, "NoSuchTemplate"));
            // The export fails before it creates the output file.
            Assert.False(File.Exists(path));
        }

        /// <summary>
        /// Column 0 holds the labels and column 1 the filled values.
        /// </summary>
        private static ICell Cell(ISheet sheet, int row)
        {
            return sheet.GetRow(row).GetCell(1);
        }

        private static void WriteTemplate(string path, params string[][] rows)
        {
            // The templates folder may not exist yet in the test output folder.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var workbook = new HSSFWorkbook();
            var sheet = workbook.CreateSheet("报告");
            for (var r = 0; r < rows.Length; r++)
            {
                var row = sheet.CreateRow(r);
                for (var c = 0; c < rows[r].Length; c++)
                {
                    // Every cell is written as text, so any numeric cell in the export comes from
                    // the replacement step.
                    row.CreateCell(c).SetCellValue(rows[r][c]);
                }
            }
            // File.Create overwrites a template left behind by an earlier run.
            using (var stream = File.Create(path))
            {
                workbook.Write(stream);
            }
        }
    }
}
