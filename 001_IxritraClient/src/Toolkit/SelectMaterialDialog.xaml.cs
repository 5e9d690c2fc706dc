/*
 * Shows the materials from MaterialsProvider in an observable list and returns the user's choice
 * through SelectedMaterial when ShowDialog returns true. The list is filled by OnLoaded, which the
 * constructor queues at Input dispatcher priority, so it runs after construction completes.
 * Confirming, by button or by double-clicking a row, is refused with an error message while no
 * material is selected. Cancel closes without setting DialogResult, which makes ShowDialog return
 * false.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Properties;
using MoreLinq;
using NLog;
using Application = System.Windows.Application;

namespace Ixritra.Client.Toolkit
{
	[Obfuscation]
	public sealed partial class SelectMaterialDialog : Window, INotifyPropertyChanged
	{
		/// <summary>
		/// The same collection instance lives for the whole dialog, so the grid bound to it only
		/// sees items added and removed.
		/// </summary>
		public ObservableCollection<Material> Materials { get; } = new ObservableCollection<Material>();
		private Material _selectedMaterial;
		private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

		public SelectMaterialDialog()
		{
			InitializeComponent();
			Owner = Application.Current.MainWindow;
			Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new System.Action(OnLoaded));
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public Material SelectedMaterial
		{
			get => _selectedMaterial;
			set
			{
				_selectedMaterial = value;
				// Notifying here keeps bound controls in step when the selection is set from code.
				OnPropertyChanged(nameof(SelectedMaterial));
			}
		}

		private void CancelButton_OnClick(object sender, RoutedEventArgs e)
		{
			Close();
		}
		
		private void ConfirmButton_OnClick(object sender, RoutedEventArgs e)
		{
			if (SelectedMaterial == null)
			{
				ModalMessageBox.Show("请选择一个材料!", MessageLevels.Error);
				return;
			}
			DialogResult = true;
			Close();
		}

		private void DataGridRow_OnDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// Routes through ConfirmButton_OnClick so a double-click is checked for an empty
			// selection too; the null event args are never used there.
			ConfirmButton_OnClick(this, null);
		}


		private void OnLoaded()
		{
			Materials.Clear();
			try
			{
				// A failure part-way leaves the materials read so far in the list; the exception
				// is logged as fatal and reported to the user.
				MaterialsProvider.Materials.ForEach(Materials.Add);
			}
			catch (System.Exception exception)
			{
				Logger.Fatal(exception, "无法读取材料数据库.");
				ModalMessageBox.Show("无法读取材料数据库, 请重试, 如果问题仍然存在, 您可能需要重新安装IXRITRA, 或者联系我们.", MessageLevels.Fatal);
			}
		}

		[NotifyPropertyChangedInvocator]
		private void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
