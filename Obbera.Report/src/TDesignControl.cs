/*
 * Renders one page of a TReport at its zoom and turns mouse and Delete-key input into edits of its
 * fields. Mouse-down hit-tests the fields on the actual page and chooses between moving the hit
 * field and drawing a new rectangle. Mouse-move keeps a snapped preview rectangle in report units,
 * which OnPaint draws dashed. Mouse-up either applies the move to the field or passes the
 * rectangle to FieldAdded. UpdateScrolling recomputes the scroll offsets from AutoScrollPosition
 * before each paint and each mouse-down, and the coordinate helpers depend on those offsets.
 * ActualField holds the selection that painting, deletion and the ActualFieldChanged event all
 * use.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Obbera.DataAccess.Interfaces;

namespace Obbera.Report
{
    /// <summary>
    /// Shows the actual page of a report template and, with EditEnabled, lets the user select a field,
    /// move it (snapped to the page grid), draw a new one (FieldAdded: the host adds it) and delete
    /// the selected one with the Delete key. Screen = (report - offset) * 3 * Zoom / 1000 + border.
    /// </summary>
    public class TDesignControl : UserControl
    {
        /// <summary>
        /// Margin in pixels between the control edge and the page; ToScreen adds it and ToReport
        /// subtracts it.
        /// </summary>
        public int m_iBorderLeft = 20;
        public int m_iBorderTop = 20;
        /// <summary>
        /// Report-unit position of the part of the page scrolled out of view. UpdateScrolling
        /// overwrites it, so a value set from outside lasts only until the next paint or
        /// mouse-down.
        /// </summary>
        public int m_iOffsetX;
        public int m_iOffsetY;

        private TReport m_report;
        private TReportField m_actualField;
        /// <summary>
        /// During a left-button drag that starts while editing is enabled, exactly one of these two
        /// flags is true. Both are false at all other times.
        /// </summary>
        private bool m_bMoving;
        private bool m_bDrawing;
        private Point m_dragStart;
        /// <summary>
        /// Preview rectangle in report units: either the moved field's new bounds or the rectangle
        /// being drawn. It is applied only on mouse-up.
        /// </summary>
        private Rectangle m_dragRect;

        public event TFieldAddedEventHandler FieldAdded;
        public event TFieldDeletedEventHandler FieldDeleted;
        public event EventHandler FieldMoved;
        public event TActualFieldChangedEventHandler ActualFieldChanged;

        public TDesignControl()
        {
            DoubleBuffered = true;
            BackColor = Color.Gray;
            EditEnabled = true;
            AutoScroll = true;
            SetStyle(ControlStyles.Selectable, true);
        }

        public IDatabase Database { get; set; }

        public bool EditEnabled { get; set; }

        public TReport Report
        {
            get { return m_report; }
            set
            {
                m_report = value;
                // Writes the field directly instead of going through ActualField, so loading a new
                // report clears the selection without raising ActualFieldChanged.
                m_actualField = null;
                Invalidate();
            }
        }

        public TReportField ActualField
        {
            get { return m_actualField; }
            set
            {
                // Selecting the field that is already selected raises no event and skips the
                // repaint.
                if (m_actualField == value)
                {
                    return;
                }
                m_actualField = value;
                if (ActualFieldChanged != null)
                {
                    ActualFieldChanged(this, new TActualFieldChangedEventArgs(value));
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Selects the top left field of the actual page.
        /// </summary>
        public void FindTopLeftField()
        {
            TReportField topLeft = null;
            if (m_report != null)
            {
                foreach (TReportField field in m_report.ReportFields)
                {
                    // "Top left" means the smallest Index among the fields on the actual page, not
                    // a position. On a tie the first field in the list is kept. With no report, or
                    // no field on the page, the selection is cleared.
                    if (field.Page == m_report.ActualPage && (topLeft == null || field.Index < topLeft.Index))
                    {
                        topLeft = field;
                    }
                }
            }
            ActualField = topLeft;
        }

        private float ZoomFactor
        {
            // Screen pixels per report unit. At Zoom 100 this is 3 * 100 / 1000 = 0.3, so a page
            // 2100 units wide is 630 pixels.
            get { return 3f * m_report.Zoom / 1000f; }
        }

        /// <summary>
        /// Scroll range from the zoomed page, offsets from the scroll position.
        /// </summary>
        private void UpdateScrolling()
        {
            // The scroll area is the zoomed page plus a border on each side. A 2100 x 2970 page at
            // Zoom 100 with 20-pixel borders gives 630 + 40 by 891 + 40 = 670 x 931.
            AutoScrollMinSize = new Size((int)(m_report.PageWidth * ZoomFactor) + 2 * m_iBorderLeft, (int)(m_report.PageHeight * ZoomFactor) + 2 * m_iBorderTop);
            // AutoScrollPosition is zero or negative, so negating it and dividing by the zoom
            // gives the number of report units scrolled past.
            m_iOffsetX = (int)(-AutoScrollPosition.X / ZoomFactor);
            m_iOffsetY = (int)(-AutoScrollPosition.Y / ZoomFactor);
        }

        private Point ToReport(Point screen)
        {
            // Inverse of ToScreen, using integer division. At Zoom 100 with offset 0, a click at x
            // = 50 gives (50 - 20) * 1000 / 300 = 100.
            return new Point(
                (screen.X - m_iBorderLeft) * 1000 / (3 * m_report.Zoom) + m_iOffsetX,
                (screen.Y - m_iBorderTop) * 1000 / (3 * m_report.Zoom) + m_iOffsetY);
        }

        private RectangleF ToScreen(Rectangle rect)
        {
            // Uses floats so fractional pixel sizes survive at small zoom. Width and height are
            // only scaled, never shifted.
            return new RectangleF(
                (rect.X - m_iOffsetX) * ZoomFactor + m_iBorderLeft,
                (rect.Y - m_iOffsetY) * ZoomFactor + m_iBorderTop,
                rect.Width * ZoomFactor,
                rect.Height * ZoomFactor);
        }

        private int Snap(int iValue)
        {
            int grid = m_report.PageGrid;
            // Rounds to the nearest multiple of PageGrid. With a grid of 50, 124 gives 100 and 126
            // gives 150. Math.Round rounds halves to even, so 125 gives 100 and 175 gives 200.
            return (int)Math.Round(iValue / (double)grid) * grid;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!EditEnabled || m_report == null || e.Button != MouseButtons.Left)
            {
                return;
            }
            // Taking focus here is what lets OnKeyDown receive the Delete key. The Selectable
            // style set in the constructor allows the control to take focus.
            Focus();
            // The offsets must be current before ToReport converts the click.
            UpdateScrolling();
            m_dragStart = ToReport(e.Location);
            TReportField hit = null;
            // The loop has no break, so the last matching field in ReportFields wins. Where fields
            // overlap, the later one in the list is picked.
            foreach (TReportField field in m_report.ReportFields)
            {
                if (field.Page == m_report.ActualPage && field.Rectangle.Contains(m_dragStart))
                {
                    hit = field;
                }
            }
            ActualField = hit;
            m_bMoving = hit != null;
            m_bDrawing = hit == null;
            // A move starts from the field's current, unsnapped bounds. A new drawing starts as an
            // empty rectangle at the snapped click point.
            m_dragRect = hit != null ? hit.Rectangle : new Rectangle(Snap(m_dragStart.X), Snap(m_dragStart.Y), 0, 0);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!m_bMoving && !m_bDrawing)
            {
                return;
            }
            Point p = ToReport(e.Location);
            if (m_bMoving)
            {
                Rectangle r = m_actualField.Rectangle;
                // The shift is measured from the field's bounds, which stay unchanged until
                // mouse-up, so repeated moves do not accumulate. Only the corner is snapped; width
                // and height are kept.
                m_dragRect = new Rectangle(Snap(r.X + p.X - m_dragStart.X), Snap(r.Y + p.Y - m_dragStart.Y), r.Width, r.Height);
            }
            else
            {
                // Taking min and max keeps the size positive when dragging up or left. Because
                // each corner is snapped, a drag shorter than half a grid step can end with a
                // width or height of zero.
                int x1 = Snap(Math.Min(m_dragStart.X, p.X)), y1 = Snap(Math.Min(m_dragStart.Y, p.Y));
                int x2 = Snap(Math.Max(m_dragStart.X, p.X)), y2 = Snap(Math.Max(m_dragStart.Y, p.Y));
                m_dragRect = new Rectangle(x1, y1, x2 - x1, y2 - y1);
            }
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // A move that ends on the original bounds, such as a plain click, changes nothing and
            // raises no FieldMoved.
            if (m_bMoving && m_dragRect != m_actualField.Rectangle)
            {
                m_actualField.Rectangle = m_dragRect;
                if (FieldMoved != null)
                {
                    FieldMoved(this, EventArgs.Empty);
                }
            }
            else if (m_bDrawing && m_dragRect.Width > 0 && m_dragRect.Height > 0 && FieldAdded != null)
            {
                // The control never adds the field itself; a handler has to create it from these
                // bounds. A rectangle with zero width or height is dropped before this point.
                FieldAdded(this, new TFieldAddedEventArgs(m_dragRect));
            }
            // The flags are cleared even when nothing was applied, so later mouse moves with no
            // drag draw no preview.
            m_bMoving = false;
            m_bDrawing = false;
            Invalidate();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode != Keys.Delete || !EditEnabled || m_report == null || m_actualField == null)
            {
                return;
            }
            TReportField field = m_actualField;
            // The field is removed before FieldDeleted fires, so handlers see the report without
            // it. Clearing ActualField first raises ActualFieldChanged with null.
            m_report.ReportFields.Remove(field);
            ActualField = null;
            if (FieldDeleted != null)
            {
                FieldDeleted(this, new TFieldDeletedEventArgs(field));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_report == null)
            {
                return;
            }
            UpdateScrolling();
            Graphics g = e.Graphics;
            // The page is drawn from report origin 0,0, so it moves left and up as the view
            // scrolls.
            RectangleF page = ToScreen(new Rectangle(0, 0, m_report.PageWidth, m_report.PageHeight));
            g.FillRectangle(Brushes.White, page);
            g.DrawRectangle(Pens.Black, page.X, page.Y, page.Width, page.Height);

            // Converts FontSize from points to report units (254 / 72 per point) and then to
            // pixels, with a minimum of 1. At 10 pt and Zoom 100: 10 * 254 / 72 * 0.3 ≈ 10.6
            // pixels. Every field is drawn with this one report font.
            float fontPixels = Math.Max(1f, m_report.FontSize * 254f / 72f * ZoomFactor);
            using (Font font = new Font(m_report.FontName, fontPixels, TReport.GetFontStyle(m_report.Bold, m_report.Italics, m_report.Underline, m_report.Strikeout), GraphicsUnit.Pixel))
            using (Pen framePen = new Pen(Color.LightGray) { DashStyle = DashStyle.Dot })
            {
                foreach (TReportField field in m_report.ReportFields)
                {
                    if (field.Page != m_report.ActualPage)
                    {
                        continue;
                    }
                    RectangleF r = ToScreen(field.Rectangle);
                    // Compares ARGB values because Color equality also compares names. Fields with
                    // a white background are left unfilled.
                    if (field.BackColor.ToArgb() != Color.White.ToArgb())
                    {
                        using (Brush brush = new SolidBrush(field.BackColor))
                        {
                            g.FillRectangle(brush, r);
                        }
                    }
                    // The selected field gets a solid blue frame; all other fields get a dotted
                    // light gray frame.
                    g.DrawRectangle(field == m_actualField ? Pens.Blue : framePen, r.X, r.Y, r.Width, r.Height);
                    switch (field.Type)
                    {
                        case TReportFieldType.graphicsField:
                            if (field.Bitmap != null)
                            {
                                g.DrawImage(field.Bitmap, r);
                            }
                            break;
                        case TReportFieldType.dataField:
                            // A data field shows its localized name in angle brackets, in blue,
                            // instead of a value.
                            TextDrawing.Write(g, "<" + field.LocalizedText + ">", Color.Blue, font, r, field.Alignment);
                            break;
                        default:
                            TextDrawing.Write(g, field.Text, field.Color, font, r, field.Alignment);
                            break;
                    }
                }
            }
            // The preview is drawn last so that it appears above all fields.
            if (m_bMoving || m_bDrawing)
            {
                using (Pen dragPen = new Pen(Color.Blue) { DashStyle = DashStyle.Dash })
                {
                    RectangleF r = ToScreen(m_dragRect);
                    g.DrawRectangle(dragPen, r.X, r.Y, r.Width, r.Height);
                }
            }
        }
    }
}
