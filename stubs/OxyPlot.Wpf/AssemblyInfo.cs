// Plain stand-in for OxyPlot.Wpf: maps OxyPlot's XAML namespace to the PlotView below.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://oxyplot.org/wpf", "OxyPlot.Wpf")]
