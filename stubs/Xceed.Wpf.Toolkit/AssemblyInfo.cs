// Plain stand-in for Xceed.Wpf.Toolkit: maps the toolkit's XAML namespace and finds the
// controls' templates in Themes/Generic.xaml.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
