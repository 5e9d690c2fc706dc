// Small working replacement for netDxf: the view a CAD program opens the drawing with.
namespace netDxf
{
    public class Viewport
    {
        /// <summary>
        /// Height of the view in drawing units; 0 (not set) leaves the view to the reader.
        /// </summary>
        public double ViewHeight { get; set; }

        /// <summary>
        /// Point the view is centred on.
        /// </summary>
        public Vector3 ViewTarget { get; set; }
    }
}
