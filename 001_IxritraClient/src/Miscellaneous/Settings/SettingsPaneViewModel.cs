/*
 * Drives the settings pane. When the pane loads, it fills the model's material list from
 * MaterialsProvider. It edits application settings and materials through modal dialogs, choosing
 * the target setting by a string key. It writes settings and materials back when the pane is
 * deselected or disposed. _materialsLoaded links loading and saving, so materials are written only
 * after a complete read. Update checks and resets go through the providers, and failures are
 * logged and shown in modal message boxes.
 */
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using static Ixritra.Client.Global.Instances;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.Properties;
using Ixritra.Client.Toolkit;
using MoreLinq;
using NLog;
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Input;

namespace Ixritra.Client.Miscellaneous.Settings
{
    /// <summary>
    /// The select commands expect a string command parameter that names which setting to change.
    /// </summary>
    public class SettingsPaneViewModel : PaneViewModel<SettingsPaneModel, NoNeedParameters>
    {
        /// <summary>
        /// 日志, 用来记录错误消息
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set once the materials are read; a failed load leaves it false, so Save keeps the stored
        /// library.
        /// </summary>
        private Boolean _materialsLoaded;

        /// <summary>
        /// ??????
        /// </summary>
        [Obfuscation]
        public SettingsPaneModel Model { get; } = new SettingsPaneModel();

        /// <summary>
        /// ??????
        /// </summary>
        public SettingsPaneViewModel()
        {
            // Each command wraps a private handler, and each handler receives the binding's
            // command parameter as an Object.
            AddMaterialsCommand = new RelayCommand(AddMaterials);
            CheckUpdateCommand = new RelayCommand(CheckUpdate);
            DeleteMaterialsCommand = new RelayCommand(DeleteMaterials);
            ResetMaterialsCommand = new RelayCommand(ResetMaterials);
            SelectHardnessCommand = new RelayCommand(SelectHardness);
            SelectMaterialCommand = new RelayCommand(SelectMaterial);
            SelectStructureCoefficientCommand = new RelayCommand(SelectStructureCoefficient);
        }

        /// <summary>
        /// ??????????????IXRITRA?????????
        /// </summary>
        [Obfuscation]
        public ICommand AddMaterialsCommand { get; }

        /// <summary>
        /// ???????µ??IXRITRA??
        /// </summary>
        [Obfuscation]
        public ICommand CheckUpdateCommand { get; }

        /// <summary>
        /// ??????????????IXRITRA?????????
        /// </summary>
        [Obfuscation]
        public ICommand DeleteMaterialsCommand { get; }

        /// <summary>
        /// ????????IXRITRA??????????
        /// </summary>
        [Obfuscation]
        public ICommand ResetMaterialsCommand { get; }

        /// <summary>
        /// ?????????????
        /// </summary>
        [Obfuscation]
        public ICommand SelectHardnessCommand { get; }

        /// <summary>
        /// ?????????
        /// </summary>
        [Obfuscation]
        public ICommand SelectMaterialCommand { get; }

        /// <summary>
        /// ???????????
        /// </summary>
        [Obfuscation]
        public ICommand SelectStructureCoefficientCommand { get; }

