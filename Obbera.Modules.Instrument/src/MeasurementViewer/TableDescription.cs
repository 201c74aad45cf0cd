/*
 * Turns a recorded protocol into a DataTable of strings: an optional time stamp column first, then
 * one column per distinct channel name, with one row per measurement row. Each cell holds the
 * formatted value, followed by the comment when there is one. Next to the table it keeps a
 * TableField for each channel column, and the field's check state decides whether that column
 * exists in the table at all. Check states are read from a file named after the protocol before
 * the schema is built, and the file is rewritten whenever a field's IsChecked changes after
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using Infragistics.Windows.DataPresenter;
using Obbera.BusinessObjects.Measurement;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces.SectionChannel;
using Obbera.DataAccess.Interfaces;
using Obbera.Library.Measurement;
using Obbera.Modules.Interfaces;
using System.ComponentModel;
using Obbera.Base;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public class TableDescription
    {
        /// <summary>
        /// One column choice offered to the user; its caption equals the DataTable column name, and
        /// changes raise PropertyChanged so bound check boxes stay in sync.
        /// </summary>
        public class TableField : INotifyPropertyChanged
        {
            private string caption;
            private bool isChecked;
            TableDescription tableDescription;
            public event PropertyChangedEventHandler PropertyChanged;

            public TableField(TableDescription tableDescription, string caption)
            {
                // Must be assigned before IsChecked is set below, because the IsChecked setter
                // reads tableDescription.SaveColumnChanges.
                this.tableDescription = tableDescription;
                IsChecked = true;
                Caption = caption;
            }
            public string Caption { get { return caption; } set { caption = value; InvokePropertyChanged("Caption"); } }
            /// <summary>
            /// Any assignment, even of the same value, rewrites the saved state of every field of
            /// the owning table, but only once SaveColumnChanges is true.
            /// </summary>
            public bool IsChecked { get { return isChecked; } set { isChecked = value; InvokePropertyChanged("IsChecked"); if (tableDescription.SaveColumnChanges) tableDescription.SaveColumnState(); } }

            private void InvokePropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        public TableDescription(IDatabase db, IProtocol protocol, LocalizerClass localize, bool automaticAddDateTimeColumn = true)
        {
            // A protocol with a blank name gets one built from its start and end times, because
            // the name becomes the settings file name.
            if (protocol != null && (string.IsNullOrWhiteSpace(protocol.Name)))
            {
                string name = string.Format("Soldalin {0}-{1}", protocol.StartTime, protocol.EndTime);
                protocol.Name = name;
            }
            this.ProtocolName = LocationHelper.MakeValidFileName(protocol.Name);
            this.BuildTable(localize, protocol, automaticAddDateTimeColumn);
            // Enabled only after building, so the IsChecked assignments made while loading states
            // don't each rewrite the settings file.
            SaveColumnChanges = true;
        }

        internal bool SaveColumnChanges { get; set; }
        private string ProtocolName { get; set; }
        private bool hasDateTimeColumn;

        /// <summary>
        /// Writes one entry per TableField in list order, e.g. three fields with the second
        /// unchecked give "true;false;true;". Write errors are printed to the console and not
        /// passed to the caller.
        /// </summary>
        internal void SaveColumnState()
        {
            string content = string.Empty;
            foreach (var item in TableFields)
            {
                if (item.IsChecked) content += "true;";
                else content += "false;";
            }

            var fileName = LocationHelper.GetSettingsDirectory() + this.ProtocolName;
            try
            {
                System.IO.File.WriteAllText(fileName, content);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        private void BuildTable(LocalizerClass localize, IProtocol protocol, bool automaticAddDateTimeColumn)
        {
            TableFields = new List<TableField>();
            DataTable dt = new DataTable();
            // When added, this column is index 0, which BuildTableData fills with each row's time
            // stamp.
            if (automaticAddDateTimeColumn) dt.Columns.Add(localize["Label.DateTime.Text"], typeof(string)); //Zeit
            this.hasDateTimeColumn = automaticAddDateTimeColumn;
            this.BuildTableSchema(dt, protocol);
            this.BuildTableData(dt, protocol);
            DataTable = dt;
        }

        private void BuildTableData(DataTable dataTable, IProtocol protocol)
        {
            // Caches column names by channel index across all rows, so each name is computed once.
            Dictionary<int, string> columnNames = new Dictionary<int, string>();
            for (int rowNumber = 0; rowNumber < protocol.MeasureDataRows.Count; rowNumber++)
            {
                DataRow dataRow = dataTable.NewRow();
                IMeasureDataRow measureRow = protocol.MeasureDataRows[rowNumber];
                // A null measurement row still adds an empty table row, keeping the row count
                // equal to MeasureDataRows.Count.
                if (measureRow != null)
                {
                    if (this.hasDateTimeColumn) dataRow[0] = measureRow.DateTime.ToString("G", DateTimeFormatInfo.CurrentInfo);
                    BuildTableDataRow(protocol, columnNames, dataRow, measureRow);
                }
                dataTable.Rows.Add(dataRow);
            }
        }

        private void BuildTableDataRow(IProtocol protocol, Dictionary<int, string> columnNames, DataRow dataRow, IMeasureDataRow measureRow)
        {
            for (int columnIndex = 0; columnIndex < protocol.Channels.Count; columnIndex++)
            {
                if (measureRow[columnIndex] != null)
                {
                    string commentValue = ((ICommentable)measureRow[columnIndex]).Comment;
                    string numericValue = MeasureHelpers.ConvertMeasureValueToString(measureRow[columnIndex], NumberFormatInfo.CurrentInfo);

                    // A comment follows a pipe, e.g. value "12.5" with comment "valve open" gives
                    // "12.5|valve open".
                    if (commentValue.Length > 0)
                    {
                        numericValue = numericValue + "|" + commentValue;
                    }

                    string columnName = "";
                    if (columnNames.ContainsKey(columnIndex))
                    {
                        columnName = columnNames[columnIndex];
                    }
                    else
                    {
                        string unitLocalizedName = UnitName.GetLocalizedName(protocol.Channels[columnIndex].Unit);
                        columnName = this.GetColumnNameForChannel(protocol.Channels[columnIndex], columnIndex);
                        columnNames[columnIndex] = columnName;
                    }

                    // Unchecked columns were never added to the table, and writing a missing
                    // column through the DataRow indexer throws, so hidden channels are skipped.
                    // Channels sharing a name share a column, so the last non-null one in channel
                    // order wins.
                    if (this.GetColumnIsVisible(columnName))
                    {
                        dataRow[columnName] = numericValue;
                    }
                }
            }
        }

        private string GetColumnNameForChannel(IChannel channel, int columnIndex)
        {

            string unitLocalizedName = UnitName.GetLocalizedName(channel.Unit);
            string columnName = "";
            // Section channels get one of two fixed labels, so they collapse into at most two
            // columns; other channels get "Name [unit]", e.g. "Pressure [bar]".
            if (channel is ISectionChannel)
            {
                if (channel.UniqueLabel == SectionChannelLabels.UniqueSectionLabel)
                {
                    columnName = SectionChannelLabels.UniqueSectionLabel;//sectionLabel 
                }
                else
                {
                    columnName = SectionChannelLabels.UniquePointLabel;
                }
            }
            else
            {
                columnName = string.Format("{0} [{1}]", channel.Name, unitLocalizedName);
            }
            return columnName;
        }

        private void BuildTableSchema(DataTable dataTable, IProtocol protocol)
        {
            // Saved states are matched to fields by position, not caption, so they line up only
            // while channel order and names stay the same.
            List<bool> columnState = this.LoadColumnState();

            for (int columnIndex = 0; columnIndex < protocol.Channels.Count; columnIndex++)
            {

                string columnName = this.GetColumnNameForChannel(protocol.Channels[columnIndex], columnIndex);
                if (!dataTable.Columns.Contains(columnName) && !this.TableFields.Any(field => field.Caption == columnName))
                {
                    this.TableFields.Add(new TableField(this, columnName));
                    int currentIndex = this.TableFields.Count - 1;
                    bool isChecked = true;
                    // Fields beyond the saved list default to visible, e.g. saved "true;false;"
                    // with four fields hides only the second.
                    if (columnState.Count > currentIndex)
                    {
                        isChecked = columnState[currentIndex];
                    }
                    this.TableFields[currentIndex].IsChecked = isChecked;
                    // A hidden column keeps its TableField but gets no table column; the table is
                    // built once, so later toggles change only the saved file.
                    if (isChecked)
                    {
                        dataTable.Columns.Add(columnName, typeof(string));
                    }
                }
            }
        }

        private bool GetColumnIsVisible(string columnName)
        {
            // True when any field with this caption is checked.
            if (this.TableFields.Any(col => (col.IsChecked && col.Caption == columnName) == true))
            {
                return true;
            }
            return false;
        }

        private List<bool> LoadColumnState()
        {
            var fileName = LocationHelper.GetSettingsDirectory() + this.ProtocolName;
            try
            {
                List<bool> currentState = new List<bool>();
                string content = System.IO.File.ReadAllText(fileName);
                // Empty items, such as the one after the trailing separator, are skipped; any text
                // other than "true" reads as unchecked.
                foreach (var item in content.Split(';'))
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        currentState.Add(item == "true");
                    }
                }
                return currentState;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }

            // A missing or unreadable file yields an empty list, which makes every column visible.
            return new List<bool>();
        }

        public DataTable DataTable { get; private set; }
        public List<TableField> TableFields { get; private set; }
    }
}
