/*
 * Declares the managed entry points into the native library Ixritra.Client.Core.dll. Each method
 * is an extern P/Invoke stub with no managed body, so all computation happens natively and the C#
 * side fixes only argument types, order and direction. Inputs go by value, and results come back
 * through the return value, through out parameters, or both. A few ref parameters carry a caller
 * value in and possibly a changed value back. Many imports share parameter names and types with
 * the outputs of others, so results can be chained from one call into the next; the class holds no
 * managed state between calls.
 */
using System.Runtime.InteropServices;

namespace Ixritra.Client.Global
{
    /// <summary>
    /// Static, so it is never instantiated; callers use Algorithm.Name(...) directly. No EntryPoint
    /// is given on any import, so the runtime looks up each export by the C# method name. Renaming,
    /// re-casing or respelling any method here changes the export that is searched for. That
    /// mismatch is not caught at build time and shows up only as an EntryPointNotFoundException the
    /// first time the renamed method is called.
    /// </summary>
    public static class Algorithm
    {
        /// <summary>
        /// Shared by every DllImport below. The library is found through the runtime's normal
        /// native search and loaded when an import is first called, not when the class is first
        /// touched. If it cannot be found or loaded, that call throws DllNotFoundException; a
        /// library built for the other process bitness fails to load with BadImageFormatException.
        /// No CallingConvention or CharSet is set anywhere, so every import uses the platform
        /// default convention (stdcall on 32-bit Windows), and the native exports must match it.
        /// </summary>
        private const string DllName = "Ixritra.Client.Core.dll";
        /// <summary>
        /// Returns void, so x1, y1 and z1 are its only results. xyz is the only int argument and
        /// crosses as a 32-bit value. C# treats the three out variables as assigned once the call
        /// returns, whether or not the native side wrote them.
        /// </summary>
        [DllImport(DllName)]
        public static extern void Matrixrotation(double x, double y, double z, int xyz, double angle, out double x1, out double y1, out double z1);
        /// <summary>
        /// Takes and returns a single double and reads no other argument. If its result depends on
        /// SetCalculationAccuracy, that setting must be held inside the native library, because
        /// this class stores nothing.
        /// </summary>
        [DllImport(DllName)]
        public static extern double CalculationAccuracyFunction(double data);
        /// <summary>
        /// Has no return value and no out parameter, so any effect it has stays inside the native
        /// library and can only appear in later calls. Its argument is a 32-bit int.
        /// </summary>
        [DllImport(DllName)]
        public static extern void SetCalculationAccuracy(int calculationAccuracy);
        /// <summary>
        /// Unlike ValueDisplayAccuracy just below, significantdigits is a double here. An int count
        /// widens to it implicitly, and a fractional count is passed through unchanged.
        /// </summary>
        [DllImport(DllName)]
        public static extern double ReservedSignificantDigits(double data,double significantdigits);
        /// <summary>
        /// Same shape as ReservedSignificantDigits except that significantdigits is an int. C# will
        /// not narrow a double to int implicitly, so a caller holding a double count must cast
        /// before calling this one.
        /// </summary>
        [DllImport(DllName)]
        public static extern double ValueDisplayAccuracy(double data, int significantdigits);
        /// <summary>
        /// Takes eight doubles by value and returns nothing. Its four results, sap1, sap2, tif1 and
        /// tif2, come only through out parameters, in that order after all the inputs.
        /// </summary>
        [DllImport(DllName)]
        public static extern void Controlpoint(double z1, double z2, double mn, double bety, double da1, double da2, double an, double ap, out double sap1, out double sap2, out double tif1, out double tif2);
        /// <summary>
        /// Matches jtans slot for slot except the third argument, which is jt here and ap there.
        /// All eight are doubles, so a call aimed at the wrong one of the two still compiles and
        /// binds.
        /// </summary>
        [DllImport(DllName)]
        public static extern double Apans(double z1, double z2, double jt, double mn, double bety,double xn1,double xn2,double an);
        /// <summary>
        /// Seven doubles in, one returned. The order after z1 and z2 is an, bety, mn, hax, ap,
        /// which differs from the mn-before-bety order used by Apans and jtans.
        /// </summary>
        [DllImport(DllName)]
        public static extern double Aptoxeta(double z1, double z2, double an, double bety, double mn, double hax, double ap);
        /// <summary>
        /// Takes the single count z as a double alongside both mt and mn. ztol is the last of nine
        /// arguments, and one double comes back.
        /// </summary>
        [DllImport(DllName)]
        public static extern double Xntoda(double z, double mt, double mn, double xn, double hax, double cd, double ap, double ant, double ztol);
        /// <summary>
        /// material1 and material2 are 32-bit ints and the rest are doubles. Besides its return
        /// value it writes yalf, bp and bf after all inputs. yalf has the same name as an input of
        /// KFaans and khaans, and bp and bf match two kvans inputs.
        /// </summary>
        [DllImport(DllName)]
        public static extern double Bpfk(int material1, int material2, double fpb1, double fpb2, double ffalf1, double ffalf2, double sigHlim1, double sigHlim2, double v1, double cp, double kf, double b, double ca, out double yalf, out double bp, out double bf);
        /// <summary>
        /// Three doubles in, one returned. Innercnans has the same shape but takes d2 and d3 in the
        /// slots where this takes da and df.
        /// </summary>
        [DllImport(DllName)]
        public static extern double Cnans(double ap, double da, double df);
        /// <summary>
        /// Same three-double signature as Cnans, so either will accept the other's arguments
        /// without a compile error. Only the C# name, which doubles as the export name, tells them
        /// apart.
        /// </summary>
        [DllImport(DllName)]
        public static extern double Innercnans(double ap, double d2, double d3);
        /// <summary>
        /// The four out parameters cm, cb, cr and cp sit in the middle of the list, before the
        /// remaining inputs. Positional order therefore needs extra care, and the call also returns
        /// a double. Innercrans differs only in taking di1 and df1 in the slots where this takes
        /// di2 and df2.
        /// </summary>
        [DllImport(DllName)]
        public static extern double Crans(double z1, double z2, double bety, double mn, double an, out double cm, out double cb, out double cr, out double cp, double di2, double hfp1, double hfp2, double df2, double xs1, double xs2, double exishu, double epsilonea, double kf, double b);
        /// <summary>
        /// Identical to Crans in types and order; only the names di1 and df1 differ. Passing the
        /// other gear's di and df values therefore compiles and binds without any error.
        /// </summary>
        [DllImport(DllName)]
        public static extern double Innercrans(double z1, double z2, double bety, double mn, double an, out double cm, out double cb, out double cr, out double cp, double di1, double hfp1, double hfp2, double df1, double xs1, double xs2, double exishu, double epsilonea, double kf, double b);
        /// <summary>
        /// Writes cv1 to cv6 through out parameters and also returns a double. kvans takes cv1
        /// through cv7, and Cv17 has no out named cv7.
        /// </summary>
        [DllImport(DllName)]
        public static extern double Cv17(double epsilonea, double epsiloneb, out double cv1, out double cv2, out double cv3, out double cv4, out double cv5, out double cv6);
        /// <summary>
        /// Returns a double and writes da2Max as its last argument. innerdamaxans takes a subset of
        /// these inputs, without df2 or cn2X, and has no out parameter.
        /// </summary>
        [DllImport(DllName)]
        public static extern double Damaxans(double z1, double z2, double ap, double mn, double bety, double an, double df1, double df2, double cn1X, double cn2X, out double da2Max);
        /// <summary>
        /// The lower-case name is bound exactly as written. Changing it to match the Pascal-case
        /// neighbours would make the export lookup fail on first call.
        /// </summary>
        [DllImport(DllName)]
        public static extern double innerdamaxans(double z1, double z2, double ap, double mn, double bety, double an, double df1, double cn1X);
        /// <summary>
        /// Eight doubles, one returned, in the order z1, z2, mn, an, bety, da1, da2, ap. It uses
        /// the same set as epsiloneaans, but ap is last here and comes before da1 there.
        /// </summary>
        [DllImport(DllName)]
        public static extern double inneroverlapping(double z1, double z2, double mn, double an, double bety, double da1, double da2, double ap);
        /// <summary>
        /// Uses alfn in the slot where neighbouring imports such as epsiloneaans take an. The three
        /// dms imports share this exact eight-double signature.
        /// </summary>
        [DllImport(DllName)]
        public static extern double dmsans(double z1, double z2, double mn, double alfn, double bety, double ap, double da1, double da2);
        /// <summary>
        /// Same signature as dmsans and innerdms2ans. The compiler cannot tell when a call is
        /// routed to the wrong one of the three.
        /// </summary>
        [DllImport(DllName)]
        public static extern double innerdms1ans(double z1, double z2, double mn, double alfn, double bety, double ap, double da1, double da2);
        /// <summary>
        /// Third of the identical dms signatures: z1, z2, mn, alfn, bety, ap, da1, da2.
        /// </summary>
        [DllImport(DllName)]
        public static extern double innerdms2ans(double z1, double z2, double mn, double alfn, double bety, double ap, double da1, double da2);
        /// <summary>
        /// Single-gear inputs. wtomi and xn come before mn, da and bety, an order not shared with
        /// mtox or xtom.
        /// </summary>
        [DllImport(DllName)]
        public static extern double dpauto(double z, double an, double wtomi, double xn, double mn, double da, double bety);
        /// <summary>
        /// Pairs by name with xtowk below, but the orders differ. wktox takes an, bety, mn, wkfun,
        /// z, k, while xtowk takes xn, an, bety, z, k, mn, so an argument list cannot be reused
        /// between them unchanged.
        /// </summary>
        [DllImport(DllName)]
        public static extern double wktox(double an, double bety, double mn, double wkfun, double z, double k);
        /// <summary>
        /// mn is the last argument here but the third in wktox. z and k are doubles in both, unlike
        /// the int k written by GeometricCalculation.
        /// </summary>
        [DllImport(DllName)]
        public static extern double xtowk(double xn, double an, double bety, double z, double k, double mn);
        /// <summary>
        /// Has exactly the same parameter names as mp2xn but orders the tail mn, an, bety, while
        /// mp2xn uses bety, mn, an. All seven are doubles, so swapping the two calls still
        /// compiles.
        /// </summary>
        [DllImport(DllName)]
        public static extern double mtox(double m, double dp, double z, double mtoxi, double mn, double an, double bety);
        /// <summary>
        /// Starts with bety, an, mn and z, then takes xnfun, wtomi and dp. This is nearly the
        /// reverse of mtox's order.
        /// </summary>
        [DllImport(DllName)]
        public static extern double xtom(double bety, double an, double mn, double z, double xnfun, double wtomi, double dp);
        /// <summary>
        /// Shares its first three positions (mn, bety, an) with xtost. Only the fourth argument
        /// differs: st here, xn there.
        /// </summary>
        [DllImport(DllName)]
        public static extern double sttox(double mn, double bety, double an, double st);
        /// <summary>
        /// Mirror of sttox with xn in the fourth slot; four doubles in, one out.
        /// </summary>
        [DllImport(DllName)]
        public static extern double xtost(double mn, double bety, double an, double xn);
        /// <summary>
        /// Same eight-double signature as innerepsiloneaans, with ap before da1 and da2.
        /// </summary>
        [DllImport(DllName)]
        public static extern double epsiloneaans(double z1, double z2, double mn, double an, double bety, double ap, double da1, double da2);
        /// <summary>
        /// Identical in types and order to epsiloneaans.
        /// </summary>
        [DllImport(DllName)]
        public static extern double innerepsiloneaans(double z1, double z2, double mn, double an, double bety, double ap, double da1, double da2);
        /// <summary>
        /// Takes only mn, bety and b.
        /// </summary>
        [DllImport(DllName)]
        public static extern double epsilonebans(double mn, double bety, double b);
        /// <summary>
        /// Uses the same leading order as Aptoxeta (z1, z2, an, bety, mn, hax), with epsilone in
        /// the final slot where Aptoxeta has ap.
        /// </summary>
        [DllImport(DllName)]
        public static extern double epsilonetoap(double z1, double z2, double an, double bety, double mn, double hax, double epsilone);
        /// <summary>
        /// Returns one double and writes eta2 through its last argument.
        /// </summary>
        [DllImport(DllName)]
        public static extern double etaans(double z1, double z2, double da1, double da2, double ap, double mn, double an, double bety, out double eta2);
        /// <summary>
        /// Takes z2, z3, da2 and da3 in the slots where etaans takes z1, z2, da1 and da2, and
        /// writes yeta2 instead of eta2. The types line up exactly, so the two can be swapped
        /// without a compile error.
        /// </summary>
        [DllImport(DllName)]
        public static extern double inneretaans(double z2, double z3, double da2, double da3, double ap, double mn, double an, double bety, out double yeta2);
        /// <summary>
        /// kpp is the only int; the rest, including l and s, are doubles.
        /// </summary>
        [DllImport(DllName)]
        public static extern double fshans(double l, double s, int kpp, double dsh, double d1, double b, double cb, double ft, double ka, double kv);
        /// <summary>
        /// Same shape as hfxans; the fifth slot is da here and df there.
        /// </summary>
        [DllImport(DllName)]
        public static extern double haxans(double z, double mn, double bety, double geari, double da, double xn);
        /// <summary>
        /// Mirror of haxans with df in place of da.
        /// </summary>
        [DllImport(DllName)]
        public static extern double hfxans(double z, double mn, double bety, double geari, double df, double xn);
        /// <summary>
        /// Identical signature to jt2ans. Apans repeats the same list with jt in place of ap.
        /// </summary>
        [DllImport(DllName)]
        public static extern double jtans(double z1, double z2, double ap, double mn, double bety, double xn1, double xn2,double an);
        /// <summary>
        /// Same eight doubles, in the same order, as jtans.
        /// </summary>
        [DllImport(DllName)]
        public static extern double jt2ans(double z1, double z2, double ap, double mn, double bety, double xn1, double xn2, double an);
        /// <summary>
        /// The out parameter yeps comes first, before all inputs, so it must be the first argument
        /// in the call. Twelve input doubles follow, ending with ant, and one double is returned.
        /// </summary>
        [DllImport(DllName)]
        public static extern double KFaans(out double yeps, double ft, double ka, double kv, double kHb, double epsilonea, double epsiloneb, double cr, double fpb, double yalf, double b, double bety, double ant);
        /// <summary>
        /// Takes eleven doubles ending with b. khaacans has the same eleven in the same order and
        /// adds kHp as a twelfth.
        /// </summary>
        [DllImport(DllName)]
        public static extern double khaans(double zeps, double epsilonea, double epsiloneb, double ft, double ka, double kv, double kHb, double cr, double fpb, double yalf, double b);
        /// <summary>
        /// khaans with kHp appended after b; everything before it lines up position for position.
        /// </summary>
        [DllImport(DllName)]
        public static extern double khaacans(double zeps, double epsilonea, double epsiloneb, double ft, double ka, double kv, double kHb, double cr, double fpb, double yalf, double b,double kHp);
        /// <summary>
        /// Places the ints material1 and material2 in the middle, between doubles. After the inputs
        /// it writes fby, yb and fbx, and it also returns a double.
        /// </summary>
        [DllImport(DllName)]
        public static extern double khbans(double cr, double v1, double fsh, double fma, double ft, double ka, double kv, double b, double fb, int material1, int material2, double sigHlim1, double sigHlim2, out double fby, out double yb, out double fbx);
        /// <summary>
        /// Twelve doubles in: n, ns, cv1 to cv7, then bp, bf and bk. The cv and bp/bf names match
        /// outputs of Cv17 and Bpfk.
        /// </summary>
        [DllImport(DllName)]
        public static extern double kvans(double n, double ns, double cv1, double cv2, double cv3, double cv4, double cv5, double cv6, double cv7, double bp, double bf, double bk);
        /// <summary>
        /// Same names as mtox, but bety comes before mn and an here.
        /// </summary>
        [DllImport(DllName)]
        public static extern double mp2xn(double m, double dp, double z, double mtoxi, double bety, double mn, double an);
        /// <summary>
        /// Takes the two gears' values interleaved (da1, da2, df1, df2 and so on), then the shared
        /// values, and writes nE1 and mred. nansac inserts cs just before these outs, while nansbc
        /// keeps only the first gear's values.
        /// </summary>
        [DllImport(DllName)]
        public static extern double nans(double da1, double da2, double df1, double df2, double di1, double di2, double rou1, double rou2, double b1, double b2, double z1, double z2, double mt, double ant, double cr, double n1, out double nE1, out double mred);
        /// <summary>
        /// nans with cs inserted after n1, so nE1 and mred move one slot to the right.
        /// </summary>
        [DllImport(DllName)]
        public static extern double nansac(double da1, double da2, double df1, double df2, double di1, double di2, double rou1, double rou2, double b1, double b2, double z1, double z2, double mt, double ant, double cr, double n1, double cs, out double nE1, out double mred);
        /// <summary>
        /// Single-gear form of nans that takes only the values ending in 1. It is still followed by
        /// mt, ant, cr and n1, and it writes the same two outs.
        /// </summary>
        [DllImport(DllName)]
        public static extern double nansbc(double da1, double df1, double di1, double rou1, double z1, double mt, double ant, double cr, double n1, out double nE1, out double mred);
        /// <summary>
        /// Two doubles, kf and b, in; one returned.
        /// </summary>
        [DllImport(DllName)]
        public static extern double Nsans(double kf, double b);
        /// <summary>
        /// rootcutans2019 further down takes these same five arguments in the same order, plus rf
        /// at the end.
        /// </summary>
        [DllImport(DllName)]
        public static extern double rootcutans(double z, double mn, double bety, double an, double df);
        /// <summary>
        /// A long list in which int selectors (material, zntnl, zxnl, yntnl, yrelTlei, yxlei,
        /// yRrelTlei, each for gears 1 and 2) sit between blocks of doubles. It then writes many
        /// outs, ending with fcal. Binding is purely positional, so any insertion or reordering
        /// must match the native export exactly; the compiler checks only that each argument fits
        /// its slot's type. The selector names match the int parameters of zntans, yntans,
        /// YrelTans, YRrelTans and Yxans.
        /// </summary>
        [DllImport(DllName)]
        public static extern double shans(double z1, double z2, double ap, double bety, double mn, double an, double di1, double di2, double da1, double da2, double df1, double df2, double xn1, double xn2, double epsilonea, double epsiloneb, double b, double ka, double p, double n1, double tmax, double h, double rou1, double rou2, int material1, int material2, int zntnl1, int zntnl2, int zxnl1, int zxnl2, int yntnl1, int yntnl2, int yrelTlei1, int yrelTlei2, int yxlei1, int yxlei2, int yRrelTlei1, int yRrelTlei2, double ca, double cb, double fpb1, double fpb2, double ffalf1, double ffalf2, double fb1, double fb2, double  sigHlim1, double sigHlim2, double sigFlim1, double sigFlim2, double sigs1, double sigs2, double sig021, double sig022, double vio1, double vio2, double e1, double e2, int kpp, double l, double s, double vio40, double ra1, double ra2, double hb1, double hb2, double roufp1, double roufp2, double roup1, double roup2,out double n, out double ns, out double zb, out double zd, out double sigH0, out double kv, out double kHa, out double kHb, out double zh, out double ze, out double zeps, out double zbet, out double ft, out double sigH1, out double sigH2, out double sigHp1, out double sigHp2, out double sh1, out double znt1, out double znt2, out double zl1, out double zv1, out double zr1, out double zl2, out double zv2, out double zr2, out double zw1, out double zw2, out double zx1, out double zx2, out double kFa, out double kFb, out double yf1, out double yf2, out double ys1, out double ys2, out double ybet, out double yst, out double ynt1, out double ynt2, out double yrelT1, out double yrelT2, out double yRrelT1, out double yRrelT2, out double yx1, out double yx2, out double yb1, out double yb2, out double sigF1, out double sigF2, out double sf1, out double sf2, out double sigFp1, out double sigFp2, out double sigHst, out double sigFst1, out double sigFst2, out double sigHpst1, out double sigHpst2, out double sigFpst1, out double sigFpst2, out double sHst1, out double sHst2, out double sFst1, out double sFst2,out double fcal);
        /// <summary>
        /// Takes the three counts as doubles, inputs for both gears with int selectors, and then
        /// writes outs ending with kFa, kFb, kFp and fcal. Its inputs include rou2, fb2 and cb,
        /// which ngwshbcans omits; the two imports have the same out list.
        /// </summary>
        [DllImport(DllName)]
        public static extern double ngwshacans(double z1, double z2, double z3, double bety, double an, double mn, double ap, double da1, double da2, double b, double ka, double vio1, double vio2, double e1, double e2, double cs, double p, double n1, double df1, double df2, double di1, double di2, double rou1, double rou2, double xn1, double xn2, int material1, int material2, double fpb1, double fpb2, double ffalf1, double ffalf2, double fb1, double fb2, double sigHlim1, double sigHlim2, double ca, double cb, double q, double h, int zntnl1, int zntnl2, double ra1, double ra2, int zxnl1, int zxnl2, double hb1, double hb2, double sigFlim1, double sigFlim2, int yntnl1, int yntnl2, int yrelTlei1, int yrelTlei2, double roufp1, double roufp2, double roup1, double roup2, double sigs1, double sigs2, double sig021, double sig022, int yRrelTlei1, int yRrelTlei2, int yxlei1, int yxlei2, double tmax, double vio40,out double kv, out double kHb, out double kHa, out double kHp, out double sigmaH1, out double sigmaH2, out double zb, out double zd, out double zh, out double ze, out double zeps, out double zbet, out double ft, out double n, out double cr, out double sigmaH0, out double znt1, out double znt2, out double zl1, out double zv1, out double zr1, out double zl2, out double zv2, out double zr2, out double zx1, out double zx2, out double zw1, out double zw2, out double sh1, out double sigF1, out double sigF2, out double sf1, out double sf2, out double sigFp1, out double sigFp2, out double yst, out double ynt1, out double ynt2, out double yf1, out double yf2, out double ys1, out double ys2, out double yrelT1, out double yrelT2, out double yRrelT1, out double yRrelT2, out double yx1, out double yx2, out double ybet, out double ns, out double sigHp1, out double sigHp2, out double sigHst, out double sigFst1, out double sigFst2, out double sigHpst1, out double sigHpst2, out double sigFpst1, out double sigFpst2, out double sHst1, out double sHst2, out double sFst1, out double sFst2, out double yb1, out double yb2, out double kFa, out double kFb, out double kFp, out double fcal);
        /// <summary>
        /// Takes three fewer inputs than ngwshacans (no rou2, fb2 or cb), so later arguments sit
        /// one to three slots further left. A call copied from ngwshacans will not compile until
        /// those three are removed.
        /// </summary>
        [DllImport(DllName)]
        public static extern double ngwshbcans(double z1, double z2, double z3, double bety, double an, double mn, double ap, double da1, double da2, double b, double ka, double vio1, double vio2, double e1, double e2, double cs, double p, double n1, double df1, double df2, double di1, double di2, double rou1, double xn1, double xn2, int material1, int material2, double fpb1, double fpb2, double ffalf1, double ffalf2, double fb1, double sigHlim1, double sigHlim2, double ca, double q, double h, int zntnl1, int zntnl2, double ra1, double ra2, int zxnl1, int zxnl2, double hb1, double hb2, double sigFlim1, double sigFlim2, int yntnl1, int yntnl2, int yrelTlei1, int yrelTlei2, double roufp1, double roufp2, double roup1, double roup2, double sigs1, double sigs2, double sig021, double sig022, int yRrelTlei1, int yRrelTlei2, int yxlei1, int yxlei2, double tmax, double vio40,out double kv, out double kHb, out double kHa, out double kHp, out double sigmaH1, out double sigmaH2, out double zb, out double zd, out double zh, out double ze, out double zeps, out double zbet, out double ft, out double n, out double cr, out double sigmaH0, out double znt1, out double znt2, out double zl1, out double zv1, out double zr1, out double zl2, out double zv2, out double zr2, out double zx1, out double zx2, out double zw1, out double zw2, out double sh1, out double sigF1, out double sigF2, out double sf1, out double sf2, out double sigFp1, out double sigFp2, out double yst, out double ynt1, out double ynt2, out double yf1, out double yf2, out double ys1, out double ys2, out double yrelT1, out double yrelT2, out double yRrelT1, out double yRrelT2, out double yx1, out double yx2, out double ybet, out double ns, out double sigHp1, out double sigHp2, out double sigHst, out double sigFst1, out double sigFst2, out double sigHpst1, out double sigHpst2, out double sigFpst1, out double sigFpst2, out double sHst1, out double sHst2, out double sFst1, out double sFst2, out double yb1, out double yb2, out double kFa, out double kFb, out double kFp, out double fcal);
        /// <summary>
        /// Six doubles in, one returned. innersnaans takes the same six in the same order, then df
        /// and an out snf.
        /// </summary>
        [DllImport(DllName)]
        public static extern double snaans(double z, double mn, double bety, double an, double xn, double da);
        /// <summary>
        /// snaans's arguments followed by df and the out snf.
        /// </summary>
        [DllImport(DllName)]
        public static extern double innersnaans(double z, double mn, double bety, double an, double xn, double da, double df, out double snf);
        /// <summary>
        /// Five doubles, z through da.
        /// </summary>
        [DllImport(DllName)]
        public static extern double innergearmans(double z, double mn, double bety, double an, double da);
        /// <summary>
        /// The first parameter is named ann. The order is ann, bety, mn, z, k, wk, which is unlike
        /// wktox's an, bety, mn, wkfun, z, k.
        /// </summary>
        [DllImport(DllName)]
        public static extern double wk2xn(double ann, double bety, double mn, double z, double k, double wk);
        /// <summary>
        /// Same three-double signature as innerYBans.
        /// </summary>
        [DllImport(DllName)]
        public static extern double YBans(double da, double df, double di);
        /// <summary>
        /// Identical in types and order to YBans.
        /// </summary>
        [DllImport(DllName)]
        public static extern double innerYBans(double da, double df, double di);
        /// <summary>
        /// Takes epsiloneb and bety.
        /// </summary>
        [DllImport(DllName)]
        public static extern double Ybetans(double epsiloneb, double bety);
        /// <summary>
        /// Returns one double and writes four outs: sFn, rouF, alfFev and hFe. innerYFans drops xn
        /// and the rouF and alfFev outs, and takes hf where this takes hfp.
        /// </summary>
        [DllImport(DllName)]
        public static extern double YFans(double mn, double hfp, double an, double roufp, double xn, double bety, double ant, double z, double epsilonea, double da, double d, out double sFn, out double rouF, out double alfFev, out double hFe);
        /// <summary>
        /// Takes ten doubles and writes sFn and hFe. The slots shift relative to YFans because xn
        /// is absent between roufp and bety.
        /// </summary>
        [DllImport(DllName)]
        public static extern double innerYFans(double mn, double hf, double an, double roufp, double bety, double ant, double z, double epsilonea, double da, double d, out double sFn, out double hFe);
        /// <summary>
        /// nl is a double and yntnl an int; the same int name feeds shans and the ngwsh imports.
        /// </summary>
        [DllImport(DllName)]
        public static extern double yntans(double nl, int yntnl);
        /// <summary>
        /// yrelTlei is the only int and sits fourth, between nl and ys.
        /// </summary>
        [DllImport(DllName)]
        public static extern double YrelTans(double qs, double roup, double nl, int yrelTlei, double ys, double sigs, double sig02);
        /// <summary>
        /// Takes two int selectors, first and third, with the doubles rz and nl around them.
        /// </summary>
        [DllImport(DllName)]
        public static extern double YRrelTans(int yRrelTlei, double rz, int yrelTlei, double nl);
        /// <summary>
        /// Ends with two ints, yxlei then yrelTlei.
        /// </summary>
        [DllImport(DllName)]
        public static extern double Yxans(double mn, double nl, int yxlei, int yrelTlei);
        /// <summary>
        /// Like KFaans, the out parameter zd comes first, before atp and the gear data. The return
        /// value is the other result.
        /// </summary>
        [DllImport(DllName)]
        public static extern double ZBZDans(out double zd,double atp, double da1, double db1, double z1, double da2, double db2, double epsilonea, double z2, double epsiloneb);
        /// <summary>
        /// Four doubles in, paired per gear: vio1, vio2, e1, e2.
        /// </summary>
        [DllImport(DllName)]
        public static extern double zeans(double vio1, double vio2, double e1, double e2);
        /// <summary>
        /// Takes epsilonea and epsiloneb.
        /// </summary>
        [DllImport(DllName)]
        public static extern double zepsans(double epsilonea, double epsiloneb);
        /// <summary>
        /// Takes bety, atp and ant.
        /// </summary>
        [DllImport(DllName)]
        public static extern double zhans(double bety, double atp, double ant);
        /// <summary>
        /// Five outs come first (zv1, zr1, zl2, zv2, zr2), then the inputs with int selectors, then
        /// two more outs, zx1 and zx2, at the very end. A double is returned beside them.
        /// </summary>
        [DllImport(DllName)]
        public static extern double Zlvrans(out double zv1, out double zr1, out double zl2, out double zv2, out double zr2, double nl1, double nl2, int zntnl1, int zntnl2, double sigHlim1, double sigHlim2, double vio40, double v1, double db1, double db2, double atp, double rz1, double rz2, int zxnl1, int zxnl2, double mn, out double zx1, out double zx2);
        /// <summary>
        /// nl is a double and zntnl an int.
        /// </summary>
        [DllImport(DllName)]
        public static extern double zntans(double nl, int zntnl);
        /// <summary>
        /// jnbool is a C# bool. By default it crosses to native code as a 4-byte value, true as 1
        /// and false as 0, so the native parameter must be a 32-bit type. z1 and z2 are ints here,
        /// while many helpers above take counts as doubles. The High variant below has the same
        /// list without antinput and jnbool.
        /// </summary>
        [DllImport(DllName)]
        public static extern double ExternalCylindricalGearCenterDistanceCalculation(double antinput, bool jnbool, int z1, int z2, double an, double bety, double mn, double hax, out double ap, out double a, out double jnmint, out double b, out double xn1T, out double xn2T, out double atp);
        /// <summary>
        /// Same ints, doubles and outs as the call above, minus the leading antinput and jnbool.
        /// </summary>
        [DllImport(DllName)]
        public static extern double ExternalCylindricalGearCenterDistanceCalculationHigh(int z1, int z2, double an, double bety, double mn, double hax, out double ap, out double a, out double jnmint, out double b, out double xn1T, out double xn2T, out double atp);
        /// <summary>
        /// Returns an int and writes ra1 and ra2. The same names are doubles among
        /// ExternalCylindricalGearCalculation's inputs.
        /// </summary>
        [DllImport(DllName)]
        public static extern int RecommendedGearAccuracy(int z1, double bety, double mn, double n1, out double ra1, out double ra2);
        /// <summary>
        /// Returns nothing and writes da1, da2, df1, df2, the int k1 and k2, and wk1 and wk2
        /// through outs. These names and types match the measured inputs of GeometryChecking,
        /// ExternalCylindricalGearCalculation and CalculationResultBasicParameter, so the results
        /// can be passed straight on.
        /// </summary>
        [DllImport(DllName)]
        public static extern void GeometricCalculation(int z1, int z2, double an, double bety, double mn, double hax, double hfx, double xn1, double xn2, out double da1, out double da2, out double df1, out double df2, out int k1, out int k2, out double wk1, out double wk2);
        /// <summary>
        /// After the nominal geometry it takes an Up and a Down value for ap and for each da, df
        /// and wk. Most outs come as a nominal value followed by Max and Min, and every result is
        /// returned through out parameters. k1 and k2 are ints, matching GeometricCalculation's
        /// outputs.
        /// </summary>
        [DllImport(DllName)]
        public static extern void GeometryChecking(int z1, int z2, double an, double bety, double mn, double ap, double b, double da1, double da2, double df1, double df2, int k1, int k2, double wk1, double wk2, double apup, double apdown, double da1Up, double da1Down, double da2Up, double da2Down, double df1Up, double df1Down, double df2Up, double df2Down, double wk1Up, double wk1Down, double wk2Up, double wk2Down, out double epsilonea, out double epsiloneamax, out double epsiloneamin, out double epsiloneb, out double epsilonebmax, out double epsilonebmin, out double epsilonetol, out double epsilonetolmax, out double epsilonetolmin, out double xn1, out double xn2, out double jt, out double jtmax, out double jtmin, out double jnmint, out double st1, out double st2, out double st1Max, out double st2Max, out double st1Min, out double st2Min, out double cutans1, out double cutans2, out double cutans1Max, out double cutans2Max, out double cutans1Min, out double cutans2Min, out double sna1, out double sna2, out double sna1Max, out double sna2Max, out double sna1Min, out double sna2Min, out double ganshe1, out double ganshe2, out double ganshe1Max, out double ganshe2Max, out double ganshe1Min, out double ganshe2Min, out double eta1, out double eta2, out double eta1Max, out double eta2Max, out double eta1Min, out double eta2Min, out double cn1, out double cn2, out double cn1Max, out double cn2Max, out double cn1Min, out double cn2Min);
        /// <summary>
        /// Returns a double and writes xn1T, xn2T, xntol and atp. The names xn1T, xn2T and atp also
        /// appear as outs of the center distance imports.
        /// </summary>
        [DllImport(DllName)]
        public static extern double CalculatedModificationCoefficients(int z1, int z2, double an, double bety, double mn, double hax, double ap, double jnmint, out double xn1T, out double xn2T, out double xntol, out double atp);
        /// <summary>
        /// InnergearCalculatedSnatool has exactly this signature, including int z and the out rmax,
        /// so only the name decides which export runs.
        /// </summary>
        [DllImport(DllName)]
        public static extern double CalculatedSnatool(int z, double mn, double an, double bety, double xn, double df, out double rmax);
        /// <summary>
        /// Returns nothing; epsilonea, epsiloneb, eta1 and eta2 come only through outs.
        /// </summary>
        [DllImport(DllName)]
        public static extern void ResultEstimate(int z1, int z2, double an, double bety, double mn, double hax, double xn1, double xn2, double ap, double b, out double epsilonea, out double epsiloneb, out double eta1, out double eta2);
        /// <summary>
        /// Unlike CalculatedModificationCoefficients, it takes xn1 as an input, has no hax
        /// argument, and writes only xntol and atp.
        /// </summary>
        [DllImport(DllName)]
        public static extern double CalculatedModificationCoefficient2(int z1, int z2, double an, double bety, double mn, double ap, double xn1, double jnmint, out double xntol, out double atp);
        /// <summary>
        /// The first out, qujians, is an int; all other outs are doubles. The gear-2 material block
        /// (zntnl2 through e2) follows the gear-1 block in the same internal order, and rou1 and
        /// rou2 come last among the inputs, after both blocks.
        /// </summary>
        [DllImport(DllName)]
        public static extern void ExternalCylindricalGearCalculation(int z1, int z2, double an, double bety, double mn, double ap, double b, double da1, double da2, double df1, double df2, int k1, int k2, double wk1, double wk2, double di1, double di2, double ka, double p, double n1, double h, double fpt1, double fpt2, double ffalf1, double ffalf2, double fb1, double fb2, int kpp, double l, double s, double vio40, double ra1, double ra2, double hb1, double hb2, double roufp1, double roufp2, double tmax, int material1, int material2, int zntnl1, int zxnl1, int yntnl1, int yrelTlei1, int yxlei1, int yRrelTlei1, double sigHlim1, double sigFlim1, double sigs1, double sig021, double vio1, double e1, int zntnl2, int zxnl2, int yntnl2, int yrelTlei2, int yxlei2, int yRrelTlei2, double sigHlim2, double sigFlim2, double sigs2, double sig022, double vio2, double e2, double rou1, double rou2, out int qujians, out double sigH1, out double sigH2, out double sigHp1, out double sigHp2, out double sh1, out double sh2, out double sigF1, out double sigF2, out double sf1, out double sf2, out double sigFp1, out double sigFp2, out double sigHst, out double sigFst1, out double sigFst2, out double sigHpst1, out double sigHpst2, out double sigFpst1, out double sigFpst2, out double sHst1, out double sHst2, out double sFst1, out double sFst2, out double fcal, out double ft, out double n);

