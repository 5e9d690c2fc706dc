/*
 * Modal dialog in which the user fills NewMaterials. Confirming closes it with DialogResult true
 * only when every entry has a non-empty Name and HeatTreatment; cancelling closes it without
 * setting a result.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.Miscellaneous.Settings
{
    [Obfuscation]
    public partial class AddMaterialDialog
    {
        public ObservableCollection<Material> NewMaterials { get; } = new ObservableCollection<Material>();

        public AddMaterialDialog()
        {
            InitializeComponent();
            // Owning the main window keeps this dialog above it.
            Owner = Application.Current.MainWindow;
        }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ConfirmButton_OnClick(object sender, RoutedEventArgs e)
        {
            // An empty collection passes this check, so confirming with no rows still returns
            // true.
            if (NewMaterials.Any(x => string.IsNullOrEmpty(x.Name) || string.IsNullOrEmpty(x.HeatTreatment)))
            {
                ModalMessageBox.Show("名称和热处理不能为空!", MessageLevels.Error);
                return;
            }

            DialogResult = true;
            Close();
        }
    }
}
