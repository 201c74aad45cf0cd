/*
 * Turns the RLT model's measured-data table into a text grid. Each NotifyDataRead rebuilds a
 * Matrix from MeasuredDataTable and replaces DataMatrix, which raises a change notification. The
 * report's RLT table is copied from this matrix.
 */
using System;
using System.Collections.Generic;
using Obbera.Base;
using Obbera.BusinessObjects.Measurement.Interfaces.RLT;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules.Instrument.MeasurementViewer.RLT
{
    /// <summary>
    /// The grid of the RLT measuring points as text: one row per vertical point, one column per horizontal point.
    /// </summary>
    public sealed class AverageDataGridViewModel : PropertyChangedNotifierObject
    {
        public sealed class Column
        {
            public string Name { get; set; }
        }

        /// <summary>
        /// Each row holds one string per column, in column order, and has as many cells as Columns
        /// has entries.
        /// </summary>
        public sealed class Matrix
        {
            public readonly List<Column> Columns = new List<Column>();
            public readonly List<string[]> Rows = new List<string[]>();
        }

        private readonly IRltModel _model;
        private bool _isNotificationActivated;
        private Matrix _dataMatrix;

        public AverageDataGridViewModel(IRltModel model, LocalizerClass localize)
        {
            _model = model;
            ActivateNotification();
        }

        public Matrix DataMatrix
        {
            get { return _dataMatrix; }
            private set
            {
                _dataMatrix = value;
                OnPropertyChanged(() => DataMatrix);
            }
        }

        /// <summary>
        /// The flag keeps repeated calls from subscribing the handler twice; the constructor
        /// already activates.
        /// </summary>
        public void ActivateNotification()
        {
            if (_isNotificationActivated) return;
            _isNotificationActivated = true;
            _model.NotifyDataRead += OnModelDataRead;
        }

        public void DeactivateNotification()
        {
            _model.NotifyDataRead -= OnModelDataRead;
            _isNotificationActivated = false;
        }

        /// <summary>
        /// A 2×3 table gives columns named "1", "2" and "3" and two rows of three cells, with null
        /// cells as empty strings. A null table still replaces DataMatrix, with an empty matrix.
        /// </summary>
        private void OnModelDataRead(object sender, EventArgs e)
        {
            var table = _model.MeasuredDataTable;
            var matrix = new Matrix();
            if (table != null)
            {
                for (int j = 0; j < table.GetLength(1); j++)
                    matrix.Columns.Add(new Column { Name = (j + 1).ToString() });
                for (int i = 0; i < table.GetLength(0); i++)
                {
                    var row = new string[table.GetLength(1)];
                    for (int j = 0; j < row.Length; j++)
                        row[j] = table[i, j] == null ? string.Empty : table[i, j].ValueAsString;
                    matrix.Rows.Add(row);
                }
            }
            DataMatrix = matrix;
        }
    }
}
