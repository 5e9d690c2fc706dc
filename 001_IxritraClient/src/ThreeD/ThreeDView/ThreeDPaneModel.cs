/*
 * Builds, shows, animates and exports 3D gear models inside a WPF pane that hosts a Windows Forms
 * 3D render window. OpenParameters stores a parameter set and, on a background task, hands it to
 * the builder for its gear type. Setting GearParameters also decides which export commands are
 * enabled. The export methods dispatch on the same parameter type and on module availability,
 * while the fields hold the shapes, scene nodes, pitch diameters and angles that the animation
 * ticks read. A stopwatch and the last animation angle carry motion from one tick to the next, so
 * animation continues from where it was left.
 */
using AnyCAD.Platform;
using AnyCAD.Presentation;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Models;
using MessageBox = Ixritra.Client.Global.Controls.ModalMessageBox;
using Ixritra.Shared.NetStandard.Enumerations;
using Ookii.Dialogs.Wpf;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Gui.Mvvm;
using System;
using System.Diagnostics;
using System.IO;
using Path = System.IO.Path;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Ixritra.Client.Global.Controls;

namespace Ixritra.Client.ThreeD.ThreeDView
{
    [Obfuscation]
    public sealed partial class ThreeDPaneModel : PaneModel<NoNeedParameters>
    {
        /// <summary>
        /// Backs AnimationFrameRate, kept within 1 to 60 by the setter.
        /// </summary>
        private double _animationFrameRate;
        /// <summary>
        /// Backs AnimationSpeed, kept within 1 to 90; the render tick multiplies it by elapsed
        /// seconds, so it is an angle per second.
        /// </summary>
        private double _animationSpeed;
        /// <summary>
        /// Shaft angle of the bevel pair in radians; BevelGear_RenderTick converts it back to
        /// degrees for the tilt.
        /// </summary>
        private double _ap;
        private bool _bevelGearAnimationSubscribed;
        private bool _wormWithHelicalGearAnimationSubscribed;
        private string _busyContent;
        private bool _canExportEndFaceToothDxfFile;
        /// <summary>
        /// Pitch diameters of the first and second gear; the bevel tick uses only their ratio _d1 /
        /// _d2 to turn the second gear.
        /// </summary>
        private double _d1;
        private double _d2;
        private double _d3;
        private double[] _palnetgearangles;
        private bool _externalCylindricalGearAnimationSubscribed;
        private TopoShape _gearshape1;
        private TopoShape _gearshape2;
        private TopoShape _gearshape3;
        private TopoShape _gearshapeans1;
        private bool _isBusy;
        private SceneNode _mObject1;
        private SceneNode _mObject2;
        private SceneNode _mObject3;
        private SceneNode _mObject4;
        private SceneNode _mObject5;
        private SceneNode _mObject6;
        private SceneNode _mObject7;
        private SceneNode _mObject8;
        private SceneNode _mObject9;
        private bool _ngwPlanetaryGearTrainAnimationSubscribed;
        private bool _oneToothDifferenceCycloidalGearAnimationSubscribed;
        private IParameters _parameters;
        private bool _rackAnimationBool;
        private TopoShape _ringshape3;
        private TopoShape _teethshape1;
        private TopoShape _teethshape2;
        private TopoShape _teethshape3;
        /// <summary>
        /// Angle reached at the end of the previous tick; each tick adds to it rather than starting
        /// over, so motion is continuous.
        /// </summary>
        private double _lastAnimationAngle;
        private bool _canExportSingleToothStepFile;
        /// <summary>
        /// Timer restarted on every tick, so Elapsed is always the time since the last tick.
        /// </summary>
        private readonly Stopwatch _stopWatch = new Stopwatch();
        private readonly TopoShapeGroup _planetGearGroup = new TopoShapeGroup();
        /// <summary>
        /// Sign multiplier for both rotation angles in the bevel tick; starts at 1.
        /// </summary>
        private int _rotationofdirection = 1;

        public ThreeDPaneModel()
            : base(new NoNeedParameters())
        {
            // Every ShowGeometry call pre-increments this, so the first shape shown gets id 101
            // and each later shape a new id.
            ShapeId = 100;
            RenderView = new RenderWindow3d();
            // Wraps the Windows Forms render window so a WPF view can bind to Host and display it.
            Host = new WindowsFormsHost { Child = RenderView };
            // Must run after RenderView exists, because the setter writes
            // RenderView.RenderTimer.Interval.
            AnimationFrameRate = 30;
            AnimationSpeed = 5;
        }

