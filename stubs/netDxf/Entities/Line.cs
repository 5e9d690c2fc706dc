// Small working replacement for netDxf: a straight line between two points, written as a DXF LINE.
namespace netDxf.Entities
{
    public class Line : EntityObject
    {
        private readonly Vector2 start;
        private readonly Vector2 end;

        public Line(Vector2 start, Vector2 end)
        {
            this.start = start;
            this.end = end;
        }

        internal override void Write(DxfWriter writer)
        {
            writer.Write(0, "LINE");
            writer.Write(8, "0");
            writer.Write(10, start.X, start.Y, 0.0);
            writer.Write(11, end.X, end.Y, 0.0);
        }
    }
}
