using System;
using System.Drawing;

namespace Obbera.Report
{
    /// <summary>
    /// A field drawn in the designer: its bounds in report units (0.1 mm), for the host to add.
    /// </summary>
    public class TFieldAddedEventArgs : EventArgs
    {
        public TFieldAddedEventArgs(Rectangle bounds)
        {
            Bounds = bounds;
        }

        public Rectangle Bounds { get; }
    }

    /// <summary>
    /// A field the designer removed from the report.
    /// </summary>
    public class TFieldDeletedEventArgs : EventArgs
    {
        public TFieldDeletedEventArgs(TReportField reportField)
        {
            ReportField = reportField;
        }

        public TReportField ReportField { get; }
    }
}
