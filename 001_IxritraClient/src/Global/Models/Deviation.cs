/*
 * Model of a lower and upper bound pair whose setters keep Lower no greater than Upper and raise
 * PropertyChanged so bound views refresh.
 */
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ixritra.Client.Global.Attributes;

namespace Ixritra.Client.Global.Models
{
    [Obfuscation]
    public class Deviation : INotifyPropertyChanged
    {
        private double _lower;
        [ValueRange(double.NegativeInfinity, double.PositiveInfinity, true, true)]
        public double Lower
        {
            get => _lower;
            set
            {
                _lower = value;
                // Raising Lower past Upper drags Upper up to match: with Upper 3, setting Lower to
                // 5 leaves both at 5, and the Upper notification fires before the Lower one.
                if (Upper < Lower)
                {
                    Upper = Lower;
                }
                OnPropertyChanged(nameof(Lower));
            }
        }

        private double _upper;
        [ValueRange(double.NegativeInfinity, double.PositiveInfinity, true, true)]
        public double Upper
        {
            get => _upper;
            set
            {
                _upper = value;
                // Mirror rule: setting Upper to 2 while Lower is 5 pulls Lower down to 2, and the
                // nested Lower setter then finds no gap, so the setters stop there.
                if (Lower > Upper)
                {
                    Lower = Upper;
                }
                OnPropertyChanged(nameof(Upper));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged([CallerMemberName] string propertyName = default)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
