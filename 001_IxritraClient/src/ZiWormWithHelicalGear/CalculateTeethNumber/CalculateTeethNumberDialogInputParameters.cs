/*
 * Bindable holder for the four numeric inputs of the teeth-number calculation. Each setter stores
 * its value and then raises PropertyChanged with its own property name, so bound controls refresh.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Ixritra.Client.Properties;

namespace Ixritra.Client.ZiWormWithHelicalGear.CalculateTeethNumber
{
    [System.Reflection.Obfuscation]
    public sealed class CalculateTeethNumberDialogInputParameters: INotifyPropertyChanged
    {
        private double _aPrime;

        private double _beta;

        private double _u;

        private double _mn;


        public event PropertyChangedEventHandler PropertyChanged;

        public double APrime
        {
            get => this._aPrime;
            set
            {
                // The event is raised on every assignment, even when the new value equals the
                // stored one.
                this._aPrime = value;
                this.OnPropertyChanged();
            } 
        }

        public double Beta
        {
            get => this._beta;
            set
            {
                this._beta = value;
                this.OnPropertyChanged();
            } 
        }

        public double U
        {
            get => this._u;
            set
            {
                this._u = value;
                this.OnPropertyChanged();
            } 
        }

        public double Mn
        {
            get => this._mn;
            set
            {
                this._mn = value;
                this.OnPropertyChanged();
            } 
        }

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // CallerMemberName fills in the calling property's name, for example "Beta" from the
            // Beta setter. The null-conditional call skips raising the event when there are no
            // subscribers.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