        /// <summary>
        /// ???????
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Save runs only when disposing is true, which is the path of an explicit Dispose
            // call, not a finalizer.
            if (disposing)
            {
                Save();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// ?????????????????
        /// </summary>
        /// <param name="isSelected">
        /// ???????true, δ????false.
        /// </param>
        public override void OnIsSelectedChanged(Boolean isSelected)
        {
            // The pane saves when it loses selection. Dispose saves too, so the same edits may be
            // written more than once.
            if (!isSelected)
            {
                Save();
            }
        }

        /// <summary>
        /// ????????????????
        /// </summary>
        public override void OnLoaded()
        {
            LoadMaterials();
        }

        /// <summary>
        /// ??????????????IXRITRA?????????
        /// </summary>
        /// <param name="arg"></param>
        private void AddMaterials(Object arg)
        {
            var dialog = new AddMaterialDialog();

            // ShowDialog returns a nullable bool, and only an explicit true adds materials.
            // Cancelling or closing the dialog adds nothing.
            if (dialog.ShowDialog() == true)
            {
                // New materials go only into the model list and reach storage at the next Save.
                dialog.NewMaterials.ForEach(Model.Materials.Add);
            }
        }

        /// <summary>
        /// ???????µ??IXRITRA??
        /// </summary>
        /// <param name="e"></param>
        private async void CheckUpdate(Object e)
        {
            try
            {
                Model.CheckingUpdateIsBusy = true;
                var hasNewVersion = await HttpProvider.CheckIfNewVersionReleasedAsync(EditionManager.ApplicationEdition);
                // The busy flag is cleared before any dialog opens. The catch clears it as well,
                // because an exception skips this line.
                Model.CheckingUpdateIsBusy = false;
                
                if (hasNewVersion)
                {
                    new NewVersionDialog().ShowDialog();
                    // Returning here means the up-to-date message appears only when no new version
                    // exists.
                    return;
                }

                ModalMessageBox.Show("您当前使用的是最新版本IXRITRA!", MessageLevels.Information);
            }
            catch (Exception ex)
            {
                Model.CheckingUpdateIsBusy = false;
                Logger.Error(ex, "无法获取最新的软件版本.");
                ModalMessageBox.Show("无法检查更新, 请检查您的网络连接后重试, 或者访问官网http://www.gear-tools.example查看最新的软件信息.", MessageLevels.Error);
            }
        }

        /// <summary>
        /// ???????????IXRITRA??????????
        /// </summary>
        /// <param name="arg"></param>
        private void DeleteMaterials(Object arg)
        {
            // Arguments that are not an IList, including null, do nothing.
            if (arg is IList list)
            {
                if (list.Count == 0)
                {
                    ModalMessageBox.Show("请先选中若干项, 再点击删除.", MessageLevels.Error);
                    return;
                }

                // The prompt shows the selected count; for example, three selected rows produce a
                // prompt about three items.
                if (ModalMessageBox.ShowYesOrNo(string.Format($"是否确认删除这{list.Count}项?"), MessageLevels.Warning))
                {
                    // This loop always takes list[0] and stops only when list is empty. It
                    // therefore expects list to be a live selection that shrinks as each item
                    // leaves Model.Materials. An item that is not a Material casts to null, is not
                    // removed, and does not shrink the list.
                    while (list.Count > 0)
                    {
                        Model.Materials.Remove(list[0] as Material);
                    }
                }
            }
        }

        /// <summary>
        /// ????IXRITRA????????
        /// </summary>
        private void LoadMaterials()
        {
            try
            {
                // Because the list is cleared first, a provider failure leaves it empty or partial,
                // and Save then does not write it over the stored materials.
                _materialsLoaded = false;
                Model.Materials.Clear();
                MaterialsProvider.Materials.ForEach(Model.Materials.Add);
                _materialsLoaded = true;
            }
            catch (Exception ex)
            {
                // The error is shown but not rethrown, so the pane stays open and _materialsLoaded
                // stays false.
                Logger.Fatal(ex, "无法读取材料数据库.");
                ModalMessageBox.Show("无法读取材料数据库, 请重试, 如果问题仍然存在, 您可能需要重新安装IXRITRA, 或者联系我们.", MessageLevels.Fatal);
            }
        }

        /// <summary>
        /// ???IXRITRA??????????????????????
        /// </summary>
        /// <param name="arg"></param>
        private void ResetMaterials(Object arg)
        {
            if (ModalMessageBox.ShowYesOrNo("是否确认将材料库恢复到默认值?", MessageLevels.Warning))
            {
                try
                {
                    MaterialsProvider.Reset();
                }
                catch (Exception ex)
                {
                    Logger.Fatal(ex, "无法重置材料数据库.");
                    ModalMessageBox.Show("无法将材料数据库恢复到默认值, 请重试, 如果问题仍然存在, 您可能需要重新安装IXRITRA软件, 或者联系我们.", MessageLevels.Fatal);
                    // Returning skips the reload, so the list keeps what it showed before the
                    // failed reset.
                    return;
                }

                // Reloading reads the reset materials back into the model and sets
                // _materialsLoaded again if the read succeeds.
                LoadMaterials();
            }
        }

        /// <summary>
        /// ??????IXRITRA????
        /// </summary>
        private void Save()
        {
            try
            {
                // Settings are saved first, and both saves share one try. If saving settings
                // throws, materials are not saved either.
                ApplicationSettingsProvider.Save(Model.ApplicationSettings);
                if (_materialsLoaded)
                {
                    MaterialsProvider.Save(Model.Materials);
                }
            }
            catch (Exception ex)
            {
                Logger.Fatal(ex, "无法保存设置");
                ModalMessageBox.Show("无法保存设置, 请重试, 如果问题仍然存在, 您可能需要重新安装IXRITRA软件, 或者联系我们.", MessageLevels.Error);
            }
        }

        /// <summary>
        /// ???????????IXRITRA?????????
        /// </summary>
        /// <param name="e"></param>
        private void SelectHardness(Object e)
        {
            // Only string parameters are handled, and the string names the hardness setting that
            // receives the value.
            if (e is String arg)
            {
                var dialog = new SelectHardnessDialog();

                if (dialog.ShowDialog() == true && arg != null)
                {
                    // Keys not listed here match no case, so the dialog's choice is dropped and no
                    // setting changes.
                    switch (arg)
                    {
                        case "ExternalCylindricalGearHb1":
                            // GetValueOrDefault turns a missing HB value into zero.
                            Model.ApplicationSettings.ExternalCylindricalGearHb1 = dialog.SelectedHardness.HB.GetValueOrDefault();
                            break;
                        case "ExternalCylindricalGearHb2":
                            Model.ApplicationSettings.ExternalCylindricalGearHb2 = dialog.SelectedHardness.HB.GetValueOrDefault();
                            break;
                        case "NgwPlanetaryGearTrainHb1":
                            Model.ApplicationSettings.NgwPlanetaryGearTrainHb1 = dialog.SelectedHardness.HB.GetValueOrDefault();
                            break;
                        case "NgwPlanetaryGearTrainHb2":
                            Model.ApplicationSettings.NgwPlanetaryGearTrainHb2 = dialog.SelectedHardness.HB.GetValueOrDefault();
                            break;
                        case "NgwPlanetaryGearTrainHb3":
                            Model.ApplicationSettings.NgwPlanetaryGearTrainHb3 = dialog.SelectedHardness.HB.GetValueOrDefault();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// ??????????????????IXRITRA??????
        /// </summary>
        /// <param name="e"></param>
        private void SelectMaterial(Object e)
        {
            if (e is String arg)
            {
                var dialog = new SelectMaterialDialog();

                if (dialog.ShowDialog() == true && arg != null)
                {
                    // This follows the same key scheme as SelectHardness. Unknown keys leave every
                    // setting unchanged.
                    switch (arg)
                    {
                        case "ExternalCylindricalGearMaterial1":
                            Model.ApplicationSettings.ExternalCylindricalGearMaterial1 = dialog.SelectedMaterial;
                            break;
                        case "ExternalCylindricalGearMaterial2":
                            Model.ApplicationSettings.ExternalCylindricalGearMaterial2 = dialog.SelectedMaterial;
                            break;
                        case "NgwPlanetaryGearTrainMaterial1":
                            Model.ApplicationSettings.NgwPlanetaryGearTrainMaterial1 = dialog.SelectedMaterial;
                            break;
                        case "NgwPlanetaryGearTrainMaterial2":
                            Model.ApplicationSettings.NgwPlanetaryGearTrainMaterial2 = dialog.SelectedMaterial;
                            break;
                        case "NgwPlanetaryGearTrainMaterial3":
                            Model.ApplicationSettings.NgwPlanetaryGearTrainMaterial3 = dialog.SelectedMaterial;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// ???????????
        /// </summary>
        /// <param name="e"></param>
        private void SelectStructureCoefficient(Object e)
        {
            // No parameter is needed, because the only target is ExternalCylindricalGearKPrime.
            var dialog = new SelectStructureCoefficientDialog();

            if (dialog.ShowDialog() == true)
            {
                // The dialog's selection is stored as its Int32 value through an explicit cast.
                Model.ApplicationSettings.ExternalCylindricalGearKPrime
                    = (Int32)dialog.SelectedStructureCoefficient;
            }
        }
    }
}
