// Stand-in for Spire.Xls (CellRange), handing on to NPOI: one cell of a loaded workbook.
using NPOI.SS.UserModel;

namespace Spire.Xls
{
    public class CellRange
    {
        private readonly ICell _cell;

        internal CellRange(ICell cell)
        {
            _cell = cell;
        }

        /// <summary>
        ///     The cell's text as Excel shows it; setting it makes the cell a text cell.
        /// </summary>
        public string Text
        {
            get { return new DataFormatter().FormatCellValue(_cell); }
            set { _cell.SetCellValue(value); }
        }

        /// <summary>
        ///     Makes the cell a numeric cell holding the value; its style (number format) is kept.
        /// </summary>
        public double NumberValue
        {
            set { _cell.SetCellValue(value); }
        }
    }
}