        #region 属性

        public static double MaxAnimationFrameRate
        {
            get { return 60; }
        }

        public static double MaxAnimationSpeed
        {
            get { return 90; }
        }

        public static double MinAnimationFrameRate
        {
            get { return 1; }
        }

        public static double MinAnimationSpeed
        {
            get { return 1; }
        }

        /// <summary>
        /// Clamped to MinAnimationFrameRate..MaxAnimationFrameRate before use, so the interval
        /// division below never sees zero or a negative value.
        /// </summary>
        public double AnimationFrameRate
        {
            get { return _animationFrameRate; }
            set
            {
                if (value < MinAnimationFrameRate) value = MinAnimationFrameRate;
                if (value > MaxAnimationFrameRate) value = MaxAnimationFrameRate;
                _animationFrameRate = value;
                // Converts frames per second to a timer interval in whole milliseconds: 30 gives
                // (int)(1000 / 30) = 33 ms, 60 gives 16 ms, 1 gives 1000 ms.
                RenderView.RenderTimer.Interval = (int)(1000 / value);
                OnPropertyChanged(nameof(AnimationFrameRate));
            }
        }

        /// <summary>
        /// Clamped to 1..90; unlike the frame rate it changes no timer, the tick reads it directly.
        /// </summary>
        public double AnimationSpeed
        {
            get { return _animationSpeed; }
            set
            {
                if (value < MinAnimationSpeed) value = MinAnimationSpeed;
                if (value > MaxAnimationSpeed) value = MaxAnimationSpeed;
                _animationSpeed = value;
                OnPropertyChanged(nameof(AnimationSpeed));
            }
        }

        public string BusyContent
        {
            get { return _busyContent; }
            set
            {
                _busyContent = value;
                OnPropertyChanged(nameof(BusyContent));
            }
        }

        public bool CanExportEndFaceToothDxfFile
        {
            get { return _canExportEndFaceToothDxfFile; }
            set
            {
                _canExportEndFaceToothDxfFile = value;
                OnPropertyChanged(nameof(CanExportEndFaceToothDxfFile));
            }
        }

        public bool CanExportSingleToothStepFile
        {
            get { return _canExportSingleToothStepFile; }
            set
            {
                _canExportSingleToothStepFile = value;
                OnPropertyChanged(nameof(CanExportSingleToothStepFile));
            }
        }

        public WindowsFormsHost Host { get; }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        /// <summary>
        /// Setting this raises change notification and recomputes both export flags from the new
        /// type.
        /// </summary>
        public IParameters GearParameters
        {
            get { return _parameters; }
            set
            {
                _parameters = value;
                OnPropertyChanged(nameof(GearParameters));

                // True only for the five listed parameter types; any other type, or null, disables
                // the DXF export.
                CanExportEndFaceToothDxfFile =
                    GearParameters is SingleCylindricalGearParameters ||
                    GearParameters is ExternalCylindricalGearParameters ||
                    GearParameters is NgwPlanetaryGearTrainParameters ||
                    GearParameters is OneToothDifferenceCycloidalGearParameters ||
                    GearParameters is InvoluteSplineParameters;
                // True for every type except the four listed, so it is also true when
                // GearParameters is null.
                CanExportSingleToothStepFile=
                    !(GearParameters is ZaWormWithHelicalGearParameters) &&
                    !(GearParameters is ZiWormWithHelicalGearParameters) &&
                    !(GearParameters is OneToothDifferenceCycloidalGearParameters)&&
                    !(GearParameters is InvoluteSplineParameters);
            }
        }

        private RenderWindow3d RenderView { get; }

        private int ShapeId { get; set; }

        #endregion

        #region 方法

