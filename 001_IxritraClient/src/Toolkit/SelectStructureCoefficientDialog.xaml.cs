/*
 * Lets the user choose a StructureCoefficients value through SelectCommand, which stores it in
 * SelectedStructureCoefficient, sets DialogResult to true and closes the window.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.Toolkit
{
	/// <summary>
	/// SelectStructureCoefficientDialog.xaml 的交互逻辑
	/// </summary>
	[Obfuscation]
	public partial class SelectStructureCoefficientDialog : Window
	{
		public SelectStructureCoefficientDialog()
		{
			SelectCommand = new RelayCommand(Select);
			InitializeComponent();
			Owner = Application.Current.MainWindow;
		}

		[Obfuscation]
		public ICommand SelectCommand { get; }

		public StructureCoefficients SelectedStructureCoefficient { get; private set; }

		private void Select(object arg)
		{
			// An argument of any other type does nothing, so the dialog stays open.
			if (arg is StructureCoefficients s)
			{
				SelectedStructureCoefficient = s;
				DialogResult = true;
				Close();
			}
		}
	}
}
