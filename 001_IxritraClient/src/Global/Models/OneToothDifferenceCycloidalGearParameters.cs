/*
 * Holds the input values and computed report values of a cycloidal gear calculation as a bindable
 * model. Each numeric setter passes the incoming value through ValidateValue. That method reads
 * range limits from a ValueRange attribute once per property and caches them in a static list. A
 * value that fails the check is dropped silently, with no change notification. The constructor
 * hooks its own PropertyChanged handler, which zeroes the clearance and error inputs unless the
 * module and edition allow them. It then loads default inputs and runs CalculateReportParameters,
 * which sends those inputs through three Algorithm routines and stores the results through the
 * same validated setters.
 */
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ixritra.Client.Global.Attributes;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Properties;
using Ixritra.Shared.NetStandard.Enumerations;
using Newtonsoft.Json;
using Algorithm = Ixritra.Client.Global.Algorithm;
using Math = System.Math;

#pragma warning disable CS0659, CS0661

#pragma warning disable IDE0037, CA2261, S3928, S4487

namespace Ixritra.Client.Global.Models {
    public sealed class OneToothDifferenceCycloidalGearParameters : IParameters, IReport, INotifyPropertyChanged {
        #region Implementation of INotifyPropertyChanged

        /// <summary>
        /// Raised after each accepted setter call and after each assignment to HasError or
        /// ErrorMessage. The constructor subscribes this instance's own Parameters_PropertyChanged
        /// to it before any value is set.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// True when ConnectionStates reports the OneToothDifferenceCycloidalGear module as
        /// available. It is checked again on every read.
        /// </summary>
        private static bool IsCurrentModuleAvailable => IsModuleAvaiable(ModuleNames.OneToothDifferenceCycloidalGear);

        /// <summary>
        /// Passes straight through to ConnectionStates.IsModuleAvailable, so availability is asked
        /// again on each call and not cached here.
        /// </summary>
        private static bool IsModuleAvaiable(ModuleNames module) {
            return ConnectionStates.IsModuleAvailable(module);
        }

        /// <summary>
        /// Reads ConnectionStates.Edition again on every access. Any edition other than Enterprise
        /// or Professional gives false.
        /// </summary>
        private static bool IsProfessionalOrEnterprise => ConnectionStates.Edition == ApplicationEditions.Enterprise || ConnectionStates.Edition == ApplicationEditions.Professional;

        /// <summary>
        /// Decides whether a setter may store a value. CallerMemberName supplies the calling
        /// property's name, which selects a range description. That description is built from the
        /// property's ValueRange attribute on first use and then cached, and the value must lie
        /// inside its range. For example, InputPower is limited to 0.01..200 with both ends
        /// allowed, so 200 passes and 0.005 fails. Int values from setters such as ZP, ZC, K and ZW
        /// are widened to double before the check.
        /// </summary>
        private static bool ValidateValue(double value, [CallerMemberName] string propertyName = null) {
            // A null name is possible only when passed explicitly, because callers that omit the
            // argument always get their own member name. With no name there is nothing to look up,
            // so the value is refused.
            if (propertyName == null) {
                return false;
            }

            // Searches the shared cache linearly by exact property name. A hit skips reflection
            // entirely.
            var description = PropertyValueDescriptions.FirstOrDefault(x => x.Name == propertyName);
            if (description is null) {
                // On a cache miss the name is looked up as a public property of this class. A name
                // that matches no such property makes every value invalid.
                var propertyInfo = typeof(OneToothDifferenceCycloidalGearParameters).GetProperty(propertyName);
                if (propertyInfo == null) {
                    return false;
                }

                // Null when the property has no ValueRange attribute, as for ZC, K1, DeltaRRP or
                // OutputTorque.
                var customAttribute = propertyInfo.GetCustomAttribute<ValueRangeAttribute>();

                // Without an attribute both bounds stay null and both flags default to true, so
                // the property accepts any value. With an attribute, its limits and inclusivity
                // flags are copied.
                description = new PropertyValueDescription {
                    Name = propertyName,
                    Minimum = customAttribute?.Minimum,
                    Maximum = customAttribute?.Maximum,
                    CanBeEqualToMinimum = customAttribute?.CanBeEqualToMinimum ?? true,
                    CanBeEqualToMaximum = customAttribute?.CanBeEqualToMaximum ?? true
                };

                // Stored in the static list, so later sets of the same property on any instance
                // reuse this description instead of reflecting again.
                PropertyValueDescriptions.Add(description);
            }

            // A value below Minimum is refused outright. A value equal to Minimum is refused only
            // when that bound is exclusive.
            if (description.Minimum is not null) {
                if (value < description.Minimum.Value) {
                    return false;
                }

                // Equality is judged within ConstantValues.Tolerance. With an exclusive minimum of
                // 0, a value just above 0 but closer than the tolerance is still refused.
                if (!description.CanBeEqualToMinimum && Math.Abs(value - description.Minimum.Value) < ConstantValues.Tolerance) {
                    return false;
                }
            }

            // The upper bound mirrors the lower one: a value above Maximum fails, and
            // near-equality fails only if CanBeEqualToMaximum is false.
            if (description.Maximum is not null) {
                if (value > description.Maximum.Value) {
                    return false;
                }

                if (!description.CanBeEqualToMaximum && Math.Abs(value - description.Maximum.Value) < ConstantValues.Tolerance) {
                    return false;
                }
            }

            // Reached when every bound that is present is satisfied, or when the property has no
            // bounds at all.
            return true;
        }

