using System;
using System.IO;
using System.Reflection;
using System.Windows.Input;
using Ixritra.Client.CommonTools.Models;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;
using Microsoft.Win32;
using NLog;

namespace Ixritra.Client.CommonTools.BevelGearForceAnalysis
{
    /// <summary>
    /// View model of the bevel gear force analysis pane. It opens with a bevel gear's parameters
    /// (the bevel panes' force analysis command, or a bevel gear file), else with the last record.
    /// </summary>
    public class BevelGearForceAnalysisPaneViewModel : PaneViewModel<BevelGearForceAnalysisPaneModel, BevelGearForceAnalysisParameters>
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public BevelGearForceAnalysisPaneViewModel() : this(null)
        {
        }

        public BevelGearForceAnalysisPaneViewModel(IParameters parameters)
        {
            var p = ToForceAnalysisParameters(parameters);
            if (p == null && File.Exists(RecordFilePath))
            {
                try
                {
                    p = JsonFileProvider.ReadFile<BevelGearForceAnalysisParameters>(RecordFilePath);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(BevelGearForceAnalysisParameters));
                }
            }

            Model = new BevelGearForceAnalysisPaneModel(p);
            CalculateCommand = new RelayCommand(Calculate);
        }

        [Obfuscation]
        public ICommand CalculateCommand { get; }

        [Obfuscation]
        public BevelGearForceAnalysisPaneModel Model { get; }

        /// <summary>
        /// Writes the record that the next pane opened without parameters starts from; a failure
        /// is only logged.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                JsonFileProvider.WriteFile(RecordFilePath, Model.Parameters);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "无法保存参数文件{0}到路径{1}", Model.Parameters, RecordFilePath);
            }

            Model.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Takes a force analysis file or a bevel gear's parameters; other types are ignored. The
        /// values are copied into the existing parameters after the user confirms.
        /// </summary>
        public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            var p = ToForceAnalysisParameters(parameters);
            if (p != null && ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Warning))
            {
                p.CopyPublicPropertiesTo(Model.Parameters);
            }
        }

        public override void SaveParametersFile()
        {
            var dlg = new SaveFileDialog
            {
                Filter = ConstantValues.ParametersFileFilter,
                FileName = Methods.GenerateDefaultParametersFileName(nameof(BevelGearForceAnalysis))
            };

            if (dlg.ShowDialog() == true)
            {
                try
                {
                    JsonFileProvider.WriteFile(dlg.FileName, Model.Parameters);
                    Methods.OpenContainingFolder(dlg.FileName);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "无法保存参数文件{0}到路径{1}", Model.Parameters, dlg.FileName);
                    ModalMessageBox.Show("无法保存参数文件, 请重试.", MessageLevels.Error);
                }
            }
        }

        /// <summary>
        /// The force analysis inputs of a bevel gear pair, or null for parameters of another kind.
        /// The mean spiral angle is the helical bevel gear's BetaM (its Beta is the angle at the
        /// outer end); the other bevel gears give it as Beta (0 for a straight one).
        /// </summary>
        private static BevelGearForceAnalysisParameters ToForceAnalysisParameters(IParameters parameters)
        {
            switch (parameters)
            {
                case BevelGearForceAnalysisParameters forceAnalysis:
                    return forceAnalysis;
                case HelicalBevelGearParameters helical:
                    return FromBevelGear(helical, helical.BetaM);
                case StraightBevelGearParameters straight:
                    return FromBevelGear(straight, straight.Beta);
                case EqualPitchBevelGearParameters equalPitch:
                    return FromBevelGear(equalPitch, equalPitch.Beta);
                case GleasonSpiralBevelGearParameters gleason when gleason is IBevelGearForceAnalysis bevelGear:
                    return FromBevelGear(bevelGear, gleason.Beta);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Reads the bevel gear's inputs only: its Fr1/Fr2 are runout tolerances, not forces, so
        /// nothing is written back to it.
        /// </summary>
        private static BevelGearForceAnalysisParameters FromBevelGear(IBevelGearForceAnalysis bevelGear, double betym)
        {
            // The category goes first: setting it resets the hand to Left for some categories.
            return new BevelGearForceAnalysisParameters
            {
                GearCategory = bevelGear.GearCategory,
                DirectionOfRotation1 = bevelGear.Direction1,
                RotationDirection1 = bevelGear.RotationDirection1,
                Z1 = bevelGear.Z1,
                Z2 = bevelGear.Z2,
                Me = bevelGear.Me,
                An = bevelGear.AlphaN,
                Betym = betym,
                B = bevelGear.B,
                Eps = bevelGear.ShaftAngle,
                T = bevelGear.T
            };
        }

        private void Calculate(object arg)
        {
            try
            {
                Model.Calculate();
            }
            catch (ArgumentException ex)
            {
                Logger.Error(ex, "锥齿轮受力计算失败.");
                ModalMessageBox.Show(ex.Message, MessageLevels.Error);
            }
        }
    }
}
