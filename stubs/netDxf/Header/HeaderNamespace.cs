// Small working replacement for netDxf: the client names netDxf.Header in a using line but uses
// nothing from it, so this empty class is here only so that the namespace exists.
namespace netDxf.Header
{
    internal static class HeaderNamespace
    {
    }
}
