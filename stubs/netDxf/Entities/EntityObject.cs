// Small working replacement for netDxf: what DxfDocument.AddEntity takes; each entity writes its
// own DXF record on layer 0.
namespace netDxf.Entities
{
    public abstract class EntityObject
    {
        internal EntityObject()
        {
        }

        internal abstract void Write(DxfWriter writer);
    }
}
