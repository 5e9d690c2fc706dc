// Small working replacement for netDxf: a 3D point, as DxfModel gives the viewport target.
namespace netDxf
{
    public struct Vector3
    {
        internal readonly double X;
        internal readonly double Y;
        internal readonly double Z;

        public Vector3(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }
}
