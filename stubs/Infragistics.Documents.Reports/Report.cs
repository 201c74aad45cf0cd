// Stand-in for Infragistics.Documents.Reports.Report (Infragistics' absolute-layout report model), which is
// not available here. Only the members Obbera.Report calls. Publish writes the PDF through PDFsharp and
// the XPS through WPF's fixed documents (System.Windows.Xps).
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Text;

namespace Infragistics.Documents.Reports.Report
{
    public enum FileFormat { PDF, XPS }

    public enum Alignment { Left, Center, Right, Justified, Top, Middle, Bottom }

    public class ReportInfo
    {
        public string Title { get; set; }
        public string Author { get; set; }
        public string Keywords { get; set; }
        public string Subject { get; set; }
    }

    public class Report
    {
        internal readonly List<SectionImpl> Sections = new List<SectionImpl>();

        public ReportInfo Info { get; } = new ReportInfo();

        public ISection AddSection()
        {
            var section = new SectionImpl();
            Sections.Add(section);
            return section;
        }

        public void Publish(string fileName, FileFormat format)
        {
            if (format == FileFormat.XPS)
                XpsPublisher.Publish(this, fileName);
            else
                PdfPublisher.Publish(this, fileName);
        }
    }

    public class PageSize
    {
        public PageSize(float width, float height) { Width = width; Height = height; }
        public float Width { get; }
        public float Height { get; }
    }

    public class FixedWidth
    {
        public FixedWidth(float value) { Value = value; }
        public float Value { get; }
    }

    public class FixedHeight
    {
        public FixedHeight(float value) { Value = value; }
        public float Value { get; }
    }

    public class Background
    {
        public Background(Color color) { Color = color; }
        public Color Color { get; }
    }

    public class Border
    {
        public Border(Pen pen) { Pen = pen; }
        public Pen Pen { get; }
    }

    public class Borders
    {
        public Borders() { }
        public Borders(Pen pen, float cornerRadius) { Pen = pen; CornerRadius = cornerRadius; }
        public Pen Pen { get; }
        public float CornerRadius { get; }
        public Border Top { get; set; }
        public Border Right { get; set; }
        public Border Bottom { get; set; }
        public Border Left { get; set; }
    }

    public interface ICanvas
    {
        FixedWidth Width { get; set; }
        FixedHeight Height { get; set; }
        Background Background { get; set; }
        Borders Borders { get; set; }
        Pen Pen { get; set; }
        void DrawLine(float x1, float y1, float x2, float y2);
    }

    public interface IImage
    {
        FixedWidth Width { get; set; }
        FixedHeight Height { get; set; }
    }

    internal abstract class Element
    {
        public float X, Y;
        public FixedWidth Width { get; set; }
        public FixedHeight Height { get; set; }
        internal float W { get { return Width != null ? Width.Value : 0; } }
        internal float H { get { return Height != null ? Height.Value : 0; } }
    }

    internal class CanvasElement : Element, ICanvas
    {
        public readonly List<Tuple<Pen, float, float, float, float>> Lines = new List<Tuple<Pen, float, float, float, float>>();
        public Background Background { get; set; }
        public Borders Borders { get; set; } = new Borders();
        public Pen Pen { get; set; } = new Pen(Colors.Black, 1);
        public void DrawLine(float x1, float y1, float x2, float y2) { Lines.Add(Tuple.Create(Pen, x1, y1, x2, y2)); }

        /// <summary>
        /// The lines to draw, in page coordinates: the single border sides (where no pen frames the
        /// whole canvas), then the lines drawn on the canvas.
        /// </summary>
        internal IEnumerable<Tuple<Pen, float, float, float, float>> PageLines()
        {
            float x = X, y = Y, w = W, h = H;
            Borders b = Borders;
            if (b != null && b.Pen == null)
            {
                if (b.Top != null) yield return Tuple.Create(b.Top.Pen, x, y, x + w, y);
                if (b.Right != null) yield return Tuple.Create(b.Right.Pen, x + w, y, x + w, y + h);
                if (b.Bottom != null) yield return Tuple.Create(b.Bottom.Pen, x, y + h, x + w, y + h);
                if (b.Left != null) yield return Tuple.Create(b.Left.Pen, x, y, x, y + h);
            }
            foreach (var line in Lines)
                yield return Tuple.Create(line.Item1, x + line.Item2, y + line.Item3, x + line.Item4, y + line.Item5);
        }
    }

