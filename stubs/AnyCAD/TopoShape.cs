// Plain stand-in for AnyCAD (CAD kernel and renderer not rebuilt): a shape is not a B-rep here but
// a record of what it was made from: the kind (the BrepTools call), the points and directions it was
// given, its numeric arguments and the shapes it was made of.
using System.Collections.Generic;
using System.Linq;

namespace AnyCAD.Platform
{
    public class TopoShape
    {
        /// <summary>
        ///     The empty shape.
        /// </summary>
        public TopoShape()
            : this("Empty", null, null, null, null)
        {
        }

        internal TopoShape(string kind, IEnumerable<Vector3> points, IEnumerable<Vector3> directions,
                           IEnumerable<double> args, IEnumerable<TopoShape> children)
        {
            Kind = kind;
            Points = (points ?? Enumerable.Empty<Vector3>()).ToList();
            Directions = (directions ?? Enumerable.Empty<Vector3>()).ToList();
            Args = (args ?? Enumerable.Empty<double>()).ToList();
            Children = (children ?? Enumerable.Empty<TopoShape>()).ToList();
        }

        /// <summary>
        ///     What made the shape: "Line", "Extrude", "Split"… ("Empty" for new TopoShape()).
        /// </summary>
        public string Kind { get; }

        /// <summary>
        ///     Positions given to the call (moved by transforms).
        /// </summary>
        public IReadOnlyList<Vector3> Points { get; }

        /// <summary>
        ///     Directions given to the call (axes, normals; turned but not shifted by transforms).
        /// </summary>
        public IReadOnlyList<Vector3> Directions { get; }

        /// <summary>
        ///     Numeric arguments of the call (lengths, radii, degrees, counts).
        /// </summary>
        public IReadOnlyList<double> Args { get; }

        public IReadOnlyList<TopoShape> Children { get; }

        /// <summary>
        ///     A copy of the shape with every point and direction, children included, moved by m.
        /// </summary>
        internal TopoShape Transformed(Matrix4 m)
        {
            return new TopoShape(Kind, Points.Select(m.ApplyToPoint), Directions.Select(m.ApplyToDirection), Args,
                                 Children.Select(c => c.Transformed(m)));
        }
    }

    public class TopoShapeGroup
    {
        private readonly List<TopoShape> _shapes = new List<TopoShape>();

        public void Add(TopoShape shape)
        {
            _shapes.Add(shape);
        }

        public int Size()
        {
            return _shapes.Count;
        }

        /// <summary>
        ///     The shape at index; an index out of range gives the empty shape instead of an error.
        /// </summary>
        public TopoShape GetTopoShape(int index)
        {
            return index >= 0 && index < _shapes.Count ? _shapes[index] : new TopoShape();
        }

        public void Clear()
        {
            _shapes.Clear();
        }

        internal IEnumerable<TopoShape> Shapes
        {
            get { return _shapes; }
        }
    }
}
