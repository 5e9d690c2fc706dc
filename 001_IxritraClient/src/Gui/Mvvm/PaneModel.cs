/*
 * Base class for pane models that own one parameters object of type TParameters. It forwards that
 * object's PropertyChanged to the OnParametersPropertyChanged hook and raises its own
 * PropertyChanged for the model's properties.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Ixritra.Client.Properties;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Model;

namespace Ixritra.Client.Gui.Mvvm
{
    public abstract class PaneModel<TParameters> : Disposable, INotifyPropertyChanged
        where TParameters : class, INotifyPropertyChanged, IParameters, new()
    {
        /// <summary>
        /// A null parameters instance gives a new default one. Parameters' changes reach
        /// OnParametersPropertyChanged until dispose.
        /// </summary>
        protected PaneModel(TParameters parameters)
        {
            Parameters = parameters ?? new TParameters();
            Parameters.PropertyChanged += Parameters_PropertyChanged;
        }

        public TParameters Parameters { get; }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribing matters when the parameters object outlives the model. Otherwise
                // its event would keep this model referenced and keep calling the hook.
                Parameters.PropertyChanged -= Parameters_PropertyChanged;
            }

            base.Dispose(disposing);
        }

        #region 事件

        private void Parameters_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnParametersPropertyChanged(sender, e);
        }

        protected virtual void OnParametersPropertyChanged(object sender, PropertyChangedEventArgs e) { }

        #endregion
        #region INotifyPropertyChanged成员

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The name defaults to the calling member, so a setter can call OnPropertyChanged()
            // with no argument.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
