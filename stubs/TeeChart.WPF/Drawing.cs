// Stand-in for the TeeChart.WPF charting engine (commercial, not served by any registry): fonts, pens, brushes and
// panel look. Plain holders of the values set on them; nothing is drawn.
using System.Windows.Media;

namespace Steema.TeeChart.WPF.Drawing
{
    public enum BevelStyles { None, Raised }

    public class ChartFont
    {
        public string Name { get; set; }
        public double Size { get; set; }
        public bool Bold { get; set; }
        public Color Color { get; set; }
    }

    public class ChartPen
    {
        public bool Visible { get; set; } = true;
        public Color Color { get; set; }
        public double Width { get; set; } = 1;
        public int Length { get; set; }
        public DashStyle Style { get; set; } = DashStyles.Solid;
    }

    public class ChartBrush
    {
        public Color Color { get; set; }
        public int Transparency { get; set; }
    }

    public class Gradient
    {
        public bool Visible { get; set; }
    }

    public class Bevel
    {
        public BevelStyles Outer { get; set; } = BevelStyles.Raised;
    }
}
