// Small working replacement for netDxf: a 2D point, as DxfModel passes to the entities.
namespace netDxf
{
    public struct Vector2
    {
        internal readonly double X;
        internal readonly double Y;

        public Vector2(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
}
