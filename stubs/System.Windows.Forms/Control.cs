// Test-only stand-in for WinForms' System.Windows.Forms.Control, so the Linux test process can create
// the AnyCAD stand-in's RenderWindow3d. The client itself builds against the real WinForms.
namespace System.Windows.Forms
{
    public class Control
    {
    }
}
