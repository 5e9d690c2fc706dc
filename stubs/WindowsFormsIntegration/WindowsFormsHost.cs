// Test-only stand-in for WPF's System.Windows.Forms.Integration.WindowsFormsHost
// (WindowsFormsIntegration), so the Linux test process can create the 3D pane model. The client
// itself builds against the real WPF.
namespace System.Windows.Forms.Integration
{
    public class WindowsFormsHost
    {
        public Control Child { get; set; }
    }
}