        [NotifyPropertyChangedInvocator]

        private void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            // Does nothing while nobody is subscribed. The event argument carries the setter's own
            // name through CallerMemberName.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Implementation of IParameters

        /// <summary>
        /// Fixed to the class name and independent of instance data.
        /// </summary>
        public string TypeName => nameof(OneToothDifferenceCycloidalGearParameters);

        /// <summary>
        /// A constant version number reported through IParameters.
        /// </summary>
        public int VersionNumber => 1;

        #endregion

        #region Implementation of IReport

        /// <summary>
        /// Not stored: each read returns the current local time, so two reads of the same report
        /// can differ.
        /// </summary>
        public System.DateTime Time => System.DateTime.Now;

        #endregion

        #region Private Fields

        /// <summary>
        /// Backing fields for the properties below. Every write in this class goes through a
        /// property setter, so after construction each field holds a value that passed validation.
        /// Before SetDefaultValues runs they hold zero, which is outside some declared ranges, such
        /// as InputPower's 0.01 minimum.
        /// </summary>
        private double _inputPower;

        private double _inputSpeed;

        private double _inputTorque;

        private double _ratio;

        private double _cN;

        private double _jN;

        /// <summary>
        /// Accepts only named members of the enum; see the AccuracyGrade setter.
        /// </summary>
        private OneToothDifferenceCycloidalGearAccuracyGrades _accuracyGrade;

        private double _rP;

        private int _zP;

        private int _zC;

        private double _bC;

        private double _k1;

        private double _k2;

        private double _a;

        private double _rRP;

        private double _dSP;

        private double _deltaRRP;

        private double _deltaRP;

        private double _pitch;

        private double _rPPrime;

        // ReSharper disable once InconsistentNaming

        private double _rCPrime;

        private double _rAC;

        // ReSharper disable once InconsistentNaming

        private double _rFC;

        private double _rC;

        private int _k;

        // ReSharper disable once InconsistentNaming

        private double _wK;

        private double _maxK1;

        private double _minK1;

        private double _maxK2;

        private double _minK2;

        private double _phiRho0;

        private double _minRho0;

        private double _outputTorque;

        private int _engagementTeethCount;

        private double _maxF;

        private double _maxSigmaH;

        private double _sigmaF;

        private double _thetaOfPin;

        private int _zW;

        private int _recommendedZW;

        private double _capitalDW;

        private double _recommendedCapitalDW;

        private double _d1;

        private double _recommendedD1;

        private double _dSW;

        private double _recommendedDSW;

        private double _dW;

        private double _recommendedDW;

        private double _delta1;

        private double _delta2;

        private double _pinCountUnderForce;

        private double _maxQ;

        private double _sigmaW;

        private double _dRW;

        private double _recommendedDRW;

        private double _deltaW;

        private double _recommendedDeltaW;

        #endregion

        #region Public Properties

