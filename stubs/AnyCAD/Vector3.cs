// Plain stand-in for AnyCAD (CAD kernel and renderer not rebuilt): a point or direction in space.
namespace AnyCAD.Platform
{
    public class Vector3
    {
        public Vector3(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }

        public double Y { get; }

        public double Z { get; }
    }

    /// <summary>
    ///     Named only by an alias in the client (Polygon3d); nothing is made of it.
    /// </summary>
    public class Vector3List
    {
    }
}
