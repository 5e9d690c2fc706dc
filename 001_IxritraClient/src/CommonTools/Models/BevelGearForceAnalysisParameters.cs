/*
 * Holds the inputs and results of a bevel gear force calculation as bindable properties. Every
 * setter stores its value and raises PropertyChanged with no equality check, so assigning the same
 * value still notifies. The three enum setters ignore values outside their enum's defined members.
 * Setting GearCategory to straight or spiral bevel also resets DirectionOfRotation1 to Left. The
 * constructor seeds all fifteen properties through these setters, and TypeName and VersionNumber
 * give the parameters a fixed identity.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ixritra.Client.Global.Attributes;
using Ixritra.Client.Global.Converters;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Interfaces;

namespace Ixritra.Client.CommonTools.Models
{
    /// <summary>
    /// Each private field is read and written only by its matching property.
    /// </summary>
    [Obfuscation]
    public sealed class BevelGearForceAnalysisParameters : IParameters, INotifyPropertyChanged
    {
        private double _an;
        private double _b;
        private double _betym;
        private LeftRight _directionOfRotation1;
        private double _eps;
        private double _fr1;
        private double _fr2;
        private double _fx1;
        private double _fx2;
        private BevelGearCategories _gearCategory;
        private double _me;
        private ClockwiseAnticlockwise _rotationDirection1;
        private double _t;
        private int _z1;
        private int _z2;

        public BevelGearForceAnalysisParameters()
        {
            DirectionOfRotation1 = LeftRight.Left;
            // Set after DirectionOfRotation1, so the category rule runs last; SpiralBevelGear sets
            // the direction to Left again, which matches the value just assigned.
            GearCategory = BevelGearCategories.SpiralBevelGear;
            RotationDirection1 = ClockwiseAnticlockwise.Clockwise;
            T = 10;
            Z1 = 13;
            Z2 = 53;
            Me = 2;
            An = 20;
            Betym = 35;
            B = 16.4;
            Eps = 90;
            Fx1 = 711.44;
            Fx2 = 541.65;
            Fr1 = 239.6;
            Fr2 = -519.8;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public double An
        {
            get => _an;
            set
            {
                _an = value;
                OnPropertyChanged(nameof(An));
            }
        }

        public double B
        {
            get => _b;
            set
            {
                _b = value;
                OnPropertyChanged(nameof(B));
            }
        }

        public double Betym
        {
            get => _betym;
            set
            {
                _betym = value;
                OnPropertyChanged(nameof(Betym));
            }
        }

        /// <summary>
        /// Pairs this property with EnumToDisplayNameConverter and the LeftRight type; the other
        /// two enum properties follow the same pattern with their own types.
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(LeftRight))]
        public LeftRight DirectionOfRotation1
        {
            get => _directionOfRotation1;
            set
            {
                // An out-of-range value such as (LeftRight)99 is dropped silently: the field keeps
                // its old value and no event is raised.
                if (Enum.IsDefined(typeof(LeftRight), value))
                {
                    _directionOfRotation1 = value;
                    OnPropertyChanged(nameof(DirectionOfRotation1));
                }
            }
        }

        public double Eps
        {
            get => _eps;
            set
            {
                _eps = value;
                OnPropertyChanged(nameof(Eps));
            }
        }

        public double Fr1
        {
            get => _fr1;
            set
            {
                _fr1 = value;
                OnPropertyChanged(nameof(Fr1));
            }
        }

        public double Fr2
        {
            get => _fr2;
            set
            {
                _fr2 = value;
                OnPropertyChanged(nameof(Fr2));
            }
        }

        public double Fx1
        {
            get => _fx1;
            set
            {
                _fx1 = value;
                OnPropertyChanged(nameof(Fx1));
            }
        }

        public double Fx2
        {
            get => _fx2;
            set
            {
                _fx2 = value;
                OnPropertyChanged(nameof(Fx2));
            }
        }

        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(BevelGearCategories))]
        public BevelGearCategories GearCategory
        {
            get => _gearCategory;
            set
            {
                if (Enum.IsDefined(typeof(BevelGearCategories), value))
                {
                    _gearCategory = value;
                    OnPropertyChanged(nameof(GearCategory));
                    // Runs after the GearCategory event, so a handler of that event still reads
                    // the old DirectionOfRotation1; any other category leaves the direction
                    // unchanged.
                    switch (value)
                    {
                        case BevelGearCategories.StraightBevelGear:
                        case BevelGearCategories.SpiralBevelGear:
                            DirectionOfRotation1 = LeftRight.Left;
                            break;
                    }
                }
            }
        }

        public double Me
        {
            get => _me;
            set
            {
                _me = value;
                OnPropertyChanged(nameof(Me));
            }
        }

        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(ClockwiseAnticlockwise))]
        public ClockwiseAnticlockwise RotationDirection1
        {
            get => _rotationDirection1;
            set
            {
                if (Enum.IsDefined(typeof(ClockwiseAnticlockwise), value))
                {
                    _rotationDirection1 = value;
                    OnPropertyChanged(nameof(RotationDirection1));
                }
            }
        }

        public double T
        {
            get => _t;
            set
            {
                _t = value;
                OnPropertyChanged(nameof(T));
            }
        }

        /// <summary>
        /// Z1 and Z2 are int, and their setters accept any integer, including zero or negatives; no
        /// range is enforced here.
        /// </summary>
        public int Z1
        {
            get => _z1;
            set
            {
                _z1 = value;
                OnPropertyChanged(nameof(Z1));
            }
        }

        public int Z2
        {
            get => _z2;
            set
            {
                _z2 = value;
                OnPropertyChanged(nameof(Z2));
            }
        }

        /// <summary>
        /// The null-conditional call skips the raise when no handler is attached, as is always the
        /// case while the constructor runs.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region ImplementationOfIProducableParameters

        /// <summary>
        /// TypeName equals the class name and VersionNumber is 1, whatever values the instance
        /// holds.
        /// </summary>
        public string TypeName => "BevelGearForceAnalysisParameters";

        public int VersionNumber => 1;

        #endregion
    }
}
