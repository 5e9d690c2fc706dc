/*
 * Drives the helical bevel gear calculation pane. It builds its model from the supplied parameters
 * or from the record file left by an earlier instance, runs calculations, and opens the 3D
 * modeling pane. It also saves or exports the current parameters through save dialogs. Dispose
 * writes the parameters back to the record file, so a later instance constructed without
 * parameters starts from them. The calculate and 3D modeling commands can execute only while the
 * ZaWormWithHelicalBevelGear module is reported available.
 */
using System;
using System.Windows.Input;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Shared.NetStandard.Enumerations;
using Microsoft.Win32;
using NLog;
using IO = System.IO;

namespace Ixritra.Client.ZaWormWithHelicalGear.CalculateHelicalBevelGearByZaWorm
{
	public class CalculateHelicalBevelGearByZaWormPaneViewModel : PaneViewModel<CalculateHelicalBevelGearByZaWormPaneModel, ZaWormWithHelicalGearParameters>
	{
		private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
		/// <summary>
		/// Shared by both commands; it ignores its argument and asks ConnectionStates again on each
		/// CanExecute query.
		/// </summary>
		private static readonly Predicate<object> IsModuleAvailablePredicate = o => ConnectionStates.IsModuleAvailable(ModuleNames.ZaWormWithHelicalBevelGear);

		public CalculateHelicalBevelGearByZaWormPaneViewModel() : this(null)
		{
		}

		public CalculateHelicalBevelGearByZaWormPaneViewModel(IParameters parameters)
		{
			var zaWorm = parameters as ZaWormWithHelicalGearParameters;
			// The record file is read only when no matching parameters were passed. A parse
			// failure is logged and leaves zaWorm null, so the model is then built from null, just
			// as it is when no record exists.
			if (zaWorm == null && IO.File.Exists(RecordFilePath))
				try
				{
					zaWorm = JsonFileProvider.ReadFile<ZaWormWithHelicalGearParameters>(RecordFilePath);
				}
				catch (Exception ex)
				{
					Logger.Error(ex, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(ZaWormWithHelicalGearParameters));
				}
			Model = new CalculateHelicalBevelGearByZaWormPaneModel(zaWorm);
			CalculateCommand = new RelayCommand(Calculate, IsModuleAvailablePredicate);
			Open3DModelingPaneCommand = new RelayCommand(Open3DModelingPane, IsModuleAvailablePredicate);
		}

		private void Open3DModelingPane(object arg)
		{
			Events.Open3DModelingPane(this, Model.Parameters);
		}

		public CalculateHelicalBevelGearByZaWormPaneModel Model { get; }

		/// <summary>
		/// 执行计算的命令.
		/// </summary>
		public ICommand CalculateCommand { get; }

		/// <summary>
		/// 计算.
		/// </summary>
		private void Calculate(object e)
		{
			Model.Calculate();
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				// Saving comes before the model is disposed, and a write failure is only logged,
				// so Model.Dispose still runs.
				JsonFileProvider.WriteFile(RecordFilePath, Model.Parameters);
			}
			catch (Exception e)
			{
				Logger.Error(e, "无法保存参数文件{0}到路径{1}", Model.Parameters, RecordFilePath);
			}

			Model.Dispose();
		}

		/// <summary>
		/// Both overrides return true unconditionally, marking this pane as supporting parameter
		/// saving and report export.
		/// </summary>
		public override bool CanSaveParametersFile => true;

		public override bool CanExportReportFile => true;

		public ICommand Open3DModelingPaneCommand { get; }

		public override void ExportReportFile(ReportFileType fileType)
		{
			var saveFileDialog = new SaveFileDialog
			{
				Filter = fileType == ReportFileType.Excel ? ConstantValues.XlsExportFileFilter : ConstantValues.PdfReportFileFilter,
				FileName = fileType == ReportFileType.Excel ? Methods.GenerateDefaultXlsReportFileName(nameof(ZaWormWithHelicalGear)) : Methods.GenerateDefaultPdfReportFileName(nameof(ZaWormWithHelicalGear))
			};

			// ShowDialog returns true only when the user confirms a file name; a cancel skips the
			// export entirely.
			if (saveFileDialog.ShowDialog() == true)
				try
				{
					ReportFileProvider.ExportReport(Model.Parameters, fileType, saveFileDialog.FileName, nameof(ZaWormWithHelicalGearParameters));
					// The containing folder is opened only after ExportReport returns without
					// throwing.
					Methods.OpenContainingFolder(saveFileDialog.FileName);
				}
				catch (Exception e)
				{
					Logger.Error(e, "无法以{0}文件格式导出报告文件{1}到路径{2}", fileType, Model.Parameters, saveFileDialog.FileName);
					ModalMessageBox.Show("无法导出报告文件, 请重试.", MessageLevels.Error);
				}
		}

		public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
		{
			// Parameters of any other type are ignored without a message. Matching ones are passed
			// to CopyPublicPropertiesTo with Model.Parameters as the target, after the user agrees
			// to the overwrite, so the model keeps its current parameters instance.
			if (parameters is ZaWormWithHelicalGearParameters zaWorm)
				if (ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Warning))
				{
					zaWorm.CopyPublicPropertiesTo(Model.Parameters);
				}
		}

		public override void SaveParametersFile()
		{
			var saveFileDialog = new SaveFileDialog
			{
				Filter = ConstantValues.ParametersFileFilter,
				FileName = Methods.GenerateDefaultParametersFileName(nameof(ZaWormWithHelicalGear))
			};

			if (saveFileDialog.ShowDialog() == true)
				try
				{
					// Uses the same JsonFileProvider as the record file written in Dispose.
					JsonFileProvider.WriteFile(saveFileDialog.FileName, Model.Parameters);
					Methods.OpenContainingFolder(saveFileDialog.FileName);
				}
				catch (Exception e)
				{
					Logger.Error(e, "无法保存参数文件{0}到路径{1}", Model.Parameters, saveFileDialog.FileName);
					ModalMessageBox.Show("无法保存参数文件, 请重试.", MessageLevels.Error);
				}
		}
	}
}
