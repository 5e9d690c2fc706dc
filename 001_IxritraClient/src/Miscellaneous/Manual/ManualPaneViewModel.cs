using Ixritra.Client.Gui.Mvvm;

namespace Ixritra.Client.Miscellaneous.Manual
{
    /// <summary>
    /// ??????<see cref="PaneViewModel{ManualPaneModel, NoNeedParameters}"/>???
    /// </summary>
    public class ManualPaneViewModel : PaneViewModel<ManualPaneModel, NoNeedParameters>
    {
        /// <summary>
        /// ???????
        /// </summary>
        public ManualPaneViewModel()
        {
        }
    }
}
