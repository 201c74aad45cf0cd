/*
 * Builds a printable table from a copy of a table of measurement rows. It walks the rows in order
 * and inserts a localized heading row whenever the protocol or measuring-point number read from
 * the given columns changes. It can copy each measurement row under the headings with an indented
 * label, and it appends min, max and average summary rows for each point block, each protocol
 * block and the whole table. AddRows drives this, and InsertRegionSummary and AddTotalSummary call
 * FillRegionResults once per requested statistic, which hands an input row range to
 * ComputeResults. Region bounds index the input copy, not the output table, so summaries reflect
 * the input values whatever rows were inserted. Column 0 holds labels and is never aggregated.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using NValidate.Framework;
using System.Resources;
using Obbera.Base;

namespace Obbera.Report.Printing
{
    public class SectionChannelPrinter : ISectionChannelPrinter
    {
        /// <summary>
        /// Snapshot taken in the constructor; every region index and every aggregated value refers
        /// to this table.
        /// </summary>
        DataTable m_inputTable;
        /// <summary>
        /// Controls whether AddTotalSummary writes its separator row; the constructor sets it when
        /// any statistic is requested, and AddSumary can overwrite it.
        /// </summary>
        bool m_bAddSumary;
        float[] m_fRangesMin;
        float[] m_fRangesMax;
        float[] m_fRangesMean;
        int[] m_iRangesCount;
        /// <summary>
        /// Decimal digits per column used to format results; FillRegionResults resets it to zero
        /// and ComputeResults fills it.
        /// </summary>
        int[] m_iPrecision;
        bool m_showTableMinValues;
        bool m_showTableMaxValues;
        bool m_showTableAverageValues;
        /// <summary>
        /// When false, AddRows writes only heading and summary rows, not the measurement rows
        /// themselves.
        /// </summary>
        bool m_showTableMeasureValues;
        
        /// <summary>
        /// Localized heading prefixes, loaded once here so AddRows does not reload resources for
        /// every row.
        /// </summary>
        string m_strPoint;
        string m_strSection;
       
        public SectionChannelPrinter(DataTable inputTable,
                                     bool showTableMinValues,
                                     bool showTableMaxValues, bool showTableAverageValues, bool showTableMeasureValues)
        {
            Demand.That(inputTable, "DataTable inputTable").IsNotNull();

            // The copy keeps later changes to the caller's table out of the summaries.
            m_inputTable = inputTable.Copy();
            ResourceManager rm = new ResourceManager("Obbera.Report.ObberaReport", this.GetType().Assembly);
            m_strSection = Localize.GetText(rm, "Label.ProtocolNo");
            m_strPoint = Localize.GetText(rm, "Label.MeasuringPoint");

            m_showTableMinValues = showTableMinValues;
            m_showTableMaxValues = showTableMaxValues;
            m_showTableAverageValues = showTableAverageValues;
            m_showTableMeasureValues = showTableMeasureValues;

            // Equivalent to min || max || average; the measure-values flag does not count, because
            // it adds no summary rows.
            this.m_bAddSumary = showTableMinValues || showTableMaxValues ? true : showTableAverageValues;
        }

        //=====================================================================
        public DataTable AddRows(DataTable outTable,int sectionColumnIndex, int pointColumnIndex)
        {
            Demand.That(outTable, "DataTable outTable").IsNotNull();

            // Output is rebuilt from scratch, so calling AddRows twice on the same table does not
            // duplicate rows.
            outTable.Rows.Clear();
            // Current* hold the last seen numbers, starting at 0; a failed parse also yields 0,
            // which later suppresses the heading for that row.
            int iCurrentPoint = 0, iCurrentSection = 0, iPoint = 0, iSection = 0;
            int iSectionStart = 0, iPointStart = 0;
            bool bExistsPoints = false;
            bool bExistsSection = false;
            bool bExistsPointsSummary = false;
            int iSummaryRowCountDebug = 0;

            // Each input row i may close a previous region (summary rows), open a new one (heading
            // rows), then append its own copied row.
            for (int i = 0; i < m_inputTable.Rows.Count; i++)
            {
                // Index 0 means "no such column", since column 0 is the label column; the last
                // parsed value carries over when a column is disabled.
                if (sectionColumnIndex > 0)
                    int.TryParse (m_inputTable.Rows[i][sectionColumnIndex].ToString (), out iSection);
                if (pointColumnIndex > 0)
                    int.TryParse (m_inputTable.Rows[i][pointColumnIndex].ToString (), out iPoint);

                if (iCurrentSection != iSection || iCurrentPoint != iPoint)
                {
                    if (iCurrentPoint != iPoint && pointColumnIndex > 0)
                    {
                        // A point change only closes the previous point block once a point has
                        // been seen and the new number is non-zero, so rows without a point number
                        // stay in the running block.
                        if (bExistsPoints && iPoint != 0)
                        {
                            bExistsPointsSummary = true;

                            InsertRegionSummary(ref outTable, iPointStart, i - 1, " ", iSummaryRowCountDebug, false);
                            iPointStart = i;
                        }
                    }
                    if (iCurrentSection != iSection && sectionColumnIndex > 0)
                    {
                        if (bExistsSection)
                        {
                            // A new protocol starts fresh: the final point block is summarized
                            // here, before the protocol summary, so the point summary is listed
                            // first.
                            bExistsPointsSummary = false;
                            if( bExistsPoints )
                            {
                                InsertRegionSummary(ref outTable, iPointStart, i - 1, " ", iCurrentPoint, true);
                                iPointStart = i;
                            }
                            // The section summary range starts at iSectionStart and ends at the
                            // row before the change, i.e. the inclusive range iSectionStart..i-1
                            // in the input table.
                            InsertRegionSummary(ref outTable, iSectionStart, i - 1, "", iSummaryRowCountDebug, false);
                            iSectionStart = i;
                        }
                    }
                    if (iCurrentPoint != iPoint)
                    {
                        bExistsPoints = true;
                    }
                    if (iCurrentSection != iSection)
                    {
                        bExistsSection = true;
                    }

                    iCurrentPoint = iPoint;
                    iCurrentSection = iSection;

                    StringBuilder strNewRowText = new StringBuilder();
                    // Heading rows are written only for positive numbers; for example, protocol 3
                    // gives "<ProtocolNo label> 3" in column 0, with the other cells left empty.
                    if (sectionColumnIndex > 0 && iSection > 0)
                    {
                        strNewRowText.Append(m_strSection + " " + iSection.ToString());
                        DataRow rowNew = outTable.NewRow();
                        rowNew[0] = strNewRowText.ToString();
                        outTable.Rows.Add(rowNew);
                    }
                    if (pointColumnIndex > 0 && iPoint > 0)
                    {
                        strNewRowText.Clear();
                        strNewRowText.Append(m_strPoint + " " + iPoint.ToString());
                        DataRow rowPoint = outTable.NewRow();
                        rowPoint[0] = strNewRowText.ToString();
                        outTable.Rows.Add(rowPoint);
                    }
                }

                if (m_showTableMeasureValues)
                {
                    DataRow dataRow = outTable.NewRow();
                    // ItemArray is cloned, so the output row does not share the array with the
                    // input row; outTable needs at least as many columns as the input.
                    dataRow.ItemArray = (object[])m_inputTable.Rows[i].ItemArray.Clone();
                    // The two-space prefix indents measurement labels below the heading rows.
                    dataRow[0] = "  " + dataRow[0];
                    outTable.Rows.Add(dataRow);
                }
            }

            if (bExistsSection || bExistsPoints)
            {
                // i is reused as the last input index, because the summary ranges are inclusive.
                int i = (m_inputTable.Rows.Count - 1);

                if (bExistsPointsSummary)
                {
                    InsertRegionSummary(ref outTable, iPointStart, i, " ", iCurrentPoint, true);
                }
                // When there is no protocol column, iSectionStart stays 0, so this call summarizes
                // all input rows.
                InsertRegionSummary(ref outTable, iSectionStart, i, "", iCurrentPoint, true);
            }
            // The whole-table totals are written only when a protocol column is given.
            if (sectionColumnIndex > 0)
            {
                AddTotalSummary(ref outTable);
            }
            return outTable;
        }

        //=====================================================================
        private void AddEmptyRow(ref DataTable dataOut)
        {
            DataRow row = dataOut.NewRow();
            // The literal "empty" marks a separator row before the overall totals.
            row[0] = "empty";
            dataOut.Rows.Add(row);
        }

        //=====================================================================
        public void AddTotalSummary(ref DataTable dataTable)
        {
            int iStart = 0;
            // Unlike the regions, iEnd is already exclusive here, so FillRegionResults receives
            // the full row count.
            int iEnd = m_inputTable.Rows.Count;
            ResourceManager rm = new ResourceManager("Obbera.Report.ObberaReport", this.GetType().Assembly);

            //title , values
            List<string[]> arlResults = new List<string[]>(3);
            List<string> arlTitles = new List<string>(3);

            if (m_showTableMinValues)
            {
                arlTitles.Add(Localize.GetText(rm, "Label.OverallMinimum.Text"));
                arlResults.Add(FillRegionResults(true, false, false, false, iStart, iEnd));
            }
            if (m_showTableMaxValues)
            {
                arlTitles.Add(Localize.GetText(rm, "Label.OverallMaximum.Text"));
                arlResults.Add(FillRegionResults(false, true, false, false, iStart, iEnd));
            }
            if (m_showTableAverageValues)
            {
                arlTitles.Add(Localize.GetText(rm, "Label.OverallAverage.Text"));
                arlResults.Add(FillRegionResults(false, false, true, false, iStart, iEnd));
            }

            // The separator is added even when the lists are empty if AddSumary set the flag to
            // true.
            if (m_bAddSumary)
                AddEmptyRow(ref dataTable);

            for (int i = 0; i < arlTitles.Count; i++)
            {
                DataRow rowLow = dataTable.NewRow();
                rowLow[0] = arlTitles[i];
                // j starts at 1 because column 0 holds the title; result slot 0 always stays "-".
                for (int j = 1; j < arlResults[i].Length; j++)
                    rowLow[j] = arlResults[i][j];
                dataTable.Rows.Add(rowLow);
            }
        }

        //=====================================================================
        private void InsertRegionSummary(
                                        ref DataTable dataTable,
                                        int from, int to,
                                        string name, 
                                        int currentPoint,
                                        bool bFinish)
        {
            // Regions of one or two rows get no summary; for example, from=4 to=5 (2 rows) returns
            // here, while from=4 to=6 (3 rows) is summarized.
            if (to - from <= 1)
                return;

            // Converts the inclusive end into an exclusive one, so FillRegionResults computes the
            // count as to - from; 4..6 becomes 3 rows.
            to++;

            ResourceManager rm = new ResourceManager("Obbera.Report.ObberaReport", this.GetType().Assembly);

            //title , values
            List<string[]> arlResults = new List<string[]>(3);
            List<string> arlTitles = new List<string>(3);

            if (m_showTableMinValues)
            {
                // Point summaries pass name " " and protocol summaries pass "", so point titles
                // get one extra leading space and are indented further.
                arlTitles.Add(name + " " +Localize.GetText(rm, "Label.Minimum.Text"));
                arlResults.Add(FillRegionResults(true, false, false, false, from, to));
            }
            if (m_showTableMaxValues)
            {
                arlTitles.Add(name + " " +Localize.GetText(rm, "Label.Maximum.Text"));
                arlResults.Add(FillRegionResults(false, true, false, false, from, to));
            }
            if (m_showTableAverageValues)
            {
                arlTitles.Add(name + " " +Localize.GetText(rm, "Label.Average.Text"));
                arlResults.Add(FillRegionResults(false, false, true, false, from, to));
            }

            //create text rows
            for (int i = 0; i < arlTitles.Count; i++)
            {
                DataRow rowLow = dataTable.NewRow();
                rowLow[0] = arlTitles[i];
                for (int j = 1; j < arlResults[i].Length; j++)
                    rowLow[j] = arlResults[i][j];

                    if (m_showTableMeasureValues)
                    {
                        dataTable.Rows.Add(rowLow);
                    }
                    else
                    {
                        dataTable.Rows.Add(rowLow);
                    }
            }
        }

        //=============================================================
        private string[] FillRegionResults(bool bMin, bool bMax, bool bMean, bool bOverallValue, int from, int to)
        {
            // Each call resets the per-column state, so precision found in one region never
            // carries into another.
            int iSumCols = m_inputTable.Columns.Count;
            m_fRangesMin = new float[iSumCols];
            m_fRangesMax = new float[iSumCols];
            m_fRangesMean = new float[iSumCols];
            m_iRangesCount = new int[iSumCols];
            m_iPrecision = new int[iSumCols];

            string[] strFinalResults = new string[iSumCols];
            for (int i = 0; i < iSumCols; i++)
            {
                m_fRangesMin[i] = float.MaxValue;
                m_fRangesMax[i] = float.MinValue;
                m_fRangesMean[i] = 0.0f;
                m_iRangesCount[i] = 0;
                m_iPrecision[i] = 0;
                // "-" is the placeholder for any column that yields no numeric value.
                strFinalResults[i] = "-";
            }

            if (bMin || bMax || bMean)
            {
                // The caller's range arrives as a start index and an exclusive end; ComputeResults
                // takes a start index and a row count.
                ComputeResults(ref strFinalResults, from, to - from, 0, bMin, bMax, bMean);
            }
            else
            {
                return strFinalResults;
            }

            return strFinalResults;
        }

        //=============================================================
        private void ComputeResults(ref string[] output, int iStart, int iRows, int iRange, bool bMin, bool bMax, bool bMean)
        {
            if (!bMin && !bMax && !bMean)
                return;

            int iSumCols = m_inputTable.Columns.Count;
            float[] iMin = new float[iSumCols];
            float[] iMax = new float[iSumCols];
            float[] iSum = new float[iSumCols];
            int[] iCount = new int[iSumCols];
            int k;
            for (k = 0; k < iSumCols; k++)
            {
                iMin[k] = float.MaxValue;
                iMax[k] = float.MinValue;
                iSum[k] = 0;
                iCount[k] = 0;
                // Every slot, including label column 0, starts as "-"; only columns 1 and above
                // are computed.
                output[k] = "-";
            }

            // The separator comes from the current culture, matching the culture Convert.ToSingle
            // uses for parsing.
            string numberDecimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            for (int i = 0; i < iRows; i++)
            {
                DataRow drResults = m_inputTable.Rows[iStart + i];
                for (int j = 1; j < iSumCols; j++)
                {
                    try
                    {
                        // Only string cells count; cells of other types, including DBNull, give
                        // null here and are skipped.
                        String strValue = drResults[j] as String;
                        if (strValue != null )
                        {
                            // A leading "*" is dropped before parsing, so "*12.5" counts as 12.5.
                            if (strValue.StartsWith("*"))
                            {
                                strValue = strValue.Substring(1);
                            }
                            // "-" and a cell of six spaces are treated as having no value.
                            if (strValue != "-" && strValue != "      ")
                            {
                                if (strValue.Contains("|"))
                                {
                                    // Only the text before the first "|" is parsed; for example,
                                    // "4.2|x" counts as 4.2.
                                    strValue = strValue.Split('|')[0];
                                }
                                float iValue = Convert.ToSingle(strValue);
                                if (iValue < iMin[j])
                                {
                                    iMin[j] = iValue;
                                }
                                if (iValue > iMax[j])
                                {
                                    iMax[j] = iValue;
                                }

                                iSum[j] += iValue;
                                iCount[j]++;

                                // Precision follows the last parsed value in the column that has a
                                // separator: "12.50" gives 5 - 2 - 1 = 2 digits, and a later "3.1"
                                // would lower it to 1 for every result in that column.
                                int iDecimalIndex = strValue.IndexOf(numberDecimalSeparator);
                                if (iDecimalIndex >= 0)
                                {
                                    m_iPrecision[j] = strValue.Length - iDecimalIndex - 1;
                                }
                            }
                        }
                    }
                    catch { /* ignore */ }
                }
            }

            if (bMin)
            {
                for (int j = 1; j < iSumCols; j++)
                {
                    // A minimum still at MaxValue means the column had no usable value.
                    if (iMin[j] == float.MaxValue)
                    {
                        output[j] = "-";
                    }
                    else
                    {
                        output[j] = iMin[j].ToString("F" + m_iPrecision[j].ToString());
                    }
                }
            }
            if (bMax)
            {
                for (int j = 1; j < iSumCols; j++)
                {
                    if (iMax[j] == float.MinValue)
                    {
                        output[j] = "-";
                    }
                    else
                    {
                        output[j] = iMax[j].ToString("F" + m_iPrecision[j].ToString());
                    }
                }
            }
            if (bMean)
            {
                for (int j = 1; j < iSumCols; j++)
                {
                    if (iCount[j] > 0)
                    {
                        // For example, 2.0 and 3.5 with precision 1 give 5.5 / 2 = 2.75, printed
                        // as "2.8" under F1.
                        output[j] = (iSum[j] / iCount[j]).ToString("F" + m_iPrecision[j].ToString());
                    }
                    else
                    {
                        output[j] = "-";
                    }
                }
            }
        }

        public bool AddSumary
        {
            set
            {
                this.m_bAddSumary = value;
            }
        }

        public int SummmaryIndex
        {
            get
            {
                // Returns the number of rows in the input copy, not the number of rows in the
                // output table.
                return this.m_inputTable.Rows.Count;
            }
        }

    }
}