        /// <summary>
        /// Builds two bevel gears, places the first at the shaft angle eps and the second turned
        /// 180 degrees about Z, shows them, and writes both as one STEP file to the temp folder.
        /// </summary>
        public void BevelGearsTwoSide3D(double n01, double w01, double fei1, double q01, double n02, double w02,
            double fei2, double q02, int z1, int z2, double me, double an, double thta1, double thta2, double b,
            double ha1, double ha2,
            double hf1, double hf2, double thtaa1, double thtaa2, double thtaf1, double thtaf2, double d01, double d02,
            double rf1, double rf2, double eps, int direction1, int direction2)
        {
            // Ends a running rack animation before the scene is cleared and rebuilt.
            Animation_Stop_Auto();
            RenderView.ClearScene();
            TopoShapeGroup gearGroup1;
            TopoShapeGroup teethGroup1;
            var gearShape1 = BevelGearTwoSide3D(z1, me, an, n01, w01, fei1, q01,
                thta1, b, ha1, hf1, thtaa1, thtaf1, d01, rf1, direction1, out teethGroup1, out gearGroup1);

            TopoShapeGroup gearGroup2;
            TopoShapeGroup teethGroup2;
            var gearShape2 = BevelGearTwoSide3D(z2, me, an, n02, w02, fei2, q02,
                thta2, b, ha2, hf2, thtaa2, thtaf2, d02, rf2, direction2, out teethGroup2, out gearGroup2);

            var ooX = new Vector3(1, 0, 0);
            var ooZ = new Vector3(0, 0, 1);
            var ooO = new Vector3(0, 0, 0);
            var builder = new MatrixBuilder();
            //以装配中心线为轴线，旋转至满足齿轮轴线的夹角
            var transform1 = builder.MakeRotation(-eps, ooX, ooO);
            //坐标系旋转180
            var transform2 = builder.MakeRotation(180, ooZ, ooO);

            // Keeps the first gear before its shaft-angle rotation is applied.
            _gearshapeans1 = gearShape1;

            var trans1 = GlobalInstance.BrepTools.Transform(gearShape1, transform1);
            var trans2 = GlobalInstance.BrepTools.Transform(gearShape2, transform2);

            //注意：以下计算适用于渐开线齿形，其它齿形应修改相应的计算公式
            double d = z1*me;
            // Math.Sin needs radians, while thta1 arrives in degrees.
            double thta1Rad = thta1*Math.PI/180;

            //分度圆齿距
            double p = (0.5*d/Math.Sin(thta1Rad) - 0.5*b)*Math.Sin(thta1Rad)*2/z1;
            //两轮的分度圆直径
            _d1 = p*z1;
            // Both diameters use the same p, so _d1 / _d2 always equals z1 / z2, the ratio the
            // render tick uses.
            _d2 = p*z2;

            _gearshape1 = trans1;
            _gearshape2 = trans2;

            _teethshape1 = GlobalInstance.BrepTools.MakeCompound(teethGroup1);
            _teethshape2 = GlobalInstance.BrepTools.MakeCompound(teethGroup2);

            // Teeth compounds get the same transforms as their gears so they stay aligned with
            // them.
            _teethshape1 = GlobalInstance.BrepTools.Transform(_teethshape1, transform1);
            _teethshape2 = GlobalInstance.BrepTools.Transform(_teethshape2, transform2);

            // Stored in radians; the tick converts it back to degrees before building the tilt.
            _ap = eps*Math.PI/180;

            this.RenderView.ShowGeometry(_gearshape1, ++ShapeId);
            this.RenderView.ShowGeometry(_gearshape2, ++ShapeId);
            this.RenderView.Renderer.ShowWorkingGrid(false);
            this.RenderView.RequestDraw();
            this.RenderView.FitAll();

            var gearGroup3 = new TopoShapeGroup();
            gearGroup3.Add(_gearshape1);
            gearGroup3.Add(_gearshape2);
            TopoShape comshape2 = GlobalInstance.BrepTools.MakeCompound(gearGroup3);
            // Writes the combined pair to a fixed temp file name, replacing any earlier file of
            // that name.
            WriteStepFile(comshape2, Path.Combine(Path.GetTempPath(), "mystp.stp"));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only on explicit disposal are animation handlers detached.
                UnsubscribeAllAnimation();
            }

            base.Dispose(disposing);
        }