        /// <summary>
        /// Takes the same bool jnbool as the external center distance import and marshals it the
        /// same way. It adds z3 and writes the extra outs xn3T, atp2 and xntol2.
        /// </summary>
        [DllImport(DllName)]
        public static extern double NgwPlanetaryGearTrainCenterDistanceCalculation(double antinput, bool jnbool, int z1, int z2, int z3, double an, double bety, double mn, double hax, out double ap, out double a, out double jnmint, out double b, out double xn1T, out double xn2T, out double xn3T, out double atp, out double atp2, out double xntol2);
        /// <summary>
        /// Takes two separate values, jnminac and jnminbc, and writes xn1T, xn2T, xn3T, xntol,
        /// xntol2, atp and atp2.
        /// </summary>
        [DllImport(DllName)]
        public static extern double CalculatedNgwModificationCoefficients(int z1, int z2, int z3, double an, double bety, double mn, double hax, double ap, double jnminac, double jnminbc, out double xn1T, out double xn2T, out double xn3T, out double xntol, out double xntol2, out double atp, out double atp2);
        /// <summary>
        /// Unlike ResultEstimate, it also takes hfx and writes epsilonea2, yeta1 and yeta2 along
        /// with the usual epsilonea, epsiloneb, eta1 and eta2.
        /// </summary>
        [DllImport(DllName)]
        public static extern void NgwResultEstimate(int z1, int z2, int z3, double an, double bety, double mn, double hax, double hfx, double xn1, double xn2, double ap, double b, out double epsilonea, out double epsilonea2, out double epsiloneb, out double eta1, out double eta2, out double yeta1, out double yeta2);
        /// <summary>
        /// Takes ap as an input, which GeometricCalculation does not. It returns three sets of da,
        /// df, int k and wk, matching the inputs of NgwGeometryChecking and NgwCalculation.
        /// </summary>
        [DllImport(DllName)]
        public static extern void NgwGeometricCalculation(int z1, int z2, int z3, double an, double bety, double mn, double hax, double hfx, double xn1, double xn2, double xn3, double ap, out double da1, out double da2, out double da3, out double df1, out double df2, out double df3, out int k1, out int k2, out int k3, out double wk1, out double wk2, out double wk3);
        /// <summary>
        /// Besides the outer-pair results, it writes a parallel set with an i prefix (iepsilonea,
        /// ieta1, icn1 and so on), then innergearmvalue, gearassyvalue and abutvalue last. cs is a
        /// double here, as it is in NgwPlanetGearAngleCalculation.
        /// </summary>
        [DllImport(DllName)]
        public static extern void NgwGeometryChecking(int z1, int z2, int z3, double an, double bety, double mn, double ap, double b, double cs, double da1, double da2, double da3, double df1, double df2, double df3, int k1, int k2, int k3, double wk1, double wk2, double wk3, double apup, double apdown, double da1Up, double da1Down, double da2Up, double da2Down, double da3Up, double da3Down, double df1Up, double df1Down, double df2Up, double df2Down, double df3Up, double df3Down, double wk1Up, double wk1Down, double wk2Up, double wk2Down, double wk3Up, double wk3Down, out double epsilonea, out double epsiloneamax, out double epsiloneamin, out double epsiloneb, out double epsilonebmax, out double epsilonebmin, out double epsilonetol, out double epsilonetolmax, out double epsilonetolmin, out double iepsilonea, out double iepsiloneamax, out double iepsiloneamin, out double iepsiloneb, out double iepsilonebmax, out double iepsilonebmin, out double iepsilonetol, out double iepsilonetolmax, out double iepsilonetolmin, out double xn1, out double xn2, out double xn3, out double jt, out double jtmax, out double jtmin, out double jt2, out double jt2Max, out double jt2Min, out double jnmint, out double xn1max, out double xn2max, out double xn3max, out double xn1min, out double xn2min, out double xn3min, out double cutans1, out double cutans2, out double cutans1Max, out double cutans2Max, out double cutans1Min, out double cutans2Min, out double sna1, out double sna2, out double sna3, out double snc3, out double sna1Max, out double sna2Max, out double sna3Max, out double snc3Max, out double sna1Min, out double sna2Min, out double sna3Min, out double snc3Min, out double ganshe1, out double ganshe2, out double ganshe1Max, out double ganshe2Max, out double ganshe1Min, out double ganshe2Min, out double iganshe1, out double iganshe2, out double iganshe1Max, out double iganshe2Max, out double iganshe1Min, out double iganshe2Min, out double eta1, out double eta2, out double eta1Max, out double eta2Max, out double eta1Min, out double eta2Min, out double ieta1, out double ieta2, out double ieta1Max, out double ieta2Max, out double ieta1Min, out double ieta2Min, out double cn1, out double cn2, out double cn1Max, out double cn2Max, out double cn1Min, out double cn2Min, out double icn1, out double icn2, out double icn1Max, out double icn2Max, out double icn1Min, out double icn2Min, out double innergearmvalue, out double gearassyvalue, out double abutvalue);
        /// <summary>
        /// Runs the opposite way to GeometricCalculation: it takes da, df, int k and wk, and writes
        /// xn, hax, hfx, st and speedi. Its angle argument is named betyn.
        /// </summary>
        [DllImport(DllName)]
        public static extern void CalculationResultBasicParameter(int z1, int z2, double mn, double an, double betyn, double da1, double da2, double df1, double df2, int k1, int k2, double wk1, double wk2, out double xn1, out double xn2, out double hax1, out double hax2, out double hfx1, out double hfx2, out double st1, out double st2, out double speedi);
        /// <summary>
        /// Three-gear form of CalculationResultBasicParameter. Each per-gear group lists gears 1, 2
        /// and 3 in turn, and speedi is the last out.
        /// </summary>
        [DllImport(DllName)]
        public static extern void CalculationNgwResultBasicParameter(int z1, int z2, int z3, double mn, double an, double betyn, double da1, double da2, double da3, double df1, double df2, double df3, int k1, int k2, int k3, double wk1, double wk2, double wk3, out double xn1, out double xn2, out double xn3, out double hax1, out double hax2, out double hax3, out double hfx1, out double hfx2, out double hfx3, out double st1, out double st2, out double st3, out double speedi);
        /// <summary>
        /// The material blocks are not in gear order. After gear 1's sigFlim1 come sigs3, sig023,
        /// vio3 and e3, then gear 3's int selectors with sigHlim3 and sigFlim3, then sigs1, sig021,
        /// vio1 and e1, then the gear-2 block. fb and rou are given for gears 1 and 2 only. The
        /// last out, qujian, is an int, and most other outs come as Ac and Bc pairs.
        /// </summary>
        [DllImport(DllName)]
        public static extern void NgwCalculation(int z1, int z2, int z3, double an, double bety, double mn, double ap, double b, double da1, double da2, double da3, double df1, double df2, double df3, int k1, int k2, int k3, double wk1, double wk2, double wk3, double di1, double di2, double di3, double ka, double p, double n1, double h, double fpt1, double fpt2, double fpt3, double ffalf1, double ffalf2, double ffalf3, double fb1, double fb2, double vio40, double ra1, double ra2, double ra3, double hb1, double hb2, double hb3, double roufp1, double roufp2, double roufp3, double tmax, double cs, int material1, int material2, int material3, int zntnl1, int zxnl1, int yntnl1, int yrelTlei1, int yxlei1, int yRrelTlei1, double sigHlim1, double sigFlim1, double sigs3, double sig023, double vio3, double e3, int zntnl3, int zxnl3, int yntnl3, int yrelTlei3, int yxlei3, int yRrelTlei3, double sigHlim3, double sigFlim3, double sigs1, double sig021, double vio1, double e1, int zntnl2, int zxnl2, int yntnl2, int yrelTlei2, int yxlei2, int yRrelTlei2, double sigHlim2, double sigFlim2, double sigs2, double sig022, double vio2, double e2, double rou1, double rou2, out double sigmaH1Ac, out double sigmaH2Ac, out double sigmaH1Bc, out double sigmaH2Bc, out double sigHp1Ac, out double sigHp2Ac, out double sigHp1Bc, out double sigHp2Bc, out double sh1Ac, out double sh2, out double sh1Bc, out double sh4, out double sigF1Ac, out double sigF2Ac, out double sigF1Bc, out double sigF2Bc, out double sf1Ac, out double sf2Ac, out double sf1Bc, out double sf2Bc, out double sigFp1Ac, out double sigFp2Ac, out double sigFp1Bc, out double sigFp2Bc, out double sigHstac, out double sigHstbc, out double sigFst1Ac, out double sigFst2Ac, out double sigFst1Bc, out double sigFst2Bc, out double sigHpst1Ac, out double sigHpst2Ac, out double sigHpst1Bc, out double sigHpst2Bc, out double sigFpst1Ac, out double sigFpst2Ac, out double sigFpst1Bc, out double sigFpst2Bc, out double sHst1Ac, out double sHst2Ac, out double sHst1Bc, out double sHst2Bc, out double sFst1Ac, out double sFst2Ac, out double sFst1Bc, out double sFst2Bc, out double fcalac,out double ftac, out double nac, out int qujian);
        /// <summary>
        /// Same inputs as CalculatedNgwModificationCoefficients, but it writes xnac and xnbc
        /// instead of one value per count.
        /// </summary>
        [DllImport(DllName)]
        public static extern double CalculatedNgwModificationCoefficients2(int z1, int z2, int z3, double an, double bety, double mn, double hax, double ap, double jnminac, double jnminbc, out double xnac, out double xnbc, out double xntol, out double xntol2, out double atp, out double atp2);

