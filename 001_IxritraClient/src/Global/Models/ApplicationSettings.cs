/*
 * Holds the user-adjustable settings as properties whose backing-field initializers are the
 * defaults. Each instance setter goes through Set, which stores the value and raises
 * PropertyChanged only when the value actually changed. The fields fall into prefix groups:
 * edition and user identity, update option, general calculation accuracy, OTC_ values,
 * ExternalCylindricalGear values, the NgwPlanetaryGearTrain values with a third member, and IS_
 * bounds. Nothing here validates or links values, so each property can be set on its own.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Properties;
using Ixritra.Shared.NetStandard.Enumerations;

namespace Ixritra.Client.Global.Models
{
    /// <summary>
    /// The user's application settings, kept as JSON by ApplicationSettingsProvider. A new
    /// instance holds the defaults.
    /// </summary>
    [Obfuscation]
    public class ApplicationSettings : INotifyPropertyChanged
    {
        /// <summary>
        /// The update option under which the program looks for a new version at start.
        /// </summary>
        public static UpdateOptions AutoSearchUpdateOption => UpdateOptions.NotifyWhenNewVersionAvailable;

        /// <summary>
        /// New settings start on the Free edition; any other edition appears only after something
        /// assigns it.
        /// </summary>
        private ApplicationEditions _applicationEdition = ApplicationEditions.Free;
        public ApplicationEditions ApplicationEdition { get => _applicationEdition; set => Set(ref _applicationEdition, value); }

        /// <summary>
        /// UserId and EnterpriseDomain have no initializer and are null on a new instance, so code
        /// reading them must handle null.
        /// </summary>
        private string _userId;
        public string UserId { get => _userId; set => Set(ref _userId, value); }

        private string _enterpriseDomain;
        public string EnterpriseDomain { get => _enterpriseDomain; set => Set(ref _enterpriseDomain, value); }

        /// <summary>
        /// Initialized from the static AutoSearchUpdateOption, so a new instance starts on that
        /// option. The static is read-only, and a user change here does not alter it.
        /// </summary>
        private UpdateOptions _updateOption = AutoSearchUpdateOption;
        public UpdateOptions UpdateOption { get => _updateOption; set => Set(ref _updateOption, value); }

        /// <summary>
        /// The general accuracy starts at the _4 member and is separate from the OTC_ accuracy
        /// values, which each use their own enum type.
        /// </summary>
        private CalculationAccuracy _calculationAccuracy = CalculationAccuracy._4;
        public CalculationAccuracy CalculationAccuracy { get => _calculationAccuracy; set => Set(ref _calculationAccuracy, value); }

        /// <summary>
        /// The only boolean setting; it starts true.
        /// </summary>
        private bool _oTC_A_UseStandardValues = true;
        public bool OTC_A_UseStandardValues { get => _oTC_A_UseStandardValues; set => Set(ref _oTC_A_UseStandardValues, value); }

        /// <summary>
        /// Each of the five OTC_ accuracy settings has its own enum type and starts at its Tenth
        /// member, so changing one leaves the other four as they were.
        /// </summary>
        private OTDCG_A_CalculationAccuracy _oTC_A_CalculationAccuracy = OTDCG_A_CalculationAccuracy.Tenth;
        public OTDCG_A_CalculationAccuracy OTC_A_CalculationAccuracy { get => _oTC_A_CalculationAccuracy; set => Set(ref _oTC_A_CalculationAccuracy, value); }

        private OTDCG_RRP_CalculationAccuracy _oTC_RRP_CalculationAccuracy = OTDCG_RRP_CalculationAccuracy.Tenth;
        public OTDCG_RRP_CalculationAccuracy OTC_RRP_CalculationAccuracy { get => _oTC_RRP_CalculationAccuracy; set => Set(ref _oTC_RRP_CalculationAccuracy, value); }

        private OTDCG_RP_CalculationAccuracy _oTC_RP_CalculationAccuracy = OTDCG_RP_CalculationAccuracy.Tenth;
        public OTDCG_RP_CalculationAccuracy OTC_RP_CalculationAccuracy { get => _oTC_RP_CalculationAccuracy; set => Set(ref _oTC_RP_CalculationAccuracy, value); }

        private OTDCG_BC_CalculationAccuracy _oTC_BC_CalculationAccuracy = OTDCG_BC_CalculationAccuracy.Tenth;
        public OTDCG_BC_CalculationAccuracy OTC_BC_CalculationAccuracy { get => _oTC_BC_CalculationAccuracy; set => Set(ref _oTC_BC_CalculationAccuracy, value); }

        private OTDCG_DSP_CalculationAccuracy _oTC_DSP_CalculationAccuracy = OTDCG_DSP_CalculationAccuracy.Tenth;
        public OTDCG_DSP_CalculationAccuracy OTC_DSP_CalculationAccuracy { get => _oTC_DSP_CalculationAccuracy; set => Set(ref _oTC_DSP_CalculationAccuracy, value); }

        /// <summary>
        /// Two coefficients with different defaults, 0.78 and 0.8. They are plain doubles with no
        /// range check, so 0 or negative values are stored as given.
        /// </summary>
        private double _oTC_DSP_Coefficient = 0.78;
        public double OTC_DSP_Coefficient { get => _oTC_DSP_Coefficient; set => Set(ref _oTC_DSP_Coefficient, value); }

        private double _oTC_DSW_Coefficient = 0.8;
        public double OTC_DSW_Coefficient { get => _oTC_DSW_Coefficient; set => Set(ref _oTC_DSW_Coefficient, value); }

        /// <summary>
        /// SigmaHP and SigmaWP both default to 1000 and SigmaFP to 150. They are independent
        /// fields, so nothing keeps the first two equal.
        /// </summary>
        private double _oTC_SigmaHP = 1000;
        public double OTC_SigmaHP { get => _oTC_SigmaHP; set => Set(ref _oTC_SigmaHP, value); }

        private double _oTC_SigmaFP = 150;
        public double OTC_SigmaFP { get => _oTC_SigmaFP; set => Set(ref _oTC_SigmaFP, value); }

        private double _oTC_SigmaWP = 1000;
        public double OTC_SigmaWP { get => _oTC_SigmaWP; set => Set(ref _oTC_SigmaWP, value); }

        /// <summary>
        /// Each Deviation property gets its own instance from its initializer; this band is
        /// symmetric, 0.03 either side of zero, a width of 0.06. Changing Upper or Lower on the
        /// held object does not pass through Set, so only assigning a whole Deviation raises
        /// PropertyChanged here.
        /// </summary>
        private Deviation _externalCylindricalGearAPrimeDeviation = new Deviation { Upper = 0.03, Lower = -0.03 };
        public Deviation ExternalCylindricalGearAPrimeDeviation { get => _externalCylindricalGearAPrimeDeviation; set => Set(ref _externalCylindricalGearAPrimeDeviation, value); }

        /// <summary>
        /// The Da bands run from 0 down to -0.1, so the upper bound sits at zero and the whole band
        /// is at or below it.
        /// </summary>
        private Deviation _externalCylindricalGearDa1Deviation = new Deviation { Upper = 0, Lower = -0.1 };
        public Deviation ExternalCylindricalGearDa1Deviation { get => _externalCylindricalGearDa1Deviation; set => Set(ref _externalCylindricalGearDa1Deviation, value); }

        private Deviation _externalCylindricalGearDa2Deviation = new Deviation { Upper = 0, Lower = -0.1 };
        public Deviation ExternalCylindricalGearDa2Deviation { get => _externalCylindricalGearDa2Deviation; set => Set(ref _externalCylindricalGearDa2Deviation, value); }

        /// <summary>
        /// The Df bands are twice as wide as the Da bands: 0 down to -0.2.
        /// </summary>
        private Deviation _externalCylindricalGearDf1Deviation = new Deviation { Upper = 0, Lower = -0.2 };
        public Deviation ExternalCylindricalGearDf1Deviation { get => _externalCylindricalGearDf1Deviation; set => Set(ref _externalCylindricalGearDf1Deviation, value); }

        private Deviation _externalCylindricalGearDf2Deviation = new Deviation { Upper = 0, Lower = -0.2 };
        public Deviation ExternalCylindricalGearDf2Deviation { get => _externalCylindricalGearDf2Deviation; set => Set(ref _externalCylindricalGearDf2Deviation, value); }

        /// <summary>
        /// The Wk bands lie wholly below zero, from -0.05 down to -0.1, a width of 0.05 that never
        /// reaches zero.
        /// </summary>
        private Deviation _externalCylindricalGearWk1Deviation = new Deviation { Upper = -0.05, Lower = -0.1 };
        public Deviation ExternalCylindricalGearWk1Deviation { get => _externalCylindricalGearWk1Deviation; set => Set(ref _externalCylindricalGearWk1Deviation, value); }

        private Deviation _externalCylindricalGearWk2Deviation = new Deviation { Upper = -0.05, Lower = -0.1 };
        public Deviation ExternalCylindricalGearWk2Deviation { get => _externalCylindricalGearWk2Deviation; set => Set(ref _externalCylindricalGearWk2Deviation, value); }

        /// <summary>
        /// Each gear's material starts as its own new Material, so the two properties do not begin
        /// as the same object.
        /// </summary>
        private Material _externalCylindricalGearMaterial1 = new Material();
        public Material ExternalCylindricalGearMaterial1 { get => _externalCylindricalGearMaterial1; set => Set(ref _externalCylindricalGearMaterial1, value); }

        private Material _externalCylindricalGearMaterial2 = new Material();
        public Material ExternalCylindricalGearMaterial2 { get => _externalCylindricalGearMaterial2; set => Set(ref _externalCylindricalGearMaterial2, value); }

        /// <summary>
        /// Hb1 defaults to 260 and Hb2 to 230, 30 apart; nothing here keeps one above the other.
        /// </summary>
        private double _externalCylindricalGearHb1 = 260;
        public double ExternalCylindricalGearHb1 { get => _externalCylindricalGearHb1; set => Set(ref _externalCylindricalGearHb1, value); }

        private double _externalCylindricalGearHb2 = 230;
        public double ExternalCylindricalGearHb2 { get => _externalCylindricalGearHb2; set => Set(ref _externalCylindricalGearHb2, value); }

        /// <summary>
        /// Ra1 and Ra2 both start at 1.6. Rf1 and Rf2 start at 0.95, unlike the 0.76 used in the
        /// NgwPlanetaryGearTrain group.
        /// </summary>
        private double _externalCylindricalGearRa1 = 1.6;
        public double ExternalCylindricalGearRa1 { get => _externalCylindricalGearRa1; set => Set(ref _externalCylindricalGearRa1, value); }

        private double _externalCylindricalGearRa2 = 1.6;
        public double ExternalCylindricalGearRa2 { get => _externalCylindricalGearRa2; set => Set(ref _externalCylindricalGearRa2, value); }

        private double _externalCylindricalGearRf1 = 0.95;
        public double ExternalCylindricalGearRf1 { get => _externalCylindricalGearRf1; set => Set(ref _externalCylindricalGearRf1, value); }

        private double _externalCylindricalGearRf2 = 0.95;
        public double ExternalCylindricalGearRf2 { get => _externalCylindricalGearRf2; set => Set(ref _externalCylindricalGearRf2, value); }

        /// <summary>
        /// Di1, Di2, TBlock and S all start at 0.
        /// </summary>
        private double _externalCylindricalGearDi1 = 0;
        public double ExternalCylindricalGearDi1 { get => _externalCylindricalGearDi1; set => Set(ref _externalCylindricalGearDi1, value); }

        private double _externalCylindricalGearDi2 = 0;
        public double ExternalCylindricalGearDi2 { get => _externalCylindricalGearDi2; set => Set(ref _externalCylindricalGearDi2, value); }

        /// <summary>
        /// InputSpeed 1450, InputPower 10 and T 65.86 are stored separately. Setting speed or power
        /// here does not update T, which keeps its own value until assigned.
        /// </summary>
        private double _externalCylindricalGearInputSpeed = 1450;
        public double ExternalCylindricalGearInputSpeed { get => _externalCylindricalGearInputSpeed; set => Set(ref _externalCylindricalGearInputSpeed, value); }

        private double _externalCylindricalGearInputPower = 10;
        public double ExternalCylindricalGearInputPower { get => _externalCylindricalGearInputPower; set => Set(ref _externalCylindricalGearInputPower, value); }

        private double _externalCylindricalGearT = 65.86;
        public double ExternalCylindricalGearT { get => _externalCylindricalGearT; set => Set(ref _externalCylindricalGearT, value); }

        private double _externalCylindricalGearTBlock = 0;
        public double ExternalCylindricalGearTBlock { get => _externalCylindricalGearTBlock; set => Set(ref _externalCylindricalGearTBlock, value); }

        /// <summary>
        /// Ka starts at 1.25, ServiceLife at 20000, L at 100 and V40 at 220. All are plain doubles
        /// stored without checks.
        /// </summary>
        private double _externalCylindricalGearKa = 1.25;
        public double ExternalCylindricalGearKa { get => _externalCylindricalGearKa; set => Set(ref _externalCylindricalGearKa, value); }

        private double _externalCylindricalGearServiceLife = 20000;
        public double ExternalCylindricalGearServiceLife { get => _externalCylindricalGearServiceLife; set => Set(ref _externalCylindricalGearServiceLife, value); }

        private double _externalCylindricalGearL = 100;
        public double ExternalCylindricalGearL { get => _externalCylindricalGearL; set => Set(ref _externalCylindricalGearL, value); }

        private double _externalCylindricalGearS = 0;
        public double ExternalCylindricalGearS { get => _externalCylindricalGearS; set => Set(ref _externalCylindricalGearS, value); }

        private double _externalCylindricalGearV40 = 220;
        public double ExternalCylindricalGearV40 { get => _externalCylindricalGearV40; set => Set(ref _externalCylindricalGearV40, value); }

        /// <summary>
        /// KPrime is the only int in this group while the other numeric values are doubles, so it
        /// cannot hold a fraction.
        /// </summary>
        private int _externalCylindricalGearKPrime = 0;
        public int ExternalCylindricalGearKPrime { get => _externalCylindricalGearKPrime; set => Set(ref _externalCylindricalGearKPrime, value); }

        /// <summary>
        /// The NgwPlanetaryGearTrain group repeats the external gear defaults for the first two
        /// members, except Rf, and adds a third member. The third member's Da, Df and Wk bands
        /// match those of the other two.
        /// </summary>
        private Deviation _ngwPlanetaryGearTrainAPrimeDeviation = new Deviation { Upper = 0.03, Lower = -0.03 };
        public Deviation NgwPlanetaryGearTrainAPrimeDeviation { get => _ngwPlanetaryGearTrainAPrimeDeviation; set => Set(ref _ngwPlanetaryGearTrainAPrimeDeviation, value); }

        private Deviation _ngwPlanetaryGearTrainDa1Deviation = new Deviation { Upper = 0, Lower = -0.1 };
        public Deviation NgwPlanetaryGearTrainDa1Deviation { get => _ngwPlanetaryGearTrainDa1Deviation; set => Set(ref _ngwPlanetaryGearTrainDa1Deviation, value); }

        private Deviation _ngwPlanetaryGearTrainDa2Deviation = new Deviation { Upper = 0, Lower = -0.1 };
        public Deviation NgwPlanetaryGearTrainDa2Deviation { get => _ngwPlanetaryGearTrainDa2Deviation; set => Set(ref _ngwPlanetaryGearTrainDa2Deviation, value); }

        private Deviation _ngwPlanetaryGearTrainDa3Deviation = new Deviation { Upper = 0, Lower = -0.1 };
        public Deviation NgwPlanetaryGearTrainDa3Deviation { get => _ngwPlanetaryGearTrainDa3Deviation; set => Set(ref _ngwPlanetaryGearTrainDa3Deviation, value); }

        private Deviation _ngwPlanetaryGearTrainDf1Deviation = new Deviation { Upper = 0, Lower = -0.2 };
        public Deviation NgwPlanetaryGearTrainDf1Deviation { get => _ngwPlanetaryGearTrainDf1Deviation; set => Set(ref _ngwPlanetaryGearTrainDf1Deviation, value); }

        private Deviation _ngwPlanetaryGearTrainDf2Deviation = new Deviation { Upper = 0, Lower = -0.2 };
        public Deviation NgwPlanetaryGearTrainDf2Deviation { get => _ngwPlanetaryGearTrainDf2Deviation; set => Set(ref _ngwPlanetaryGearTrainDf2Deviation, value); }

        private Deviation _ngwPlanetaryGearTrainDf3Deviation = new Deviation { Upper = 0, Lower = -0.2 };
        public Deviation NgwPlanetaryGearTrainDf3Deviation { get => _ngwPlanetaryGearTrainDf3Deviation; set => Set(ref _ngwPlanetaryGearTrainDf3Deviation, value); }

        private Deviation _ngwPlanetaryGearTrainWk1Deviation = new Deviation { Upper = -0.05, Lower = -0.1 };
        public Deviation NgwPlanetaryGearTrainWk1Deviation { get => _ngwPlanetaryGearTrainWk1Deviation; set => Set(ref _ngwPlanetaryGearTrainWk1Deviation, value); }

        private Deviation _ngwPlanetaryGearTrainWk2Deviation = new Deviation { Upper = -0.05, Lower = -0.1 };
        public Deviation NgwPlanetaryGearTrainWk2Deviation { get => _ngwPlanetaryGearTrainWk2Deviation; set => Set(ref _ngwPlanetaryGearTrainWk2Deviation, value); }

        private Deviation _ngwPlanetaryGearTrainWk3Deviation = new Deviation { Upper = -0.05, Lower = -0.1 };
        public Deviation NgwPlanetaryGearTrainWk3Deviation { get => _ngwPlanetaryGearTrainWk3Deviation; set => Set(ref _ngwPlanetaryGearTrainWk3Deviation, value); }

        /// <summary>
        /// Three separate Material instances, one per member, none shared with the
        /// ExternalCylindricalGear group.
        /// </summary>
        private Material _ngwPlanetaryGearTrainMaterial1 = new Material();
        public Material NgwPlanetaryGearTrainMaterial1 { get => _ngwPlanetaryGearTrainMaterial1; set => Set(ref _ngwPlanetaryGearTrainMaterial1, value); }

        private Material _ngwPlanetaryGearTrainMaterial2 = new Material();
        public Material NgwPlanetaryGearTrainMaterial2 { get => _ngwPlanetaryGearTrainMaterial2; set => Set(ref _ngwPlanetaryGearTrainMaterial2, value); }

        private Material _ngwPlanetaryGearTrainMaterial3 = new Material();
        public Material NgwPlanetaryGearTrainMaterial3 { get => _ngwPlanetaryGearTrainMaterial3; set => Set(ref _ngwPlanetaryGearTrainMaterial3, value); }

        private double _ngwPlanetaryGearTrainHb1 = 260;
        public double NgwPlanetaryGearTrainHb1 { get => _ngwPlanetaryGearTrainHb1; set => Set(ref _ngwPlanetaryGearTrainHb1, value); }

        private double _ngwPlanetaryGearTrainHb2 = 230;
        public double NgwPlanetaryGearTrainHb2 { get => _ngwPlanetaryGearTrainHb2; set => Set(ref _ngwPlanetaryGearTrainHb2, value); }

        /// <summary>
        /// Hb3 defaults to 230, the same as Hb2, leaving Hb1 the highest at 260.
        /// </summary>
        private double _ngwPlanetaryGearTrainHb3 = 230;
        public double NgwPlanetaryGearTrainHb3 { get => _ngwPlanetaryGearTrainHb3; set => Set(ref _ngwPlanetaryGearTrainHb3, value); }

        private double _ngwPlanetaryGearTrainRa1 = 1.6;
        public double NgwPlanetaryGearTrainRa1 { get => _ngwPlanetaryGearTrainRa1; set => Set(ref _ngwPlanetaryGearTrainRa1, value); }

        private double _ngwPlanetaryGearTrainRa2 = 1.6;
        public double NgwPlanetaryGearTrainRa2 { get => _ngwPlanetaryGearTrainRa2; set => Set(ref _ngwPlanetaryGearTrainRa2, value); }

        private double _ngwPlanetaryGearTrainRa3 = 1.6;
        public double NgwPlanetaryGearTrainRa3 { get => _ngwPlanetaryGearTrainRa3; set => Set(ref _ngwPlanetaryGearTrainRa3, value); }

        /// <summary>
        /// All three Rf values start at 0.76.
        /// </summary>
        private double _ngwPlanetaryGearTrainRf1 = 0.76;
        public double NgwPlanetaryGearTrainRf1 { get => _ngwPlanetaryGearTrainRf1; set => Set(ref _ngwPlanetaryGearTrainRf1, value); }

        private double _ngwPlanetaryGearTrainRf2 = 0.76;
        public double NgwPlanetaryGearTrainRf2 { get => _ngwPlanetaryGearTrainRf2; set => Set(ref _ngwPlanetaryGearTrainRf2, value); }

        private double _ngwPlanetaryGearTrainRf3 = 0.76;
        public double NgwPlanetaryGearTrainRf3 { get => _ngwPlanetaryGearTrainRf3; set => Set(ref _ngwPlanetaryGearTrainRf3, value); }

        private double _ngwPlanetaryGearTrainDi1 = 0;
        public double NgwPlanetaryGearTrainDi1 { get => _ngwPlanetaryGearTrainDi1; set => Set(ref _ngwPlanetaryGearTrainDi1, value); }

        private double _ngwPlanetaryGearTrainDi2 = 0;
        public double NgwPlanetaryGearTrainDi2 { get => _ngwPlanetaryGearTrainDi2; set => Set(ref _ngwPlanetaryGearTrainDi2, value); }

        private double _ngwPlanetaryGearTrainDi3 = 0;
        public double NgwPlanetaryGearTrainDi3 { get => _ngwPlanetaryGearTrainDi3; set => Set(ref _ngwPlanetaryGearTrainDi3, value); }

        /// <summary>
        /// Speed, power, T, TBlock, Ka, ServiceLife and V40 use the same defaults as the external
        /// gear group. This group has no L, S or KPrime.
        /// </summary>
        private double _ngwPlanetaryGearTrainInputSpeed = 1450;
        public double NgwPlanetaryGearTrainInputSpeed { get => _ngwPlanetaryGearTrainInputSpeed; set => Set(ref _ngwPlanetaryGearTrainInputSpeed, value); }

        private double _ngwPlanetaryGearTrainInputPower = 10;
        public double NgwPlanetaryGearTrainInputPower { get => _ngwPlanetaryGearTrainInputPower; set => Set(ref _ngwPlanetaryGearTrainInputPower, value); }

        private double _ngwPlanetaryGearTrainT = 65.86;
        public double NgwPlanetaryGearTrainT { get => _ngwPlanetaryGearTrainT; set => Set(ref _ngwPlanetaryGearTrainT, value); }

        private double _ngwPlanetaryGearTrainTBlock = 0;
        public double NgwPlanetaryGearTrainTBlock { get => _ngwPlanetaryGearTrainTBlock; set => Set(ref _ngwPlanetaryGearTrainTBlock, value); }

        private double _ngwPlanetaryGearTrainKa = 1.25;
        public double NgwPlanetaryGearTrainKa { get => _ngwPlanetaryGearTrainKa; set => Set(ref _ngwPlanetaryGearTrainKa, value); }

        private double _ngwPlanetaryGearTrainServiceLife = 20000;
        public double NgwPlanetaryGearTrainServiceLife { get => _ngwPlanetaryGearTrainServiceLife; set => Set(ref _ngwPlanetaryGearTrainServiceLife, value); }

        private double _ngwPlanetaryGearTrainV40 = 220;
        public double NgwPlanetaryGearTrainV40 { get => _ngwPlanetaryGearTrainV40; set => Set(ref _ngwPlanetaryGearTrainV40, value); }

        /// <summary>
        /// AlphaTPrimeAc exists only in this group and starts at 24.
        /// </summary>
        private double _ngwPlanetaryGearTrainAlphaTPrimeAc = 24;
        public double NgwPlanetaryGearTrainAlphaTPrimeAc { get => _ngwPlanetaryGearTrainAlphaTPrimeAc; set => Set(ref _ngwPlanetaryGearTrainAlphaTPrimeAc, value); }

        /// <summary>
        /// IS_ bounds are separate upper and lower doubles rather than Deviation objects, all
        /// starting at 0. Each bound raises its own PropertyChanged, and nothing keeps an upper
        /// bound at or above its lower one.
        /// </summary>
        private double _iS_da1UpperDeviation = 0;
        public double IS_da1UpperDeviation { get => _iS_da1UpperDeviation; set => Set(ref _iS_da1UpperDeviation, value); }

        private double _iS_da1LowerDeviation = 0;
        public double IS_da1LowerDeviation { get => _iS_da1LowerDeviation; set => Set(ref _iS_da1LowerDeviation, value); }

        private double _iS_da2UpperDeviation = 0;
        public double IS_da2UpperDeviation { get => _iS_da2UpperDeviation; set => Set(ref _iS_da2UpperDeviation, value); }

        private double _iS_da2LowerDeviation = 0;
        public double IS_da2LowerDeviation { get => _iS_da2LowerDeviation; set => Set(ref _iS_da2LowerDeviation, value); }

        private double _iS_df1UpperDeviation = 0;
        public double IS_df1UpperDeviation { get => _iS_df1UpperDeviation; set => Set(ref _iS_df1UpperDeviation, value); }

        private double _iS_df1LowerDeviation = 0;
        public double IS_df1LowerDeviation { get => _iS_df1LowerDeviation; set => Set(ref _iS_df1LowerDeviation, value); }

        private double _iS_df2UpperDeviation = 0;
        public double IS_df2UpperDeviation { get => _iS_df2UpperDeviation; set => Set(ref _iS_df2UpperDeviation, value); }

        private double _iS_df2LowerDeviation = 0;
        public double IS_df2LowerDeviation { get => _iS_df2LowerDeviation; set => Set(ref _iS_df2LowerDeviation, value); }

        private double _iS_Wk1UpperDeviation = 0;
        public double IS_Wk1UpperDeviation { get => _iS_Wk1UpperDeviation; set => Set(ref _iS_Wk1UpperDeviation, value); }

        private double _iS_Wk1LowerDeviation = 0;
        public double IS_Wk1LowerDeviation { get => _iS_Wk1LowerDeviation; set => Set(ref _iS_Wk1LowerDeviation, value); }

        private double _iS_Wk2UpperDeviation = 0;
        public double IS_Wk2UpperDeviation { get => _iS_Wk2UpperDeviation; set => Set(ref _iS_Wk2UpperDeviation, value); }

        private double _iS_Wk2LowerDeviation = 0;
        public double IS_Wk2LowerDeviation { get => _iS_Wk2LowerDeviation; set => Set(ref _iS_Wk2LowerDeviation, value); }

        /// <summary>
        /// M1 and M2 appear only in the IS_ group; like the other IS_ bounds, they start at 0.
        /// </summary>
        private double _iS_M1UpperDeviation = 0;
        public double IS_M1UpperDeviation { get => _iS_M1UpperDeviation; set => Set(ref _iS_M1UpperDeviation, value); }

        private double _iS_M1LowerDeviation = 0;
        public double IS_M1LowerDeviation { get => _iS_M1LowerDeviation; set => Set(ref _iS_M1LowerDeviation, value); }

        private double _iS_M2UpperDeviation = 0;
        public double IS_M2UpperDeviation { get => _iS_M2UpperDeviation; set => Set(ref _iS_M2UpperDeviation, value); }

        private double _iS_M2LowerDeviation = 0;
        public double IS_M2LowerDeviation { get => _iS_M2LowerDeviation; set => Set(ref _iS_M2LowerDeviation, value); }

        /// <summary>
        /// Raised by Set with the changed property's name, once per actual change.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Shared setter for every instance property. CallerMemberName fills propertyName with the
        /// calling property's name, so each setter reports itself without passing a string.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // EqualityComparer<T>.Default uses double.Equals for doubles, which counts NaN equal
            // to NaN and 0.0 equal to -0.0. Assigning -0.0 over 0 therefore neither stores it nor
            // notifies. For Deviation and Material, the check follows those types' own equality.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }

            // The field is written before the event, so handlers that read the property see the
            // new value; with no subscribers, the null-conditional skips the call.
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
