// Plain stand-in for OxyPlot.Wpf's PlotView: shows the visible line series of Model as polylines
// scaled to the control, with the title on top; no axes, legend, tracker or zoom. The model's
// InvalidatePlot redraws it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using OxyPlot.Series;

namespace OxyPlot.Wpf
{
    public class PlotView : FrameworkElement, IPlotView
    {
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.Register(nameof(Model), typeof(PlotModel), typeof(PlotView), new FrameworkPropertyMetadata(null, OnModelChanged));

        public PlotModel Model
        {
            get => (PlotModel)GetValue(ModelProperty);
            set => SetValue(ModelProperty, value);
        }

        Model IView.ActualModel => Model;

        public PlotModel ActualModel => Model;

        /// <summary>
        /// No controller is given here, where OxyPlot's PlotView falls back to a default
        /// PlotController, so mouse and key bindings do nothing.
        /// </summary>
        IController IView.ActualController => null;

        public IPlotController ActualController => null;

        public OxyRect ClientArea => new OxyRect(0, 0, ActualWidth, ActualHeight);

        private static void OnModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = (PlotView)d;
            if (e.OldValue is IPlotModel oldModel)
            {
                oldModel.AttachPlotView(null);
            }

            if (e.NewValue is IPlotModel newModel)
            {
                newModel.AttachPlotView(view);
            }

            view.InvalidateVisual();
        }

        /// <summary>
        /// May be called from a worker thread; the redraw is queued on the view's dispatcher.
        /// </summary>
        public void InvalidatePlot(bool updateData = true)
        {
            Dispatcher.BeginInvoke(new Action(InvalidateVisual));
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var model = Model;
            if (model == null || ActualWidth <= 0 || ActualHeight <= 0)
            {
                return;
            }

            drawingContext.DrawRectangle(Brushes.White, null, new Rect(0, 0, ActualWidth, ActualHeight));
            var title = new FormattedText(model.Title ?? string.Empty, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Segoe UI"), 14, Brushes.Black, VisualTreeHelper.GetDpi(this).PixelsPerDip);
            drawingContext.DrawText(title, new Point((ActualWidth - title.Width) / 2, 2));

            List<(LineSeries Series, DataPoint[] Points)> curves;
            lock (model.SyncRoot)
            {
                curves = model.Series.OfType<LineSeries>().Where(s => s.IsVisible)
                    .Select(s => (s, s.Points.Where(p => p.IsDefined()).ToArray())).Where(c => c.Item2.Length > 0).ToList();
            }

            if (curves.Count == 0)
            {
                return;
            }

            var all = curves.SelectMany(c => c.Points).ToList();
            double minX = all.Min(p => p.X), maxX = all.Max(p => p.X);
            double minY = all.Min(p => p.Y), maxY = all.Max(p => p.Y);
            double spanX = maxX > minX ? maxX - minX : 1, spanY = maxY > minY ? maxY - minY : 1;
            double top = title.Height + 6, left = 6, width = ActualWidth - 12, height = ActualHeight - top - 6;
            foreach (var (series, points) in curves)
            {
                // Every series with an automatic colour gets SteelBlue, where OxyPlot gives each
                // in turn a colour from the model's default palette.
                var color = series.Color.IsAutomatic() ? OxyColors.SteelBlue : series.Color;
                var pen = new Pen(new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B)), 1.5);
                var geometry = new StreamGeometry();
                using (var context = geometry.Open())
                {
                    Point Map(DataPoint p) => new Point(left + (p.X - minX) / spanX * width, top + height - (p.Y - minY) / spanY * height);
                    context.BeginFigure(Map(points[0]), false, false);
                    context.PolyLineTo(points.Skip(1).Select(Map).ToList(), true, false);
                }

                drawingContext.DrawGeometry(null, pen, geometry);
            }
        }

        /// <summary>
        /// Tracker, zoom rectangle, clipboard and cursor calls do nothing in this stub.
        /// </summary>
        public void HideTracker()
        {
        }

        public void HideZoomRectangle()
        {
        }

        public void SetClipboardText(string text)
        {
        }

        public void SetCursorType(CursorType cursorType)
        {
        }

        public void ShowTracker(TrackerHitResult trackerHitResult)
        {
        }

        public void ShowZoomRectangle(OxyRect rectangle)
        {
        }
    }
}
