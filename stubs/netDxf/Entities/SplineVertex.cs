// Small working replacement for netDxf: one point a spline passes through.
namespace netDxf.Entities
{
    public class SplineVertex
    {
        internal readonly Vector2 Position;

        public SplineVertex(Vector2 position)
        {
            Position = position;
        }
    }
}