        /// <summary>
        /// betyd is passed by ref, so the caller must assign it before the call and should read it
        /// afterwards, since the native side may change it. The Gleason and equal-pitch variants
        /// take their angle by value instead.
        /// </summary>
        [DllImport(DllName)]
        public static extern void StraightBevelGearModificationCoefficients(double hax, double hfx, double me, int z1, int z2, double eps, double jnm, ref double betyd, out double b, out double x, out double xt, out double ha1, out double ha2);
        /// <summary>
        /// Returns an int, the same type as the accuracyGrade parameter of
        /// CalculateBevelGearAccuracyParameters.
        /// </summary>
        [DllImport(DllName)]
        public static extern int RecommendedBevelGearGearAccuracy(int z1, int z2, double bety, double me, double n1, double eps, double b);
        /// <summary>
        /// Writes six doubles and then four ints: xb1, xb2, xa1 and xa2. The ha1 and ha2 inputs
        /// share names with outs of the bevel modification imports.
        /// </summary>
        [DllImport(DllName)]
        public static extern void CalculateBevelGearAccuracyParameters(int accuracyGrade, int z1, int z2, double bety, double me, double eps, double b, double ha1, double ha2, out double fpt1, out double fpt2, out double fp1, out double fp2, out double fr1,out double fr2,out int xb1,out int xb2,out int xa1, out int xa2);
        /// <summary>
        /// Takes x and xt, which share names with outs of
        /// StraightBevelGearModificationCoefficients. All results come back through outs grouped by
        /// the suffixes e, m and s; one early out is named betymd, where the Gleason checker has
        /// betyed.
        /// </summary>
        [DllImport(DllName)]
        public static extern void StraightBevelGearGeometryChecking(int z1, int z2, double eps, double me, double an, double betyd, double b, double x, double xt, double hax, double hfx, double jnm, out double mm, out double ms, out double re, out double de1, out double de2, out double dae1, out double dae2, out double ste1, out double ste2, out double betymd, out double stm1, out double stm2, out double ds1, out double ds2, out double dfs1, out double dfs2, out double betysd, out double h, out double ha1, out double ha2, out double hf1, out double hf2, out double thta1, out double thta2, out double thtaa1, out double thtaa2, out double thtaf1, out double thtaf2, out double cute1, out double cute2, out double cutm1, out double cutm2, out double cuts1, out double cuts2, out double snae1, out double snae2, out double snam1, out double snam2, out double snas1, out double snas2, out double epsiloneae, out double epsiloneam, out double epsiloneas, out double etae1, out double etae2, out double etam1, out double etam2, out double etas1, out double etas2, out double jte, out double jtm, out double jts, out double cne1, out double cne2, out double cnm1, out double cnm2, out double cns1, out double cns2, out double ganshee1, out double ganshee2, out double ganshem1, out double ganshem2, out double ganshes1, out double ganshes2);
        /// <summary>
        /// Same signature as CalculatedSnatool, int z included.
        /// </summary>
        [DllImport(DllName)]
        public static extern double InnergearCalculatedSnatool(int z, double mn, double an, double bety, double xn, double df, out double rmax);
        /// <summary>
        /// The first out, d0P, is an int, and GleasonSpiralBevelGearGeometryChecking takes an int
        /// d0P input with that name. This call's result can therefore feed that one.
        /// </summary>
        [DllImport(DllName)]
        public static extern void GleasonSpiralBevelGearModificationCoefficients(double hax, double hfx, double me, int z1, int z2, double eps, double jnm, double betyd, out int d0P, out double b, out double x, out double xt, out double ha1, out double ha2);
        /// <summary>
        /// Same inputs as the Gleason import above, but it writes n0 and w0 where that one writes
        /// xt. TwoSideBevelgearAtAns takes parameters with these names.
        /// </summary>
        [DllImport(DllName)]
        public static extern void DoubleSidedMachiningGleasonSpiralBevelGearModificationCoefficients(double hax, double hfx, double me, int z1, int z2, double eps, double jnm, double betyd, out int d0P, out double b, out double x, out double n0, out double w0, out double ha1, out double ha2);
        /// <summary>
        /// Follows the straight bevel checker's out list except for one out named betyed in place
        /// of betymd. It also takes the int d0P right after jnm.
        /// </summary>
        [DllImport(DllName)]
        public static extern void GleasonSpiralBevelGearGeometryChecking(int z1, int z2, double eps, double me, double an, double betyd, double b, double x, double xt, double hax, double hfx, double jnm, int d0P, out double mm, out double ms, out double re, out double de1, out double de2, out double dae1, out double dae2, out double ste1, out double ste2, out double betyed, out double stm1, out double stm2, out double ds1, out double ds2, out double dfs1, out double dfs2, out double betysd, out double h, out double ha1, out double ha2, out double hf1, out double hf2, out double thta1, out double thta2, out double thtaa1, out double thtaa2, out double thtaf1, out double thtaf2, out double cute1, out double cute2, out double cutm1, out double cutm2, out double cuts1, out double cuts2, out double snae1, out double snae2, out double snam1, out double snam2, out double snas1, out double snas2, out double epsiloneae, out double epsiloneam, out double epsiloneas, out double etae1, out double etae2, out double etam1, out double etam2, out double etas1, out double etas2, out double jte, out double jtm, out double jts, out double cne1, out double cne2, out double cnm1, out double cnm2, out double cns1, out double cns2, out double ganshee1, out double ganshee2, out double ganshem1, out double ganshem2, out double ganshes1, out double ganshes2);
        /// <summary>
        /// Takes its angle as bety by value and, unlike the Gleason variant, writes no d0P.
        /// </summary>
        [DllImport(DllName)]
        public static extern void EqualPitchBevelGearModificationCoefficients(double hax, double hfx, double me, int z1, int z2, double eps, double jnm, double bety, out double b, out double x, out double xt, out double ha1, out double ha2);
        /// <summary>
        /// Matches the straight bevel checker's parameters and adds pitch1 as a final out.
        /// </summary>
        [DllImport(DllName)]
        public static extern void EqualPitchBevelGearGeometryChecking(int z1, int z2, double eps, double me, double an, double betyd, double b, double x, double xt, double hax, double hfx, double jnm, out double mm, out double ms, out double re, out double de1, out double de2, out double dae1, out double dae2, out double ste1, out double ste2, out double betymd, out double stm1, out double stm2, out double ds1, out double ds2, out double dfs1, out double dfs2, out double betysd, out double h, out double ha1, out double ha2, out double hf1, out double hf2, out double thta1, out double thta2, out double thtaa1, out double thtaa2, out double thtaf1, out double thtaf2, out double cute1, out double cute2, out double cutm1, out double cutm2, out double cuts1, out double cuts2, out double snae1, out double snae2, out double snam1, out double snam2, out double snas1, out double snas2, out double epsiloneae, out double epsiloneam, out double epsiloneas, out double etae1, out double etae2, out double etam1, out double etam2, out double etas1, out double etas2, out double jte, out double jtm, out double jts, out double cne1, out double cne2, out double cnm1, out double cnm2, out double cns1, out double cns2, out double ganshee1, out double ganshee2, out double ganshem1, out double ganshem2, out double ganshes1, out double ganshes2, out double pitch1);
        /// <summary>
        /// The export name is spelled exactly as the method name and must stay that way to bind.
        /// direction and rotordirection are ints, and fr1, fr2, fx1 and fx2 come back only through
        /// outs.
        /// </summary>
        [DllImport(DllName)]
        public static extern void CalculatBevelGearForce(int z1, int z2, double me, double an, double bety, double t, double b, double eps, int direction,int rotordirection, out double fr1, out double fr2, out double fx1, out double fx2);
        /// <summary>
        /// z is an int here, as in dxtosna and ramax, while Trajectoryspot takes its count as a
        /// double.
        /// </summary>
        [DllImport(DllName)]
        public static extern double Ratodx(int z, double mn, double an, double bety, double ra, double da);
        /// <summary>
        /// Takes the same leading six arguments as Ratodx, with dx appended.
        /// </summary>
        [DllImport(DllName)]
        public static extern double dxtosna(int z, double mn, double an, double bety, double ra, double da, double dx);
        /// <summary>
        /// Takes int z and then five doubles, with xn last.
        /// </summary>
        [DllImport(DllName)]
        public static extern double ramax(int z, double mn, double an, double bety, double da, double xn);
        /// <summary>
        /// innergearStay is not used; innergear is an int. Besides returning a double it writes k
        /// as a double, whereas GeometricCalculation writes its k values as ints.
        /// </summary>
        [DllImport(DllName)]
        public static extern double MToWk(int z, int innergear, double dp, double m, double an, double bety, double mn, double da, out double k);
        /// <summary>
        /// Four doubles in: angle, ra, da, dx.
        /// </summary>
        [DllImport(DllName)]
        public static extern double Arcmiddlepoint(double angle, double ra, double da, double dx);
        /// <summary>
        /// Takes int z, and its order puts bety before an, the reverse of Ratodx.
        /// </summary>
        [DllImport(DllName)]
        public static extern double CalculateRf(int z, double mn, double bety, double an, double st, double df, double thta);
        /// <summary>
        /// z1 is a double; rf comes between dx and bety.
        /// </summary>
        [DllImport(DllName)]
        public static extern double Trajectoryspot(double z1, double mn, double an, double df, double dx, double rf, double bety);
        /// <summary>
        /// z1 and z2 are ints and ap comes last.
        /// </summary>
        [DllImport(DllName)]
        public static extern double Rotationangleans(int z1, int z2, double mn, double an, double bety, double ap);

