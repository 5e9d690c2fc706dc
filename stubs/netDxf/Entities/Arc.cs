// Small working replacement for netDxf: a circular arc drawn counter-clockwise from the start to
// the end angle (degrees), written as a DXF ARC.
namespace netDxf.Entities
{
    public class Arc : EntityObject
    {
        private readonly Vector2 center;
        private readonly double radius;
        private readonly double startAngle;
        private readonly double endAngle;

        /// <summary>
        /// A half circle of radius 1 about the origin; DxfModel replaces it before adding it.
        /// </summary>
        public Arc()
            : this(new Vector2(0, 0), 1.0, 0.0, 180.0)
        {
        }

        public Arc(Vector2 center, double radius, double startAngle, double endAngle)
        {
            this.center = center;
            this.radius = radius;
            this.startAngle = startAngle;
            this.endAngle = endAngle;
        }

        internal override void Write(DxfWriter writer)
        {
            writer.Write(0, "ARC");
            writer.Write(8, "0");
            writer.Write(10, center.X, center.Y, 0.0);
            writer.Write(40, radius);
            writer.Write(50, Normalize(startAngle));
            writer.Write(51, Normalize(endAngle));
        }

        /// <summary>
        /// Brings an angle into [0, 360), where DXF keeps arc angles, e.g. -90 becomes 270.
        /// </summary>
        private static double Normalize(double angle)
        {
            double normalized = angle % 360.0;
            if (normalized < 0)
            {
                normalized += 360.0;
            }
            return normalized >= 360.0 ? 0.0 : normalized;
        }
    }
}
