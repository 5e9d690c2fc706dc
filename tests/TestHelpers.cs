using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.ThreeD.ThreeDView;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using PdfSharp.Pdf.IO;
using Xunit;

namespace Ixritra.Tests
{
    internal static class ThreeDModels
    {
        /// <summary>
        /// As the 3D pane opens a gear's parameters: the model builds it in the background and
        /// clears IsBusy when done.
        /// </summary>
        internal static ThreeDPaneModel Build(IParameters parameters)
        {
            var model = new ThreeDPaneModel();
            using (var built = new ManualResetEventSlim())
            {
                model.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == nameof(ThreeDPaneModel.IsBusy) && !model.IsBusy)
                    {
                        built.Set();
                    }
                };
                model.OpenParameters(parameters, null);
                Assert.True(built.Wait(TimeSpan.FromMinutes(1)));
            }

            return model;
        }

        /// <summary>
        /// The export commands stay locked while the licence server refuses, so the tests run the
        /// code behind them: the model's export method writes a temp file, whose lines come back.
        /// </summary>
        internal static string[] Export(ThreeDPaneModel model, string method)
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                typeof(ThreeDPaneModel).GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Invoke(model, new object[] { path });
                return File.ReadAllLines(path);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }

    internal static class Materials
    {
        /// <summary>
        /// A case-hardened steel (20CrMnTi of the materials table).
        /// </summary>
        internal static Material CaseHardenedSteel() => new Material
        {
            Name = "20CrMnTi",
            HeatTreatment = "渗碳淬火",
            Density = 7.85,
            ElasticModulus = 206000,
            PoissonsRatio = 0.3,
            SigmaHlim = 1500,
            SigmaFlim = 500,
            SigmaS = 850,
            Sigma02 = 850,
            Ya = YaOptions.Sixth,
            YDeltaRelT = YDeltaRelTOptions.Third,
            Ynt = YntOptions.Second,
            YRrelT = YRrelTOptions.First,
            Yx = YxOptions.Second,
            Znt = ZntOptions.Second,
            Zx = ZxOptions.Third,
        };
    }

    internal static class Reports
    {
        /// <summary>
        /// Exports a report as .xls and as .pdf into a temp folder, from the named template (with
        /// none, the one named after the report's class), and reads both back: the first sheet of
        /// the .xls and the bytes of the .pdf. The folder is deleted.
        /// </summary>
        internal static (ISheet Sheet, byte[] Pdf) Export(IReport report, string template = null)
        {
            var dir = Directory.CreateTempSubdirectory().FullName;
            try
            {
                var xls = Path.Combine(dir, "report.xls");
                var pdf = Path.Combine(dir, "report.pdf");
                ReportFileProvider.ExportReport(report, ReportFileType.Excel, xls, template);
                ReportFileProvider.ExportReport(report, ReportFileType.Pdf, pdf, template);
                using (var stream = File.OpenRead(xls))
                {
                    return (new HSSFWorkbook(stream).GetSheetAt(0), File.ReadAllBytes(pdf));
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        internal static int PageCount(byte[] pdf)
        {
            return PdfReader.Open(new MemoryStream(pdf), PdfDocumentOpenMode.Import).PageCount;
        }

        /// <summary>
        /// Every placeholder of the template is filled.
        /// </summary>
        internal static void AssertFilled(ISheet sheet)
        {
            Assert.DoesNotContain(Rows(sheet).SelectMany(r => r.Cells), c => c.ToString().Contains("{"));
        }

        /// <summary>
        /// The row whose first cell holds the label; there is one.
        /// </summary>
        internal static IRow Row(ISheet sheet, string label)
        {
            return Rows(sheet).Single(r => r.GetCell(0)?.ToString() == label);
        }

        /// <summary>
        /// The labels of the sheet's rows, in order.
        /// </summary>
        internal static IEnumerable<string> Labels(ISheet sheet)
        {
            return Rows(sheet).Select(r => r.GetCell(0)?.ToString());
        }

        /// <summary>
        /// The value beside a label.
        /// </summary>
        internal static ICell Value(ISheet sheet, string label)
        {
            return Row(sheet, label).GetCell(1);
        }

        private static IEnumerable<IRow> Rows(ISheet sheet)
        {
            return Enumerable.Range(0, sheet.LastRowNum + 1).Select(sheet.GetRow).Where(r => r != null);
        }
    }
}
