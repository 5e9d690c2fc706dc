// Small working replacement for netDxf: a drawing of entities saved as an ASCII DXF in the R12
// (AC1009) flavour that every CAD reader opens. Splines go out as 2D polylines through their vertices.
using System.Collections.Generic;
using System.IO;
using System.Text;
using netDxf.Entities;

namespace netDxf
{
    public class DxfDocument
    {
        private readonly List<EntityObject> entities = new List<EntityObject>();

        public Viewport Viewport { get; } = new Viewport();

        public void AddEntity(EntityObject entity)
        {
            entities.Add(entity);
        }

        /// <summary>
        /// Writes HEADER, TABLES (the active view, when its height is set), ENTITIES and EOF to
        /// path, replacing any file there.
        /// </summary>
        public void Save(string path)
        {
            using (StreamWriter stream = new StreamWriter(path, false, Encoding.ASCII))
            {
                DxfWriter writer = new DxfWriter(stream);

                writer.Write(0, "SECTION");
                writer.Write(2, "HEADER");
                writer.Write(9, "$ACADVER");
                writer.Write(1, "AC1009");
                writer.Write(0, "ENDSEC");

                if (Viewport.ViewHeight > 0)
                {
                    writer.Write(0, "SECTION");
                    writer.Write(2, "TABLES");
                    WriteViewportTable(writer);
                    writer.Write(0, "ENDSEC");
                }

                writer.Write(0, "SECTION");
                writer.Write(2, "ENTITIES");
                foreach (EntityObject entity in entities)
                {
                    entity.Write(writer);
                }
                writer.Write(0, "ENDSEC");

                writer.Write(0, "EOF");
            }
        }

        /// <summary>
        /// The VPORT table with the one *ACTIVE entry a reader opens the drawing with: looking
        /// down the z axis at ViewTarget, which sits in the middle of a view ViewHeight high.
        /// </summary>
        private void WriteViewportTable(DxfWriter writer)
        {
            Vector3 target = Viewport.ViewTarget;

            writer.Write(0, "TABLE");
            writer.Write(2, "VPORT");
            writer.Write(70, 1);

            writer.Write(0, "VPORT");
            writer.Write(2, "*ACTIVE");
            writer.Write(70, 0);
            // Lower-left and upper-right corners of the viewport on screen, as fractions.
            writer.Write(10, 0.0);
            writer.Write(20, 0.0);
            writer.Write(11, 1.0);
            writer.Write(21, 1.0);
            // View centre, relative to the target.
            writer.Write(12, 0.0);
            writer.Write(22, 0.0);
            // Snap base, snap spacing and grid spacing.
            writer.Write(13, 0.0);
            writer.Write(23, 0.0);
            writer.Write(14, 1.0);
            writer.Write(24, 1.0);
            writer.Write(15, 10.0);
            writer.Write(25, 10.0);
            // View direction from the target: straight down the z axis.
            writer.Write(16, 0.0, 0.0, 1.0);
            writer.Write(17, target.X, target.Y, target.Z);
            writer.Write(40, Viewport.ViewHeight);
            // Aspect ratio, lens length, front and back clipping, snap rotation and view twist.
            writer.Write(41, 1.0);
            writer.Write(42, 50.0);
            writer.Write(43, 0.0);
            writer.Write(44, 0.0);
            writer.Write(50, 0.0);
            writer.Write(51, 0.0);
            // View mode, circle zoom percent, fast zoom, UCS icon, snap, grid, snap style and
            // isometric plane.
            writer.Write(71, 0);
            writer.Write(72, 100);
            writer.Write(73, 1);
            writer.Write(74, 3);
            writer.Write(75, 0);
            writer.Write(76, 0);
            writer.Write(77, 0);
            writer.Write(78, 0);

            writer.Write(0, "ENDTAB");
        }
    }
}
