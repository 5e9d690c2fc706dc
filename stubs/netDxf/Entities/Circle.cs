// Small working replacement for netDxf: a full circle, written as a DXF CIRCLE.
namespace netDxf.Entities
{
    public class Circle : EntityObject
    {
        private readonly Vector2 center;
        private readonly double radius;

        public Circle(Vector2 center, double radius)
        {
            this.center = center;
            this.radius = radius;
        }

        internal override void Write(DxfWriter writer)
        {
            writer.Write(0, "CIRCLE");
            writer.Write(8, "0");
            writer.Write(10, center.X, center.Y, 0.0);
            writer.Write(40, radius);
        }
    }
}
