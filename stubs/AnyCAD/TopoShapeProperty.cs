// Plain stand-in for AnyCAD (CAD kernel and renderer not rebuilt): the volume of a solid, worked out
// only where the shape's record gives it exactly; otherwise NaN (no kernel to measure it).
using System;
using System.Linq;

namespace AnyCAD.Platform
{
    public class TopoShapeProperty
    {
        private const double Tolerance = 1e-9;

        private TopoShape _shape;

        public void SetShape(TopoShape shape)
        {
            _shape = shape;
        }

        /// <summary>
        ///     A cylinder: π·r²·h·angle/360. A face bounded by straight lines revolved about an axis in
        ///     its plane that it does not cross (Pappus): area · 2π · centroid distance · angle/360.
        ///     Any other shape: NaN.
        /// </summary>
        public double SolidVolume()
        {
            if (_shape.Kind == "Cylinder")
            {
                return Math.PI * _shape.Args[0] * _shape.Args[0] * _shape.Args[1] * _shape.Args[2] / 360;
            }
            if (_shape.Kind == "Revol")
            {
                return RevolvedPolygonVolume(_shape);
            }
            return double.NaN;
        }

        private static double RevolvedPolygonVolume(TopoShape revol)
        {
            var face = revol.Children[0];
            if (face.Kind != "Face" || face.Children[0].Kind != "Wire")
            {
                return double.NaN;
            }
            var edges = face.Children[0].Children;
            var n = edges.Count;
            // A closed chain of straight lines: each line starts where the one before ends.
            if (n < 3 || edges.Any(e => e.Kind != "Line")
                || Enumerable.Range(0, n).Any(i => Length(Sub(edges[i].Points[1], edges[(i + 1) % n].Points[0])) > Tolerance))
            {
                return double.NaN;
            }
            var p = edges.Select(e => e.Points[0]).ToArray();
            // Unit normal of the polygon from its area vector (Newell).
            var areaVector = new Vector3(0, 0, 0);
            for (var i = 0; i < n; i++)
            {
                areaVector = Add(areaVector, Cross(p[i], p[(i + 1) % n]));
            }
            var normal = Scale(areaVector, 1 / Length(areaVector));
            var origin = revol.Points[0];
            var axis = Scale(revol.Directions[0], 1 / Length(revol.Directions[0]));
            // Pappus holds for an axis in the polygon's plane that does not cross the polygon.
            if (Math.Abs(Dot(normal, axis)) > Tolerance || Math.Abs(Dot(normal, Sub(origin, p[0]))) > Tolerance)
            {
                return double.NaN;
            }
            var sides = p.Select(q => Dot(Cross(axis, Sub(q, origin)), normal)).ToArray();
            if (sides.Any(s => s > Tolerance) && sides.Any(s => s < -Tolerance))
            {
                return double.NaN;
            }
            // Area and centroid from a triangle fan at p[0], with signed triangle areas.
            double area = 0;
            var moment = new Vector3(0, 0, 0);
            for (var i = 1; i < n - 1; i++)
            {
                var a = 0.5 * Dot(Cross(Sub(p[i], p[0]), Sub(p[i + 1], p[0])), normal);
                area += a;
                moment = Add(moment, Scale(Add(Add(p[0], p[i]), p[i + 1]), a / 3));
            }
            var centroid = Sub(Scale(moment, 1 / area), origin);
            var distance = Length(Cross(centroid, axis));
            return Math.Abs(area) * 2 * Math.PI * distance * revol.Args[0] / 360;
        }

        private static Vector3 Add(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        private static Vector3 Sub(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        private static Vector3 Scale(Vector3 a, double s)
        {
            return new Vector3(a.X * s, a.Y * s, a.Z * s);
        }

        private static double Dot(Vector3 a, Vector3 b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        private static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        private static double Length(Vector3 a)
        {
            return Math.Sqrt(Dot(a, a));
        }
    }
}