        /// <summary>
        /// Returns a double and writes atout and sta.
        /// </summary>
        [DllImport(DllName)]
        public static extern double TwoSideBevelgearAtAns(double an, double ri, double oo, double d0, double w0, double n0, out double atout, out double sta);
        /// <summary>
        /// Returns a double and writes atp. The NGW form below returns nothing and writes two xntol
        /// and two atp values.
        /// </summary>
        [DllImport(DllName)]
        public static extern double CalculatedAlfnAndXntol(int z1, int z2, double an, double bety, double mn, double ap, out double atp);
        /// <summary>
        /// Returns nothing; xntol, xntol2, atp and atp2 come back only through outs.
        /// </summary>
        [DllImport(DllName)]
        public static extern void CalculatedNgwAlfnAndXntol(int z1, int z2, int z3, double an, double bety, double mn, double ap, out double xntol, out double xntol2, out double atp, out double atp2);
        /// <summary>
        /// Three ints, gearsty, xuanxiang and i, are interleaved with the doubles, and eps is last.
        /// </summary>
        [DllImport(DllName)]
        public static extern double BevelgearTrajectoryspot(double thta, double ri, double dx, double ha, double hf, double an, int gearsty, double rm, double bety, double d0, double snm, double rf, int xuanxiang, int i, double eps);

