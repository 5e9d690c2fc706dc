// Plain stand-in for AnyCAD (CAD kernel and renderer not rebuilt): every call records what it was
// given in a new shape (no geometry is computed); Transform and Translate return moved copies.
using System.Collections.Generic;

namespace AnyCAD.Platform
{
    public class BrepTools
    {
        internal BrepTools()
        {
        }

        public TopoShape MakeLine(Vector3 start, Vector3 end)
        {
            return new TopoShape("Line", new[] { start, end }, null, null, null);
        }

        public TopoShape MakeArc(Vector3 start, Vector3 end, Vector3 center, Vector3 normal)
        {
            return new TopoShape("Arc", new[] { start, end, center }, new[] { normal }, null, null);
        }

        public TopoShape MakeCircle(Vector3 center, double radius, Vector3 normal)
        {
            return new TopoShape("Circle", new[] { center }, new[] { normal }, new[] { radius }, null);
        }

        public TopoShape MakeSpline(List<Vector3> points)
        {
            return new TopoShape("Spline", points, null, null, null);
        }

        public TopoShape MakeWire(TopoShapeGroup edges)
        {
            return new TopoShape("Wire", null, null, null, edges.Shapes);
        }

        public TopoShape MakeWire(TopoShape edge)
        {
            return new TopoShape("Wire", null, null, null, new[] { edge });
        }

        public TopoShape MakeFace(TopoShape wire)
        {
            return new TopoShape("Face", null, null, null, new[] { wire });
        }

        /// <summary>
        ///     A surface through a grid of points given row by row, pointsPerRow in each of rows rows.
        /// </summary>
        public TopoShape MakeSurfaceFromPoints(List<Vector3> points, int pointsPerRow, int rows)
        {
            return new TopoShape("Surface", points, null, new double[] { pointsPerRow, rows }, null);
        }

        public TopoShape MakeSolid(TopoShapeGroup faces)
        {
            return new TopoShape("Solid", null, null, null, faces.Shapes);
        }

        public TopoShape MakeCompound(TopoShapeGroup shapes)
        {
            return new TopoShape("Compound", null, null, null, shapes.Shapes);
        }

        public TopoShape MakeCompound(TopoShape a, TopoShape b)
        {
            return new TopoShape("Compound", null, null, null, new[] { a, b });
        }

        public TopoShape MakeCylinder(Vector3 position, Vector3 direction, double radius, double height,
                                      double angle = 360)
        {
            return new TopoShape("Cylinder", new[] { position }, new[] { direction }, new[] { radius, height, angle },
                                 null);
        }

        public TopoShape Extrude(TopoShape shape, double length, Vector3 direction)
        {
            return new TopoShape("Extrude", null, new[] { direction }, new[] { length }, new[] { shape });
        }

        /// <summary>
        ///     Turns the shape by angle degrees about the line through origin along axis.
        /// </summary>
        public TopoShape Revol(TopoShape shape, Vector3 origin, Vector3 axis, double angle)
        {
            return new TopoShape("Revol", new[] { origin }, new[] { axis }, new[] { angle }, new[] { shape });
        }

        public TopoShape Sweep(TopoShape profile, TopoShape path, bool flag)
        {
            return new TopoShape("Sweep", null, null, new double[] { flag ? 1 : 0 }, new[] { profile, path });
        }

        public TopoShape MakeThicken(TopoShape shape, double thickness, int mode = 0)
        {
            return new TopoShape("Thicken", null, null, new[] { thickness, mode }, new[] { shape });
        }

        /// <summary>
        /// Splitting here only records the shape and the tool as two children of one "Split" shape
        /// and cuts nothing, whereas a CAD kernel's split actually divides the shape by the tool.
        /// </summary>
        public TopoShape MakeSplit(TopoShape shape, TopoShape tool)
        {
            return new TopoShape("Split", null, null, null, new[] { shape, tool });
        }

        public TopoShape BooleanCut(TopoShape shape, TopoShape tool)
        {
            return new TopoShape("Cut", null, null, null, new[] { shape, tool });
        }

        public TopoShape BooleanAdd(TopoShape a, TopoShape b)
        {
            return new TopoShape("Add", null, null, null, new[] { a, b });
        }

        public TopoShape Transform(TopoShape shape, Matrix4 matrix)
        {
            return shape.Transformed(matrix);
        }

        public TopoShape Translate(TopoShape shape, Vector3 offset)
        {
            return shape.Transformed(GlobalInstance.MatrixBuilder.MakeTranslate(offset));
        }
    }
}
