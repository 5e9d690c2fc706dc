/*
 * Holds the inputs and results of a straight bevel gear pair geometry check, and turns the results
 * into a text conclusion. Input setters such as those for tooth counts, module, angles and shift
 * coefficients are checked against a ValueRange attribute; each attribute is read once by
 * reflection and cached in a static list, and a rejected value is dropped silently.
 * CalculateReportParameters reads the inputs and calls Algorithm for the geometry values and then
 * the accuracy values. It copies the results into the output properties and builds Conclusion from
 * threshold checks at the large end, the middle and the small end. Every setter raises
 * PropertyChanged, but no setter recalculates, so outputs stay stale until
 * CalculateReportParameters runs again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ixritra.Client.Global.Attributes;
using Ixritra.Client.Global.Converters;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Properties;

// ReSharper disable RedundantNameQualifier
// ReSharper disable RedundantEmptyObjectCreationArgumentList
// ReSharper disable InconsistentNaming
// ReSharper disable IdentifierTypo
// ReSharper disable StringLiteralTypo

namespace Ixritra.Client.Global.Models
{
    /// <summary>
    ///     直齿锥齿轮几何参数校核。
    /// </summary>
    [global::System.Reflection.Obfuscation]
    public sealed class StraightBevelGearParameters : IParameters, IReport, IBevelGearForceAnalysis,
        System.ComponentModel.INotifyPropertyChanged
    {
        #region 定义属性校验范围。

        /// <summary>
        /// All instances share this cache. It holds one entry per property name, added the first
        /// time ValidateValue sees that name, so the reflection lookup runs once per property for
        /// the life of the process. Entries are never removed or refreshed, so a later change to an
        /// attribute's values at run time would not be seen.
        /// </summary>
        private static readonly List<PropertyValueDescription>
            PropertyValueDescriptions = new List<PropertyValueDescription>();

        /// <summary>
        ///     验证值是否正确。
        /// </summary>
        /// <param name="value">判断的值</param>
        /// <param name="propertyName">属性名称，需要验证的属性名称。</param>
        /// <returns>如果属性值通过校验，返回true。</returns>
        private static bool ValidateValue(double value, [CallerMemberName] string propertyName = null)
        {
            // A setter call never reaches this branch, because CallerMemberName fills in the
            // property name. For example, the AlphaN setter validates against AlphaN's attribute.
            // The branch only fires when a caller passes null explicitly.
            if (propertyName == null)
            {
                return false;
            }

            // The cache is checked first with a linear search by name. Its length is bounded by
            // the number of validated properties on this type, so the search stays short.
            var definition = PropertyValueDescriptions.FirstOrDefault(x => x.Name == propertyName);
            if (definition == null)
            {
                // On a cache miss the name is resolved by reflection on this type. A name that
                // matches no public property makes every value invalid, and nothing is cached for
                // it, so that lookup repeats on every call.
                var propertyInfo = typeof(StraightBevelGearParameters).GetProperty(propertyName);
                if (propertyInfo == null)
                {
                    return false;
                }

                // A property with no ValueRange attribute still gets an entry. Its Minimum and
                // Maximum are null and both equality flags default to true, so every value passes.
                var attribute = propertyInfo.GetCustomAttribute<ValueRangeAttribute>();
                definition = new PropertyValueDescription
                {
                    Name = propertyName,
                    Minimum = attribute?.Minimum,
                    Maximum = attribute?.Maximum,
                    CanBeEqualToMinimum = attribute?.CanBeEqualToMinimum ?? true,
                    CanBeEqualToMaximum = attribute?.CanBeEqualToMaximum ?? true
                };
                // The entry is added only after the description is complete, so later calls for
                // the same name skip reflection entirely.
                PropertyValueDescriptions.Add(definition);
            }

            // Each bound is checked only when present. NaN compares false with everything and its
            // difference from a bound is NaN, so a NaN passes both the range test and the
            // tolerance test and is accepted.
            if (definition.Minimum.HasValue)
            {
                // A value strictly below the minimum fails. For example, AlphaN's attribute gives
                // bounds 0 and 45, so a value of -1 fails here and the setter keeps the previous
                // angle.
                if (value < definition.Minimum)
                {
                    return false;
                }

                // An exclusive lower bound is enforced by tolerance rather than exact equality. A
                // value within ConstantValues.Tolerance of the minimum counts as equal to it and
                // is rejected, while a value just beyond the tolerance passes.
                if (!definition.CanBeEqualToMinimum
                    && Math.Abs(value - definition.Minimum.Value) < ConstantValues.Tolerance)
                {
                    return false;
                }
            }

            // The upper bound gets the same two tests. With a Maximum of double.PositiveInfinity,
            // value > Maximum is never true for a double, so the first test can never reject
            // anything.
            if (definition.Maximum.HasValue)
            {
                if (value > definition.Maximum)
                {
                    return false;
                }

                // Subtracting infinity from infinity gives NaN, and NaN < Tolerance is false. So
                // an infinite value at an infinite bound is never rejected by the tolerance test,
                // even when equality is not allowed.
                if (!definition.CanBeEqualToMaximum
                    && Math.Abs(value - definition.Maximum.Value) < ConstantValues.Tolerance)
                {
                    return false;
                }
            }

            // This is reached only when every bound that is present has been satisfied.
            return true;
        }

        #endregion

        #region 定义属性。

        /// <summary>
        /// Backing field for AlphaN. It is written only through the setter, so it keeps its last
        /// accepted value when a new value fails validation.
        /// </summary>
        private double _alphaN;

        /// <summary>
        ///     分度圆齿形角。
        /// </summary>
        [ValueRange(0, 45, true, true)]
        public double AlphaN
        {
            get => _alphaN;
            set
            {
                // A rejected value is dropped without an exception and without a PropertyChanged
                // event, so bound views see no change. Every validated setter below follows this
                // same pattern.
                if (ValidateValue(value))
                {
                    _alphaN = value;
                    // The event is raised after the field is written, so handlers that read AlphaN
                    // see the new value.
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Backing field for B, the tooth width that CalculateReportParameters passes to both
        /// algorithm calls.
        /// </summary>
        private double _b;

        /// <summary>
        ///     齿宽。
        /// </summary>
        /// <remarks>
        ///     直齿锥齿用 大端齿宽，斜齿锥齿指法向齿宽，因采用等法向模数设计，即齿宽中点处的法向齿宽。
        /// </remarks>
        [ValueRange(0, double.PositiveInfinity, false, true)]
        public double B
        {
            get => _b;
            set
            {
                // The attribute's lower bound of 0 keeps negative widths out of the field. The
                // constructor's 16.4 passes.
                if (ValidateValue(value))
                {
                    _b = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Backing field for Beta. The constructor sets it to 0. CalculateReportParameters reads it
        /// once for the geometry call and reads it again for the accuracy call.
        /// </summary>
        private double _beta;

        /// <summary>
        ///     分度圆螺旋角。
        /// </summary>
        [ValueRange(0, 45, true, true)]
        public double Beta
        {
            get => _beta;
            set
            {
                if (ValidateValue(value))
                {
                    _beta = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// BetaM has no ValueRange attribute and its setter performs no validation, so any value,
        /// including NaN, is stored and announced.
        /// </summary>
        private double _betam;

        /// <summary>
        ///     中点螺旋角。
        /// </summary>
        public double BetaM
        {
            get => _betam;
            set
            {
                _betam = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// CcE1 to CcS2 all share the same validated pattern with a lower bound of 0. The value 0
        /// itself is accepted.
        /// </summary>
        private double _ccE1;

        /// <summary>
        ///     齿顶高变位系数。
        /// </summary>
        [ValueRange(0, double.PositiveInfinity, true, true)]
        public double CcE1
        {
            get => _ccE1;
            set
            {
                if (ValidateValue(value))
                {
                    _ccE1 = value;
                    OnPropertyChanged();
                }
            }
        }

        private double _ccE2;

        /// <summary>
        ///     齿顶高变位系数。
        /// </summary>
        [ValueRange(0, double.PositiveInfinity, true, true)]
        public double CcE2
        {
            get => _ccE2;
            set
            {
                if (ValidateValue(value))
                {
                    _ccE2 = value;
                    OnPropertyChanged();
                }
            }
        }

        private double _ccS1;

        /// <summary>
        ///     齿顶高变位系数。
        /// </summary>
        [ValueRange(0, double.PositiveInfinity, true, true)]
        public double CcS1
        {
            get => _ccS1;
            set
            {
                if (ValidateValue(value))
                {
                    _ccS1 = value;
                    OnPropertyChanged();
                }
            }
        }

        private double _ccS2;

        /// <summary>
        ///     齿顶高变位系数。
        /// </summary>
        [ValueRange(0, double.PositiveInfinity, true, true)]
        public double CcS2
        {
            get => _ccS2;
            set
            {
                if (ValidateValue(value))
                {
                    _ccS2 = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Clearance outputs such as CnE1 are written by CalculateReportParameters from the
        /// geometry call. The setter stores any value without validation.
        /// </summary>
        private double _cnE1;

        /// <summary>
        ///     大端顶隙。
        /// </summary>
        public double CnE1
        {
            get => _cnE1;
            set
            {
                _cnE1 = value;
                OnPropertyChanged();
            }
        }

        private double _cnE2;

        /// <summary>
        ///     大端顶隙。
        /// </summary>
        public double CnE2
        {
            get => _cnE2;
            set
            {
                _cnE2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The middle-position clearances CnM1 and CnM2 are checked together in the conclusion
        /// against the same 0.03 bound used at the other positions.
        /// </summary>
        private double _cnM1;

        /// <summary>
        ///     中点顶隙。
        /// </summary>
        public double CnM1
        {
            get => _cnM1;
            set
            {
                _cnM1 = value;
                OnPropertyChanged();
            }
        }

        private double _cnM2;

        /// <summary>
        ///     中点顶隙。
        /// </summary>
        public double CnM2
        {
            get => _cnM2;
            set
            {
                _cnM2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Small-end clearance, written from the geometry call and tested in the last block of
        /// checks.
        /// </summary>
        private double _cnS1;

        /// <summary>
        ///     小端顶隙。
        /// </summary>
        public double CnS1
        {
            get => _cnS1;
            set
            {
                _cnS1 = value;
                OnPropertyChanged();
            }
        }

        private double _cnS2;

        /// <summary>
        ///     小端顶隙。
        /// </summary>
        public double CnS2
        {
            get => _cnS2;
            set
            {
                _cnS2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     顶隙系数。
        /// </summary>
        public double CnStar { get; set; }


        /// <summary>
        ///     检查结论。
        /// </summary>
        public string Conclusion { get; set; }

        /// <summary>
        /// Written from the geometry call's DaE1 output. Like every output property, its setter is
        /// a plain store followed by PropertyChanged.
        /// </summary>
        private double _daE1;

        /// <summary>
        ///     大端齿顶圆直径。
        /// </summary>
        public double DaE1
        {
            get => _daE1;
            set
            {
                _daE1 = value;
                OnPropertyChanged();
            }
        }

        private double _daE2;

        /// <summary>
        ///     大端齿顶圆直径。
        /// </summary>
        public double DaE2
        {
            get => _daE2;
            set
            {
                _daE2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The large-end diameters DE1 and DE2 come straight from the geometry call. The conclusion
        /// never tests them.
        /// </summary>
        private double _de1;

        /// <summary>
        ///     大端分度圆直径。
        /// </summary>
        public double DE1
        {
            get => _de1;
            set
            {
                _de1 = value;
                OnPropertyChanged();
            }
        }

        private double _de2;

        /// <summary>
        ///     大端分度圆直径。
        /// </summary>
        public double DE2
        {
            get => _de2;
            set
            {
                _de2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// DeltaH1 has an attribute with a lower bound of 0, so a negative value is refused and the
        /// previous value stays.
        /// </summary>
        private double _deltaH1;

        /// <summary>
        ///     大端齿顶圆与齿根圆差值=大端齿顶高+大端齿根高。
        /// </summary>
        [ValueRange(0, double.PositiveInfinity, true, true)]
        public double DeltaH1
        {
            get => _deltaH1;
            set
            {
                if (ValidateValue(value))
                {
                    _deltaH1 = value;
                    OnPropertyChanged();
                }
            }
        }

        private double _deltaH2;

        /// <summary>
        ///     大端齿顶圆与齿根圆差值=大端齿顶高+大端齿根高。
        /// </summary>
        [ValueRange(0, double.PositiveInfinity, true, true)]
        public double DeltaH2
        {
            get => _deltaH2;
            set
            {
                if (ValidateValue(value))
                {
                    _deltaH2 = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Small-end root diameter, copied from the geometry call without checks.
        /// </summary>
        private double _dfS1;

        /// <summary>
        ///     小端齿根圆直径。
        /// </summary>
        public double DfS1
        {
            get => _dfS1;
            set
            {
                _dfS1 = value;
                OnPropertyChanged();
            }
        }

        private double _dfS2;

        /// <summary>
        ///     小端齿根圆直径。
        /// </summary>
        public double DfS2
        {
            get => _dfS2;
            set
            {
                _dfS2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Backing field for Direction1. The constructor sets it to Left.
        /// </summary>
        private LeftRight _direction1;

        /// <summary>
        ///     第一个齿轮齿向（小齿轮）左旋还是右旋。
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(LeftRight))]
        public LeftRight Direction1
        {
            get => _direction1;
            set
            {
                // Enum.IsDefined rejects any number cast to LeftRight that has no named member.
                // Such a value leaves the previous direction in place and raises no event.
                if (Enum.IsDefined(typeof(LeftRight), value))
                {
                    _direction1 = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// DS1 and DS2 are copied from the geometry call and never tested in the conclusion.
        /// </summary>
        private double _ds1;

        /// <summary>
        ///     大端齿形线长度。
        /// </summary>
        public double DS1
        {
            get => _ds1;
            set
            {
                _ds1 = value;
                OnPropertyChanged();
            }
        }

        private double _ds2;

        /// <summary>
        ///     大端齿形线长度。
        /// </summary>
        public double DS2
        {
            get => _ds2;
            set
            {
                _ds2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// E1 and E2 are range-checked with a lower bound of 0. The other angle outputs, Theta1 to
        /// ThetaF2, are stored without any check.
        /// </summary>
        private double _e1;

        /// <summary>
        ///     大端齿根角。
        /// </summary>
        [ValueRange(0, double.PositiveInfinity, true, true)]
        public double E1
        {
            get => _e1;
            set
            {
                if (ValidateValue(value))
                {
                    _e1 = value;
                    OnPropertyChanged();
                }
            }
        }

        private double _e2;

        /// <summary>
        ///     大端齿根角。
        /// </summary>
        [ValueRange(0, double.PositiveInfinity, true, true)]
        public double E2
        {
            get => _e2;
            set
            {
                if (ValidateValue(value))
                {
                    _e2 = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Large-end contact ratio. CalculateReportParameters adds a message when it is below 1.
        /// </summary>
        private double _epsilonAlphaE;

        /// <summary>
        ///     大端方向齿形重合度。
        /// </summary>
        public double EpsilonAlphaE
        {
            get => _epsilonAlphaE;
            set
            {
                _epsilonAlphaE = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Middle-position contact ratio, tested with the same bound of 1 as the large end.
        /// </summary>
        private double _epsilonAlphaM;

        /// <summary>
        ///     中点方向齿形重合度。
        /// </summary>
        public double EpsilonAlphaM
        {
            get => _epsilonAlphaM;
            set
            {
                _epsilonAlphaM = value;
                OnPropertyChanged();
            }
        }

        private double _epsilonAlphaS;

        /// <summary>
        ///     小端方向齿形重合度。
        /// </summary>
        public double EpsilonAlphaS
        {
            get => _epsilonAlphaS;
            set
            {
                _epsilonAlphaS = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Written from the geometry call. The conclusion flags values above 5 or below 0.
        /// </summary>
        private double _etaE1;

        /// <summary>
        ///     啮合齿矩比=大齿轮点啮合速度/小齿轮点啮合速度。
        /// </summary>
        public double EtaE1
        {
            get => _etaE1;
            set
            {
                _etaE1 = value;
                OnPropertyChanged();
            }
        }

        private double _etaE2;

        /// <summary>
        ///     啮合齿矩比=大齿轮点啮合速度/小齿轮点啮合速度。
        /// </summary>
        public double EtaE2
        {
            get => _etaE2;
            set
            {
                _etaE2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Middle-position ratio for the first gear, tested against the same window of 0 to 5.
        /// </summary>
        private double _etaM1;

        /// <summary>
        ///     啮合齿矩比=大齿轮点啮合速度/小齿轮点啮合速度。
        /// </summary>
        public double EtaM1
        {
            get => _etaM1;
            set
            {
                _etaM1 = value;
                OnPropertyChanged();
            }
        }

        private double _etaM2;

        /// <summary>
        ///     啮合齿矩比=大齿轮点啮合速度/小齿轮点啮合速度。
        /// </summary>
        public double EtaM2
        {
            get => _etaM2;
            set
            {
                _etaM2 = value;
                OnPropertyChanged();
            }
        }

        private double _etaS1;

        /// <summary>
        ///     啮合齿矩比=大齿轮点啮合速度/小齿轮点啮合速度。
        /// </summary>
        public double EtaS1
        {
            get => _etaS1;
            set
            {
                _etaS1 = value;
                OnPropertyChanged();
            }
        }

        private double _etaS2;

        /// <summary>
        ///     啮合齿矩比=大齿轮点啮合速度/小齿轮点啮合速度。
        /// </summary>
        public double EtaS2
        {
            get => _etaS2;
            set
            {
                _etaS2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Filled by the accuracy call in CalculateReportParameters, which runs after the geometry
        /// results have been copied.
        /// </summary>
        private double _fp1;

        /// <summary>
        ///     A小齿轮齿齿距极限偏差
        /// </summary>
        public double Fp1
        {
            get => _fp1;
            set
            {
                _fp1 = value;
                OnPropertyChanged();
            }
        }

        private double _fp2;

        /// <summary>
        ///     A小齿轮齿齿距极限偏差
        /// </summary>
        public double Fp2
        {
            get => _fp2;
            set
            {
                _fp2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Fpt1 and Fpt2 are also accuracy-call outputs, stored without validation.
        /// </summary>
        private double _fpt1;

        /// <summary>
        ///     齿圈径跳公差
        /// </summary>
        public double Fpt1
        {
            get => _fpt1;
            set
            {
                _fpt1 = value;
                OnPropertyChanged();
            }
        }

        private double _fpt2;

        /// <summary>
        ///     齿圈径跳公差
        /// </summary>
        public double Fpt2
        {
            get => _fpt2;
            set
            {
                _fpt2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Fr1 and Fr2 come from the same accuracy call as Fp1 and Fp2.
        /// </summary>
        private double _fr1;

        /// <summary>
        ///     齿圈径跳齿距极限偏差
        /// </summary>
        public double Fr1
        {
            get => _fr1;
            set
            {
                _fr1 = value;
                OnPropertyChanged();
            }
        }

        private double _fr2;

        /// <summary>
        ///     齿圈径跳齿距极限偏差
        /// </summary>
        public double Fr2
        {
            get => _fr2;
            set
            {
                _fr2 = value;
                OnPropertyChanged();
            }
        }

        private double _fx1;

        /// <summary>
        ///     公法线长度公差
        /// </summary>
        public double Fx1
        {
            get => _fx1;
            set
            {
                _fx1 = value;
                OnPropertyChanged();
            }
        }

        private double _fx2;

        /// <summary>
        ///     公法线长度公差
        /// </summary>
        public double Fx2
        {
            get => _fx2;
            set
            {
                _fx2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     齿轮分类。
        /// </summary>
        public BevelGearCategories GearCategory => BevelGearCategories.StraightBevelGear;

        /// <summary>
        /// Working height, copied from the geometry call's H output.
        /// </summary>
        private double _h;

        /// <summary>
        ///     齿面工作高。
        /// </summary>
        public double H
        {
            get => _h;
            set
            {
                _h = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Ha1 is copied from the geometry call and then passed to the accuracy call, so the
        /// geometry step must finish before accuracy values are computed.
        /// </summary>
        private double _ha1;

        /// <summary>
        ///     齿顶高。
        /// </summary>
        public double Ha1
        {
            get => _ha1;
            set
            {
                _ha1 = value;
                OnPropertyChanged();
            }
        }

        private double _ha2;

        /// <summary>
        ///     齿顶高。
        /// </summary>
        public double Ha2
        {
            get => _ha2;
            set
            {
                _ha2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// HaStar and HfStar accept any double because both bounds are infinite. They still pass
        /// through ValidateValue, which also accepts NaN and the infinities themselves.
        /// </summary>
        private double _haStar;

        /// <summary>
        ///     齿顶高系数。
        /// </summary>
        [ValueRange(double.NegativeInfinity, double.PositiveInfinity, true, true)]
        public double HaStar
        {
            get => _haStar;
            set
            {
                if (ValidateValue(value))
                {
                    _haStar = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Root heights Hf1 and Hf2 are copied from the geometry call. Unlike Ha1 and Ha2, they are
        /// not passed on to the accuracy call.
        /// </summary>
        private double _hf1;

        /// <summary>
        ///     齿根高。
        /// </summary>
        public double Hf1
        {
            get => _hf1;
            set
            {
                _hf1 = value;
                OnPropertyChanged();
            }
        }

        private double _hf2;

        /// <summary>
        ///     齿根高。
        /// </summary>
        public double Hf2
        {
            get => _hf2;
            set
            {
                _hf2 = value;
                OnPropertyChanged();
            }
        }

        private double _hfStar;

        /// <summary>
        ///     齿根高系数。
        /// </summary>
        [ValueRange(double.NegativeInfinity, double.PositiveInfinity, true, true)]
        public double HfStar
        {
            get => _hfStar;
            set
            {
                if (ValidateValue(value))
                {
                    _hfStar = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// InputSpeed has an attribute with a lower bound of 0. The constructor sets it to 1000.
        /// </summary>
        private double _inputSpeed;

        /// <summary>
        ///     输入转速。
        /// </summary>
        /// <remarks>
        ///     小齿轮转速。
        /// </remarks>
        [ValueRange(0, double.PositiveInfinity, false, true)]
        public double InputSpeed
        {
            get => _inputSpeed;
            set
            {
                if (ValidateValue(value))
                {
                    _inputSpeed = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Interference margins come from the geometry call. Each one is flagged in the conclusion
        /// when it is at or below 0.
        /// </summary>
        private double _interferenceE1;

        /// <summary>
        ///     大端齿顶厚与相啮合齿轮齿根弧根部圆角半径之差（干涉安全余量）。
        /// </summary>
        /// <remarks>
        ///     少圆角齿轮齿顶厚最大值。从几何学上看，满足劝说不发生干涉的条件是啮合齿轮齿根圆弧根部直径〉tan（A_i）·Ea。
        /// </remarks>
        public double InterferenceE1
        {
            get => _interferenceE1;
            set
            {
                _interferenceE1 = value;
                OnPropertyChanged();
            }
        }

        private double _interferenceE2;

        /// <summary>
        ///     大端齿顶厚与相啮合齿轮齿根弧根部圆角半径之差（干涉安全余量）。
        /// </summary>
        /// <remarks>
        ///     少圆角齿轮齿顶厚最大值。从几何学上看，满足劝说不发生干涉的条件是啮合齿轮齿根圆弧根部直径〉tan（A_i）·Ea。
        /// </remarks>
        public double InterferenceE2
        {
            get => _interferenceE2;
            set
            {
                _interferenceE2 = value;
                OnPropertyChanged();
            }
        }

        private double _interferenceM1;

        /// <summary>
        ///     中点齿顶厚与相啮合齿轮齿根弧根部圆角半径之差（干涉安全余量）。
        /// </summary>
        /// <remarks>
        ///     少圆角齿轮齿顶厚最大值。从几何学上看，满足劝说不发生干涉的条件是啮合齿轮齿根圆弧根部直径〉tan（A_i）·Ea。
        /// </remarks>
        public double InterferenceM1
        {
            get => _interferenceM1;
            set
            {
                _interferenceM1 = value;
                OnPropertyChanged();
            }
        }

        private double _interferenceM2;

        /// <summary>
        ///     中点齿顶厚与相啮合齿轮齿根弧根部圆角半径之差（干涉安全余量）。
        /// </summary>
        /// <remarks>
        ///     少圆角齿轮齿顶厚最大值。从几何学上看，满足劝说不发生干涉的条件是啮合齿轮齿根圆弧根部直径〉tan（A_i）·Ea。
        /// </remarks>
        public double InterferenceM2
        {
            get => _interferenceM2;
            set
            {
                _interferenceM2 = value;
                OnPropertyChanged();
            }
        }

        private double _interferenceS1;

        /// <summary>
        ///     小端齿顶厚与相啮合齿轮齿根弧根部圆角半径之差（干涉安全余量）。
        /// </summary>
        /// <remarks>
        ///     少圆角齿轮齿顶厚最大值。从几何学上看，满足劝说不发生干涉的条件是啮合齿轮齿根圆弧根部直径〉tan（A_i）·Ea。
        /// </remarks>
        public double InterferenceS1
        {
            get => _interferenceS1;
            set
            {
                _interferenceS1 = value;
                OnPropertyChanged();
            }
        }

        private double _interferenceS2;

        /// <summary>
        ///     小端齿顶厚与相啮合齿轮齿根弧根部圆角半径之差（干涉安全余量）。
        /// </summary>
        /// <remarks>
        ///     少圆角齿轮齿顶厚最大值。从几何学上看，满足劝说不发生干涉的条件是啮合齿轮齿根圆弧根部直径〉tan（A_i）·Ea。
        /// </remarks>
        public double InterferenceS2
        {
            get => _interferenceS2;
            set
            {
                _interferenceS2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Backlash outputs JtE, JtM and JtS are each flagged in the conclusion when at or below 0.
        /// </summary>
        private double _jtE;

        /// <summary>
        ///     大端最小侧隙。
        /// </summary>
        public double JtE
        {
            get => _jtE;
            set
            {
                _jtE = value;
                OnPropertyChanged();
            }
        }

        private double _jtM;

        /// <summary>
        ///     中点最小侧隙。
        /// </summary>
        public double JtM
        {
            get => _jtM;
            set
            {
                _jtM = value;
                OnPropertyChanged();
            }
        }

        private double _jtS;

        /// <summary>
        ///     小端最小侧隙。
        /// </summary>
        public double JtS
        {
            get => _jtS;
            set
            {
                _jtS = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Backing field for Me. The constructor sets it to 2, and it is passed to both algorithm
        /// calls.
        /// </summary>
        private double _me;

        /// <summary>
        ///     齿轮模数。
        /// </summary>
        /// <remarks>
        ///     大端模数。
        /// </remarks>
        [ValueRange(0, double.PositiveInfinity, false, true)]
        public double Me
        {
            get => _me;
            set
            {
                if (ValidateValue(value))
                {
                    _me = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// MinJn is passed to the geometry call as jn. Its attribute's lower bound of 0 rejects
        /// negative values.
        /// </summary>
        private double _minJn;

        /// <summary>
        ///     安全侧隙系数。
        /// </summary>
        /// <remarks>
        ///     IT8级对应Jtn min取值为0.3，IT9级对应IT_min取值为0.21。
        /// </remarks>
        [ValueRange(0, double.PositiveInfinity, true, true)]
        public double MinJn
        {
            get => _minJn;
            set
            {
                if (ValidateValue(value))
                {
                    _minJn = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// MM and MS are outputs. MS is assigned from a local named _MS in
        /// CalculateReportParameters.
        /// </summary>
        private double _mm;

        /// <summary>
        ///     中点模数。
        /// </summary>
        public double MM
        {
            get => _mm;
            set
            {
                _mm = value;
                OnPropertyChanged();
            }
        }

        private double _ms;

        /// <summary>
        ///     小端模数。
        /// </summary>
        public double MS
        {
            get => _ms;
            set
            {
                _ms = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Backing field for Q. Its numeric value is cast to int and passed to the accuracy call,
        /// so the numeric values of BevelGearAccuracyGrades matter to that call, not just the
        /// names.
        /// </summary>
        private BevelGearAccuracyGrades _q;

        /// <summary>
        ///     齿轮精度。
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(BevelGearAccuracyGrades))]
        public BevelGearAccuracyGrades Q
        {
            get => _q;
            set
            {
                if (Enum.IsDefined(typeof(BevelGearAccuracyGrades), value))
                {
                    _q = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Copied from the geometry call's third output.
        /// </summary>
        private double _re;

        /// <summary>
        ///     大端当量直径
        /// </summary>
        public double Re
        {
            get => _re;
            set
            {
                _re = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The constructor sets this to Clockwise. An undefined value is rejected like in the other
        /// enum setters.
        /// </summary>
        private ClockwiseAnticlockwise _rotationDirection1;

        /// <summary>
        ///     从小齿轮大端看齿轮的旋转方向。顺时针还是逆时针
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(ClockwiseAnticlockwise))]
        public ClockwiseAnticlockwise RotationDirection1
        {
            get => _rotationDirection1;
            set
            {
                if (Enum.IsDefined(typeof(ClockwiseAnticlockwise), value))
                {
                    _rotationDirection1 = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Backing field for ShaftAngle. The attribute's bounds are 0 to 180 and the constructor
        /// sets 90; the value is passed to both algorithm calls.
        /// </summary>
        private double _eps;

        /// <summary>
        ///     交叉角。
        /// </summary>
        [ValueRange(0, 180, true, true)]
        public double ShaftAngle
        {
            get => _eps;
            set
            {
                if (ValidateValue(value))
                {
                    _eps = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Tooth tip thickness outputs. The conclusion treats any value at or below 0 as a tooth
        /// that cannot be machined.
        /// </summary>
        private double _snaE1;

        /// <summary>
        ///     大端周节偏差。
        /// </summary>
        public double SnaE1
        {
            get => _snaE1;
            set
            {
                _snaE1 = value;
                OnPropertyChanged();
            }
        }

        private double _snaE2;

        /// <summary>
        ///     大端周节偏差。
        /// </summary>
        public double SnaE2
        {
            get => _snaE2;
            set
            {
                _snaE2 = value;
                OnPropertyChanged();
            }
        }

        private double _snaM1;

        /// <summary>
        ///     中点周节偏差。
        /// </summary>
        public double SnaM1
        {
            get => _snaM1;
            set
            {
                _snaM1 = value;
                OnPropertyChanged();
            }
        }

        private double _snaM2;

        /// <summary>
        ///     中点周节偏差。
        /// </summary>
        public double SnaM2
        {
            get => _snaM2;
            set
            {
                _snaM2 = value;
                OnPropertyChanged();
            }
        }

        private double _snaS1;

        /// <summary>
        ///     小端周节偏差。
        /// </summary>
        public double SnaS1
        {
            get => _snaS1;
            set
            {
                _snaS1 = value;
                OnPropertyChanged();
            }
        }

        private double _snaS2;

        /// <summary>
        ///     小端周节偏差。
        /// </summary>
        public double SnaS2
        {
            get => _snaS2;
            set
            {
                _snaS2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// StE1 to StM2 are copied from the geometry call. The conclusion does not test them.
        /// </summary>
        private double _stE1;

        /// <summary>
        ///     大端齿厚。
        /// </summary>
        public double StE1
        {
            get => _stE1;
            set
            {
                _stE1 = value;
                OnPropertyChanged();
            }
        }

        private double _stE2;

        /// <summary>
        ///     大端齿厚。
        /// </summary>
        public double StE2
        {
            get => _stE2;
            set
            {
                _stE2 = value;
                OnPropertyChanged();
            }
        }

        private double _stM1;

        /// <summary>
        ///     中点齿厚。
        /// </summary>
        public double StM1
        {
            get => _stM1;
            set
            {
                _stM1 = value;
                OnPropertyChanged();
            }
        }

        private double _stM2;

        /// <summary>
        ///     中点齿厚。
        /// </summary>
        public double StM2
        {
            get => _stM2;
            set
            {
                _stM2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// T is a plain stored value with no validation.
        /// </summary>
        private double _t;

        /// <summary>
        ///     齿轮(齿面)表面温度。
        /// </summary>
        public double T
        {
            get => _t;
            set
            {
                _t = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Angle outputs Theta1 to ThetaF2 are copied from the geometry call without range checks.
        /// </summary>
        private double _theta1;

        /// <summary>
        ///     大端齿顶角。
        /// </summary>
        public double Theta1
        {
            get => _theta1;
            set
            {
                _theta1 = value;
                OnPropertyChanged();
            }
        }

        private double _theta2;

        /// <summary>
        ///     大端齿顶角。
        /// </summary>
        public double Theta2
        {
            get => _theta2;
            set
            {
                _theta2 = value;
                OnPropertyChanged();
            }
        }

        private double _thetaA1;

        /// <summary>
        ///     大端齿顶锥角。
        /// </summary>
        public double ThetaA1
        {
            get => _thetaA1;
            set
            {
                _thetaA1 = value;
                OnPropertyChanged();
            }
        }

        private double _thetaA2;

        /// <summary>
        ///     大端齿顶锥角。
        /// </summary>
        public double ThetaA2
        {
            get => _thetaA2;
            set
            {
                _thetaA2 = value;
                OnPropertyChanged();
            }
        }

        private double _thetaF1;

        /// <summary>
        ///     大端齿根锥角。
        /// </summary>
        public double ThetaF1
        {
            get => _thetaF1;
            set
            {
                _thetaF1 = value;
                OnPropertyChanged();
            }
        }

        private double _thetaF2;

        /// <summary>
        ///     大端齿根锥角。
        /// </summary>
        public double ThetaF2
        {
            get => _thetaF2;
            set
            {
                _thetaF2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     计算时间。
        /// </summary>
        public DateTime Time => DateTime.Now;

        /// <summary>
        ///     类型名称。
        /// </summary>
        public string TypeName => "StraightBevelGearParameters";

        /// <summary>
        ///     齿数比。
        /// </summary>
        public double U { get; set; }

        /// <summary>
        /// Undercut margins. A value at or below 0 adds an undercut message for that gear and
        /// position.
        /// </summary>
        private double _undercutE1;

        /// <summary>
        ///     大端齿根切安全系数。
        /// </summary>
        public double UndercutE1
        {
            get => _undercutE1;
            set
            {
                _undercutE1 = value;
                OnPropertyChanged();
            }
        }

        private double _undercutE2;

        /// <summary>
        ///     大端齿根切安全系数。
        /// </summary>
        public double UndercutE2
        {
            get => _undercutE2;
            set
            {
                _undercutE2 = value;
                OnPropertyChanged();
            }
        }

        private double _undercutM1;

        /// <summary>
        ///     中点齿根切安全系数。
        /// </summary>
        public double UndercutM1
        {
            get => _undercutM1;
            set
            {
                _undercutM1 = value;
                OnPropertyChanged();
            }
        }

        private double _undercutM2;

        /// <summary>
        ///     中点齿根切安全系数。
        /// </summary>
        public double UndercutM2
        {
            get => _undercutM2;
            set
            {
                _undercutM2 = value;
                OnPropertyChanged();
            }
        }

        private double _undercutS1;

        /// <summary>
        ///     小端齿根切安全系数。
        /// </summary>
        public double UndercutS1
        {
            get => _undercutS1;
            set
            {
                _undercutS1 = value;
                OnPropertyChanged();
            }
        }

        private double _undercutS2;

        /// <summary>
        ///     小端齿根切安全系数。
        /// </summary>
        public double UndercutS2
        {
            get => _undercutS2;
            set
            {
                _undercutS2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     计算版本号
        /// </summary>
        public int VersionNumber => 1;

        /// <summary>
        /// X1 is read by CalculateReportParameters and passed to the geometry call. It accepts any
        /// double, and the constructor sets 0.53.
        /// </summary>
        private double _x1;

        /// <summary>
        ///     变位系数。
        /// </summary>
        [ValueRange(double.NegativeInfinity, double.PositiveInfinity, true, true)]
        public double X1
        {
            get => _x1;
            set
            {
                if (ValidateValue(value))
                {
                    _x1 = value;
                    OnPropertyChanged();
                }
            }
        }

        private double _x2;

        /// <summary>
        ///     变位系数。
        /// </summary>
        [ValueRange(double.NegativeInfinity, double.PositiveInfinity, true, true)]
        public double X2
        {
            get => _x2;
            set
            {
                if (ValidateValue(value))
                {
                    _x2 = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Xa1 receives the accuracy call's xa1 output cast to XaOptions. If that integer is not a
        /// defined member, the setter drops it and the previous value stays.
        /// </summary>
        private XaOptions _xa1;

        /// <summary>
        ///     齿距极限偏差。
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(XaOptions))]
        public XaOptions Xa1
        {
            get => _xa1;
            set
            {
                if (Enum.IsDefined(typeof(XaOptions), value))
                {
                    _xa1 = value;
                    OnPropertyChanged();
                }
            }
        }

        private XaOptions _xa2;

        /// <summary>
        ///     齿距极限偏差。
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(XaOptions))]
        public XaOptions Xa2
        {
            get => _xa2;
            set
            {
                if (Enum.IsDefined(typeof(XaOptions), value))
                {
                    _xa2 = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Xb1 is filled the same way as Xa1, cast to XbOptions and filtered by Enum.IsDefined.
        /// </summary>
        private XbOptions _xb1;

        /// <summary>
        ///     切齿精度（X）。
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(XbOptions))]
        public XbOptions Xb1
        {
            get => _xb1;
            set
            {
                if (Enum.IsDefined(typeof(XbOptions), value))
                {
                    _xb1 = value;
                    OnPropertyChanged();
                }
            }
        }

        private XbOptions _xb2;

        /// <summary>
        ///     切齿精度（X）。
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(XbOptions))]
        public XbOptions Xb2
        {
            get => _xb2;
            set
            {
                if (Enum.IsDefined(typeof(XbOptions), value))
                {
                    _xb2 = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Xt1 is passed to the geometry call right after x1. The constructor sets 0.03.
        /// </summary>
        private double _xt1;

        /// <summary>
        ///     变位系数。
        /// </summary>
        [ValueRange(double.NegativeInfinity, double.PositiveInfinity, true, true)]
        public double Xt1
        {
            get => _xt1;
            set
            {
                if (ValidateValue(value))
                {
                    _xt1 = value;
                    OnPropertyChanged();
                }
            }
        }

        private double _xt2;

        /// <summary>
        ///     变位系数。
        /// </summary>
        [ValueRange(double.NegativeInfinity, double.PositiveInfinity, true, true)]
        public double Xt2
        {
            get => _xt2;
            set
            {
                if (ValidateValue(value))
                {
                    _xt2 = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Z1 is an int, so ValidateValue receives it widened to double. With bounds of 1 and
        /// int.MaxValue, zero and negative tooth counts are refused.
        /// </summary>
        private int _z1;

        /// <summary>
        ///     主动（小齿轮）齿数。
        /// </summary>
        [ValueRange(1, int.MaxValue, true, true)]
        public int Z1
        {
            get => _z1;
            set
            {
                if (ValidateValue(value))
                {
                    _z1 = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Z2 follows the same rule as Z1. The constructor sets 53 against Z1's 13.
        /// </summary>
        private int _z2;

        /// <summary>
        ///     被动（大齿轮）齿数。
        /// </summary>
        [ValueRange(1, int.MaxValue, true, true)]
        public int Z2
        {
            get => _z2;
            set
            {
                if (ValidateValue(value))
                {
                    _z2 = value;
                    OnPropertyChanged();
                }
            }
        }

        #endregion

        #region 自定义代码块。

        /// <inheritdoc />
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///     触发属性值改变事件。
        /// </summary>
        /// <param name="propertyName">改变的属性名称。</param>
        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call skips the event when nothing is subscribed. That is the
            // case throughout the constructor, so its assignments raise no visible events.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        ///     默认构造函数。
        /// </summary>
        public StraightBevelGearParameters()
        {
            // Inputs are assigned through the setters, so each default passes through
            // ValidateValue. On the first instance created, this fills the shared cache for each
            // validated property.
            Direction1 = LeftRight.Left;
            // Q9 is the default accuracy grade later cast to int for the accuracy call.
            Q = BevelGearAccuracyGrades.Q9;
            RotationDirection1 = ClockwiseAnticlockwise.Clockwise;
            // Every input the calculation reads is set before the single call at the end, so the
            // first results use these defaults.
            HaStar = 1;
            HfStar = 1.2;
            Me = 2;
            Z1 = 13;
            Z2 = 53;
            ShaftAngle = 90;
            MinJn = 0.3;
            Beta = 0;
            AlphaN = 20;
            InputSpeed = 1000;
            B = 16.4;
            X1 = 0.53;
            Xt1 = 0.03;
            // Runs the full calculation so a new instance already has outputs and a conclusion. If
            // Algorithm throws, the exception escapes and the constructor fails.
            CalculateReportParameters();
        }

        /// <summary>
        ///     计算报告参数。
        /// </summary>
        public void CalculateReportParameters()
        {
            // Inputs are copied into locals once, and the geometry call uses only these copies.
            var haStar = HaStar; // 齿顶高系数
            var hfStar = HfStar; // 齿根高系数
            var me = Me; // 模数
            var z1 = Z1; // 小齿轮齿数
            var z2 = Z2; // 大齿轮齿数
            var shaftAngle = ShaftAngle; // 轴交角
            // The MinJn property reaches the geometry call under the name jn.
            var jn = MinJn; // 安全侧隙系数
            var beta = Beta; // 分度圆螺旋角
            var alphaN = AlphaN; // 分度圆齿形角
            var b = B; // 齿宽
            var x1 = X1; // 大端变位系数
            // Xt1 is read alongside X1. Both shift coefficients go to the geometry call in that
            // order, after b.
            var xt1 = Xt1; // 小齿轮变位系数

            // ReSharper disable InconsistentNaming
            double
                MM,
                _MS,
                Re,
                DE1,
                DE2,
                DaE1,
                DaE2,
                StE1,
                StE2,
                StM1,
                StM2,
                DS1,
                DS2,
                DfS1,
                DfS2,
                H,
                Ha1,
                Ha2,
                Hf1,
                Hf2,
                Theta1,
                Theta2,
                ThetaA1,
                ThetaA2,
                ThetaF1,
                ThetaF2,
                UndercutE1,
                UndercutE2,
                UndercutM1,
                UndercutM2,
                UndercutS1,
                UndercutS2,
                SnaE1,
                SnaE2,
                SnaM1,
                SnaM2,
                SnaS1,
                SnaS2,
                EpsilonAlphaE,
                EpsilonAlphaM,
                EpsilonAlphaS,
                EtaE1,
                EtaE2,
                EtaM1,
                EtaM2,
                EtaS1,
                EtaS2,
                JtE,
                JtM,
                JtS,
                CnE1,
                CnE2,
                CnM1,
                CnM2,
                CnS1,
                CnS2,
                InterferenceE1,
                InterferenceE2,
                InterferenceM1,
                InterferenceM2,
                InterferenceS1,
                InterferenceS2;
            // ReSharper restore InconsistentNaming

            #region 计算基础参数。

            Algorithm.StraightBevelGearGeometryChecking(z1, z2, shaftAngle,
                me, alphaN, beta, b, x1, xt1, haStar, hfStar, jn, out MM, out _MS,
                out Re, out DE1, out DE2, out DaE1, out DaE2, out StE1, out StE2, out _, out StM1,
                out StM2, out DS1, out DS2, out DfS1, out DfS2, out _, out H, out Ha1, out Ha2,
                out Hf1, out Hf2, out Theta1, out Theta2, out ThetaA1, out ThetaA2, out ThetaF1,
                out ThetaF2, out UndercutE1, out UndercutE2, out UndercutM1, out UndercutM2,
                out UndercutS1, out UndercutS2, out SnaE1, out SnaE2, out SnaM1, out SnaM2, out SnaS1,
                out SnaS2, out EpsilonAlphaE, out EpsilonAlphaM, out EpsilonAlphaS, out EtaE1, out EtaE2,
                out EtaM1, out EtaM2, out EtaS1, out EtaS2, out JtE, out JtM, out JtS, out CnE1,
                out CnE2, out CnM1, out CnM2, out CnS1, out CnS2, out InterferenceE1, out InterferenceE2,
                out InterferenceM1, out InterferenceM2, out InterferenceS1, out InterferenceS2);

            // 大端齿轮几何参数校验。
            this.MM = MM;
            // The geometry call fills locals that share the property names and discards two
            // outputs. Each copy needs this. because a bare name means the local, so DE1 = DE1
            // would only assign the local to itself. MS is the exception because its local is
            // named _MS. Each assignment raises its own PropertyChanged.
            MS = _MS;
            this.Re = Re;
            this.DE1 = DE1;
            this.DE2 = DE2;
            this.DaE1 = DaE1;
            this.DaE2 = DaE2;
            this.StE1 = StE1;
            this.StE2 = StE2;
            this.StM1 = StM1;
            this.StM2 = StM2;
            this.DS1 = DS1;
            this.DS2 = DS2;
            this.DfS1 = DfS1;
            this.DfS2 = DfS2;
            this.H = H;
            this.Ha1 = Ha1;
            this.Ha2 = Ha2;
            this.Hf1 = Hf1;
            this.Hf2 = Hf2;
            this.Theta1 = Theta1;
            this.Theta2 = Theta2;
            this.ThetaA1 = ThetaA1;
            this.ThetaA2 = ThetaA2;
            this.ThetaF1 = ThetaF1;
            this.ThetaF2 = ThetaF2;
            // The undercut values copied here are the same values the conclusion tests below,
            // since both read these locals.
            this.UndercutE1 = UndercutE1;
            this.UndercutE2 = UndercutE2;
            this.UndercutM1 = UndercutM1;
            this.UndercutM2 = UndercutM2;
            this.UndercutS1 = UndercutS1;
            this.UndercutS2 = UndercutS2;
            this.SnaE1 = SnaE1;
            this.SnaE1 = SnaE1;
            this.SnaE2 = SnaE2;
            this.SnaM1 = SnaM1;
            this.SnaM2 = SnaM2;
            this.SnaS1 = SnaS1;
            this.SnaS2 = SnaS2;
            this.EpsilonAlphaE = EpsilonAlphaE;
            this.EpsilonAlphaM = EpsilonAlphaM;
            this.EpsilonAlphaS = EpsilonAlphaS;
            this.EtaE1 = EtaE1;
            this.EtaE1 = EtaE1;
            this.EtaE2 = EtaE2;
            this.EtaM1 = EtaM1;
            this.EtaM2 = EtaM2;
            this.EtaS1 = EtaS1;
            this.EtaS2 = EtaS2;
            // Backlash values copied here feed the three backlash checks in the conclusion.
            this.JtE = JtE;
            this.JtM = JtM;
            this.JtS = JtS;
            this.CnE1 = CnE1;
            this.CnE2 = CnE2;
            this.CnM1 = CnM1;
            this.CnM2 = CnM2;
            this.CnS1 = CnS1;
            this.CnS2 = CnS2;
            // These are the last geometry outputs copied. The accuracy step that follows reads
            // only Ha1 and Ha2 from this set.
            this.InterferenceE1 = InterferenceE1;
            this.InterferenceE2 = InterferenceE2;
            this.InterferenceM1 = InterferenceM1;
            this.InterferenceM2 = InterferenceM2;
            this.InterferenceS1 = InterferenceS1;
            this.InterferenceS2 = InterferenceS2;

            #endregion

            #region 计算精度。

            // 计算精度数值。
            var beta_ = Beta;
            // This must run after the geometry copy, because the local Ha1 and Ha2 come from it. Q
            // is passed as its integer value, and beta_ is read from Beta again rather than from
            // the earlier snapshot.
            Algorithm.CalculateBevelGearAccuracyParameters((int) Q, z1, z2, beta_, me, shaftAngle, b, Ha1, Ha2,
                out var fpt1, out var fpt2, out var fp1, out var fp2, out var fr1, out var fr2,
                out var xb1, out var xb2, out var xa1, out var xa2);
            // The tolerance outputs are stored without validation.
            Fpt1 = fpt1;
            Fpt2 = fpt2;
            Fp1 = fp1;
            Fp2 = fp2;
            Fr1 = fr1;
            Fr2 = fr2;
            // These casts accept any integer. The enum setters then keep only defined members, so
            // an undefined result leaves Xa1 at its previous value, or at the enum default on a
            // new instance.
            Xa1 = (XaOptions) xa1;
            Xa2 = (XaOptions) xa2;
            Xb1 = (XbOptions) xb1;
            Xb2 = (XbOptions) xb2;

            #endregion

            #region 检查结论。

            // 计算报告中的结论。
            Conclusion = null;
            // Conclusion was reset to null above so messages from a previous run do not
            // accumulate. Appending to null yields just the message. count tallies every message
            // added and is only used to decide whether the no-problem text is needed at the end.
            var count = 0;
            // Checks run in a fixed order, large end, then middle, then small end, and their
            // messages appear in that order. A NaN fails every comparison, so a NaN never triggers
            // a threshold message; only the IsInvalid check that follows can report it.
            if (UndercutE1 <= 0)
            {
                count++;
                // string.Format with no arguments returns the text as given, because it has no
                // placeholders. Each message ends in a newline, so the messages stack one per
                // line.
                Conclusion =
                    Conclusion + string.Format("主动轮大端存在根切的可能。请查看表中根切值数值，根切值小于0越多根切越严重。轻微根切是可以接受的。\n");
            }

            // The threshold check and the invalid check are independent. When both hold, both
            // messages are added and count rises by two.
            if (UndercutE1.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("主动轮大端根切安全量没有数值，请核对齿轮参数。\n");
            }

            // The second gear's undercut margin at the large end has the same bound of 0.
            if (UndercutE2 <= 0)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("被动轮大端存在根切的可能。请查看表中根切值数值，根切值小于0越多根切越严重。轻微根切是可以接受的。\n");
            }

            if (UndercutE2.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("被动轮大端根切安全量没有数值，请核对齿轮参数。\n");
            }

            // Tip thickness exactly 0 is flagged as well as negative values.
            if (SnaE1 <= 0)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("主动轮大端的齿顶厚<=0。该齿轮现实中无法加工得到。请减小齿顶圆或者增加齿厚来解决该问题。\n");
            }

            if (SnaE1.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("主动轮大端的齿顶厚没有数值，请核对齿轮参数。\n");
            }


            // The second gear's tip thickness is tested separately, so one or both gears can be
            // reported.
            if (SnaE2 <= 0)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("被动轮大端的齿顶厚<=0。该齿轮现实中无法加工得到。请减小齿顶圆或者增加齿厚来解决该问题。\n");
            }


            if (SnaE2.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("被动轮大端的齿顶厚没有数值，请核对齿轮参数。\n");
            }


            // A contact ratio below 1 is flagged, and exactly 1 passes. For example, EpsilonAlphaE
            // = 0.98 adds one message, so the no-problem text cannot appear.
            if (EpsilonAlphaE < 1)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("该组齿轮大端的齿形方向重合度小于1，会存在噪音偏大，易磨损的问题。\n");
            }


            if (EpsilonAlphaE.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("该组齿轮大端的齿形方向重合度没有数值，请核对齿轮参数。\n");
            }


            // The sliding window is 0 to 5 inclusive. Exactly 5 or 0 passes, while 5.01 or -0.01
            // adds a message. The literal 00 is zero.
            if (EtaE1 > 5 || EtaE1 < 00)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format(
                        "主动轮大端最大滑动率超过5或者小于0，如果您的齿轮副为高速齿轮将会有发热及磨损问题。\n");
            }


            if (EtaE1.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("主动轮大端滑动率没有数值，请核对齿轮参数。\n");
            }

            // Same window for the second gear at the large end.
            if (EtaE2 > 5 || EtaE2 < 00)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format(
                        "被动轮大端最大滑动率超过5或者小于0，如果您的齿轮副为高速齿轮将会有发热及磨损问题。\n");
            }


            if (EtaE2.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("被动轮大端滑动率没有数值，请核对齿轮参数。\n");
            }

            // Large-end backlash of exactly 0 is flagged as well as negative values.
            if (JtE <= 0)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format(
                        "该组齿轮大端侧隙小于等于0，会有难以装配或者无法装配的问题。无法正常运转，或者发热量巨大。\n");
            }


            if (JtE.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("该组齿轮大端侧隙没有数值，请核对齿轮参数。\n");
            }

            // Tip clearance is tested for the pair in one check. CnE1 = 0.02 with CnE2 = 0.5 adds
            // one message, and so do two small values. The bound is inclusive, so exactly 0.03 is
            // flagged.
            if (CnE1 <= 0.03 || CnE2 <= 0.03)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("齿轮副大端顶隙过小，可能无法正常装配，或者产生异常冲击。\n");
            }


            // Invalid clearance is reported per gear, unlike the pair test, so two invalid values
            // add two messages.
            if (CnE1.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("主动轮大端顶隙没有数值，请核对齿轮参数。\n");
            }


            if (CnE2.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("被动轮大端顶隙没有数值，请核对齿轮参数。\n");
            }


            // Each gear's interference margin is tested on its own, and 0 itself is flagged.
            if (InterferenceE1 <= 0)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("大端处主动轮齿顶存在与被动轮齿根干涉的可能性，请修改齿轮参数规避。\n");
            }


            if (InterferenceE1.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("大端处主动轮的干涉安全余量没有数值，请核对齿轮参数。\n");
            }


            if (InterferenceE2 <= 0)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("大端处被动轮的齿顶存在与主动轮齿根干涉的可能性，请修改齿轮参数规避。\n");
            }


            if (InterferenceE2.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("大端处被动轮的干涉安全余量没有数值，请核对齿轮参数。\n");
            }


            // The middle-position block repeats the large-end checks with the M values and the
            // same thresholds.
            if (UndercutM1 <= 0)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("主动轮中点存在根切的可能。请查看表中根切值数值，根切值小于0越多根切越严重。轻微根切是可以接受的。\n");
            }


            if (UndercutM1.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("主动轮中点根切安全量没有数值，请核对齿轮参数。\n");
            }

            if (UndercutM2 <= 0)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("被动轮中点存在根切的可能。请查看表中根切值数值，根切值小于0越多根切越严重。轻微根切是可以接受的。\n");
            }


            if (UndercutM2.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("被动轮中点根切安全量没有数值，请核对齿轮参数。\n");
            }

            // Middle tip thickness uses the same bound of 0 as the large end.
            if (SnaM1 <= 0)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("主动轮中点的齿顶厚<=0。该齿轮现实中无法加工得到。请减小齿顶圆或者增加齿厚来解决该问题。\n");
            }


            if (SnaM1.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("主动轮中点的齿顶厚没有数值，请核对齿轮参数。\n");
            }


            if (SnaM2 <= 0)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("被动轮中点的齿顶厚<=0。该齿轮现实中无法加工得到。请减小齿顶圆或者增加齿厚来解决该问题。\n");
            }


            if (SnaM2.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("被动轮中点的齿顶厚没有数值，请核对齿轮参数。\n");
            }


            // The bound for the middle contact ratio is 1, as at the large end.
            if (EpsilonAlphaM < 1)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("该组齿轮中点的齿形方向重合度小于1，会存在噪音偏大，易磨损的问题。\n");
            }


            if (EpsilonAlphaM.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("该组齿轮中点的齿形方向重合度没有数值，请核对齿轮参数。\n");
            }


            // The middle sliding ratios use the same inclusive 0 to 5 window.
            if (EtaM1 > 5 || EtaM1 < 00)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format(
                        "主动轮中点最大滑动率超过5或者小于0，如果您的齿轮副为高速齿轮将会有发热及磨损问题。\n");
            }


            if (EtaM1.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("主动轮中点滑动率没有数值，请核对齿轮参数。\n");
            }

            if (EtaM2 > 5 || EtaM2 < 00)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format(
                        "被动轮中点最大滑动率超过5或者小于0，如果您的齿轮副为高速齿轮将会有发热及磨损问题。\n");
            }


            if (EtaM2.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("被动轮中点滑动率没有数值，请核对齿轮参数。\n");
            }

            // JtM here is the local filled by the geometry call, not the property. A negative
            // result is reported, and the property holds the same value.
            if (JtM <= 0)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format(
                        "该组齿轮中点侧隙小于等于0，会有难以装配或者无法装配的问题。无法正常运转，或者发热量巨大。\n");
            }


            if (JtM.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("该组齿轮中点侧隙没有数值，请核对齿轮参数。\n");
            }

            // This uses the same pair test and inclusive 0.03 bound as at the large end.
            if (CnM1 <= 0.03 || CnM2 <= 0.03)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("齿轮副中点顶隙过小，可能无法正常装配，或者产生异常冲击。\n");
            }


            if (CnM1.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("主动轮中点顶隙没有数值，请核对齿轮参数。\n");
            }


            if (CnM2.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("被动轮中点顶隙没有数值，请核对齿轮参数。\n");
            }


            // The middle interference margins are tested per gear, as at the large end.
            if (InterferenceM1 <= 0)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("中点处主动轮齿顶存在与被动轮齿根干涉的可能性，请修改齿轮参数规避。\n");
            }


            if (InterferenceM1.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("中点处主动轮的干涉安全余量没有数值，请核对齿轮参数。\n");
            }


            if (InterferenceM2 <= 0)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("中点处被动轮的齿顶存在与主动轮齿根干涉的可能性，请修改齿轮参数规避。\n");
            }


            if (InterferenceM2.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("中点处被动轮的干涉安全余量没有数值，请核对齿轮参数。\n");
            }


            // The small-end block repeats the same checks with the S values. As the last group,
            // its messages end the text.
            if (UndercutS1 <= 0)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("主动轮小端存在根切的可能。请查看表中根切值数值，根切值小于0越多根切越严重。轻微根切是可以接受的。\n");
            }


            if (UndercutS1.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("主动轮小端根切安全量没有数值，请核对齿轮参数。\n");
            }

            if (UndercutS2 <= 0)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("被动轮小端存在根切的可能。请查看表中根切值数值，根切值小于0越多根切越严重。轻微根切是可以接受的。\n");
            }


            if (UndercutS2.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("被动轮小端根切安全量没有数值，请核对齿轮参数。\n");
            }

            // Small-end tip thickness is flagged at or below 0.
            if (SnaS1 <= 0)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("主动轮小端的齿顶厚<=0。该齿轮现实中无法加工得到。请减小齿顶圆或者增加齿厚来解决该问题。\n");
            }


            if (SnaS1.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("主动轮小端的齿顶厚没有数值，请核对齿轮参数。\n");
            }


            if (SnaS2 <= 0)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("被动轮小端的齿顶厚<=0。该齿轮现实中无法加工得到。请减小齿顶圆或者增加齿厚来解决该问题。\n");
            }


            if (SnaS2.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("被动轮小端的齿顶厚没有数值，请核对齿轮参数。\n");
            }


            // The small-end contact ratio is flagged below 1.
            if (EpsilonAlphaS < 1)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("该组齿轮小端的齿形方向重合度小于1，会存在噪音偏大，易磨损的问题。\n");
            }


            if (EpsilonAlphaS.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("该组齿轮小端的齿形方向重合度没有数值，请核对齿轮参数。\n");
            }


            // Small-end sliding ratios use the same 0 to 5 window.
            if (EtaS1 > 5 || EtaS1 < 00)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format(
                        "主动轮小端最大滑动率超过5或者小于0，如果您的齿轮副为高速齿轮将会有发热及磨损问题。\n");
            }


            if (EtaS1.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("主动轮小端滑动率没有数值，请核对齿轮参数。\n");
            }

            if (EtaS2 > 5 || EtaS2 < 00)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format(
                        "被动轮小端最大滑动率超过5或者小于0，如果您的齿轮副为高速齿轮将会有发热及磨损问题。\n");
            }


            if (EtaS2.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("被动轮小端滑动率没有数值，请核对齿轮参数。\n");
            }

            // Small-end backlash at or below 0 adds a message. This uses the same local that was
            // copied into JtS.
            if (JtS <= 0)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format(
                        "该组齿轮小端侧隙小于等于0，会有难以装配或者无法装配的问题。无法正常运转，或者发热量巨大。\n");
            }


            if (JtS.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("该组齿轮小端侧隙没有数值，请核对齿轮参数。\n");
            }

            // This is the last pair clearance test, with the same inclusive 0.03 bound.
            if (CnS1 <= 0.03 || CnS2 <= 0.03)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("齿轮副小端顶隙过小，可能无法正常装配，或者产生异常冲击。\n");
            }


            if (CnS1.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("主动轮小端顶隙没有数值，请核对齿轮参数。\n");
            }


            if (CnS2.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("被动轮小端顶隙没有数值，请核对齿轮参数。\n");
            }


            // The final threshold checks cover small-end interference, per gear.
            if (InterferenceS1 <= 0)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("小端处主动轮齿顶存在与被动轮齿根干涉的可能性，请修改齿轮参数规避。\n");
            }


            if (InterferenceS1.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("小端处主动轮的干涉安全余量没有数值，请核对齿轮参数。\n");
            }


            if (InterferenceS2 <= 0)
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("小端处被动轮的齿顶存在与主动轮齿根干涉的可能性，请修改齿轮参数规避。\n");
            }


            if (InterferenceS2.IsInvalid())
            {
                count++;
                Conclusion =
                    Conclusion + string.Format("小端处被动轮的干涉安全余量没有数值，请核对齿轮参数。\n");
            }


            // Zero means no check fired, so Conclusion is still null and is replaced here.
            // Otherwise it keeps the joined messages, each ending in a newline.
            if (count == 0)
            {
                // Unlike the problem messages, this text has no trailing newline.
                Conclusion = "齿轮参数几何校核未发现问题点。";
            }

            #endregion
        }

        #endregion
    }
}
