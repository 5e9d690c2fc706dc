// Plain stand-in for AnyCAD (CAD kernel and renderer not rebuilt): the STEP export writes the shape
// tree as plain text (not STEP), one line per shape, so the modelling result can be read back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace AnyCAD.Platform
{
    public class Path
    {
        public Path(string path)
        {
            Value = path;
        }

        internal string Value { get; }
    }

    public class TopoDataExchangeStep
    {
        private const string Header = "# AnyCAD stand-in shape tree (plain text, not STEP): kind, args, directions, point count, first points";

        private const int PointsShown = 3;

        /// <summary>
        ///     Creates or overwrites the file; false if it cannot be written.
        /// </summary>
        public bool Write(TopoShape shape, Path path)
        {
            return Write(new[] { shape }, path);
        }

        public bool Write(TopoShapeGroup shapes, Path path)
        {
            return Write(shapes.Shapes, path);
        }

        private static bool Write(IEnumerable<TopoShape> shapes, Path path)
        {
            var text = new StringBuilder(Header).Append('\n');
            foreach (var shape in shapes)
            {
                AppendTree(text, shape, 0);
            }
            try
            {
                File.WriteAllText(path.Value, text.ToString());
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
        }

        // e.g. "    Cylinder args=[5, 20, 360] dirs=[(0, 0, 1)] points=1: (0, 0, 0)"
        private static void AppendTree(StringBuilder text, TopoShape shape, int depth)
        {
            text.Append(' ', 2 * depth).Append(shape.Kind);
            if (shape.Args.Count > 0)
            {
                text.Append(" args=[").Append(string.Join(", ", shape.Args.Select(Number))).Append(']');
            }
            if (shape.Directions.Count > 0)
            {
                text.Append(" dirs=[").Append(string.Join(" ", shape.Directions.Select(Point))).Append(']');
            }
            text.Append(" points=").Append(shape.Points.Count);
            if (shape.Points.Count > 0)
            {
                text.Append(": ").Append(string.Join(" ", shape.Points.Take(PointsShown).Select(Point)));
                if (shape.Points.Count > PointsShown)
                {
                    text.Append(" ...");
                }
            }
            text.Append('\n');
            foreach (var child in shape.Children)
            {
                AppendTree(text, child, depth + 1);
            }
        }

        private static string Point(Vector3 p)
        {
            return "(" + Number(p.X) + ", " + Number(p.Y) + ", " + Number(p.Z) + ")";
        }

        // Six decimals; adding 0.0 turns a rounded -0 into 0.
        private static string Number(double value)
        {
            return (Math.Round(value, 6) + 0.0).ToString(CultureInfo.InvariantCulture);
        }
    }
}
