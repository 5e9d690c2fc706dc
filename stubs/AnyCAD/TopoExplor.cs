// Plain stand-in for AnyCAD (CAD kernel and renderer not rebuilt): finds the solids in a shape tree.
using System.Collections.Generic;

namespace AnyCAD.Platform
{
    public class TopoExplor
    {
        // Calls whose result is one solid. Split, Cut and Add are one solid each: without a kernel a
        // split does not fall apart into pieces.
        private static readonly HashSet<string> SolidKinds = new HashSet<string>
        {
            "Extrude", "Revol", "Sweep", "Cylinder", "Thicken", "Solid", "Split", "Cut", "Add"
        };

        /// <summary>
        ///     The solids of the shape, in tree order: a solid is taken whole (its inputs are not
        ///     searched), compounds are searched, other shapes (lines, wires, faces…) hold none.
        /// </summary>
        public TopoShapeGroup ExplorSolids(TopoShape shape)
        {
            var solids = new TopoShapeGroup();
            Collect(shape, solids);
            return solids;
        }

        private static void Collect(TopoShape shape, TopoShapeGroup solids)
        {
            if (SolidKinds.Contains(shape.Kind))
            {
                solids.Add(shape);
            }
            else if (shape.Kind == "Compound")
            {
                foreach (var child in shape.Children)
                {
                    Collect(child, solids);
                }
            }
        }
    }
}
