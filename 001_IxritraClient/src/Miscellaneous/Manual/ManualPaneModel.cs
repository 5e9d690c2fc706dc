using Ixritra.Client.Gui.Mvvm;

namespace Ixritra.Client.Miscellaneous.Manual
{
    /// <summary>
    /// ??????<see cref="PaneModel{NoNeededParameters}"/>???
    /// </summary>
    public class ManualPaneModel : PaneModel<NoNeedParameters>
    {
        /// <summary>
        /// ???????
        /// </summary>
        public ManualPaneModel() : base(new NoNeedParameters())
        {
        }
    }
}
