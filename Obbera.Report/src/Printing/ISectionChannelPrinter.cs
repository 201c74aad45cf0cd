/*
 * Declares how callers fill a DataTable through a printer, given section and point column indexes.
 */
using System.Data;

namespace Obbera.Report.Printing
{
    public interface ISectionChannelPrinter
    {
        DataTable AddRows(DataTable outTable, int sectionColumnIndex, int pointColumnIndex);
        


        bool AddSumary { set; }
        /// <summary>
        /// Passed by ref, so an implementation may replace the caller's table with another
        /// instance.
        /// </summary>
        void AddTotalSummary(ref DataTable dataTable);
        int SummmaryIndex { get; }
    }
}