    internal class TextElement : Element, IText
    {
        public string Content = string.Empty;
        public Style Style { get; set; }
        public TextAlignment Alignment { get; } = new TextAlignment();
        public void AddContent(string text) { Content += text; }
    }

    internal class ImageElement : Element, IImage
    {
        public Image Image;
    }

    internal class SectionImpl : ISection
    {
        public readonly List<SectionPageImpl> Pages = new List<SectionPageImpl>();
        public PageSize PageSize { get; set; } = new PageSize(595, 842);
        public Margins PageMargins { get; } = new Margins();
        public PageNumbering PageNumbering { get; set; }

        public ISectionPage AddPage()
        {
            var page = new SectionPageImpl(this);
            Pages.Add(page);
            return page;
        }

        /// <summary>
        /// The page number of a page as a text element along the foot of the page (its box ends at
        /// the numbering's offset from the bottom edge), or null where none is printed.
        /// </summary>
        internal TextElement PageNumber(int pageIndex)
        {
            PageNumbering numbering = PageNumbering;
            if (numbering == null || string.IsNullOrEmpty(numbering.Template) || (numbering.SkipFirst && pageIndex == 0))
                return null;
            var text = new TextElement { Style = numbering.Style, Height = new FixedHeight(PageSize.Height + numbering.OffsetY) };
            text.Alignment.Vertical = Alignment.Bottom;
            text.Alignment.Horizontal = Alignment.Center;
            text.Width = new FixedWidth(PageSize.Width - (numbering.Alignment == PageNumberAlignment.Center ? 0 : numbering.OffsetX));
            if (numbering.Alignment == PageNumberAlignment.Left)
            {
                text.X = numbering.OffsetX;
                text.Alignment.Horizontal = Alignment.Left;
            }
            else if (numbering.Alignment == PageNumberAlignment.Right)
            {
                text.Alignment.Horizontal = Alignment.Right;
            }
            // The page number and [TotalPages] count only this section's pages, and Continue is
            // never read, so numbering starts again at 1 in every section, unlike the library,
            // where Continue carries numbering on from the previous section.
            text.AddContent(numbering.Template.Replace("[Page #]", (pageIndex + 1).ToString())
                .Replace("[TotalPages]", Pages.Count.ToString()));
            return text;
        }
    }

    internal class SectionPageImpl : ISectionPage
    {
        private readonly SectionImpl m_section;
        public readonly List<Element> Elements = new List<Element>();

        public SectionPageImpl(SectionImpl section) { m_section = section; }
        public float Width { get { return m_section.PageSize.Width; } }
        public float Height { get { return m_section.PageSize.Height; } }

        private T Add<T>(T element, float x, float y) where T : Element
        {
            element.X = x;
            element.Y = y;
            Elements.Add(element);
            return element;
        }

        public ICanvas AddCanvas(float x, float y) { return Add(new CanvasElement(), x, y); }
        public IText AddText(float x, float y) { return Add(new TextElement(), x, y); }
        public IImage AddImage(Image image, float x, float y) { return Add(new ImageElement { Image = image }, x, y); }
    }
}

namespace Infragistics.Documents.Reports.Report.Text
{
    public class Style
    {
        public Style(Font font, Brush brush) { Font = font; Brush = brush; }
        public Font Font { get; }
        public Brush Brush { get; }
    }

    public class TextAlignment
    {
        public Alignment Horizontal { get; set; } = Alignment.Left;
        public Alignment Vertical { get; set; } = Alignment.Top;
    }

    public interface IText
    {
        FixedWidth Width { get; set; }
        FixedHeight Height { get; set; }
        Style Style { get; set; }
        TextAlignment Alignment { get; }
        void AddContent(string text);
    }
}

namespace Infragistics.Documents.Reports.Report.Section
{
    public enum PageNumberAlignment { Left, Center, Right }

    public class Margins
    {
        public float All { get; set; }
    }

    public class PageNumbering
    {
        public bool Continue { get; set; }
        public string Template { get; set; }
        public bool SkipFirst { get; set; }
        public Style Style { get; set; }
        public float OffsetX { get; set; }
        public float OffsetY { get; set; }
        public PageNumberAlignment Alignment { get; set; }
    }

    public interface ISection
    {
        PageSize PageSize { get; set; }
        Margins PageMargins { get; }
        PageNumbering PageNumbering { get; set; }
        ISectionPage AddPage();
    }

    public interface ISectionPage
    {
        float Width { get; }
        float Height { get; }
        ICanvas AddCanvas(float x, float y);
        IText AddText(float x, float y);
        IImage AddImage(Image image, float x, float y);
    }
}
