/*
 * STAND-IN for the Windows Forms chart control (System.Windows.Forms.DataVisualization.Charting), whose
 * Mono build is not implemented: a control with chart areas, legends and named series of (x, y) points,
 * drawn as lines in one plot area with the Y axis title and a legend.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType
    {
        Line,
        Spline,
    }

    public class Axis
    {
        public string Title { get; set; } = "";
    }

    public class ChartArea
    {
        public string Name { get; set; }
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
    }

    public class Legend
    {
        public string Name { get; set; }
    }

    public class DataPoint
    {
        public DataPoint(double x, double y)
        {
            XValue = x;
            YValue = y;
        }

        public double XValue { get; }
        public double YValue { get; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        internal Action Changed;

        protected override void InsertItem(int index, DataPoint item)
        {
            base.InsertItem(index, item);
            Changed?.Invoke();
        }

        public int AddXY(double x, double y)
        {
            Add(new DataPoint(x, y));
            return Count - 1;
        }
    }

    public class Series
    {
        public Series()
        {
        }

        public Series(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Line;
        public Color Color { get; set; } = Color.Empty;
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class SeriesCollection : Collection<Series>
    {
        internal Action Changed;

        protected override void InsertItem(int index, Series item)
        {
            base.InsertItem(index, item);
            item.Points.Changed = () => Changed?.Invoke();
            Changed?.Invoke();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke();
        }

        public Series Add(string name)
        {
            Series series = new Series(name);
            Add(series);
            return series;
        }

        public Series this[string name] => this.First(s => s.Name == name);
    }

    public class Chart : Control, ISupportInitialize
    {
        public Chart()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
            Series.Changed = Invalidate;
        }

        public Collection<ChartArea> ChartAreas { get; } = new Collection<ChartArea>();
        public Collection<Legend> Legends { get; } = new Collection<Legend>();
        public SeriesCollection Series { get; } = new SeriesCollection();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Rectangle plot = new Rectangle(40, 10, Math.Max(1, Width - 140), Math.Max(1, Height - 30));
            g.DrawRectangle(Pens.Black, plot);
            if (ChartAreas.Count > 0)
                g.DrawString(ChartAreas[0].AxisY.Title, Font, Brushes.Black, 2, plot.Top);

            DataPoint[] all = Series.SelectMany(s => s.Points).ToArray();
            if (all.Length == 0)
                return;
            double minX = all.Min(p => p.XValue), maxX = all.Max(p => p.XValue);
            double minY = Math.Min(0, all.Min(p => p.YValue)), maxY = all.Max(p => p.YValue);
            Func<DataPoint, PointF> map = p => new PointF(
                plot.Left + (float)((p.XValue - minX) / Math.Max(maxX - minX, 1e-9) * plot.Width),
                plot.Bottom - (float)((p.YValue - minY) / Math.Max(maxY - minY, 1e-9) * plot.Height));
            g.DrawString(maxY.ToString("0.##"), Font, Brushes.Black, 2, plot.Top + 14);

            int legendY = plot.Top;
            foreach (Series series in Series.Where(s => s.Points.Count > 0))
            {
                using (Pen pen = new Pen(series.Color.IsEmpty ? Color.Blue : series.Color, 2))
                {
                    if (series.Points.Count > 1)
                        g.DrawLines(pen, series.Points.Select(map).ToArray());
                    g.DrawLine(pen, plot.Right + 8, legendY + 7, plot.Right + 24, legendY + 7);
                }
                g.DrawString(series.Name, Font, Brushes.Black, plot.Right + 28, legendY);
                legendY += 16;
            }
        }
    }
}
