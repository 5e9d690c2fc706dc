// Stand-in for Spire.Xls (Workbook), handing on to NPOI HSSF for .xls files and to PDFsharp for PDF.
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Spire.Xls
{
    public class Workbook
    {
        private HSSFWorkbook _workbook = new HSSFWorkbook();

        /// <summary>
        ///     Loads an Excel 97-2003 (.xls) file; saving never writes back to it.
        /// </summary>
        public void LoadTemplateFromFile(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
            {
                _workbook = new HSSFWorkbook(stream);
            }
        }

        /// <summary>
        ///     Finds, over all sheets, the text cells whose text contains <paramref name="text" />;
        ///     formula cells are searched by their cached text result when <paramref name="formulaValue" /> is true.
        /// </summary>
        public CellRange[] FindAllString(string text, bool formulaValue, bool ignoreCase)
        {
            var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            var found = new List<CellRange>();
            for (var i = 0; i < _workbook.NumberOfSheets; i++)
            {
                foreach (IRow row in _workbook.GetSheetAt(i))
                {
                    foreach (var cell in row.Cells)
                    {
                        var isText = cell.CellType == CellType.String
                                     || (formulaValue && cell.CellType == CellType.Formula
                                         && cell.CachedFormulaResultType == CellType.String);
                        if (isText && cell.StringCellValue.IndexOf(text, comparison) >= 0)
                        {
                            found.Add(new CellRange(cell));
                        }
                    }
                }
            }
            return found.ToArray();
        }

        public void SaveToFile(string fileName, ExcelVersion version)
        {
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                _workbook.Write(stream);
            }
        }

        public void SaveToFile(string fileName, FileFormat fileFormat)
        {
            PdfTableWriter.Write(_workbook, fileName);
        }
    }
}
