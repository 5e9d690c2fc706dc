// Small working replacement for netDxf: a curve through a list of points. R12 DXF has no SPLINE
// entity, so it is written as an open 2D POLYLINE whose vertices are the given points.
using System.Collections.Generic;

namespace netDxf.Entities
{
    public class Spline : EntityObject
    {
        private readonly List<SplineVertex> vertices;

        public Spline(List<SplineVertex> vertices)
        {
            this.vertices = new List<SplineVertex>(vertices);
        }

        internal override void Write(DxfWriter writer)
        {
            writer.Write(0, "POLYLINE");
            writer.Write(8, "0");
            // Vertices follow; the 10/20/30 point of a 2D polyline only carries its elevation.
            writer.Write(66, 1);
            writer.Write(10, 0.0, 0.0, 0.0);
            writer.Write(70, 0);

            foreach (SplineVertex vertex in vertices)
            {
                writer.Write(0, "VERTEX");
                writer.Write(8, "0");
                writer.Write(10, vertex.Position.X, vertex.Position.Y, 0.0);
            }

            writer.Write(0, "SEQEND");
            writer.Write(8, "0");
        }
    }
}
