// Part of the stand-in for Spire.Xls, handing on to PDFsharp: writes each sheet's used cells as a
// plain table of text, on as many A4 pages as its rows need.
using System;
using System.Collections.Generic;
using System.Linq;
using NPOI.SS.UserModel;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace Spire.Xls
{
    internal static class PdfTableWriter
    {
        private const double Margin = 40;
        private const double MaxFontSize = 10;
        private const double Padding = 3;

        private static readonly object FontLock = new object();

        internal static void Write(IWorkbook workbook, string fileName)
        {
            lock (FontLock)
            {
                if (GlobalFontSettings.FontResolver == null)
                {
                    GlobalFontSettings.FontResolver = new CjkFontResolver();
                }
            }

            var document = new PdfDocument();
            var formatter = new DataFormatter();
            for (var i = 0; i < workbook.NumberOfSheets; i++)
            {
                // Sheet names and each sheet's page setup are not used here, where Spire.Xls lays
                // out pages from that page setup.
                WriteSheet(document, ReadTexts(workbook.GetSheetAt(i), formatter));
            }
            document.Save(fileName);
        }

        /// <summary>
        ///     The shown text of the sheet's cells, trimmed to the rows and columns that hold any text.
        /// </summary>
        private static List<string[]> ReadTexts(ISheet sheet, DataFormatter formatter)
        {
            // Only the shown cell text is kept; styles, merged cells and the sheet's own column
            // widths are dropped.
            var rows = new List<string[]>();
            for (var r = 0; r <= sheet.LastRowNum; r++)
            {
                var row = sheet.GetRow(r);
                var texts = new string[row == null ? 0 : Math.Max((int)row.LastCellNum, 0)];
                for (var c = 0; c < texts.Length; c++)
                {
                    var cell = row.GetCell(c);
                    texts[c] = cell == null ? string.Empty : formatter.FormatCellValue(cell);
                }
                rows.Add(texts);
            }
            while (rows.Count > 0 && rows[rows.Count - 1].All(string.IsNullOrWhiteSpace))
            {
                rows.RemoveAt(rows.Count - 1);
            }
            while (rows.Count > 0 && rows[0].All(string.IsNullOrWhiteSpace))
            {
                rows.RemoveAt(0);
            }
            var used = rows.SelectMany(t => t.Select((s, c) => string.IsNullOrWhiteSpace(s) ? -1 : c)).Where(c => c >= 0).ToList();
            if (used.Count == 0)
            {
                return rows;
            }
            int first = used.Min(), count = used.Max() - first + 1;
            return rows.Select(t => Enumerable.Range(first, count).Select(c => c < t.Length ? t[c] : string.Empty).ToArray()).ToList();
        }

        private static void WriteSheet(PdfDocument document, List<string[]> rows)
        {
            var page = NewPage(document);
            var gfx = XGraphics.FromPdfPage(page);
            // An empty sheet still gets one blank page.
            if (rows.Count == 0)
            {
                gfx.Dispose();
                return;
            }

            // Column widths fit the widest text at the largest font size; a table wider than the page
            // is drawn with a smaller font so that it fits.
            var columnCount = rows[0].Length;
            var measureFont = NewFont(MaxFontSize);
            var widths = Enumerable.Range(0, columnCount)
                .Select(c => rows.Max(t => gfx.MeasureString(t[c], measureFont).Width) + 2 * Padding)
                .ToArray();
            var usableWidth = page.Width.Point - 2 * Margin;
            var scale = Math.Min(1, usableWidth / widths.Sum());
            widths = widths.Select(w => w * scale).ToArray();
            // Every cell uses one regular font, shrunk so a wide table fits the page width: if the
            // columns need 1030 pt and A4 leaves about 515, scale is 0.5, giving a 5 pt font and 9
            // pt rows.
            var font = NewFont(MaxFontSize * scale);
            var rowHeight = MaxFontSize * scale * 1.8;
            var pen = new XPen(XColors.Gray, 0.5);

            var y = Margin;
            foreach (var texts in rows)
            {
                if (y + rowHeight > page.Height.Point - Margin)
                {
                    gfx.Dispose();
                    page = NewPage(document);
                    gfx = XGraphics.FromPdfPage(page);
                    y = Margin;
                }
                var x = Margin;
                for (var c = 0; c < columnCount; c++)
                {
                    var box = new XRect(x, y, widths[c], rowHeight);
                    gfx.DrawRectangle(pen, box);
                    box.Inflate(-Padding * scale, 0);
                    gfx.DrawString(texts[c], font, XBrushes.Black, box, XStringFormats.CenterLeft);
                    x += widths[c];
                }
                y += rowHeight;
            }
            gfx.Dispose();
        }

        private static PdfPage NewPage(PdfDocument document)
        {
            var page = document.AddPage();
            page.Size = PageSize.A4;
            return page;
        }

        private static XFont NewFont(double size)
        {
            return new XFont(CjkFontResolver.FamilyName, size, XFontStyleEx.Regular, new XPdfFontOptions(PdfFontEncoding.Unicode));
        }
    }
}
