/*
 * Shows the panes that can open a given file and returns the one the user picks in SelectedPane.
 * OpenPaneCommand receives the chosen PaneDescription as its parameter, sets DialogResult to true
 * and closes the dialog.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.Toolkit
{
	/// <summary>
	/// SelectOpeningPaneDialog.xaml 的交互逻辑
	/// </summary>
	[Obfuscation]
	public partial class SelectOpeningPaneDialog : Window
	{
		public SelectOpeningPaneDialog(string filePath, IEnumerable<PaneDescription> panes)
		{
			FilePath = filePath;
			Panes = panes;
			InitializeComponent();
			Owner = Application.Current.MainWindow;
			OpenPaneCommand = new RelayCommand(OpenPane);
		}

		public string FilePath { get; }

		[Obfuscation]
		public ICommand OpenPaneCommand { get; }

		public IEnumerable<PaneDescription> Panes { get; }

		public PaneDescription SelectedPane { get; private set; }

		private void OpenPane(object arg)
		{
			// Any other argument leaves the dialog open and SelectedPane unchanged.
			if (arg is PaneDescription pane)
			{
				SelectedPane = pane;
				DialogResult = true;
				Close();
			}
		}
	}
}
