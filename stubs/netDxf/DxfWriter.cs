// Small working replacement for netDxf: writes DXF group code/value pairs, numbers in invariant culture.
using System.Globalization;
using System.IO;

namespace netDxf
{
    internal class DxfWriter
    {
        private readonly TextWriter writer;

        internal DxfWriter(TextWriter writer)
        {
            this.writer = writer;
        }

        internal void Write(int code, string value)
        {
            writer.Write(code.ToString(CultureInfo.InvariantCulture).PadLeft(3));
            writer.Write("\r\n");
            writer.Write(value);
            writer.Write("\r\n");
        }

        internal void Write(int code, int value)
        {
            Write(code, value.ToString(CultureInfo.InvariantCulture));
        }

        internal void Write(int code, double value)
        {
            // Adding 0.0 turns -0.0 into 0.0; the format never gives an exponent.
            Write(code, (value + 0.0).ToString("0.0###############", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Writes a point as the codes xCode, xCode + 10 and xCode + 20 (x, y, z).
        /// </summary>
        internal void Write(int xCode, double x, double y, double z)
        {
            Write(xCode, x);
            Write(xCode + 10, y);
            Write(xCode + 20, z);
        }
    }
}
