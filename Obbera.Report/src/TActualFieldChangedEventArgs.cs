/*
 * Event data that carries one TReportField; the parameterless constructor leaves it null, and the
 * public setter lets the field be replaced after construction.
 */
using System;

namespace Obbera.Report
{
    public class TActualFieldChangedEventArgs : EventArgs
    {
        private TReportField m_reportField;

        public TActualFieldChangedEventArgs()
        {
            m_reportField = null;
        }
        public TActualFieldChangedEventArgs(TReportField reportField)
        {
            m_reportField = reportField;
        }
        public TReportField ReportField
        {
            get 
            { 
                return m_reportField;
            }
            set 
            { 
                m_reportField = value;
            }
        }    
    }
}
