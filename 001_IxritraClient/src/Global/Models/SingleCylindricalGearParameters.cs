/*
 * Holds the settings of a single cylindrical gear as mutable properties and raises PropertyChanged
 * after each change so that bound views can refresh. Each numeric setter stores its value in a
 * backing field and then calls OnPropertyChanged, which takes the property name from
 * CallerMemberName. The constructor fills in defaults through these setters. TypeName,
 * VersionNumber and Time are computed read-only values, and CalculateReportParameters has an empty
 * body.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ixritra.Client.Global.Attributes;
using Ixritra.Client.Global.Converters;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Properties;

namespace Ixritra.Client.Global.Models
{
  [Obfuscation]
  public sealed class SingleCylindricalGearParameters : IParameters, IReport, System.ComponentModel.INotifyPropertyChanged
  {
    private double _an;
    private double _b;
    private double _bety;
    private double _cnx;
    private double _da;
    private double _df;
    private StraightLeftRight _direction;
    private double _dp;
    private double _hax;
    private double _hfx;
    private int _k;
    private double _m;
    private double _mn;
    private double _rf;
    private double _sn;
    private double _st;
    private double _wk;
    private double _x;
    private int _z;

    /// <summary>
    /// Raised only through OnPropertyChanged, and stays null until a handler subscribes.
    /// </summary>
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    public double An
    {
      get { return _an; }
      set
      {
        _an = value;
        OnPropertyChanged();
      }
    }

    public double B
    {
      get { return _b; }
      set
      {
        _b = value;
        OnPropertyChanged();
      }
    }

    public double Bety
    {
      get { return _bety; }
      set
      {
        _bety = value;
        OnPropertyChanged();
      }
    }

    public double Cnx
    {
      get { return _cnx; }
      set
      {
        _cnx = value;
        OnPropertyChanged();
      }
    }

    public double Da
    {
      get { return _da; }
      set
      {
        _da = value;
        OnPropertyChanged();
      }
    }

    public double Df
    {
      get { return _df; }
      set
      {
        _df = value;
        OnPropertyChanged();
      }
    }

    [ValueConverter(typeof (EnumToDisplayNameConverter), typeof (StraightLeftRight))]
    public StraightLeftRight Direction
    {
      get { return _direction; }
      set
      {
        // A value that is not a declared StraightLeftRight member, such as an out-of-range cast
        // integer, is dropped without error: the field keeps its old value and no change event
        // fires.
        if (Enum.IsDefined(typeof (StraightLeftRight), value))
        {
          _direction = value;
          OnPropertyChanged();
        }
      }
    }

    public double Dp
    {
      get { return _dp; }
      set
      {
        _dp = value;
        OnPropertyChanged();
      }
    }

    public double Hax
    {
      get { return _hax; }
      set
      {
        _hax = value;
        OnPropertyChanged();
      }
    }

    public double Hfx
    {
      get { return _hfx; }
      set
      {
        _hfx = value;
        OnPropertyChanged();
      }
    }

    /// <summary>
    /// No range check: zero or negative counts are stored and announced like any other value.
    /// </summary>
    public int K
    {
      get { return _k; }
      set
      {
        _k = value;
        OnPropertyChanged();
      }
    }

    public double M
    {
      get { return _m; }
      set
      {
        _m = value;
        OnPropertyChanged();
      }
    }

    public double Mn
    {
      get { return _mn; }
      set
      {
        _mn = value;
        OnPropertyChanged();
      }
    }

    public double Rf
    {
      get { return _rf; }
      set
      {
        _rf = value;
        OnPropertyChanged();
      }
    }

    public double Sn
    {
      get { return _sn; }
      set
      {
        _sn = value;
        OnPropertyChanged();
      }
    }

    public double St
    {
      get { return _st; }
      set
      {
        _st = value;
        OnPropertyChanged();
      }
    }

    /// <summary>
    /// nameof makes this track the class name if the class is renamed.
    /// </summary>
    public string TypeName { get { return nameof (SingleCylindricalGearParameters); } }
    /// <summary>
    /// Constant: every instance reports 1 whatever its values.
    /// </summary>
    public int VersionNumber { get { return 1; } }

    public double Wk
    {
      get { return _wk; }
      set
      {
        _wk = value;
        OnPropertyChanged();
      }
    }

    public double X
    {
      get { return _x; }
      set
      {
        _x = value;
        OnPropertyChanged();
      }
    }

    public int Z
    {
      get { return _z; }
      set
      {
        _z = value;
        OnPropertyChanged();
      }
    }

    [NotifyPropertyChangedInvocator]
    private void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
      // The null-conditional call reads the event field once, so raising it with no subscribers
      // does nothing instead of throwing.
      PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Each read returns the current local clock, not the time the object was created, so two reads
    /// can differ.
    /// </summary>
    public DateTime Time { get { return DateTime.Now; } }

    /// <summary>
    /// Defaults go through the property setters rather than the fields, so Direction passes its
    /// IsDefined check. The change events raised here reach no one, because nothing can subscribe
    /// before construction ends.
    /// </summary>
    public SingleCylindricalGearParameters()
    {
      Direction = StraightLeftRight.Left;
      Mn = 2;
      An = 20;
      B = 10;
      Bety = 10;
      Cnx = 0.25;
      Da = 38.52;
      Df = 29.52;
      Dp = 3.5;
      Hax = 1;
      Hfx = 1.25;
      K = 2;
      M = 39.28;
      Rf = 0.76;
      Sn = 3.14;
      St = 3.19;
      Wk = 9.35;
      X = 0;
      Z = 17;
    }
    
    /// <summary>
    /// Empty body: the stored values are never recomputed from one another, so setting Z to 20
    /// leaves Da at 38.52.
    /// </summary>
    public void CalculateReportParameters()
    {
    }
  }
}
