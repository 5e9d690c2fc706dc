// Stand-in for Spire.Xls (ExcelVersion), handing on to NPOI: only the version ReportFileProvider saves.
namespace Spire.Xls
{
    public enum ExcelVersion
    {
        /// <summary>
        ///     Excel 97-2003 (.xls), written by NPOI HSSF.
        /// </summary>
        Version97to2003
    }
}