        /// <summary>
        /// Takes ap and writes mn; ZaWormBaseCalculation2 takes mn and writes ap. Both carry bety
        /// by ref as the last argument, so it must be set before the call and may come back
        /// changed.
        /// </summary>
        [DllImport(DllName)]
        public static extern void ZaWormBaseCalculation1(int z1, int z2, double ap, out double mn, out double mx, out double x2, out double d1, out double ax, ref double bety);
        /// <summary>
        /// Counterpart of ZaWormBaseCalculation1, with mn as the input and ap written out.
        /// </summary>
        [DllImport(DllName)]
        public static extern void ZaWormBaseCalculation2(int z1, int z2, double mn, out double ap, out double mx, out double x2, out double d1, out double ax, ref double bety);
        /// <summary>
        /// d1 is an out placed among the inputs, after x1 and before an. x2 and k2 are outs here
        /// too, and k2 is a double, unlike the int k2 of ZiWormToGear.
        /// </summary>
        [DllImport(DllName)]
        public static extern void ZaWormGeometricCalculation(int z1, int z2, double ap, double x1, out double d1, double an, double mn, double hax, double hfx, double jn0, ref double bety, out double q, out double mt, out double ax, out double d2, out double d1P, out double gama, out double gamap, out double ha1, out double hf1, out double h, out double da1, out double df1, out double sx1, out double sx1Real, out double sa1, out double sc1, out double b1, out double dp1, out double m1, out double x2, out double hf2, out double ha2, out double da2, out double df2, out double k2, out double wk2, out double st2, out double sa2, out double b2);
        /// <summary>
        /// z1 and z2 are doubles here, although the base calculations take them as ints; an int
        /// argument converts implicitly.
        /// </summary>
        [DllImport(DllName)]
        public static extern void ZaWormGeometricCheck(double z1, double z2, double mn, double an, double bety, double da1, double da2, double df1, double df2, double ap, double d1, double sx1, double x2, out double epsilonea, out double ganshe, out double cn1, out double cn2, out double jt);
        /// <summary>
        /// The lower-case w is part of the export name. The call writes vs, vsp, eta1 and eta2.
        /// </summary>
        [DllImport(DllName)]
        public static extern void ZawormEfficiencyCalculation(double n1, double d1, double d1p, double bety, out double vs, out double vsp, out double eta1, out double eta2);
        /// <summary>
        /// ap is passed by ref, so the caller's value goes in and may be replaced. GeartoZiWorm
        /// below writes ap as a plain out instead.
        /// </summary>
        [DllImport(DllName)]
        public static extern void GeartoZaWorm(double z1, double z2, double mn, double an, double bety, double x2, double df2, double da2, double jnt, ref double ap, out double d1, out double d2, out double q, out double mx, out double ax, out double hf1, out double hf2, out double ha1, out double ha2, out double h, out double da1, out double df1, out double sx1, out double sx1real, out double sa1, out double sc1, out double dp1, out double m1, out double b1, out double st2, out double sa2, out double b2);
        /// <summary>
        /// Takes worm-side values first and gear-side values after ap. All of its outs follow x2.
        /// </summary>
        [DllImport(DllName)]
        public static extern void ZaWormGearCheck(double z1, double d1, double mx, double ax, double sx1, double ha1, double hf1, double z2, double mn, double an, double bety, double ap, double da2, double df2, double x2, out double q, out double d2, out double d1P, out double gama, out double gamap, out double sa1, out double sc1, out double dp1, out double m1, out double b1, out double ha2, out double hf2, out double sa2, out double b2);
        /// <summary>
        /// style is an int that comes first in each of the three ZiWorm conversion imports.
        /// </summary>
        [DllImport(DllName)]
        public static extern double ZiWormAPandBetaToMn(int style, double ap, double bety, double z1, double z2);
        /// <summary>
        /// Takes style, mn, bety, z1 and z2 and returns one double.
        /// </summary>
        [DllImport(DllName)]
        public static extern double ZiWormMnandBetaToAP(int style, double mn, double bety, double z1, double z2);
        /// <summary>
        /// ap is an out parameter here; only style, mn, z1 and z2 are passed in.
        /// </summary>
        [DllImport(DllName)]
        public static extern double ZiWormMnandAPToBeta(int style, double mn, out double ap, double z1, double z2);
        /// <summary>
        /// Unlike its Za counterpart, ap is passed by ref rather than by value, so it is both read
        /// and possibly written. bety is ref as well.
        /// </summary>
        [DllImport(DllName)]
        public static extern void ZiWormBaseCalculation1(int z1, int z2, ref double ap, out double mn, out double mx, out double x2, out double d1, out double ax, ref double bety);
        /// <summary>
        /// Same parameter kinds as ZaWormBaseCalculation2, with mn in and ap out.
        /// </summary>
        [DllImport(DllName)]
        public static extern void ZiWormBaseCalculation2(int z1, int z2, double mn, out double ap, out double mx, out double x2, out double d1, out double ax, ref double bety);
        /// <summary>
        /// Takes x2 as an input, whereas ZaWormGeometricCalculation writes it, and ap is passed by
        /// ref. It adds gamab, db1 and pbn at the end of the outs.
        /// </summary>
        [DllImport(DllName)]
        public static extern void ZiWormGeometricCalculation(int style, int z1, int z2, ref double ap, double x1, out double d1, double an, double mn, double hax, double hfx, double jn0, ref double bety, out double q, out double mt, out double ax, out double d2, out double d1P, out double gama, out double gamap, out double ha1, out double hf1, out double h, out double da1, out double df1, out double sx1, out double sx1Real, out double sa1, out double sc1, out double b1, out double dp1, out double m1, double x2, out double hf2, out double ha2, out double da2, out double df2, out double k2, out double wk2, out double st2, out double sa2, out double b2, out double gamab, out double db1, out double pbn);
        /// <summary>
        /// Three doubles in, one returned.
        /// </summary>
        [DllImport(DllName)]
        public static extern double ZiwormPoint(double dx, double p, double db);
        /// <summary>
        /// ap is a plain out, so no ap value is passed in. The outs end with d1P, gamap, gama,
        /// gamab, db1 and pbn.
        /// </summary>
        [DllImport(DllName)]
        public static extern void GeartoZiWorm(double z1, double z2, double mn, double an, double bety, double x2, double df2, double da2, double jnt, out double ap, out double d1, out double d2, out double q, out double mx, out double ax, out double hf1, out double hf2, out double ha1, out double ha2, out double h, out double da1, out double df1, out double sx1, out double sx1real, out double sa1, out double sc1, out double dp1, out double m1, out double b1, out double st2, out double sa2, out double b2, out double d1P, out double gamap, out double gama, out double gamab, out double db1, out double pbn);

