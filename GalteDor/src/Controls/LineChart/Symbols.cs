namespace GalteDor.Controls.LineChart
{
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;

    /// <summary>
    /// The marks drawn at a series' points.
    /// </summary>
    public class Symbols
    {
        private const double SymbolSize = 8;

        public Symbols()
        {
            this.BorderColor = Brushes.Black;
        }

        public enum SymbolTypeEnum
        {
            NONE,
            CIRCLE
        }

        public SymbolTypeEnum SymbolType { get; set; }

        public Brush BorderColor { get; set; }

        /// <summary>Draws this symbol centred on a point of the canvas.</summary>
        public void AddSymbol(Canvas canvas, System.Windows.Point pt)
        {
            if (this.SymbolType == SymbolTypeEnum.CIRCLE)
            {
                var circle = new Ellipse { Width = SymbolSize, Height = SymbolSize, Stroke = this.BorderColor, StrokeThickness = 2 };
                Canvas.SetLeft(circle, pt.X - SymbolSize / 2);
                Canvas.SetTop(circle, pt.Y - SymbolSize / 2);
                canvas.Children.Add(circle);
            }
        }
    }
}
