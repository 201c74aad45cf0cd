// Stand-in for Infragistics.Documents.Reports.Graphics (Infragistics' report page model), which is not
// available here. Only the members Obbera.Report calls; the page model is published by Report.Publish.
using System;

namespace Infragistics.Documents.Reports.Graphics
{
    public struct Color
    {
        public Color(System.Drawing.Color color) { Value = color; }
        public System.Drawing.Color Value { get; }
    }

    public static class Colors
    {
        public static readonly Color Black = new Color(System.Drawing.Color.Black);
        public static readonly Color Gray = new Color(System.Drawing.Color.Gray);
    }

    public abstract class Brush
    {
        public abstract Color Color { get; }
    }

    public class SolidColorBrush : Brush
    {
        private readonly Color m_color;
        public SolidColorBrush(Color color) { m_color = color; }
        public override Color Color { get { return m_color; } }
    }

    public static class Brushes
    {
        public static readonly Brush Black = new SolidColorBrush(Colors.Black);
    }

    public enum DashStyle { Solid, Dash, Dot }

    public class Pen
    {
        public Pen(Color color, float width, DashStyle dashStyle = DashStyle.Solid)
        {
            Color = color;
            Width = width;
            DashStyle = dashStyle;
        }
        public Color Color { get; }
        public float Width { get; }
        public DashStyle DashStyle { get; }
    }

    [Flags]
    public enum FontStyle { Regular = 0, Bold = 1, Italic = 2, Underline = 4, Strikeout = 8 }

    public class Font
    {
        public Font(string name, float size, FontStyle style = FontStyle.Regular)
        {
            Name = name;
            Size = size;
            Style = style;
        }
        public string Name { get; }
        public float Size { get; }
        public FontStyle Style { get; set; }
        public Font Clone() { return new Font(Name, Size, Style); }
    }

    public enum ImageConverters { RGB }

    public enum ImageCompressors { Flate }

    /// <summary>
    /// The publishers here never read these settings and always pass images on as PNG, whereas the
    /// library applies the chosen converter and compressor when it publishes.
    /// </summary>
    public class ImagePreferences
    {
        public ImageConverters Converter { get; set; }
        public bool Embed { get; set; }
        public ImageCompressors Compressor { get; set; }
    }

    public class Image
    {
        public Image(System.Drawing.Image image) { Source = image; }
        public System.Drawing.Image Source { get; }
        public ImagePreferences Preferences { get; } = new ImagePreferences();
    }
}
