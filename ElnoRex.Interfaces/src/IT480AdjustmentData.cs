/*
 * Holds one adjustment record of a probe: its unit and PhysVal code, a flag for using the data, a
 * certificate number with issue and validity dates, and a list of points together with a point
 * count and an exponent.
 */
using System;
using Obbera.Library.Measurement;

namespace ElnoRex.Interfaces
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// 
    /// </summary>
    public interface IT480AdjustmentData
    {
        Unit Unit { get; set; }
        uint PhysVal { get; set; }
        bool UseAdjustmentData { get; set;}
        String CertificateNumber { get; set; }
        DateTime IssueDate { get; set; }
        DateTime ValidUntil { get; set; }
        int UsedPoints { get; set; }
        ObservableCollection<AdjustmentValue> AdjustmentValues { get; set; }
        int Exponent { get; set; }
    }
}