        public void ExportCompleteGearStepFile()
        {
            // Each branch needs both the matching parameter type and its module available; if the
            // module is missing, the later checks fail as well and the error message is shown.
            if (GearParameters is SingleCylindricalGearParameters && ConnectionStates.IsModuleAvailable(ModuleNames.SingleCylindricalGear))
                ExportSingleCylindricalGearCompleteGearStepFile();
            else if (GearParameters is ExternalCylindricalGearParameters && 
                     ConnectionStates.IsModuleAvailable(ModuleNames.ExternalCylindricalGear)) 
                ExportExternalCylindricalGearCompleteGearStepFile();
            else if (GearParameters is NgwPlanetaryGearTrainParameters && 
                     ConnectionStates.IsModuleAvailable(ModuleNames.NgwPlanetaryGearTrain))
                ExportNgwPlanetaryGearTrainCompleteGearStepFile();
            else if (GearParameters is StraightBevelGearParameters &&
                     ConnectionStates.IsModuleAvailable(ModuleNames.StraightBevelGear))
                ExportStraightBevelGearCompleteGearStepFile();
            else if (GearParameters is HelicalBevelGearParameters &&
                     ConnectionStates.IsModuleAvailable(ModuleNames.HelicalBevelGear))
                ExportHelicalBevelGearCompleteGearStepFile();
            else if (GearParameters is GleasonSpiralBevelGearParameters &&
                     ConnectionStates.IsModuleAvailable(ModuleNames.GleasonSpiralBevelGear))
                ExportGleasonSpiralBevelGearCompleteGearStepFile();
            else if (GearParameters is EqualPitchBevelGearParameters &&
                     ConnectionStates.IsModuleAvailable(ModuleNames.EqualPitchBevelGear))
                ExportEqualPitchBevelGearCompleteGearStepFile();
            else if (GearParameters is ZaWormWithHelicalGearParameters &&
                     ConnectionStates.IsModuleAvailable(ModuleNames.ZaWormWithHelicalBevelGear))
                ExportZaWormWithHelicalGearCompleteGearStepFile();
            else if (GearParameters is ZiWormWithHelicalGearParameters &&
                     ConnectionStates.IsModuleAvailable(ModuleNames.ZiWormWithHelicalBevelGear))
                ExportZiWormWithHelicalGearCompleteGearStepFile();
            else if (GearParameters is OneToothDifferenceCycloidalGearParameters &&
                     ConnectionStates.IsModuleAvailable(ModuleNames.OneToothDifferenceCycloidalGear))
                ExportOneToothDifferenceCycloidalGearCompleteGearStepFile();
            else if (GearParameters is InvoluteSplineParameters &&
                     ConnectionStates.IsModuleAvailable(ModuleNames.InvoluteSpline))
                ExportInvoluteSplineCompleteGearStepFile();
            else
                MessageBox.Show("没有可以导出的齿轮模型.",MessageLevels.Error);
        }

