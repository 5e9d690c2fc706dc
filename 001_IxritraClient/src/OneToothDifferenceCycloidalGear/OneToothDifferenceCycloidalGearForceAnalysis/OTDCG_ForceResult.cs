/*
 * Holds one row of the force-analysis table: a point number, the angle Phi, DeltaPhi, DeltaI and
 * Fi. Each setter raises PropertyChanged only when the value differs from the stored one.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Ixritra.Client.Properties;

namespace Ixritra.Client.OneToothDifferenceCycloidalGear.OneToothDifferenceCycloidalGearForceAnalysis
{
    public class OTDCG_ForceResult : INotifyPropertyChanged
    {

        private double _phi;
        private double _deltaPhi;
        private int _number;
        private double _fi;
        private double _deltaI;

        public int Number
        {
            get => _number;
            set
            {
                if (value == _number)
                    return;
                _number = value;
                OnPropertyChanged();
            }
        }

        public double Phi
        {
            get => _phi;
            set
            {
                // double.Equals treats NaN as equal to NaN, so assigning NaN twice raises no
                // second notification, unlike comparing with ==.
                if (value.Equals(_phi))
                    return;
                _phi = value;
                OnPropertyChanged();
            }
        }
        public double DeltaPhi
        {
            get => _deltaPhi;
            set
            {
                if (value.Equals(_deltaPhi))
                    return;
                _deltaPhi = value;
                OnPropertyChanged();
            }
        }
        public double Fi
        {
            get => _fi;
            set
            {
                if (value.Equals(_fi))
                    return;
                _fi = value;
                OnPropertyChanged();
            }
        }
        public double DeltaI
        {
            get => _deltaI;
            set
            {
                if (value.Equals(_deltaI))
                    return;
                _deltaI = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling setter's property name, so the setters pass no
        /// argument.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
