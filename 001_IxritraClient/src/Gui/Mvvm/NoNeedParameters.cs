/*
 * Parameter object with no settings of its own, reporting only a constant type name and version.
 */
using System.ComponentModel;
using Ixritra.Client.Global.Interfaces;

namespace Ixritra.Client.Gui.Mvvm
{
    public sealed class NoNeedParameters : IParameters, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string TypeName => "NoNeedParameters";
        /// <summary>
        /// Fixed at 1; no member here changes it.
        /// </summary>
        public int VersionNumber => 1;
    }
}
