/*
 * Fills a given protocol from a vi2 file through a COM file object. The file's columns become
 * channels, computed channels are added next, and each file row is recorded as a data row holding
 * its raw values and then its computed values. File objects are cached in a static dictionary
 * keyed by file path, so all readers of the same path reuse one object until Dispose on any of
 * them removes and releases it. Each Read opens its own protocol object and releases it at the
 * end, even when reading throws.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using NValidate.Framework;
using Tcddka;
using Obbera.BusinessObjects.Measurement.ComputedChannel;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.Library.Measurement;
using Obbera.BusinessObjects.Measurement;

namespace Obbera.BusinessObjects.Measurement
{
    public class ProtocolReaderVi2 : IDisposable
    {
        /// <summary>
        /// Cache of file objects shared by all instances and keyed by the exact path string; Read
        /// adds an entry on first use of a path and Dispose removes it.
        /// </summary>
        private static readonly Dictionary<string, tcvi2fileClass> vi2Handles = new Dictionary<string, tcvi2fileClass>();

        /// <summary>
        /// Maps the file's Author code to an instrument name; codes not listed are used unchanged
        /// as the instrument name (see Read). Keys are compared case-sensitively, since the default
        /// string comparer is used.
        /// </summary>
        private static readonly Dictionary<string, string> _dictAuthors = new Dictionary<string, string> {
                        {"tdsd", "obbera175-176-2010_SD_data"},
                        {"t17c", "obbera175-176-2010"},
                        {"t17b", "obbera174-2010"},
                        {"tdas", "Saveris"},
                        {"t845", "obbera845"},
                        {"tx35", "obbera435-635-735"},
                        {"t521", "obbera521-526"},
                        {"t35n", "obbera350-2000"},
                        {"t600", "MUF 600-650"},
                        {"tDst", "obbera580"},
                        {"t35nld", "obbera350-454"},
                        {"t174", "obbera174"},
                        {"t177", "obbera175-"},
                        {"tsim", "SimIt"},
                        {"tana2000", "testoanalog-2000"},
                        {"tpow2000", "testopower-2000"},
                        {"t45N", "obbera454-2000"},
                        {"tzfb", "Zusatzfuehlerbox"},
                        {"tx45", "obbera445-645-945-946-545"},
                        {"t300", "obbera300-M-XL"},
                        {"t400", "obbera400-650-950"},
                        {"t454", "obbera454"},
                        {"t36x", "obbera360"},
                        {"t35x", "obbera350"},
                        {"t17x", "testostor171"},
                        {"t175", "testostor175"}
                    };

        private string _file = "";
        private Interfaces.IProtocol _protocol;

        /// <summary>
        /// Only stores its arguments, and the file is not touched until Read. The Demand check
        /// rejects a null or empty file name, while protocolToRead is not checked here.
        /// </summary>
        public ProtocolReaderVi2(Interfaces.IProtocol protocolToRead, string file)
        {
            Demand.That(file, "file").IsNotNullOrEmpty();
            _file = file;
            _protocol = protocolToRead;
        }

        /// <summary>
        /// reads the channels and rows of the vi2 file into the protocol
        /// </summary>
        /// <returns>the protocol given to the constructor, filled</returns>
        public Interfaces.IProtocol Read()
        {
            tcvi2fileClass vi2File;
            // Reuses the cached file object for this exact path, or creates one and caches it.
            if (!vi2Handles.TryGetValue(_file, out vi2File))
            {
                vi2File = new tcvi2fileClass();
                vi2Handles.Add(_file, vi2File);
            }

            // Every call opens a new protocol object, which the finally block releases; the cached
            // file object stays alive.
            Tcddka.IProtocol tcddkaProt = vi2File.Open(_file);
            try
            {
                // Channels are added before any row is read, because each value below looks up its
                // channel by column index in _protocol.Channels.
                ReadChannelsIntoProtocol(tcddkaProt);

                var computedChannelReader = new ComputedChannelReader();
                computedChannelReader.ReadChannelsIntoProtocol(_protocol, _file);

                // Rows are only added through this recorder, and the using block disposes it
                // before the COM protocol is released in finally.
                using (var recorder = _protocol.StartRecording(true))
                {
                    string instrument;
                    _protocol.Instrument = _dictAuthors.TryGetValue(tcddkaProt.Author, out instrument) ? instrument : tcddkaProt.Author;
                    // Start and end are seeded with opposite extremes so the first row sets both;
                    // timestamps t1 < t2 < t3 arriving in the order t2, t1, t3 give start t1 and
                    // end t3. With zero rows, start stays MaxValue and end stays MinValue.
                    _protocol.EndTime = DateTime.MinValue;
                    _protocol.StartTime = DateTime.MaxValue;

                    for (int row = 0; row < tcddkaProt.NumRows; row++)
                    {
                        var dataRow = recorder.GetNewMeasureDataRow();
                        dataRow.DateTime = tcddkaProt.get_TimeStamp(row);
                        if (_protocol.StartTime > dataRow.DateTime)
                        {
                            _protocol.StartTime = dataRow.DateTime;
                        }
                        if (_protocol.EndTime < dataRow.DateTime)
                        {
                            _protocol.EndTime = dataRow.DateTime;
                        }

                        for (short col = 0; col < tcddkaProt.NumCols; col++)
                        {
                            // Assumes Channels[col] is the channel that ReadChannelsIntoProtocol
                            // added for file column col; the raw value is stored as a float marked
                            // valid, without any check.
                            dataRow.AddMeasureValue(CreateMeasureValue(dataRow.DateTime, tcddkaProt.get_Val(row, col), _protocol.Channels[col]));
                        }
                        // Computed values are added after all raw values of the row and before the
                        // row is handed to the recorder.
                        computedChannelReader.AddComputedValues(_protocol, dataRow);
                        recorder.AddMeasureDataRow(dataRow);
                    }
                }
            }
            finally
            {
                // Runs on success and on exceptions, so the opened protocol object is released
                // either way.
                ComCleanup(ref tcddkaProt);
            }
            return _protocol;
        }

        /// <summary>
        /// Wraps one raw float as a measure value that is always marked MeasError.valid.
        /// </summary>
        private IMeasureValue CreateMeasureValue(DateTime measuredAt, float value, IChannel channel)
        {
            return new MeasureValue()
            {
                MeasuredAt = measuredAt,
                ValueAsFloat = value,
                Channel = channel,
                MeasError = MeasError.valid
            };
        }

        /// <summary>
        /// Adds one channel per file column, in column order. Name, decimal count and unit id come
        /// from the file, and the identifier is always MeasIdent.Invalid. Precision is the negated
        /// decimal count, so 2 decimals give -2, and the unit id is cast straight to Unit with no
        /// range check.
        /// </summary>
        private void ReadChannelsIntoProtocol(Tcddka.IProtocol tcddkaProt)
        {
            for (short i = 0; i < tcddkaProt.NumCols; i++)
            {
                _protocol.AddChannel(new Channel
                {
                    Name = tcddkaProt.get_LongName(i),
                    Ident = MeasIdent.Invalid, // in v2 we have no reference so we take to default identifier
                    Precision = -tcddkaProt.get_NumDecimals(i),
                    Unit = (Unit)tcddkaProt.get_UnitId(i)
                });
            }
        }

        /// <summary>
        /// Releases a runtime callable wrapper and nulls the caller's reference so it cannot be
        /// used again; null and non-COM values are left as they are.
        /// </summary>
        private static void ComCleanup<T>(ref T cleanMe) where T : class
        {
            if (cleanMe != null && Marshal.IsComObject(cleanMe)) {
                Marshal.ReleaseComObject(cleanMe);
                cleanMe = null;
            }
        }

        #region Implementation of IDisposable

        /// <summary>
        /// Removes this reader's path from the shared cache and releases its file object. Other
        /// readers of the same path lose the cached object too, and their next Read creates a new
        /// one. Disposing twice, or without a prior Read, does nothing.
        /// </summary>
        public void Dispose()
        {
            if (vi2Handles.ContainsKey(_file))
            {
                var handle = vi2Handles[_file];
                vi2Handles.Remove(_file);
                ComCleanup(ref handle);
            }
        }

        #endregion
    }
}