        /// <summary>
        /// Single-gear types ask for one file path; pairs and trains ask for a folder and build a
        /// default file name per gear there. Cancelling a dialog exports nothing.
        /// </summary>
        public void ExportEndFaceToothDxfFile()
        {
            if (GearParameters is SingleCylindricalGearParameters &&
                ConnectionStates.IsModuleAvailable(ModuleNames.SingleCylindricalGear))
            {
                var sfd = new Microsoft.Win32.SaveFileDialog
                {
                    Filter = ConstantValues.DxfFileFilter,
                    FileName = Methods.GenerateDefaultFileName("SingleCylindricalGear EndFaceTooth", "dxf")
                };
                if (sfd.ShowDialog() == true)
                {
                    var path = sfd.FileName;
                    ExportSingleCylindricalGearEndFaceToothDxfFile(path);
                    // Opens the folder of the saved file so the user can find it.
                    Methods.OpenContainingFolder(path);
                }
            }
            else if (GearParameters is ExternalCylindricalGearParameters &&
                     ConnectionStates.IsModuleAvailable(ModuleNames.ExternalCylindricalGear)) {
                var dialog = new VistaFolderBrowserDialog
                {
                    UseDescriptionForTitle = true,
                    Description = "请选择一个文件夹保存主动轮和被动轮的端面齿形DXF文件"
                };
                if (dialog.ShowDialog() == true)
                {
                    var path1 = Path.Combine(
                        dialog.SelectedPath,
                        Methods.GenerateDefaultFileName("ExternalCylindricalGearParameter EndFaceToothOfDrivingGear"
                            ,"dxf"));
                    var path2 = Path.Combine(
                        dialog.SelectedPath,
                        Methods.GenerateDefaultFileName("ExternalCylindricalGearParameter EndFaceToothOfDrivenGear", "dxf"));
                    ExportExternalCylindricalGearEndFaceToothDxfFile(path1,path2);
                    // Only the first path's folder is opened; both files share it.
                    Methods.OpenContainingFolder(path1);
                }
            }
            else if (GearParameters is NgwPlanetaryGearTrainParameters &&
                     ConnectionStates.IsModuleAvailable(ModuleNames.NgwPlanetaryGearTrain)) {
                var dialog = new VistaFolderBrowserDialog
                {
                    UseDescriptionForTitle = true,
                    Description = "请选择一个文件夹保存太阳轮, 行星轮和内齿圈的端面齿形DXF文件"
                };
                if (dialog.ShowDialog() == true)
                {
                    var path1 = Path.Combine(
                        dialog.SelectedPath,
                        Methods.GenerateDefaultFileName("NgwPlanetaryGearTrain EndFaceToothOfSunGear", "dxf"));
                    var path2 = Path.Combine(
                        dialog.SelectedPath,
                        Methods.GenerateDefaultFileName("NgwPlanetaryGearTrain EndFaceToothOfPlanetGear", "dxf"));
                    var path3 = Path.Combine(
                        dialog.SelectedPath,
                        Methods.GenerateDefaultFileName("NgwPlanetaryGearTrain EndFaceToothOfInnerGear", "dxf"));
                    ExportNgwPlanetaryGearTrainEndFaceToothDxfFile(path1,path2,path3);
                    // All three files are in the chosen folder, so opening the first one's folder
                    // shows them all.
                    Methods.OpenContainingFolder(path1);
                }
            }
            else if (GearParameters is OneToothDifferenceCycloidalGearParameters &&
                     ConnectionStates.IsModuleAvailable(ModuleNames.OneToothDifferenceCycloidalGear)) {
                var sfd = new Microsoft.Win32.SaveFileDialog
                {
                    Filter = ConstantValues.DxfFileFilter,
                    FileName = Methods.GenerateDefaultFileName("OneToothDifferenceCycloidalGear EndFaceTooth", "dxf")
                };
                if (sfd.ShowDialog() == true)
                {
                    var path = sfd.FileName;
                    ExportOneToothDifferenceCycloidalGearEndFaceToothDxfFile(path);
                    Methods.OpenContainingFolder(path);
                }
            }
            else if (GearParameters is InvoluteSplineParameters &&
                     ConnectionStates.IsModuleAvailable(ModuleNames.InvoluteSpline)) {
                var dialog = new VistaFolderBrowserDialog
                {
                    UseDescriptionForTitle = true,
                    Description = "请选择一个文件夹保存外花键和内花键的端面齿形DXF文件"
                };
                if (dialog.ShowDialog() == true)
                {
                    var path1 = Path.Combine(
                        dialog.SelectedPath,
                        Methods.GenerateDefaultFileName("InvoluteSpline EndFaceToothOfExternalSpline", "dxf"));
                    var path2 = Path.Combine(
                        dialog.SelectedPath,
                        Methods.GenerateDefaultFileName("InvoluteSpline EndFaceToothOfInternalSpline", "dxf"));
                    ExportInvoluteSplineEndFaceToothDxfFile(path1, path2);
                    Methods.OpenContainingFolder(path1);
                }
            }
            else
            {
                MessageBox.Show("没有可以导出的齿轮模型.", MessageLevels.Error);
            }
        }

        /// <summary>
        /// Covers the cylindrical and bevel types only; any other type, or a missing module, shows
        /// the error message.
        /// </summary>
        public void ExportSingleToothStepFile()
        {
            if (GearParameters is SingleCylindricalGearParameters &&
                ConnectionStates.IsModuleAvailable(ModuleNames.SingleCylindricalGear))
                ExportSingleCylindricalGearSingleToothStepFile();
            else if (GearParameters is ExternalCylindricalGearParameters &&
                     ConnectionStates.IsModuleAvailable(ModuleNames.ExternalCylindricalGear))
                ExportExternalCylindricalGearSingleToothStepFile();
            else if (GearParameters is NgwPlanetaryGearTrainParameters &&
                     ConnectionStates.IsModuleAvailable(ModuleNames.NgwPlanetaryGearTrain))
                ExportNgwPlanetaryGearTrainSingleToothStepFile();
            else if (GearParameters is StraightBevelGearParameters &&
                     ConnectionStates.IsModuleAvailable(ModuleNames.StraightBevelGear))
                ExportStraightBevelGearSingleToothStepFile();
            else if (GearParameters is HelicalBevelGearParameters &&
                     ConnectionStates.IsModuleAvailable(ModuleNames.HelicalBevelGear))
                ExportHelicalBevelGearSingleToothStepFile();
            else if (GearParameters is GleasonSpiralBevelGearParameters &&
                     ConnectionStates.IsModuleAvailable(ModuleNames.GleasonSpiralBevelGear))
                ExportGleasonSpiralBevelGearSingleToothStepFile();
            else if (GearParameters is EqualPitchBevelGearParameters &&
                     ConnectionStates.IsModuleAvailable(ModuleNames.EqualPitchBevelGear))
                ExportEqualPitchBevelGearSingleToothStepFile();
            else
                MessageBox.Show("没有可以导出的齿轮模型.",MessageLevels.Error);
        }

