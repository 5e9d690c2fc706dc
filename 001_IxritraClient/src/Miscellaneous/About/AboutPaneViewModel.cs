using Ixritra.Client.Gui.Mvvm;

namespace Ixritra.Client.Miscellaneous.About
{
    /// <summary>
    /// The about pane shows only the program's name, version and edition, so it has no model of
    /// its own.
    /// </summary>
    public class AboutPaneViewModel : PaneViewModel<PaneModel<NoNeedParameters>, NoNeedParameters>
    {
    }
}
