// Plain stand-in for AnyCAD (CAD kernel and renderer not rebuilt): scene nodes keep their shape and
// the transform last set on them; styles change nothing (there is no renderer).
namespace AnyCAD.Platform
{
    public class SceneNode
    {
        internal SceneNode(TopoShape shape)
        {
            Shape = shape;
        }

        /// <summary>
        ///     The shape shown (null for a point node).
        /// </summary>
        public TopoShape Shape { get; }

        /// <summary>
        ///     The transform last set (null until set).
        /// </summary>
        public Matrix4 Transform { get; private set; }

        public void SetTransform(Matrix4 transform)
        {
            Transform = transform;
        }

        public void SetFaceStyle(FaceStyle style)
        {
        }
    }

    public class PointNode : SceneNode
    {
        public PointNode()
            : base(null)
        {
        }

        public void SetPoint(Vector3 point)
        {
        }

        public void SetPointStyle(PointStyle style)
        {
        }
    }

    public class PointStyle
    {
        public void SetMarker(string marker)
        {
        }

        public void SetPointSize(float size)
        {
        }
    }

    public class FaceStyle
    {
        public void SetColor(ColorValue color)
        {
        }

        public void SetTransparecy(float transparency)
        {
        }

        public void SetTransparent(bool transparent)
        {
        }
    }

    public class ColorValue
    {
    }
}