        /// <summary>
        /// Prepares the view on the calling thread, builds the model on a background task, and
        /// clears the waiting state once the build finishes.
        /// </summary>
        public async void OpenParameters(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            StartWaitingForBuilding3DModel();
            // Animation is stopped and its position reset before the model is replaced, so no tick
            // runs against the old shapes.
            StopAnimation();
            ResetAnimationPosition();
            await Task.Run(() =>
            {
                // Assigned inside the task, so the change notification and the export flag updates
                // are raised from the background thread.
                GearParameters = parameters;
                // With no extra config, bevel gears are built with spherical involute off.
                var useSphericalInvolute = extraConfig?.UseSphericalInvolute ?? false;
                if (GearParameters is SingleCylindricalGearParameters singleCylindricalGearParameter) 
                    BuildSingleCylindricalGear3D(singleCylindricalGearParameter);
                else if (GearParameters is ExternalCylindricalGearParameters externalCylindricalGearParameter)
                    BuildExternalCylindricalGear3D(externalCylindricalGearParameter);
                else if (GearParameters is NgwPlanetaryGearTrainParameters ngwPlanetaryGearTrainParameter)
                    BuildNgwPlanetaryGearTrain3D(ngwPlanetaryGearTrainParameter);
                else if (GearParameters is StraightBevelGearParameters straightBevelGearParameter)
                    BuildStraightBevelGear3D(straightBevelGearParameter,useSphericalInvolute);
                else if (GearParameters is HelicalBevelGearParameters helicalBevelGearParameter)
                    BuildHelicalBevelGear3D(helicalBevelGearParameter, useSphericalInvolute);
                else if (GearParameters is GleasonSpiralBevelGearParameters gleasonSpiralBevelGearParameter)
                    BuildGleasonSpiralBevelGear3D(gleasonSpiralBevelGearParameter, useSphericalInvolute);
                else if (GearParameters is EqualPitchBevelGearParameters equalPitchBevelGearParameter)
                    BuildEqualPitchBevelGear3D(equalPitchBevelGearParameter, useSphericalInvolute);
                else if (GearParameters is ZaWormWithHelicalGearParameters zaWormWithHelicalGearParameter)
                    BuildZaWormWithHelicalGear3D(zaWormWithHelicalGearParameter);
                else if (GearParameters is ZiWormWithHelicalGearParameters ziWormWithHelicalGearParameter)
                    BuildZiWormWithHelicalGear3D(ziWormWithHelicalGearParameter);
                else if (GearParameters is OneToothDifferenceCycloidalGearParameters oneToothDifferenceCycloidalGearParameter)
                    BuildOneToothDifferenceCycloidalGear3D(oneToothDifferenceCycloidalGearParameter);
                else if (GearParameters is InvoluteSplineParameters involuteSplineParameter)
                    BuildInvoluteSpline3D(involuteSplineParameter);

            });
            // Runs after the await, back on the context that called OpenParameters.
            StopWaiting();
        }

