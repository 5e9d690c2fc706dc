using System.Linq;
using System.Reflection;
using System.Windows;

namespace Ixritra.Client.Toolkit
{
    /// <summary>
    /// Lists the public readable properties of SelectedObject by name and value, as they were when
    /// it was set.
    /// </summary>
    public partial class ShowParametersWindow : Window
    {
        private string _paneTitle;
        private object _selectedObject;

        public ShowParametersWindow()
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
        }

        public string PaneTitle
        {
            get => _paneTitle;
            set
            {
                _paneTitle = value;
                Title = $"参数 - {value}";
            }
        }

        public object SelectedObject
        {
            get => _selectedObject;
            set
            {
                _selectedObject = value;
                // Indexers need arguments, so they are left out.
                PropertiesDataGrid.ItemsSource = value?.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(x => x.CanRead && x.GetIndexParameters().Length == 0)
                    .Select(x => new { x.Name, Value = x.GetValue(value) })
                    .ToList();
            }
        }
    }
}
