/*
 * Fills a bindable list from HardnessesProvider and lets the user pick one entry, confirming with
 * a button or by double-clicking a row. Loading is queued on the dispatcher at Input priority, so
 * it runs after the constructor returns rather than inside it. The caller reads SelectedHardness
 * after ShowDialog returns true. Confirm will not close with true while nothing is selected, and
 * cancel closes without setting DialogResult, so ShowDialog then returns false.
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
	public sealed partial class SelectHardnessDialog : Window, INotifyPropertyChanged
	{
		/// <summary>
		/// Get-only and never replaced, so bindings keep the same instance; OnLoaded refills it in
		/// place.
		/// </summary>
		public ObservableCollection<Hardness> Hardnesses { get; } = new ObservableCollection<Hardness>();
		private Hardness _selectedHardness;
		private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

		public SelectHardnessDialog()
		{
			InitializeComponent();
			Owner = Application.Current.MainWindow;
			Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new System.Action(OnLoaded));
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public Hardness SelectedHardness
		{
			get => _selectedHardness;
			set
			{
				_selectedHardness = value;
				OnPropertyChanged(nameof(SelectedHardness));
			}
		}

		private void CancelButton_OnClick(object sender, RoutedEventArgs e)
		{
			Close();
		}
		
		private void ConfirmButton_OnClick(object sender, RoutedEventArgs e)
		{
			if (SelectedHardness == null)
			{
				ModalMessageBox.Show("请选择一个硬度!", MessageLevels.Error);
				return;
			}
			DialogResult = true;
			Close();
		}

		private void DataGridRow_OnDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// Reuses the confirm path so a double-click gets the same empty-selection check; e is
			// passed as null, which that handler never reads.
			ConfirmButton_OnClick(this, null);
		}


		private void OnLoaded()
		{
			// Clearing first keeps a repeated load from duplicating rows.
			Hardnesses.Clear();
			try
			{
				// If enumeration throws, rows added before the failure stay in the list, and the
				// error is logged as fatal and shown to the user.
				HardnessesProvider.Hardnesses.ForEach(Hardnesses.Add);
			}
			catch (System.Exception exception)
			{
				Logger.Fatal(exception, "无法读取硬度数据库.");
				ModalMessageBox.Show("无法读取硬度数据库, 请重试, 如果问题仍然存在, 您可能需要重新安装IXRITRA, 或者联系我们.", MessageLevels.Fatal);
			}
		}

		[NotifyPropertyChangedInvocator]
		private void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