        /// <summary>
        /// Builds a cylindrical gear and its rack, turns the gear 90 degrees about Z, shifts the
        /// rack along X, shows both, and starts the rack animation.
        /// </summary>
        public void RackGear3D(int z1, double mn, double an, double bety, int direction1, double xn1, double b1,
            double da1, double df1, double rf1,
            double ha, double hf, double st2, int direction2)
        {
            Animation_Stop_Auto();
            RenderView.ClearScene();
            // Both builders get bety in degrees; it is converted to radians only after these
            // calls.
            var gearShape1 =
                 SingleCylindricalGear3D(z1, mn, an, bety, direction1, xn1, b1, da1, df1, rf1);
            var rackShape = Rack3D(z1, mn, an, bety, ha, hf, st2, b1, direction2);

            var ooZ = new Vector3(0, 0, 1);
            var ooO = new Vector3(0, 0, 0);
            var builder = new MatrixBuilder();
            //坐标系旋转
            var transform1 = builder.MakeRotation(90, ooZ, ooO);
            //将齿条平移到理想位置
            var ceil = Math.Ceiling((double)z1 / 2);
            bety = bety * Math.PI / 180;
            // Transverse module from the normal module and helix angle; with bety = 0 it equals
            // mn.
            var mn1 = mn / Math.Cos(bety);
            _d1 = mn1 * z1;
            // Moves the rack left by ceil transverse pitches: z1 = 21, mn = 2, bety = 0 gives -11
            // * π * 2 ≈ -69.12.
            var transform2 = builder.MakeTranslate(-ceil * Math.PI * mn1, 0, 0);

            var trans1 = GlobalInstance.BrepTools.Transform(gearShape1, transform1);
            var trans2 = GlobalInstance.BrepTools.Transform(rackShape, transform2);

            _gearshape1 = trans1;
            _gearshape2 = trans2;

            RenderView.ShowGeometry(trans1, ++ShapeId);
            RenderView.ShowGeometry(trans2, ++ShapeId);
            RenderView.Renderer.ShowWorkingGrid(false);
            RenderView.RequestDraw();
            RenderView.FitAll();

            Rack_Animation();
        }

        /// <summary>
        /// Chooses one animation by parameter type, checked in this order; types with no branch,
        /// such as a single gear or a spline, get no animation.
        /// </summary>
        public void StartAnimation()
        {
            if (GearParameters is ExternalCylindricalGearParameters)
            {
                SubscribeExternalCylindricalGearAnimation();
            }
            else if (GearParameters is NgwPlanetaryGearTrainParameters)
            {
                SubscribeNgwPlanetaryGearTrainAnimation();
            }
            else if (GearParameters.IsBevelGear())
            {
                SubscribeBevelGearAnimation();
            }
            else if (GearParameters is ZaWormWithHelicalGearParameters ||
                     GearParameters is ZiWormWithHelicalGearParameters)
            {
                SubscribeWormWithHelicalGearAnimation();
            }
            else if (GearParameters is OneToothDifferenceCycloidalGearParameters)
            {
                SubscribeOneToothDifferenceCycloidalGearAnimation();
            }
        }

        public void StopAnimation()
        {
            // Detaches every animation handler whichever one is active.
            UnsubscribeAllAnimation();
        }

        #endregion

        #region []

        /// <summary>
        /// Stops the rack animation only if it is flagged as running.
        /// </summary>
        private void Animation_Stop_Auto()
        {
            if (_rackAnimationBool)
            {
                Rack_Animation_Stop();
            }
        }

        /// <summary>
        /// Each tick rotates the first gear by theta about Z and tilts it by the shaft angle, and
        /// rotates the second gear the other way, scaled by the diameter ratio.
        /// </summary>
        private void BevelGear_RenderTick()
        {
            // Adds speed times elapsed time: speed 5 and a 0.033 s tick add about 0.165 degrees.
            var theta = _lastAnimationAngle + (AnimationSpeed * _stopWatch.Elapsed.TotalSeconds);
            // With z1 = 20 and z2 = 40, theta = 10 degrees gives angle2 = -5 degrees, so the pitch
            // circles roll without slipping.
            var angle2 = -theta * _d1 / _d2;

            var ooZ = new Vector3(0, 0, 1);
            var vAngle = _ap * 180 / Math.PI;
            var ooO = new Vector3(0, 0, 0);
            var transform1 = GlobalInstance.MatrixBuilder.MakeRotation(theta * _rotationofdirection, ooZ, ooO);
            var transform2 = GlobalInstance.MatrixBuilder.MakeRotation(-vAngle, new Vector3(1, 0, 0), ooO);
            // Combines the spin and the shaft-angle tilt, so the first gear keeps its placement
            // from BevelGearsTwoSide3D while it turns.
            var t = GlobalInstance.MatrixBuilder.Multiply(transform2, transform1);
            var transform3 = GlobalInstance.MatrixBuilder.MakeRotation(angle2 * _rotationofdirection, ooZ, ooO);

            // _mObject1 and _mObject2 must be set before this tick runs.
            _mObject1.SetTransform(t);//设置变换矩阵，SceneNode新方法
            _mObject2.SetTransform(transform3);

            RenderView.RequestDraw();
            // Saves the angle and restarts the timer together, so the next tick adds only the time
            // that has passed since now.
            _lastAnimationAngle = theta;
            _stopWatch.Restart();
        }
        #endregion
    }
}