        /// <summary>
        ///     输入功率
        /// </summary>
        [ValueRange(0.01, 200, true, true)]
        public double InputPower {
            get {
                return _inputPower;
            }

            // Nearly every property uses this setter pattern. The value is stored and
            // PropertyChanged raised only if ValidateValue accepts it. Otherwise the assignment is
            // silently ignored and the old value stays.
            set {
                if (ValidateValue(value)) {
                    _inputPower = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     输入转速
        /// </summary>
        [ValueRange(1, 10000, true, true)]
        public double InputSpeed {
            get {
                return _inputSpeed;
            }

            set {
                if (ValidateValue(value)) {
                    _inputSpeed = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     输入转矩
        /// </summary>
        [ValueRange(0, double.MaxValue)]
        public double InputTorque {
            get {
                return _inputTorque;
            }

            set {
                if (ValidateValue(value)) {
                    _inputTorque = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     传动比
        /// </summary>
        [ValueRange(5, 200, true, true)]
        public double Ratio {
            get {
                return _ratio;
            }

            set {
                if (ValidateValue(value)) {
                    _ratio = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     齿侧间隙
        /// </summary>
        [ValueRange(0, double.MaxValue, true, true)]
        public double CN {
            get {
                return _cN;
            }

            set {
                if (ValidateValue(value)) {
                    _cN = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     法向侧隙
        /// </summary>
        [ValueRange(-30, 30, true, true)]
        public double JN {
            get {
                return _jN;
            }

            set {
                if (ValidateValue(value)) {
                    _jN = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     精度等级
        /// </summary>
        public OneToothDifferenceCycloidalGearAccuracyGrades AccuracyGrade {
            get {
                return _accuracyGrade;
            }

            set {
                // Uses Enum.IsDefined instead of ValidateValue, so an integer cast to the enum
                // that names no member is rejected.
                if (System.Enum.IsDefined(typeof(OneToothDifferenceCycloidalGearAccuracyGrades), value)) {
                    _accuracyGrade = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     分度圆半径
        /// </summary>
        [ValueRange(15, 50000, true, true)]
        public double RP {
            get {
                return _rP;
            }

            set {
                if (ValidateValue(value)) {
                    _rP = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     太阳轮齿数
        /// </summary>
        [ValueRange(6, int.MaxValue, true, true)]
        public int ZP {
            get {
                return _zP;
            }

            // ZP must be at least 6 (inclusive range 6..int.MaxValue). A rejected value leaves
            // both ZP and ZC unchanged.
            set {
                if (ValidateValue(value)) {
                    _zP = value;
                    OnPropertyChanged();
                    // Each accepted ZP also sets ZC to one less, so ZP = 26 gives ZC = 25, and
                    // this raises a second change notification. A later direct assignment to ZC
                    // can still override it.
                    ZC = ZP - 1;
                }
            }
        }

        /// <summary>
        ///     转臂齿数
        /// </summary>
        public int ZC {
            get {
                return _zC;
            }

            // ZC has no ValueRange attribute, so any int is accepted here, including values not
            // equal to ZP - 1.
            set {
                if (ValidateValue(value)) {
                    _zC = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     齿高
        /// </summary>
        [ValueRange(1, double.MaxValue, true, true)]
        public double BC {
            get {
                return _bC;
            }

            set {
                if (ValidateValue(value)) {
                    _bC = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// K1 and the later computed values that lack a ValueRange attribute accept any number.
        /// Apart from DRW, this lets CalculateReportParameters store each of its outputs.
        /// </summary>
        public double K1 {
            get {
                return _k1;
            }

            set {
                if (ValidateValue(value)) {
                    _k1 = value;
                    OnPropertyChanged();
                }
            }
        }

        public double K2 {
            get {
                return _k2;
            }

            set {
                if (ValidateValue(value)) {
                    _k2 = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     等距系数
        /// </summary>
        [ValueRange(0, double.MaxValue)]
        public double A {
            get {
                return _a;
            }

            set {
                if (ValidateValue(value)) {
                    _a = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     针齿中心线半径
        /// </summary>
        [ValueRange(0, double.MaxValue)]
        public double RRP {
            get {
                return _rRP;
            }

            set {
                if (ValidateValue(value)) {
                    _rRP = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     针轴颈
        /// </summary>
        [ValueRange(0, double.MaxValue)]
        public double DSP {
            get {
                return _dSP;
            }

            set {
                if (ValidateValue(value)) {
                    _dSP = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     制造误差
        /// </summary>
        public double DeltaRRP {
            // Has no ValueRange attribute, so any value is accepted. Parameters_PropertyChanged
            // may reset it to 0 straight away.
            get {
                return _deltaRRP;
            }

            set {
                if (ValidateValue(value)) {
                    _deltaRRP = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     制造误差
        /// </summary>
        public double DeltaRP {
            get {
                return _deltaRP;
            }

            set {
                if (ValidateValue(value)) {
                    _deltaRP = value;
                    OnPropertyChanged();
                }
            }
        }

        public double Pitch {
            get {
                return _pitch;
            }

            set {
                if (ValidateValue(value)) {
                    _pitch = value;
                    OnPropertyChanged();
                }
            }
        }

        public double RPPrime {
            get {
                return _rPPrime;
            }

            set {
                if (ValidateValue(value)) {
                    _rPPrime = value;
                    OnPropertyChanged();
                }
            }
        }

        // ReSharper disable once InconsistentNaming

        public double RCPrime {
            get {
                return _rCPrime;
            }

            set {
                if (ValidateValue(value)) {
                    _rCPrime = value;
                    OnPropertyChanged();
                }
            }
        }

        public double RAC {
            get {
                return _rAC;
            }

            set {
                if (ValidateValue(value)) {
                    _rAC = value;
                    OnPropertyChanged();
                }
            }
        }

        // ReSharper disable once InconsistentNaming

        public double RFC {
            get {
                return _rFC;
            }

            set {
                if (ValidateValue(value)) {
                    _rFC = value;
                    OnPropertyChanged();
                }
            }
        }

        public double RC {
            get {
                return _rC;
            }

            set {
                if (ValidateValue(value)) {
                    _rC = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     理论啮入齿数
        /// </summary>
        public int K {
            // Stores the int count that CycloidalWheelGeometricParameter returns as kR.
            get {
                return _k;
            }

            set {
                if (ValidateValue(value)) {
                    _k = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     组装顺利的极限偏差角
        /// </summary>
        // ReSharper disable once InconsistentNaming
        public double WK {
            get {
                return _wK;
            }

            set {
                if (ValidateValue(value)) {
                    _wK = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// MaxK1, MinK1, MaxK2 and MinK2 come from the first Algorithm call, alongside K1 and K2.
        /// </summary>
        public double MaxK1 {
            get {
                return _maxK1;
            }

            set {
                if (ValidateValue(value)) {
                    _maxK1 = value;
                    OnPropertyChanged();
                }
            }
        }

        public double MinK1 {
            get {
                return _minK1;
            }

            set {
                if (ValidateValue(value)) {
                    _minK1 = value;
                    OnPropertyChanged();
                }
            }
        }

        public double MaxK2 {
            get {
                return _maxK2;
            }

            set {
                if (ValidateValue(value)) {
                    _maxK2 = value;
                    OnPropertyChanged();
                }
            }
        }

        public double MinK2 {
            get {
                return _minK2;
            }

            set {
                if (ValidateValue(value)) {
                    _minK2 = value;
                    OnPropertyChanged();
                }
            }
        }

        public double PhiRho0 {
            get {
                return _phiRho0;
            }

            set {
                if (ValidateValue(value)) {
                    _phiRho0 = value;
                    OnPropertyChanged();
                }
            }
        }

        public double MinRho0 {
            get {
                return _minRho0;
            }

            set {
                if (ValidateValue(value)) {
                    _minRho0 = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// One material string and one hardness string, shared by the six read-only material and
        /// hardness properties. Changing either constant changes all the properties that use it.
        /// </summary>
        private const string SupportedMaterial = "GCr15";
        private const string SupportedHardness = "58-62HRC";

        public string CycloidalMaterial => SupportedMaterial;

        public string CycloidalHardness => SupportedHardness;

        public string PinMaterial => SupportedMaterial;

        public string PinHardness => SupportedHardness;

        /// <summary>
        /// Filled from the t3 output of CycloidalWheelGeometricParameter. CalculateReportParameters
        /// then also passes t3 as the torque input to CycloidalWheelWStructureGeometricParameter.
        /// </summary>
        public double OutputTorque {
            get {
                return _outputTorque;
            }

            set {
                if (ValidateValue(value)) {
                    _outputTorque = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// EngagementTeethCount, MaxF, MaxSigmaH, SigmaF and ThetaOfPin receive the first call's
        /// outputs z, pMax, maxSigmaH, sigmaF and thetaP.
        /// </summary>
        public int EngagementTeethCount {
            get {
                return _engagementTeethCount;
            }

            set {
                if (ValidateValue(value)) {
                    _engagementTeethCount = value;
                    OnPropertyChanged();
                }
            }
        }

        public double MaxF {
            get {
                return _maxF;
            }

            set {
                if (ValidateValue(value)) {
                    _maxF = value;
                    OnPropertyChanged();
                }
            }
        }

        public double MaxSigmaH {
            get {
                return _maxSigmaH;
            }

            set {
                if (ValidateValue(value)) {
                    _maxSigmaH = value;
                    OnPropertyChanged();
                }
            }
        }

        public double SigmaF {
            get {
                return _sigmaF;
            }

            set {
                if (ValidateValue(value)) {
                    _sigmaF = value;
                    OnPropertyChanged();
                }
            }
        }

        public double ThetaOfPin {
            get {
                return _thetaOfPin;
            }

            set {
                if (ValidateValue(value)) {
                    _thetaOfPin = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     销齿数
        /// </summary>
        [ValueRange(4, int.MaxValue, true, true)]
        public int ZW {
            // Must be at least 4; lower values are dropped. CalculateReportParameters reads
            // whatever ZW currently holds.
            get {
                return _zW;
            }

            set {
                if (ValidateValue(value)) {
                    _zW = value;
                    OnPropertyChanged();
                }
            }
        }

        public int RecommendedZW {
            get {
                return _recommendedZW;
            }

            set {
                if (ValidateValue(value)) {
                    _recommendedZW = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     销孔中心圆直径
        /// </summary>
        [ValueRange(0, double.MaxValue, true, true)]
        public double CapitalDW {
            get {
                return _capitalDW;
            }

            set {
                if (ValidateValue(value)) {
                    _capitalDW = value;
                    OnPropertyChanged();
                }
            }
        }

        public double RecommendedCapitalDW {
            get {
                return _recommendedCapitalDW;
            }

            set {
                if (ValidateValue(value)) {
                    _recommendedCapitalDW = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     输出轴直径
        /// </summary>
        [ValueRange(0, double.MaxValue, true, true)]
        public double D1 {
            get {
                return _d1;
            }

            set {
                if (ValidateValue(value)) {
                    _d1 = value;
                    OnPropertyChanged();
                }
            }
        }

        public double RecommendedD1 {
            get {
                return _recommendedD1;
            }

            set {
                if (ValidateValue(value)) {
                    _recommendedD1 = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     销轴颈
        /// </summary>
        [ValueRange(0, double.MaxValue)]
        public double DSW {
            get {
                return _dSW;
            }

            set {
                if (ValidateValue(value)) {
                    _dSW = value;
                    OnPropertyChanged();
                }
            }
        }

        public double RecommendedDSW {
            get {
                return _recommendedDSW;
            }

            set {
                if (ValidateValue(value)) {
                    _recommendedDSW = value;
                    OnPropertyChanged();
                }
            }
        }

        public double DRW {
            get {
                return _dRW;
            }

            set {
                // DRW has no ValueRange, so ValidateValue always passes it, but the value is kept
                // only if it is not smaller than the current DSW. The comparison uses whatever DSW
                // holds at that moment. SetDefaultValues checks 44.73 while DSW is still 0, and
                // CalculateReportParameters checks against 35.78.
                if (ValidateValue(value) && value >= DSW) {
                    _dRW = value;
                    OnPropertyChanged();
                }
            }
        }

        public double RecommendedDRW {
            get {
                return _recommendedDRW;
            }

            set {
                if (ValidateValue(value)) {
                    _recommendedDRW = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     销结构特征直径
        /// </summary>
        [ValueRange(0, double.MaxValue)]
        public double DW {
            get {
                return _dW;
            }

            set {
                if (ValidateValue(value)) {
                    _dW = value;
                    OnPropertyChanged();
                }
            }
        }

        public double RecommendedDW {
            get {
                return _recommendedDW;
            }

            set {
                if (ValidateValue(value)) {
                    _recommendedDW = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     针齿相对总体转角误差
        /// </summary>
        [ValueRange(0, double.MaxValue, true, true)]
        public double DeltaW {
            // Inclusive range 0..double.MaxValue. The value also feeds the DRW derivation in
            // CalculateReportParameters and is subject to the edition gate in
            // Parameters_PropertyChanged.
            get {
                return _deltaW;
            }

            set {
                if (ValidateValue(value)) {
                    _deltaW = value;
                    OnPropertyChanged();
                }
            }
        }

        public double RecommendedDeltaW {
            get {
                return _recommendedDeltaW;
            }

            set {
                if (ValidateValue(value)) {
                    _recommendedDeltaW = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Delta1, Delta2, PinCountUnderForce, MaxQ and SigmaW are outputs of
        /// CycloidalWheelWStructureGeometricParameter, stored at the end of
        /// CalculateReportParameters.
        /// </summary>
        public double Delta1 {
            get {
                return _delta1;
            }

            set {
                if (ValidateValue(value)) {
                    _delta1 = value;
                    OnPropertyChanged();
                }
            }
        }

        public double Delta2 {
            get {
                return _delta2;
            }

            set {
                if (ValidateValue(value)) {
                    _delta2 = value;
                    OnPropertyChanged();
                }
            }
        }

        public string WPinMaterial => SupportedMaterial;

        public string WPinHardness => SupportedHardness;

        public double PinCountUnderForce {
            get {
                return _pinCountUnderForce;
            }

            set {
                if (ValidateValue(value)) {
                    _pinCountUnderForce = value;
                    OnPropertyChanged();
                }
            }
        }

        // ReSharper disable once InconsistentNaming

        public double MaxQ {
            get {
                return _maxQ;
            }

            set {
                if (ValidateValue(value)) {
                    _maxQ = value;
                    OnPropertyChanged();
                }
            }
        }

        public double SigmaW {
            get {
                return _sigmaW;
            }

            set {
                if (ValidateValue(value)) {
                    _sigmaW = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// These read-only properties all go through the ApplicationSettings property, so each read
        /// loads the settings file again and reflects its current content.
        /// </summary>
        public bool A_UseStandardValues => ApplicationSettings.OTC_A_UseStandardValues;

        public OTDCG_A_CalculationAccuracy A_CalculationAccuracy => ApplicationSettings.OTC_A_CalculationAccuracy;

        public OTDCG_RRP_CalculationAccuracy RRP_CalculationAccuracy => ApplicationSettings.OTC_RRP_CalculationAccuracy;

        public OTDCG_RP_CalculationAccuracy RP_CalculationAccuracy => ApplicationSettings.OTC_RP_CalculationAccuracy;

        public OTDCG_BC_CalculationAccuracy BC_CalculationAccuracy => ApplicationSettings.OTC_BC_CalculationAccuracy;

        public OTDCG_DSP_CalculationAccuracy DSP_CalculationAccuracy => ApplicationSettings.OTC_DSP_CalculationAccuracy;

        public double DSP_Coefficient => ApplicationSettings.OTC_DSP_Coefficient;

        public double DSW_Coefficient => ApplicationSettings.OTC_DSW_Coefficient;

        /// <summary>
        /// SigmaHP, SigmaFP and SigmaWP come from settings, not from calculation. If the file
        /// cannot be read, they take the defaults of a new ApplicationSettings.
        /// </summary>
        public double SigmaHP => ApplicationSettings.OTC_SigmaHP;

        public double SigmaFP => ApplicationSettings.OTC_SigmaFP;

        public double SigmaWP => ApplicationSettings.OTC_SigmaWP;

        /// <summary>
        ///     检验结果（侧隙）
        /// </summary>
        public double CheckResultOfCn {
            // Written by CalculateReportParameters from CalculationAccuracyFunction(maxThetaZ). It
            // has no ValueRange, so any result is stored.
            get {
                return _checkResultOfCn;
            }

            set {
                if (ValidateValue(value)) {
                    _checkResultOfCn = value;
                    OnPropertyChanged();
                }
            }
        }

        private double _checkResultOfCn;

        /// <summary>
        ///     检验结果（法向侧隙）
        /// </summary>
        public double CheckResultOfJn {
            // Written from CalculationAccuracyFunction applied to the output torque error after
            // conversion to minutes of arc.
            get {
                return _checkResultOfJn;
            }

            set {
                if (ValidateValue(value)) {
                    _checkResultOfJn = value;
                    OnPropertyChanged();
                }
            }
        }

        private double _checkResultOfJn;

        private bool _hasError;

        /// <summary>
        /// JsonIgnore excludes it from Newtonsoft serialization. Unlike the numeric properties it
        /// has no validation: every assignment stores the value and raises PropertyChanged, even
        /// when the value is unchanged.
        /// </summary>
        [JsonIgnore]
        public bool HasError {
            get {
                return _hasError;
            }

            set {
                _hasError = value;
                OnPropertyChanged();
            }
        }

        private string _errorMessage;

        /// <summary>
        /// Like HasError, it is not serialized, has no validation and notifies on each assignment.
        /// ClearErrors resets it to an empty string.
        /// </summary>
        [JsonIgnore]
        public string ErrorMessage {
            get {
                return _errorMessage;
            }

            set {
                _errorMessage = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Reads the settings JSON from ConstantValues.ApplicationSettingsPath on every access,
        /// without caching. Reading several settings-backed properties therefore parses the file
        /// once per property.
        /// </summary>
        private ApplicationSettings ApplicationSettings {
            get {
                try {
                    return DataProviders.JsonFileProvider.ReadFile<ApplicationSettings>(ConstantValues.ApplicationSettingsPath);
                } catch {
                    // Any read or parse failure is swallowed and a fresh ApplicationSettings is
                    // returned. The settings-backed properties then show default values instead of
                    // throwing.
                    return new ApplicationSettings();
                }
            }
        }

        /// <summary>
        /// Static and shared by all instances. It holds one PropertyValueDescription per property
        /// name, added lazily by ValidateValue the first time that property is set.
        /// </summary>
        private static readonly System.Collections.Generic.List<PropertyValueDescription> PropertyValueDescriptions = [];

        #endregion

        #region Private Methods

        /// <summary>
        /// Edition gate for CN, JN, DeltaRRP, DeltaRP and DeltaW. A value is kept only if the
        /// module is available and the edition is Professional or Enterprise; otherwise it is
        /// forced back to 0. Other property names fall through untouched.
        /// </summary>
        private void Parameters_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            switch (e.PropertyName) {
                case nameof(CN):
                    if (!IsModuleAvaiable(ModuleNames.OneToothDifferenceCycloidalGear) || !IsProfessionalOrEnterprise) {
                        // The 1e-8 threshold ends the recursion: assigning 0 raises
                        // PropertyChanged again, this handler re-enters, finds the value already 0
                        // and does nothing. Each of these five properties accepts 0 under its own
                        // range, so the reset is never rejected.
                        if (Math.Abs(CN) > 1e-8) {
                            CN = 0;
                        }
                    }
                    break;
                case nameof(JN):
                    if (!IsModuleAvaiable(ModuleNames.OneToothDifferenceCycloidalGear) || !IsProfessionalOrEnterprise) {
                        if (Math.Abs(JN) > 1e-8) {
                            JN = 0;
                        }
                    }
                    break;
                case nameof(DeltaRRP):
                    if (!IsModuleAvaiable(ModuleNames.OneToothDifferenceCycloidalGear) || !IsProfessionalOrEnterprise) {
                        if (Math.Abs(DeltaRRP) > 1e-8) {
                            DeltaRRP = 0;
                        }
                    }
                    break;
                case nameof(DeltaRP):
                    if (!IsModuleAvaiable(ModuleNames.OneToothDifferenceCycloidalGear) || !IsProfessionalOrEnterprise) {
                        if (Math.Abs(DeltaRP) > 1e-8) {
                            DeltaRP = 0;
                        }
                    }
                    break;
                case nameof(DeltaW):
                    if (!IsModuleAvaiable(ModuleNames.OneToothDifferenceCycloidalGear) || !IsProfessionalOrEnterprise) {
                        if (Math.Abs(DeltaW) > 1e-8) {
                            DeltaW = 0;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Resets both error properties, and each assignment raises its own PropertyChanged.
        /// </summary>
        public void ClearErrors() {
            HasError = false;
            ErrorMessage = string.Empty;
        }

        #endregion

        #region Public Constructors

        /// <summary>
        /// The order matters. The self-subscription comes first so that the defaults already pass
        /// through the edition gate. The calculation runs last so the report values match the
        /// defaults that survived the gate.
        /// </summary>
        public OneToothDifferenceCycloidalGearParameters() {
            PropertyChanged += Parameters_PropertyChanged;
            SetDefaultValues();
            CalculateReportParameters();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Recomputes the report values from the current inputs in three Algorithm calls. The first
        /// computes geometry and loads, the second computes the two check results, and the third
        /// handles the W mechanism using the torque from the first. Results are written back
        /// through the validated setters, each raising PropertyChanged. HasError and ErrorMessage
        /// are not touched.
        /// </summary>
        public void CalculateReportParameters() {
            // Only InputTorque drives the calculation. InputPower and InputSpeed are read and
            // discarded, so changing only those two changes no result.
            var p = InputTorque;
            _ = InputPower;
            _ = InputSpeed;
            // The local names swap letters: ZP is passed as zC and ZC as zR, in that argument
            // order.
            var zC = ZP;
            var zR = ZC;
            var rP = RP;
            var a = A;
            var r = RRP;
            var deltaRP = DeltaRP;
            var deltaRRP = DeltaRRP;
            // Fixed μ and E values, used by both the first and the third Algorithm call.
            const double μ = 0.3;
            const double E = 206000;
            var bC = BC;
            var dSP = DSP;
            // The first call returns its results only through out parameters. None of them reach
            // the properties until the second call has also run.
            Algorithm.CycloidalWheelGeometricParameter(p,
                                                       zC,
                                                       zR,
                                                       a,
                                                       rP,
                                                       r,
                                                       deltaRP,
                                                       deltaRRP,
                                                       μ,
                                                       E,
                                                       bC,
                                                       dSP,
                                                       out var k1,
                                                       out var k2,
                                                       out var pitch,
                                                       out var rPPrime,
                                                       out var rCPrime,
                                                       out var rac,
                                                       out var rFC,
                                                       out var rc,
                                                       out var kR,
                                                       out var wK,
                                                       out var maxK1,
                                                       out var minK1,
                                                       out var maxK2,
                                                       out var minK2,
                                                       out var phiRho0,
                                                       out var minRho0,
                                                       out var t3,
                                                       out var z,
                                                       out var pMax,
                                                       out var maxSigmaH,
                                                       out var sigmaF,
                                                       out var thetaP);
            // The second call takes the same geometry but receives DeltaRRP before DeltaRP, the
            // reverse of the first call's order. Of its outputs, only maxThetaZ and
            // outputTorqueError are used below.
            Algorithm.CycloidalWheelReShapeCalculate(0.004363323129985824,
                                                     rP,
                                                     zC,
                                                     zR,
                                                     a,
                                                     r,
                                                     out var maxThetaZ,
                                                     deltaRRP,
                                                     deltaRP,
                                                     out var outputTorqueError,
                                                     out var thetaPOfNegativeDeltaRRP,
                                                     out var outputTorqueErrorOfNegativeDeltaRRP,
                                                     out var thetaPOfPositiveDeltaRR,
                                                     out var outputTorqueErrorOfPositiveDeltaRR,
                                                     out var thetaPOfPositiveDeltaRP,
                                                     out var outputTorqueErrorOfNegativeDeltaRP,
                                                     out var engagementTeethCountOfThetaP);

            CheckResultOfCn = Algorithm.CalculationAccuracyFunction(maxThetaZ);
            // outputTorqueError is converted from radians to degrees (×180/π) and then to minutes
            // of arc (×60) before classification. For example, 0.001 rad becomes about 0.0573°,
            // then about 3.44'.
            CheckResultOfJn = Algorithm.CalculationAccuracyFunction(outputTorqueError * 180 / Math.PI * 60);

            // The first call's results are stored only now, after the second call. None of these
            // properties has a range attribute, so each assignment is accepted and raises
            // PropertyChanged.
            K1 = k1;
            K2 = k2;
            Pitch = pitch;
            RPPrime = rPPrime;

            RCPrime = rCPrime;
            RAC = rac;

            RFC = rFC;
            RC = rc;

            K = kR;
            WK = wK;
            MaxK1 = maxK1;
            MinK1 = minK1;
            MaxK2 = maxK2;
            MinK2 = minK2;
            PhiRho0 = phiRho0;
            MinRho0 = minRho0;

            // t3 is stored as OutputTorque and also kept in its local variable for the third call.
            OutputTorque = t3;
            EngagementTeethCount = z;

            MaxF = pMax;
            MaxSigmaH = maxSigmaH;
            SigmaF = sigmaF;
            ThetaOfPin = thetaP;
            // The W mechanism inputs are read from the properties at this point, after the edition
            // gate has had its chance to zero DeltaW.
            double d1 = D1;             // 输出轴直径
            double dW = DW;                 // 销结构特征直径
            double cDW = CapitalDW;          // 销孔中心圆直径
            int zW = ZW;                 // 销齿数
            double dSW = DSW;                // 销轴颈
            double delta = DeltaW;       // δ，输出机构装配时，销齿相对总体转角误差

            // 不可设置输入
            // ReSharper disable once InconsistentNaming
            double DRW = dW - 2 * a - delta;

            // DRW is not taken from its property; it is derived as DW − 2·A − DeltaW and passed to
            // the third call. With the defaults this is 56.67 − 2·5.96 − 0.02 = 44.73. With DeltaW
            // gated to 0 it is 44.75.
            Algorithm.CycloidalWheelWStructureGeometricParameter(t3,
                                                                 d1,
                                                                 dW,
                                                                 cDW,
                                                                 zW,
                                                                 DRW,
                                                                 μ,
                                                                 E,
                                                                 bC,
                                                                 a,
                                                                 dSW,
                                                                 delta,
                                                                 out var pinCountUnderForce,
                                                                 out _,
                                                                 out _,
                                                                 out var maxQ,
                                                                 out var delta1,
                                                                 out var delta2,
                                                                 out var sigmaW);
            // "this." is needed because the local DRW shadows the property. The setter keeps the
            // value only if it is at least DSW (35.78 by default). If it is rejected, the property
            // keeps its earlier value even though the third call already used the new one.
            this.DRW = DRW;
            // Two of the third call's outputs are discarded above; the rest are stored here.
            Delta1 = delta1;
            Delta2 = delta2;
            PinCountUnderForce = pinCountUnderForce;
            MaxQ = maxQ;
            SigmaW = sigmaW;
        }

        /// <summary>
        /// Assigns the starting inputs through the normal setters, so each one passes validation
        /// and the edition gate. The order matters where setters interact: ZP is set before ZC, and
        /// DRW is checked against the DSW in effect at that moment.
        /// </summary>
        private void SetDefaultValues() {
            /* The default values will be used to calculate once when the program starts.
             * If the program starts to crash, do not modify these default values; instead, debug the program.
             */

            InputPower = 30;
            InputSpeed = 1500;
            // InputTorque is set independently; nothing here derives it from InputPower and
            // InputSpeed.
            InputTorque = 190980;
            Ratio = 25;
            // CN, JN, DeltaRRP, DeltaRP and DeltaW are reset to 0 at once by
            // Parameters_PropertyChanged unless the module is available and the edition is
            // Professional or Enterprise.
            CN = 0.15;
            JN = 0.31;
            AccuracyGrade = OneToothDifferenceCycloidalGearAccuracyGrades.Q5;

            RP = 198.7;
            // ZP = 26 already sets ZC to 25 through the ZP setter. The explicit ZC line that
            // follows assigns the same value again.
            ZP = 26;
            ZC = 25;
            BC = 24;
            A = 5.96;
            RRP = 19.0;

            DeltaRRP = 0.3856;
            DeltaRP = 0.2356;

            ZW = 12;
            CapitalDW = 267;
            D1 = 186;
            // Checked while DSW is still 0, because DSW is assigned further down, so 44.73 is
            // accepted. CalculateReportParameters later replaces it with its own derived value.
            DRW = 44.73;
            DW = 56.67;

            DSP = 29.6;
            DSW = 35.78;
            DeltaW = 0.02;
        }

        #endregion
    }
}