        /// <summary>
        /// Writes k2 as an int and x2 as its last out. It takes sx1real, df1 and da1 in the slots
        /// where GeartoZiWorm takes x2, df2 and da2.
        /// </summary>
        [DllImport(DllName)]
        public static extern void ZiWormToGear(double z1, double z2, double mn, double an, double bety, double sx1real, double df1, double da1, double jnt, out double ap, out double d1, out double d2, out double q, out double mx, out double ax, out double hf1, out double hf2, out double ha1, out double ha2, out double h, out double da2, out double df2, out double st2, out double sn2, out double sa1, out double sc1, out int k2, out double wk2, out double b1, out double sa2, out double b2, out double d1P, out double gamap, out double gama, out double gamab, out double db1, out double pbn, out double x2);
        /// <summary>
        /// style, z1 and z2 are ints and the remaining nine arguments are doubles.
        /// </summary>
        [DllImport(DllName)]
        public static extern double Zisnaans(int style, int z1, int z2, double mn, double an, double d1, double x2, double bety, double hax, double hfx, double ap, double jn0);
        /// <summary>
        /// Takes the same leading arguments as Zisnaans without hax and hfx, with sa1 appended
        /// after jn0.
        /// </summary>
        [DllImport(DllName)]
        public static extern double Zisnaanstohfx(int style, int z1, int z2, double mn, double an, double d1, double x2, double bety, double ap, double jn0, double sa1);
        /// <summary>
        /// accuracy is an int, as it is in the Rrp and Astr calculations.
        /// </summary>
        [DllImport(DllName)]
        public static extern double CycloidalWheelRp(double t, int accuracy);
        /// <summary>
        /// Writes its outs in the order k1Max, k2Max, k1Min, k2Min, grouped by Max and Min rather
        /// than by k1 and k2.
        /// </summary>
        [DllImport(DllName)]
        public static extern void CycloidalWheelK1K2(double zc, double zp, out double k1Max, out double k2Max, out double k1Min, out double k2Min);
        /// <summary>
        /// cn is an input here but an out of CycloidalWheelReShapeCalculate, and feicresult is an
        /// int out.
        /// </summary>
        [DllImport(DllName)]
        public static extern void CycloidalWheelShapeCalculate(double rp, double zp, double zc, double a, double rrp, double jn, double cn, out double deltarrp, out double deltarp, out double feic, out int feicresult);
        /// <summary>
        /// Writes three ints (numberofengagementteeths, m and n) and fmax.
        /// CycloidalWheelContactStressCalculation takes int m, int n and fmax, so these outputs can
        /// feed that call.
        /// </summary>
        [DllImport(DllName)]
        public static extern void CycloidalWheelFmaxCalculation(double tp, double astr, double zp, double zc, double rp, double u, double e, double rrp, double b, double dsp, double deltarrp, double deltarp, out int numberofengagementteeths, out int m, out int n, out double fmax);
        /// <summary>
        /// m and n are ints in the third and fourth slots, and fmax follows them.
        /// </summary>
        [DllImport(DllName)]
        public static extern double CycloidalWheelContactStressCalculation(double e, double b, int m, int n, double fmax, double u, double rp, double rrp, double zp, double astr, double dsp, double deltarrp, double deltarp);
        /// <summary>
        /// Returns a double and writes sigmamin. CorrectCycloidalWheelRrpCalculation has the
        /// identical signature, and astr is an input here.
        /// </summary>
        [DllImport(DllName)]
        public static extern double CycloidalWheelRrpCalculation(double dspcoefficient, double astr, double zp, double zc, double rp, double jn, double cn, double uw, double e, double bc, double dsp, double tp, int accuracy, double sigmafp, double sigmahp, out double sigmamin);
        /// <summary>
        /// Takes the same list as the Rrp calculation with astr removed, so each later argument
        /// sits one slot further left.
        /// </summary>
        [DllImport(DllName)]
        public static extern double CycloidalWheelAstrCalculation(double dspcoefficient, double zp, double zc, double rp, double jn, double cn, double uw, double e, double bc, double dsp, double tp, int accuracy, double sigmafp, double sigmahp, out double sigmamin);
        /// <summary>
        /// Starts with two ints, blank and gearsty, and xuanxiang is an int further on. h is
        /// written as the last argument.
        /// </summary>
        [DllImport(DllName)]
        public static extern double BevelgearGuanlunTrajectoryspot(int blank, int gearsty, double an, double snm, double rm, double bety, double thta, double di, double dx, double rx, double d0, int xuanxiang, double eps, out double h);
        /// <summary>
        /// The out angle2 sits in the middle, after xuanxiang and before rf, df, re and drf.
        /// </summary>
        [DllImport(DllName)]
        public static extern double BevelgearSphericalInvoluteTrajectoryspot(int gearsty, double eps, double rm, double dx, double ri, double thta, double an, double sn, double bety, double d0, int xuanxiang, out double angle2, double rf, double df, double re, double drf);
        /// <summary>
        /// Takes gearsty and xuanxiang as ints and returns one double.
        /// </summary>
        [DllImport(DllName)]
        public static extern double BevelgearSphericalInvoluteTangentSpot(double rf, double ri, double thta, double df, double re, int gearsty, double eps, double rm, double bety, double d0, int xuanxiang, double an, double sn);
        /// <summary>
        /// cn is an out here, placed before deltarrp and deltarp, which are still inputs.
        /// feicresult, an int, is the last out.
        /// </summary>
        [DllImport(DllName)]
        public static extern void CycloidalWheelReShapeCalculate(double jn, double rp, double zp, double zc, double atr, double rrp, out double cn, double deltarrp, double deltarp, out double feic, out double cumulativeerror, out double averageerror, out double maxerror, out double standarddeviation, out double phiB, out double phiC, out int feicresult);
        /// <summary>
        /// k is an int in first place; the rest are doubles.
        /// </summary>
        [DllImport(DllName)]
        public static extern double CycloidalWheelWk(int k, double zp, double k1, double rp, double rrp, double deltarp, double deltarrp, double atr);
        /// <summary>
        /// Writes k and numberofengagementteeths as ints among mostly double outs.
        /// </summary>
        [DllImport(DllName)]
        public static extern void CycloidalWheelGeometricParameter(double tin, double zp, double zc, double atr, double rp, double rrp, double deltarp, double deltarrp, double u, double e, double bc, double dsp, out double k1, out double k2, out double pn, out double rpprime, out double rcprime, out double rac, out double rfc, out double rc, out int k, out double wk, out double k1max, out double k1min, out double k2max, out double k2min, out double phirou0, out double rou0min, out double tout, out int numberofengagementteeths, out double fmax, out double sigmahmax, out double sigmaf, out double thetaofpin);
        /// <summary>
        /// Writes xc, xc1, yc and errorvalue.
        /// </summary>
        [DllImport(DllName)]
        public static extern void CycloidalWheelShapeCoordinatePoint(double xc0, double yc0, double rp, double deltarp, double rrp, double deltarrp, double atr, double zp, double phi, double zc, double delta, out double xc, out double xc1, out double yc, out double errorvalue);
        /// <summary>
        /// Takes the int i first, then the same inputs as CycloidalWheelFmaxCalculation in the same
        /// order.
        /// </summary>
        [DllImport(DllName)]
        public static extern void CycloidalWheelFCalculation(int i, double tp, double astr, double zp, double zc, double rp, double u, double e, double rrp, double b, double dsp, double deltarrp, double deltarp, out double faii, out double sigmai, out double deltafaii, out double fi);
        /// <summary>
        /// Writes zw as an int along with d1, bigdw, deltadw, dw, drw and dsw.
        /// CycloidalWheelQmaxCalculation takes bigdw, zw, drw, dsw and deltadw.
        /// </summary>
        [DllImport(DllName)]
        public static extern void CycloidalWheelWStructureParameterCalculation(double dswcoefficient, double tp, double u, double e, double bc, double sigmawp, double rp, double rfc, double atr, out int zw, out double d1, out double bigdw, out double deltadw, out double dw, out double drw, out double dsw);
        /// <summary>
        /// zw is an int here, and three int outs precede qmax.
        /// </summary>
        [DllImport(DllName)]
        public static extern void CycloidalWheelQmaxCalculation(double tp, double bigdw, int zw, double drw, double u, double e, double bc, double atr, double dsw, double deltadw, out int numberofengagementteeths, out int m, out int n, out double qmax);
        /// <summary>
        /// Takes d1 and dw in addition to the Qmax inputs and writes delta1, delta2 and sigmaw.
        /// </summary>
        [DllImport(DllName)]
        public static extern void CycloidalWheelWStructureGeometricParameter(double tp, double d1, double dw, double bigdw, int zw, double drw, double u, double e, double bc, double atr, double dsw, double deltadw, out int numberofengagementteeths, out int m, out int n, out double qmax, out double delta1, out double delta2, out double sigmaw);
        /// <summary>
        /// zw is a double here, although Qmax and the parameter calculation use an int zw; an int
        /// argument converts implicitly.
        /// </summary>
        [DllImport(DllName)]
        public static extern void CycloidalWheelQCalculation(int i, double zw, double u, double e, double qmax, double drw, double bigdw, double bc, double atr, double dsw, double deltadw, out double alphai, out double deltawi, out double sigmai, out double qi);
        /// <summary>
        /// Writes only xc and yc.
        /// </summary>
        [DllImport(DllName)]
        public static extern void CycloidalWheelShapePointValue(double rp, double deltarp, double rrp, double deltarrp, double a, double zp, double phi, double zc, double delta, out double xc, out double yc);
        /// <summary>
        /// Same signature as CycloidalWheelRrpCalculation.
        /// </summary>
        [DllImport(DllName)]
        public static extern double CorrectCycloidalWheelRrpCalculation(double dspcoefficient, double astr, double zp, double zc, double rp, double jn, double cn, double uw, double e, double bc, double dsp, double tp, int accuracy, double sigmafp, double sigmahp, out double sigmamin);
        /// <summary>
        /// Takes deltadw and d1 as inputs and writes bigdw, dw, drw, dsw and the int zw. The
        /// parameter calculation above writes d1 and deltadw instead of taking them.
        /// </summary>
        [DllImport(DllName)]
        public static extern double CycloidalWheelWStructurePinStress(double dswcoefficient, double tp, double uw, double e, double bc, double sigmawp, double rp, double rfc, double atr, double deltadw, double d1, out double bigdw, out double dw, out double drw, out double dsw, out int zw);
        /// <summary>
        /// Six doubles in, one returned.
        /// </summary>
        [DllImport(DllName)]
        public static extern double CycloidalWheelCalculationCnByJn(double jn, double rp, double zp, double zc, double atr, double rrp);
        /// <summary>
        /// Six doubles, ending with df and rf.
        /// </summary>
        [DllImport(DllName)]
        public static extern double InvoluteGearStartCircle(double z, double mn, double bety, double an, double df, double rf);
        /// <summary>
        /// All inputs are doubles, and every result comes back only through outs.
        /// </summary>
        [DllImport(DllName)]
        public static extern void InvoluteSplineStrengthCalculation(double z, double an, double mn, double bety, double b, double da1, double df1, double da2, double t, double k1, double k2, double k3, double k4, double sigma02, double rf1, double xn1, double sigmab, double sigmahp1, double sigmahp2, double mb, out double sigmah, out double hw, out double w, out double ft, out double sigmahp, out double sh, out double sigmaf, out double sigmafp, out double sf, out double taufmax, out double taufp, out double stau, out double sh1, out double sh2, out double sigmav, out double sigmavp, out double sv);
        /// <summary>
        /// Five doubles in, one returned.
        /// </summary>
        [DllImport(DllName)]
        public static extern double CylindricalGearTrajectoryspot2019(double z, double mn, double an, double dx, double bety);
        /// <summary>
        /// z is an int; rf comes before df.
        /// </summary>
        [DllImport(DllName)]
        public static extern double Rftodx(int z, double mn, double an, double bety, double rf, double df);
        /// <summary>
        /// ectation is the only int; the other inputs are doubles.
        /// </summary>
        [DllImport(DllName)]
        public static extern void InvoluteSplineCoefficientCalculation(double z, double mn, double an, double bety, int ectation, double jtexpectation, double c1expectation, double c2expectation, out double x1,out double x2, out double hax1, out double hax2, out double hfx1, out double hfx2, out double rfx1, out double rfx2);
        /// <summary>
        /// Writes interference1 and interference2.
        /// </summary>
        [DllImport(DllName)]
        public static extern void InvoluteSplineInvoluteInterference(double z, double mn, double bety, double an, double da1, double df1, double da2, double df2, double rf1, double rf2, out double interference1, out double interference2);
        /// <summary>
        /// rootcutans with rf appended as a sixth argument.
        /// </summary>
        [DllImport(DllName)]
        public static extern double rootcutans2019(double z, double mn, double bety, double an, double df, double rf);
        /// <summary>
        /// cs goes in as a double and cs1 comes back as an int.
        /// </summary>
        [DllImport(DllName)]
        public static extern void NgwPlanetGearAngleCalculation(double za, double zb, double cs, out int cs1, out double angle1, out double angle2);

        /// <summary>
        /// Returns a double and writes sxa.
        /// </summary>
        [DllImport(DllName)]
        public static extern double BevelgearSphericalInvoluteSxCalculation(double dx, double ri, double thta, double at, double sn, out double sxa);
        /// <summary>
        /// The three counts come last, in the order za, zc, zb, and all are doubles. Passing them
        /// in a, b, c order would bind zb's value to zc without any error.
        /// </summary>
        [DllImport(DllName)]
        public static extern double NGWBacklashCalculation(double mn, double an, double bety, double xn1, double xn2, double xn3, double ap, double za, double zc, double zb);
    }

}
