/*
 * Fills the IProtocol given to the constructor with channels, rows of measured values, header
 * fields, extra parameters and comments read from one measurement file. Read opens the file with
 * WMmgr.Open and picks a reader from the runtime type of the returned object: PMV, normal, RLT,
 * RLT2 or turbulence. It disposes the file afterwards and merges an optional XML sidecar of
 * comments when rows exist. The normal and turbulence readers first build the channel list and
 * record in _convertedChannels which channels need unit conversion. Each row is then built through
 * CreateMeasureValue, which decodes error codes from the value's bits and converts units, and is
 * handed to the recorder from StartRecording. The RLT path builds a coordinate grid and adds rows
 * directly. Channels must exist before rows, because each value is matched to its channel by
 * column index.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Text;

using Common.Logging;

using Obbera.BusinessObjects.Measurement.ComputedChannel;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces.PMV;
using Obbera.BusinessObjects.Measurement.Interfaces.SectionChannel;
using Obbera.BusinessObjects.Measurement.Interfaces.WBGT;
using Obbera.BusinessObjects.Measurement.SectionChannel;
using Obbera.Library.Measurement;
using Obbera.Library.Measurement.MeanValues;
using Obbera.Base;
using wm = wrapmmgr;
using Obbera.BusinessObjects.Measurement.RLT;
using Obbera.BusinessObjects.Measurement.Interfaces.RLT;

using System.Xml.Linq;
using System.Collections;

namespace Obbera.BusinessObjects.Measurement
{
    /// <summary>
    /// Lädt Protokoll-Daten aller unterstützten Geräte-Typen von mmf- und RLT-Dateien
    /// </summary>
    internal sealed class ProtocolReaderArg : IProtocolReader
    {
        /// <summary>
        /// logger für wrapmm
        /// </summary>
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// magic numbers
        /// </summary>
        private const int PmvColumnIndex = 4;

        /// <summary>
        /// Column of the PPD values in a PMV protocol; it is only published as an extra parameter,
        /// because the PPD value itself is computed from the mean PMV.
        /// </summary>
        private const int PpdColumnIndex = 5;

        /// <summary>
        /// IsWbgtMeasurement accepts a protocol as WBGT only when it has exactly this many channels
        /// and all of them carry a temperature unit.
        /// </summary>
        private const int WbgtNumberOfChannels = 5;


        /// <summary>
        /// The WBGT column layout is radiation, ambient, humidity, WBGT and WBGT S in columns 0 to
        /// 4. DetermineWbgtExtraData reads the channels in that same order.
        /// </summary>
        private const int WbgtRadiationColumnIndex = 0;

        private const int WbgtAmbientColumnIndex = 1;

        private const int WbgtHumidityColumnIndex = 2;

        private const int WbgtColumnIndex = 3;

        private const int WbgtSColumnIndex = 4;

        /// <summary>
        /// a reference to the IProtocol that should be read
        /// </summary>
        private readonly IProtocol _protocol;

        /// <summary>
        /// converted channels that need a conversion
        /// </summary>
        private Dictionary<string, Unit> _convertedChannels = new Dictionary<string, Unit>();

        /// <summary>
        /// a reference to the unitconfig
        /// </summary>
        private DataAccess.Interfaces.IUnitConfig _unitConfig = null;

        /// <summary>
        /// constructor, inits readerState
        /// </summary>
        /// <param name="protocolToRead">reference to the protocol that should be read gets read from file into this method</param>
        public ProtocolReaderArg(IProtocol protocolToRead)
        {
            // A null argument is replaced by a fresh Protocol so that Read always has a target;
            // callers then get that new object back from Read.
            if (null == protocolToRead)
            {
                protocolToRead = new Protocol();
            }

            // The same instance is filled and returned by every Read call. Read itself clears only
            // its ExtraMeasurementParameters; the readers below add channels and rows to it.
            _protocol = protocolToRead;
        }

        /// <summary>
        /// reads a IProtocol from a file
        /// </summary>
        /// <param name="unitConfig">unitconfig parameter</param>
        /// <param name="pathToFile">filename of the datafile</param>
        /// <returns>a new IProtocol object</returns>
        public IProtocol Read(DataAccess.Interfaces.IUnitConfig unitConfig, string pathToFile)
        {
            // Cleared first so that the keys the PMV and WBGT readers add below start from an
            // empty set on every Read.
            _protocol.ExtraMeasurementParameters.Clear();

            // Kept in a field because the RLT readers pass it on to RltDataReader, and they do not
            // receive it as a parameter.
            _unitConfig = unitConfig;

            wm.WMmFile protocolFile;
            // Only a return value of 0 leads to reading. Any other value skips all readers, and
            // the protocol is returned as it stands.
            int ret = wm.WMmgr.Open(out protocolFile, pathToFile);

            if (ret == 0)
            {
                try
                {
                    // The order of the checks matters. A PMV file also passes the WMmFileProtocol
                    // test, so the PMV type is tested inside that branch before falling back to
                    // the normal reader. A file of none of the listed types is opened and disposed
                    // without being read.
                    if (protocolFile is wm.WMmFileProtocol)
                    {
                        if (protocolFile is wm.WMmFileProtocolPMV)
                        {
                            // The PMV reader adds its own extra parameters, then delegates to
                            // ReadDataFromFile for channels and rows, and finally adds the mean
                            // PMV and the PPD.
                            ReadDataFromPmvFile(protocolFile as wm.WMmFileProtocolPMV, pathToFile);
                        }
                        else
                        {
                            wm.WMmFileProtocol normalProtocol = (protocolFile as wm.WMmFileProtocol);
                            ReadDataFromFile(normalProtocol, pathToFile);
                        }
                    }
                    else if (protocolFile is wm.WMmFileProtocolRLT)
                    {
                        // The cast selects the RLT overload of ReadDataFromRltFile; the RLT2
                        // branch below selects the other overload the same way.
                        wm.WMmFileProtocolRLT rltProtocol = (protocolFile as wm.WMmFileProtocolRLT);
                        ReadDataFromRltFile(rltProtocol, pathToFile);
                    }
                    else if (protocolFile is wm.WMmFileProtocolRLT2)
                    {
                        wm.WMmFileProtocolRLT2 rlt2Protocol = (protocolFile as wm.WMmFileProtocolRLT2);
                        ReadDataFromRltFile(rlt2Protocol, pathToFile);
                    }
                    else if (protocolFile is wm.WMmFileProtocolTURB)
                    {
                        // Turbulence files store temperature and velocity per probe instead of
                        // plain columns, so they get their own channel and row reader.
                        wm.WMmFileProtocolTURB turb = (protocolFile as wm.WMmFileProtocolTURB);
                        ReadDataFromTurbFile(turb, pathToFile);
                    }
                }
                finally
                {
                    // close protocolFile
                    protocolFile.Dispose();
                }
            }

            // comment only if there is at least one data row
            if (_protocol.MeasureDataRows.Count > 0)
            {
                // protocol is ready, read the comments and add them
                AddCommentsFromFile(pathToFile);
            }

            // With an unreadable file the protocol keeps whatever it held before, apart from the
            // cleared extra parameters.
            return _protocol;
        }

        /// <summary>
        /// For RLT2 files the network header sits one level deeper, inside tMeasRLTProtocolData.
        /// Both header objects are disposed before the grid is read. The grid is not read through
        /// protocolFile: RltDataReader reads it again from pathToFile.
        /// </summary>
        private void ReadDataFromRltFile(wm.WMmFileProtocolRLT2 protocolFile, string pathToFile)
        {
            using (var information = protocolFile.ProtocolInformation)
            {
                using (var protocolData = information.tMeasRLTProtocolData)
                {
                    ReadFrom_WMEASNETWORKPROTOCOLDATA(protocolData);
                }
            }

            // A new RltDataReader is made for each call and gets the unit configuration stored by
            // Read.
            var rlt = new RltDataReader(_unitConfig);

            var protocol = rlt.ReadData(_unitConfig, pathToFile);

            // Turns the reader's coordinate table into channels and rows of this protocol.
            FromIRltDataObjectToIProtocol(protocol);
        }

        /// <summary>
        /// Same steps as the RLT2 overload, except that the network header is ProtocolInformation
        /// itself.
        /// </summary>
        private void ReadDataFromRltFile(wm.WMmFileProtocolRLT protocolFile, string pathToFile)
        {
            using (var protocolData = protocolFile.ProtocolInformation)
            {
                ReadFrom_WMEASNETWORKPROTOCOLDATA(protocolData);
            }
            var rlt = new RltDataReader(_unitConfig);

            var protocol = rlt.ReadData(_unitConfig, pathToFile);
            FromIRltDataObjectToIProtocol(protocol);
        }
        
        /// <summary>
        /// Makes two passes over MeasuredDataTable. The first collects the distinct X and Y
        /// coordinates, each formatted with three decimals, as keys of numerically sorted lists.
        /// The second places every value into a grid of Y rows by X columns. Example: points at
        /// (0.1, 1.0), (0.25, 1.0) and (0.1, 2.0) give X keys "0.100" and "0.250" and Y keys
        /// "1.000" and "2.000". This makes a 2 by 2 grid, and cell [1,1] stays null.
        /// </summary>
        private void FromIRltDataObjectToIProtocol(IRltDataObject dobj)
        {
            // Keys are parsed back to float so that "10.000" sorts after "2.000", which plain
            // string order would not do. string.Format and float.Parse both use the current
            // culture, so the keys round-trip. Coordinates that format to the same three decimals
            // share one key.
            var byValue = Comparer<string>.Create((a, b) => float.Parse(a).CompareTo(float.Parse(b)));
            // The values start as null placeholders and are replaced by the X channels once the
            // keys are known. The capacity of 10 is only an initial size.
            var xChannelList = new SortedList<string, Channel>(10, byValue);
            // Only the keys matter here: the position of a Y key in this sorted list is the row
            // index into valueArray.
            var yChannelList = new SortedList<string, int>(10, byValue);
            var measuredDataTable = dobj.MeasuredDataTable;
            for (int i = measuredDataTable.GetLowerBound(0); i <= measuredDataTable.GetUpperBound(0); i++)
            {
                for (int j = measuredDataTable.GetLowerBound(1); j <= measuredDataTable.GetUpperBound(1); j++)
                {
                    IMeasuredDataObject dataObj = measuredDataTable[i, j];
                    string coorXStr = string.Format("{0:F3}", dataObj.CoorX);
                    string coorYStr = string.Format("{0:F3}", dataObj.CoorY);
                    // Assigning through the indexer adds a new key or overwrites an existing one,
                    // so a repeated coordinate yields one key and never throws.
                    xChannelList[coorXStr] = null;
                    yChannelList[coorYStr] = 0;
                }
            }

            // Rows follow the Y keys and columns follow the X keys. A cell that no measured point
            // maps to keeps null, and AddMeasureDataRows later marks it MeasNoMeasureResult.
            float?[,] valueArray = new float?[yChannelList.Count, xChannelList.Count];
            for (int i = 0; i < yChannelList.Count; i++)
            {
                for (int j = 0; j < xChannelList.Count; j++)
                {
                    valueArray[i, j] = null;
                }
            }
            // Second pass. The grid size is now fixed, so every coordinate can be turned into a
            // grid index.
            measuredDataTable = dobj.MeasuredDataTable;
            for (int i = measuredDataTable.GetLowerBound(0); i <= measuredDataTable.GetUpperBound(0); i++)
            {
                for (int j = measuredDataTable.GetLowerBound(1); j <= measuredDataTable.GetUpperBound(1); j++)
                {
                    IMeasuredDataObject dataObj = measuredDataTable[i, j];
                    string coorX = string.Format("{0:F3}", dataObj.CoorX);
                    string coorY = string.Format("{0:F3}", dataObj.CoorY);
                    // IndexOfKey looks keys up through the numeric comparer. Two points whose
                    // coordinates format alike write to the same cell, and the later point
                    // overwrites the earlier one.
                    valueArray[yChannelList.IndexOfKey(coorY), xChannelList.IndexOfKey(coorX)] = dataObj.Value;
                }
            }

            // This first channel holds the Y coordinate of each row. AddMeasureDataRows refers to
            // it as Channels[0], which only matches when the protocol had no channels before this
            // call.
            var time = new Channel
            {
                Name = "",
                Ident = MeasIdent.Invalid,
                Precision = -3,
                Unit = Unit.Seconds
            };

            _protocol.AddChannel(time);

            // The keys are copied first because the loop replaces values in xChannelList. Setting
            // an existing key changes the SortedList's version, and a live enumeration of its Keys
            // would then throw InvalidOperationException.
            var keys = new List<string>(xChannelList.Keys.AsEnumerable());

            foreach (var key in keys)
            {
                // One channel per X coordinate, named after its formatted key followed by a
                // newline and measured in meters. It replaces the null placeholder so that
                // AddMeasureDataRows can find it by key.
                var y = new Channel
                {
                    Name = key + "\n",
                    Ident = MeasIdent.Invalid,
                    Precision = -3,
                    Unit = Unit.Meter
                };
                xChannelList[key] = y;
                _protocol.AddChannel(y);
            }

            AddMeasureDataRows(xChannelList, yChannelList, valueArray);
        }

        /// <summary>
        /// Adds one row per Y key, in ascending order. Each row holds the Y coordinate on the first
        /// channel and then one value per X key in ascending order. Example: 2 Y keys and 3 X keys
        /// give 2 rows of 4 values each.
        /// </summary>
        private void AddMeasureDataRows(SortedList<string, Channel> xChannelList, SortedList<string, int> yChannelList, float?[,] valueArray)
        {
            // add one row for each y coordinate
            for (int i = 0; i < yChannelList.Count; i++)
            {
                var mdr = _protocol.CreateNewMeasureDataRow();
                var mv = mdr.CreateNewMeasureValue() ;

                // first the y coordinate
                mv = mdr.CreateNewMeasureValue();

                mv.MeasError = MeasError.valid;
                // Converts the Y key text back to a number using the current culture, the same
                // culture that formatted it, so "1.500" becomes 1.5 again.
                mv.ValueAsFloat = Convert.ToSingle(yChannelList.Keys[i]);
                // Pairs the Y coordinate with the unnamed channel that
                // FromIRltDataObjectToIProtocol added first.
                mv.Channel = _protocol.Channels[0];
                mdr.AddMeasureValue(mv);

                for (int j = 0; j < xChannelList.Count; j++)
                {
                    mv = mdr.CreateNewMeasureValue();

                    var xKey = xChannelList.Keys[j];
                    var value = valueArray[i, j];
                    // A null cell still produces a value with an error status. Every row therefore
                    // has exactly one value per channel, and the columns stay aligned.
                    if (value.HasValue)
                    {
                        mv.ValueAsFloat = (float)value.Value;
                        mv.MeasError = MeasError.valid;
                    }
                    else
                    {
                        mv.MeasError = MeasError.MeasNoMeasureResult;
                    }

                    mv.Channel = xChannelList[xKey];
                    mdr.AddMeasureValue(mv);
                }
                // Rows go straight into MeasureDataRows rather than through a recorder from
                // StartRecording.
                _protocol.MeasureDataRows.Add(mdr);
            }
        }

        /// <summary>
        /// Derives the grid width and height from the hole layout of the network header. When
        /// eGeometry is 0, the width comes from the semi-axis point count instead: twice the count
        /// if wAxis is 1, otherwise twice the count plus one. Example: wPointsSemiAxis 3 gives 6 or
        /// 7.
        /// </summary>
        private static void ReadFrom_WMEASNETWORKPROTOCOLDATA(wm._WMEASNETWORKPROTOCOLDATA protocolData)
        {
            int x_Length = 0;
            x_Length = protocolData.tMeasNetworkData.tHolePositionData.tLayout.wPointsHorizontal;
            int y_Length = protocolData.tMeasNetworkData.tHolePositionData.tLayout.wPointsVertical;
            if (protocolData.tMeasPtData.eGeometry == 0u)
            {
                if (protocolData.tMeasNetworkData.tHolePositionData.tLayout.wAxis == 1)
                {
                    x_Length = protocolData.tMeasNetworkData.tHolePositionData.tLayout.wPointsSemiAxis * 2;
                }
                else
                {
                    x_Length = protocolData.tMeasNetworkData.tHolePositionData.tLayout.wPointsSemiAxis * 2 + 1;
                    int halfHoleWidth = protocolData.tMeasNetworkData.tHolePositionData.tLayout.wPointsSemiAxis;
                }
            }
        }

        /// <summary>
        /// Reads the measurement program type from the header. Both header objects are disposed
        /// through using. The method is called from ReadChannelsIntoProtocol, from ReadDataFromFile
        /// and once per row in ReadDataRowsFromSections, and the header is fetched again on each
        /// call.
        /// </summary>
        private wm._WE_MEASPROGTYPE GetMeasProgType(wm.WMmFileProtocol protocolFile)
        {
            wm._WE_MEASPROGTYPE measProgType = wm._WE_MEASPROGTYPE.MPT_TIME;
            using (wm._WMEASPROTOCOLHEADER protocolInformation = protocolFile.ProtocolInformation)
            {
                using (wm._WMEASPROGDATA measProgData = protocolInformation.tMeasProgData)
                {
                    measProgType = (wm._WE_MEASPROGTYPE)measProgData.eMeasProgType;
                }
            }
            return measProgType;
        }

        /// <summary>
        /// reads IProtocol from file
        /// </summary>
        /// <param name="protocolFile">ReadonlyProtocol of wrapmgr</param>
        /// <param name="pathToFile">the full path to the file</param>
        private void ReadDataFromFile(wm.WMmFileProtocol protocolFile, string pathToFile)
        {
            // Steps in order: the file channels, then the computed channels, then the program
            // type, then the rows inside a recording scope, and finally the WBGT check.
            Log.InfoFormat("reading IProtocol from file {0}", pathToFile);
            wm._WE_MEASPROGTYPE measProgType = wm._WE_MEASPROGTYPE.MPT_TIME;

            // Must come before the row readers. They look up channels by column index, and in
            // trigger mode this call also puts the point channel at index 0.
            ReadChannelsIntoProtocol(protocolFile);

            var computedChannelReader = new ComputedChannelReader();
            // Reads the computed channel definitions that belong to pathToFile. Every row reader
            // later calls AddComputedValues on this same instance to fill them.
            computedChannelReader.ReadChannelsIntoProtocol(_protocol, pathToFile);

            // determine measProgType
            measProgType = GetMeasProgType(protocolFile);

            // Rows are handed to this recorder, and the existing note below explains why the WBGT
            // parameters must be added before it is disposed.
            using (var recorder = _protocol.StartRecording(true))
            {
                // Start and end are seeded with the opposite extremes so that the first row's
                // timestamp replaces both. Example: rows at 10:00 and 10:05 give a start of 10:00
                // and an end of 10:05. With no rows they stay MaxValue and MinValue.
                _protocol.EndTime = System.DateTime.MinValue;
                _protocol.StartTime = System.DateTime.MaxValue;
                _protocol.Name = protocolFile.LongName;
                _protocol.Comment = protocolFile.MeasPtName;
                _protocol.Instrument = "obbera 480";
                _protocol.SerialNumber = "---";

                // The first column whose physical value is TIME_TRIGGER, or -1 if there is none.
                int triggerColumnIndex = GetColumnIndexForPhysval(protocolFile, wm.T480Physval.TIME_TRIGGER);

                // measurement was a "Time Trigger" measurement
                if (wm._WE_MEASPROGTYPE.MPT_TIME_TRIGGER == measProgType && triggerColumnIndex >= 0)
                {
                    Log.InfoFormat("program type is MPT_TIME_TRIGGER, calling ReadDataRowsWithMeanValues, triggerColumnIndex = {0}", triggerColumnIndex);

                    // Both conditions must hold, because ReadDataRowsFromSections reads the
                    // section number from triggerColumnIndex and moves the channels around it.
                    ReadDataRowsFromSections(protocolFile, computedChannelReader, recorder, triggerColumnIndex);
                }
                else
                {
                    Log.Info("program type is not MPT_TIME_TRIGGER, calling ReadDataRowsWithSingleValues");
                    // Each file row becomes one protocol row, with column j mapped to channel j.
                    ReadDataRowsWithSingleValues(protocolFile, computedChannelReader, recorder);
                }

                // are there wbgt measurements in the protocol file (before the recorder ends: the WBGT tab reads them on Stopped)
                if (IsWbgtMeasurement())
                {
                    Log.Info("WBGT measurement, reading additional information.");
                    DetermineWbgtExtraData();
                }
                else
                {
                    // adding a neutral extra parameter
                    _protocol.ExtraMeasurementParameters.Add(WbgtParameterKeys.IsWbgtMeasurement, false);
                }
            }
        }

        /// <summary>
        /// Groups the file rows by the rounded value of the trigger column. For each group it
        /// averages every channel over the group's rows, writes the means into the group's last row
        /// and records only that row. Example: a group whose rows hold 20.0 and 21.0 for a channel
        /// gets 20.5 in its last row. Computed values are added after averaging, so they are
        /// derived from the means.
        /// </summary>
        private void ReadDataRowsWithMeanValues(wm.WMmFileProtocol protocolFile, ComputedChannelReader computedChannelReader, IProtocolRecorder recorder, int triggerColumnIndex)
        {
            if (triggerColumnIndex < 0 && triggerColumnIndex >= protocolFile.NumCols)
            {
                Log.ErrorFormat("Error in ReadDataRowsWithMeanValues, wrong triggerColumn parameter {0}, protocolFile.NumCols = {1}", triggerColumnIndex, protocolFile.NumCols);
                throw new ArgumentException("wrong area column index", "triggerColumnIndex");
            }

            var dictRows = new Dictionary<int, List<MeasureDataRow>>();

            // the channel of the area has to be removed at the beginning(because it was added by a method before) but the index of channel have to accord to the index of the value array
            _protocol.Channels.Remove(_protocol.Channels[triggerColumnIndex]);


            for (int i = 0; i < protocolFile.NumRows; i++)
            {
                var timestamp = protocolFile.get_TimeStamp(i);
                if (_protocol.StartTime > timestamp)
                {
                    _protocol.StartTime = timestamp;
                }

                if (_protocol.EndTime < timestamp)
                {
                    _protocol.EndTime = timestamp;
                }

                var dataRow = new MeasureDataRow();

                dataRow.DateTime = timestamp;

                // Convert.ToInt32 rounds the float to the nearest integer, with halves going to
                // the even one, so 2.5 and 1.5 both become 2. The rounded number is the group key.
                int dictKey = Convert.ToInt32(protocolFile.get_Val(i, triggerColumnIndex));

                // iterate over each column
                for (int j = 0; j < protocolFile.NumCols; j++)
                {
                    if (j != triggerColumnIndex)
                    {
                        // A column that throws is skipped silently, which leaves that row one
                        // value shorter.
                        try
                        {
                            IMeasureValue value = CreateMeasureValue(dataRow.DateTime, protocolFile.get_Val(i, j), _protocol.Channels[j], i);

                            dataRow.AddMeasureValue(value);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                // add acquired mean value to the last datarow for that region
                if (!dictRows.ContainsKey(dictKey) || null == dictRows[dictKey])
                {
                    // The null test also recreates a list when the key is present but holds null.
                    dictRows[dictKey] = new List<MeasureDataRow>();
                }

                dictRows[dictKey].Add(dataRow);
            }

            // Groups are recorded in the dictionary's enumeration order, not sorted by key.
            foreach (int key in dictRows.Keys)
            {
                if (dictRows[key].Count > 0)
                {
                    var lastDataRow = dictRows[key][dictRows[key].Count - 1];
                    List<IMeanValueCalculator> meanValueCalculatorList = new List<IMeanValueCalculator>();
                    foreach (var channel in _protocol.Channels)
                    {
                        // One calculator per channel, created with that channel's precision.
                        // Calculators are matched to a row's values by position.
                        var meanValueCalculator = new MeanValueCalculator(channel.Precision);
                        meanValueCalculatorList.Add(meanValueCalculator);
                    }
                    int calculatorIndex = 0;
                    foreach (var dataRow in dictRows[key])
                    {
                        LogInfoDataRow(String.Format("adding dataRow to region {0}: ", key), dataRow);
                        calculatorIndex = 0;
                        foreach (var measureValue in dataRow.MeasureValues)
                        {
                            // Only valid, non-NaN values enter the mean. Error values and NaN
                            // still move calculatorIndex forward, which keeps the positions
                            // aligned.
                            if (measureValue.MeasError == MeasError.valid && !Single.IsNaN(measureValue.ValueAsFloat))
                            {
                                meanValueCalculatorList[calculatorIndex].AddValue(measureValue.ValueAsFloat);
                            }
                            calculatorIndex++;
                        }
                    }
                    calculatorIndex = 0;
                    foreach (var meanValCalculator in meanValueCalculatorList)
                    {
                        // A channel without any valid value in the group keeps the last row's own
                        // value and error status.
                        if (meanValCalculator.ValueCount > 0)
                        {
                            var val = lastDataRow.MeasureValues.ElementAt(calculatorIndex);
                            val.MeasError = MeasError.valid;
                            val.ValueAsFloat = meanValCalculator.ResultingMeanValue;
                        }
                        calculatorIndex++;
                    }
                    // Called after the means are written, so the computed channels use the
                    // averaged values.
                    computedChannelReader.AddComputedValues(_protocol, lastDataRow);
                    LogInfoDataRow(String.Format("resulting row for region {0}: ", key), lastDataRow);
                    recorder.AddMeasureDataRow(lastDataRow);
                }
                else
                {
                    Log.WarnFormat("ReadDataRowsWithMeanValues: area with index {0} has no measure rows.", key);
                }
            }
        }

        /// <summary>
        /// Records every file row. Each row starts with the rounded section number on the point
        /// channel at index 0, followed by the other columns. Because the point channel sits in
        /// front, a column left of the trigger maps to channel j+1, and a column right of it maps
        /// to channel j. Example: 3 columns with the trigger at 1 give channels [point, c0, trig,
        /// c2]. Removing index 2 leaves [point, c0, c2], so column 0 goes to channel 1 and column 2
        /// to channel 2.
        /// </summary>
        private void ReadDataRowsFromSections(wm.WMmFileProtocol protocolFile, ComputedChannelReader computedChannelReader, IProtocolRecorder recorder, int triggerColumnIndex)
        {

            if (triggerColumnIndex < 0 && triggerColumnIndex >= protocolFile.NumCols)
            {
                Log.ErrorFormat("Error in ReadDataRowsWithMeanValues, wrong triggerColumn parameter {0}, protocolFile.NumCols = {1}", triggerColumnIndex, protocolFile.NumCols);
                throw new ArgumentException("wrong area column index", "triggerColumnIndex");
            }

            var dictRows = new Dictionary<int, List<MeasureDataRow>>();

            // the channel of the area has to be removed at the beginning(because it was added by a method before) but the index of channel have to accord to the index of the value array
            _protocol.Channels.Remove(_protocol.Channels[triggerColumnIndex + 1]);

            for (int i = 0; i < protocolFile.NumRows; i++)
            {
                var timestamp = protocolFile.get_TimeStamp(i);
                if (_protocol.StartTime > timestamp)
                {
                    _protocol.StartTime = timestamp;
                }

                if (_protocol.EndTime < timestamp)
                {
                    _protocol.EndTime = timestamp;
                }

                var dataRow = new MeasureDataRow();

                dataRow.DateTime = timestamp;

                // Rounded like in ReadDataRowsWithMeanValues, with halves going to the even
                // integer. The result is stored as the row's point value.
                int dictKey = Convert.ToInt32(protocolFile.get_Val(i, triggerColumnIndex));

                IMeasureValue value;
                // The caller only takes this path for MPT_TIME_TRIGGER, so the test holds. Without
                // it a row would be recorded with no values at all.
                if (wm._WE_MEASPROGTYPE.MPT_TIME_TRIGGER == GetMeasProgType(protocolFile))
                {
                    // The integer section number is passed as a float, so it goes through the same
                    // error-code check as any measured value.
                    value = CreateMeasureValue(dataRow.DateTime, dictKey, _protocol.Channels[0], i);
                    dataRow.AddMeasureValue(value);

                    // iterate over each column
                    for (int j = 0; j < protocolFile.NumCols; j++)
                    {
                        if (j != triggerColumnIndex)
                        {
                            try
                            {
                                value = CreateMeasureValue(dataRow.DateTime, protocolFile.get_Val(i, j), _protocol.Channels[j < triggerColumnIndex ? j + 1 : j], i);
                                dataRow.AddMeasureValue(value);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }

                // Computed values are added to every row here, since this path records all rows
                // and does no averaging.
                computedChannelReader.AddComputedValues(_protocol, dataRow);
                recorder.AddMeasureDataRow(dataRow);
            }
        }

        /// <summary>
        /// Writes one log line with the given prefix and then the row's values separated by "; ".
        /// Invalid values are logged through Value, and valid ones as floats in the invariant
        /// culture.
        /// </summary>
        private static void LogInfoDataRow(string prefix, MeasureDataRow dataRow)
        {
            var sb = new StringBuilder();
            sb.Append(prefix);
            foreach (var measureValue in dataRow.MeasureValues)
            {
                if (measureValue.MeasError != MeasError.valid)
                {
                    sb.Append(measureValue.Value);
                }
                else
                {
                    sb.Append(measureValue.ValueAsFloat.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
                sb.Append("; ");
            }
            Log.Info(sb);
        }

        /// <summary>
        /// Iterates over every file row, so an empty file records no rows and leaves the start and
        /// end times at their seeds.
        /// </summary>
        private void ReadDataRowsWithSingleValues(wm.WMmFileProtocol protocolFile, ComputedChannelReader computedChannelReader, IProtocolRecorder recorder)
        {
            for (int i = 0; i < protocolFile.NumRows; i++)
            {
                AddSingleValueRow(protocolFile, computedChannelReader, recorder, i);
            }
        }

        /// <summary>
        /// A timestamp that cannot be read is logged and replaced by DateTime.MinValue, and that
        /// value then also becomes the protocol's StartTime. Column j maps to channel j, so this
        /// needs a channel list without a leading point channel. A failing column is logged and
        /// left out of the row.
        /// </summary>
        private void AddSingleValueRow(wm.WMmFileProtocol protocolFile, ComputedChannelReader computedChannelReader, IProtocolRecorder recorder, int i)
        {
            var timestamp = DateTime.MinValue;

            try
            {
                timestamp = protocolFile.get_TimeStamp(i);
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Error in getting Timestamp for row {0}: {1}", i, e.Message);
            }

            if (_protocol.StartTime > timestamp)
            {
                _protocol.StartTime = timestamp;
            }

            if (_protocol.EndTime < timestamp)
            {
                _protocol.EndTime = timestamp;
            }

            var dataRow = new MeasureDataRow();

            dataRow.DateTime = timestamp;

            // iterate over each column
            for (int j = 0; j < protocolFile.NumCols; j++)
            {
                try
                {
                    IMeasureValue value = CreateMeasureValue(dataRow.DateTime, protocolFile.get_Val(i, j), _protocol.Channels[j], i);

                    dataRow.AddMeasureValue(value);
                }
                catch (Exception e)
                {
                    Log.ErrorFormat("Error in getting value for channel {2} in row {0}: {1}", i, e.Message, _protocol.Channels[j].Name);
                }
            }
            // Computed values are added after all file columns are in the row, because they are
            // derived from those values.
            computedChannelReader.AddComputedValues(_protocol, dataRow);
            recorder.AddMeasureDataRow(dataRow);
        }

        /// <summary>
        /// Builds one row from the turbulence record at rowIndex. Probe k supplies temperature on
        /// channel 2k and velocity on channel 2k+1, which is the order in which
        /// ReadTurbChannelsIntoProtocol adds them. Example: probe 2 fills channels 4 and 5. The
        /// record is disposed when the row has been recorded.
        /// </summary>
        private void AddRowTurbulence(wm.WMmFileProtocolTURB turb, ComputedChannelReader computedChannelReader, IProtocolRecorder recorder, int rowIndex, int numProbes)
        {
            using (var turb_record = turb.get_MeasValues(rowIndex))
            {
                var timestamp = DateTime.MinValue;

                try
                {
                    timestamp = turb_record.tTimeStamp;
                }
                catch (Exception e)
                {
                    Log.ErrorFormat("Error in getting Timestamp for row {0}: {1}", rowIndex, e.Message);
                }

                if (_protocol.StartTime > timestamp)
                {
                    _protocol.StartTime = timestamp;
                }

                if (_protocol.EndTime < timestamp)
                {
                    _protocol.EndTime = timestamp;
                }

                var dataRow = new MeasureDataRow();

                dataRow.DateTime = timestamp;

                // iterate over each probe
                for (int k = 0; k < numProbes; k++)
                {
                    // Reset for each probe, so the error log names the channel whose value failed.
                    var channelCounter = 0;
                    try
                    {
                        // measure values in the appropriate order!
                        channelCounter = (k * 2);
                        IMeasureValue value = CreateMeasureValue(dataRow.DateTime, turb_record.get_tMeas(k).fTemperature, _protocol.Channels[channelCounter], rowIndex);
                        dataRow.AddMeasureValue(value);
                        channelCounter++;
                        value = CreateMeasureValue(dataRow.DateTime, turb_record.get_tMeas(k).fVelocity, _protocol.Channels[channelCounter], rowIndex);
                        dataRow.AddMeasureValue(value);
                    }
                    catch (Exception e)
                    {
                        // If the temperature value fails, the velocity value of the same probe is
                        // skipped as well, and the row has two fewer values.
                        Log.ErrorFormat("Error in getting value for channel {2} in row {0}: {1}", rowIndex, e.Message, _protocol.Channels[channelCounter].Name);
                    }
                }
                computedChannelReader.AddComputedValues(_protocol, dataRow);
                recorder.AddMeasureDataRow(dataRow);
            }
        }

        /// <summary>
        /// Adds two channels per probe, then the computed channels, then one row per measured
        /// second. Start and end times come from the header, and the row timestamps come from the
        /// records.
        /// </summary>
        private void ReadDataFromTurbFile(wm.WMmFileProtocolTURB turbFile, string pathToFile)
        {
            Log.InfoFormat("reading Turb IProtocol from file {0}", pathToFile);

            ReadTurbChannelsIntoProtocol(turbFile);

            var computedChannelReader = new ComputedChannelReader();
            computedChannelReader.ReadChannelsIntoProtocol(_protocol, pathToFile);

            using (var recorder = _protocol.StartRecording(true))
            {
                _protocol.EndTime = System.DateTime.MinValue;
                _protocol.StartTime = System.DateTime.MaxValue;
                _protocol.Name = turbFile.LongName;
                // Uses the measuring point name from the turbulence header as the protocol
                // comment.
                _protocol.Comment = turbFile.ProtocolInformation.ucszMeasPtName;
                _protocol.Instrument = "obbera 480";
                _protocol.SerialNumber = "---";

                var iRows = 0;

                using (wm._WMEASURINGTURBULENCEPROTOCOLDATA protocolInformation = turbFile.ProtocolInformation)
                {
                    // The number of rows equals the seconds measured, and the end time is the
                    // start plus that many seconds. Example: 60 seconds gives rows 0 to 59 and an
                    // end 60 seconds after the start. Row timestamps can still widen this range in
                    // AddRowTurbulence.
                    iRows = protocolInformation.bySecsMeasured;
                    _protocol.StartTime = protocolInformation.tTimeStamp;
                    _protocol.EndTime = _protocol.StartTime.AddSeconds(protocolInformation.bySecsMeasured);
                }

                var numProbes = 0;

                using (var protocolAddData = turbFile.ProtocolAdditionalData)
                {
                    numProbes = protocolAddData.wNumProbes;
                }

                // Without probes there are no channels to fill, so no rows are read, although the
                // start and end times are already set.
                if (numProbes > 0)
                {
                    for (int i = 0; i < iRows; i++)
                    {
                        AddRowTurbulence(turbFile, computedChannelReader, recorder, i, numProbes);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the PMV input parameters and fixed column indices first, then reads the file as a
        /// normal protocol. Finally it stores the mean of the PMV column and the PPD computed from
        /// that mean. The mean can only be computed after ReadDataFromFile has filled the rows.
        /// </summary>
        private void ReadDataFromPmvFile(wm.WMmFileProtocolPMV protocolFile, string pathToFile)
        {

            // first, items that are in addition to a normal Protocol we will add to the ExtraMeasurementParameters
            wm._WTMEASVALUE activity = protocolFile.PMVProtocolInformation.tActivity;
            wm._WTMEASVALUE clothIsolation = protocolFile.PMVProtocolInformation.tClothIsolation;
            // Activity and clothing insulation are stored as value, exponent and unit. A unit
            // number unknown to Unit becomes notIdentified.
            this._protocol.ExtraMeasurementParameters.Add(PmvParameterKeys.Activity, activity.fValue);
            this._protocol.ExtraMeasurementParameters.Add(PmvParameterKeys.ActivityExp, activity.byExp);
            this._protocol.ExtraMeasurementParameters.Add(PmvParameterKeys.ActivityUnit, ConvertIntToUnit(activity.wUnit));
            this._protocol.ExtraMeasurementParameters.Add(PmvParameterKeys.ClothIsolation, clothIsolation.fValue);
            this._protocol.ExtraMeasurementParameters.Add(PmvParameterKeys.ClothIsolationExp, clothIsolation.byExp);
            this._protocol.ExtraMeasurementParameters.Add(PmvParameterKeys.ClothIsolationUnit, ConvertIntToUnit(clothIsolation.wUnit));
            // Column indices and units of the PMV and PPD values. PMV has no unit and is stored as
            // Unit.Unknown.
            this._protocol.ExtraMeasurementParameters.Add(PmvParameterKeys.PmvColumnIndex, PmvColumnIndex);
            this._protocol.ExtraMeasurementParameters.Add(PmvParameterKeys.PmvUnit, Unit.Unknown);
            this._protocol.ExtraMeasurementParameters.Add(PmvParameterKeys.PpdColumnIndex, PpdColumnIndex);
            this._protocol.ExtraMeasurementParameters.Add(PmvParameterKeys.PpdUnit, Unit.Percent);

            // read the file as a normal protocol
            ReadDataFromFile(protocolFile, pathToFile);

            // create the mean PMV value
            var pmvValue = _protocol.ComputeMeanValue(PmvColumnIndex);
            // The mean over the PMV column of the rows read above.
            this._protocol.ExtraMeasurementParameters.Add(PmvParameterKeys.PmvValue, pmvValue);

            // create the PPD value (based on mean PMV value)
            this._protocol.ExtraMeasurementParameters.Add(PmvParameterKeys.PpdValue, _protocol.ComputePPDValue(pmvValue));
        }

        /// <summary>
        /// Only called after IsWbgtMeasurement returns true, which guarantees exactly five
        /// channels. It stores the unit and the mean value of each channel 0 to 4 under its WBGT
        /// key.
        /// </summary>
        private void DetermineWbgtExtraData()
        {
            // get access to the additional data that resides in the WBGT channels
            var channels = _protocol.Channels;
            this._protocol.ExtraMeasurementParameters.Add(WbgtParameterKeys.IsWbgtMeasurement, true);
            this._protocol.ExtraMeasurementParameters.Add(WbgtParameterKeys.RadiationUnit, channels[0].Unit);
            this._protocol.ExtraMeasurementParameters.Add(WbgtParameterKeys.RadiationValue, _protocol.ComputeMeanValue(0));
            this._protocol.ExtraMeasurementParameters.Add(WbgtParameterKeys.AmbientUnit, channels[1].Unit);
            this._protocol.ExtraMeasurementParameters.Add(WbgtParameterKeys.AmbientValue, _protocol.ComputeMeanValue(1));
            this._protocol.ExtraMeasurementParameters.Add(WbgtParameterKeys.HumidityUnit, channels[2].Unit);
            this._protocol.ExtraMeasurementParameters.Add(WbgtParameterKeys.HumidityValue, _protocol.ComputeMeanValue(2));
            this._protocol.ExtraMeasurementParameters.Add(WbgtParameterKeys.WbgtUnit, channels[3].Unit);
            this._protocol.ExtraMeasurementParameters.Add(WbgtParameterKeys.WbgtValue, _protocol.ComputeMeanValue(3));
            this._protocol.ExtraMeasurementParameters.Add(WbgtParameterKeys.WbgtSUnit, channels[4].Unit);
            this._protocol.ExtraMeasurementParameters.Add(WbgtParameterKeys.WbgtSValue, _protocol.ComputeMeanValue(4));
        }

        /// <summary>
        /// Decides by channel count and units only, not by physical value or name.
        /// </summary>
        private bool IsWbgtMeasurement()
        {
            // the idea: if we have 5 Channels, and all of them are temperature channels
            // we know, that this is a WBGT measurement
            bool isWbgtMeasurement;
            var channelCount = _protocol.Channels.Count;
            if (WbgtNumberOfChannels == channelCount)
            {
                var channels = _protocol.Channels;
                // Counts the channels that do not carry a temperature unit. Example: four
                // temperature channels and one humidity channel give a count of 1, so the result
                // is false.
                var countTemperatureChannels = channels.Where(channel => false == this.IsTemperatureUnit(channel.Unit)).Count();
                isWbgtMeasurement = (0 == countTemperatureChannels);
            }
            else
            {
                isWbgtMeasurement = false;
            }

            return isWbgtMeasurement;
        }

        private bool IsTemperatureUnit(Unit unit)
        {
            // A unit is treated as a temperature unit if it is GradC, GradF or the Unit with
            // numeric value 155.
            return ((Unit.GradC == unit) ||
                    (Unit.GradF == unit) ||
                    (155 == (int)unit));
        }


        /// <summary>
        /// reads a comment belonging to a mmf-file if there is any and applies it to the protocol
        /// </summary>
        /// <param name="pathToFile">full path to the file that was read</param>
        private void AddCommentsFromFile(string pathToFile)
        {
            // ReadCommentsFromFile returns null when the sidecar is missing or cannot be loaded,
            // and then nothing is changed.
            var commentData = ReadCommentsFromFile(pathToFile);
            if (null != commentData)
            {
                AddCommentsToProtocol(commentData);
                AddCommentsToMeasureData(commentData);
            }
        }

        /// <summary>
        /// Every top-level Header element overwrites the protocol comment with its MeasureComment
        /// text, so the last header wins. If a header has no MeasureComment element, the string
        /// cast yields null and the comment becomes null.
        /// </summary>
        private void AddCommentsToProtocol(XElement commentData)
        {
            var headerElements = from element in commentData.Elements()
                                 where element.Name == "Header"
                                 select element;
            if (headerElements.Count() > 0)
            {
                foreach (var headerElement in headerElements)
                {
                    try
                    {
                        string measureComment = (string)headerElement.Element("MeasureComment");
                        _protocol.Comment = measureComment;
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Each top-level Comment element addresses one value by zero-based Row and Col and sets
        /// its Text. Example: Row 0 and Col 2 set the comment of the third value in the first row.
        /// Out-of-range indices are ignored. A missing or non-numeric Row or Col makes the int cast
        /// throw, and the catch skips that comment.
        /// </summary>
        private void AddCommentsToMeasureData(XElement commentData)
        {
            var commentElements = from element in commentData.Elements()
                                  where element.Name == "Comment"
                                  select element;
            if (commentElements.Count() > 0)
            {
                foreach (var commentElement in commentElements)
                {
                    try
                    {
                        int row = (int)commentElement.Element("Row");
                        int col = (int)commentElement.Element("Col");
                        if (_protocol.MeasureDataRows != null && row >= 0 && row < _protocol.MeasureDataRows.Count)
                        {
                            var measureValues = _protocol.MeasureDataRows[row].MeasureValues;
                            if (measureValues != null && col >= 0 && col < measureValues.Count)
                            {
                                // MeasureValues is accessed by position through ElementAt, so Col
                                // counts values in row order, computed values included.
                                var measureValue = measureValues.ElementAt(col);
                                measureValue.Comment = (string)commentElement.Element("Text");
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }

                }

            }
        }

        /// <summary>
        /// Liest ggf. die Daten aus einer Comment-File zur übergebenen Protokolldatei
        /// </summary>
        /// <param name="pathToDataFile">Dateipfad zur Protokolldatei</param>
        /// <returns>die Kommentardaten oder null</returns>
        private XElement ReadCommentsFromFile(string pathToDataFile)
        {
            // The sidecar path is the data path with ".comment" appended; for "a.mmf" it is
            // "a.mmf.comment".
            XElement result = null;
            var commentFilePath = pathToDataFile + ".comment";
            var commentFileInfo = new System.IO.FileInfo(commentFilePath);

            // should there be a file, convert it's content into a XElement
            if (commentFileInfo.Exists)
            {
                try
                {
                    // DTDs are prohibited and no resolver is set, so the reader rejects DTDs and
                    // fetches no external resources. Whitespace-only nodes are skipped.
                    var settings = new System.Xml.XmlReaderSettings
                    {
                        DtdProcessing = System.Xml.DtdProcessing.Prohibit,
                        XmlResolver = null,
                        IgnoreWhitespace = true
                    };
                    using (var reader = System.Xml.XmlReader.Create(commentFilePath, settings))
                    {
                        result = XElement.Load(reader);
                    }
                }
                catch (Exception)
                {
                    // no load, no comments
                }
            }
            // null when the file is missing or loading it threw.
            return result;
        }

        /// <summary>
        /// gets the index of the first column measuring the given physical value
        /// </summary>
        /// <param name="protocol">the protocol file</param>
        /// <param name="physval">the physical value to look for</param>
        /// <returns>the column index or -1</returns>
        private int GetColumnIndexForPhysval(wm.WMmFileProtocol protocol, wm.T480Physval physval)
        {
            // Scans the columns in order. The result < 0 condition ends the loop at the first
            // match, and -1 remains if no column matches.
            var result = -1;

            for (int columIdx = 0; (columIdx < protocol.NumCols) && (result < 0); columIdx++)
            {
                using (var MeasParams = protocol.ProtocolInformation.get_MeasParams(columIdx))
                {
                    if (physval == (wm.T480Physval)MeasParams.dwPhysVal)
                    {
                        result = columIdx;
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// adds a point channel into the protocol
        /// </summary>
        /// <param name="channelName">name of the channel</param>
        private void AddPointChannel(string channelName)
        {
            // The point channel of trigger files: named after the localized label, with precision
            // 0, an unidentified unit and a UniqueLabel equal to its name.
            var section = new SectionChannel.SectionChannel();

            section.Name = channelName;
            section.Precision = 0;
            section.Unit = Unit.notIdentified;
            section.UniqueLabel = channelName;

            _protocol.AddChannel(section);
        }

        /// <summary>
        /// this methode adds all channels into the protocol
        /// </summary>
        /// <param name="protocolFile">protocol file that contains the channels</param>
        private void ReadChannelsIntoProtocol(wm.WMmFileProtocol protocolFile)
        {
            // Cleared so that conversions recorded for an earlier file do not apply to this one.
            this._convertedChannels.Clear();

            // add positional channel if measurement type measuretype
            int realIndex = 0;
            wm._WE_MEASPROGTYPE measProgType = GetMeasProgType(protocolFile);
            if (wm._WE_MEASPROGTYPE.MPT_TIME_TRIGGER == measProgType)
            {
                // Inserted before the file columns, which shifts file column i to channel i + 1.
                // ReadDataRowsFromSections relies on that shift.
                AddPointChannel(Obbera.Base.Localize.GetText((ResourceManager)null, "Label.MeasuringPoint"));
                realIndex++;
            }

            // add all channels from the protocol file
            for (int i = 0; i < protocolFile.NumCols; i++)
            {
                using (var MeasParams = protocolFile.ProtocolInformation.get_MeasParams(i))
                {
                    // get ISO Unit and internal device unit
                    Unit isoUnit = ConvertIntToUnit(wm.WMmgr.GetISOUnitbyPH(MeasParams.dwPhysVal));
                    Unit intUnit = ConvertIntToUnit(protocolFile.get_Unit(i));

                    // handle misc case
                    if (isoUnit != intUnit && isoUnit == Unit.Unknown)
                    {
                        // When the lookup by physical value yields Unknown, the file's own unit is
                        // taken as the source unit.
                        isoUnit = intUnit;
                    }

                    // pmv
                    if ((intUnit == Unit.notIdentified) && (protocolFile is wm.WMmFileProtocolPMV) && (i == 4))
                    {
                        // there is no unit for pmv
                        isoUnit = Unit.Unknown;
                    }

                    string columnName = protocolFile.get_AliasSet(i);
                    // Special physical values such as WBGT or PMV replace the device alias with a
                    // fixed label.
                    columnName = GetSpecialChannelName(protocolFile, i, columnName);

                    // for conversion we should use the precision of the measured value
                    int precision = -2;
                    Unit destinationUnit = isoUnit;

                    // Trigger columns get precision 0. Every other column takes its exponent from
                    // the file. The target unit is the column's view unit.
                    precision = (wm.T480Physval)MeasParams.dwPhysVal == wm.T480Physval.TIME_TRIGGER ? 0 : MeasParams.byExp;
                    destinationUnit = ConvertIntToUnit(MeasParams.wViewUnit);

                    if (MeasParams.dwPhysVal == 0x80020117) // temperature interval
                    {
                        // Both the source and target units are switched to their
                        // temperature-difference forms, so the conversion handles an interval
                        // rather than an absolute temperature.
                        isoUnit = UnitConversion.TemperatureValueToDiff(isoUnit);
                        destinationUnit = UnitConversion.TemperatureValueToDiff(destinationUnit);
                    }

                    if (!UnitConversion.IsUserToUserAvailable(isoUnit, destinationUnit))
                    {
                        // Without a user-to-user conversion, the channel stays in the source unit
                        // and keeps the file's exponent. Otherwise the exponent is adjusted to the
                        // target unit.
                        destinationUnit = isoUnit;
                    }
                    else
                    {
                        precision = UnitConversion.GetDestinationExponent((sbyte)precision, isoUnit, destinationUnit);
                    }

                    // The name is made unique among the channels added so far, and the probe
                    // serial becomes the channel's Ident.
                    var channel = new Channel
                    {
                        Name = CreateUniqueColumnName(columnName, destinationUnit),
                        Ident = ConvertProbeSerialToMeasIdent(protocolFile.get_ProbeSerial(i)),
                        Precision = precision,
                        Unit = destinationUnit,
                    };

                    var debugString = string.Format("ProtocolReaderArg::GetConvertedChannel {0} {1} {2}", i, isoUnit, channel.Unit);
                    Log.Info(debugString);

                    // The source unit is recorded under the channel's unique label whenever it
                    // differs from the channel unit. SetMeasureValue converts the file values for
                    // such channels. For a repeated label, the first entry is kept.
                    if (isoUnit != channel.Unit && false == _convertedChannels.ContainsKey(channel.GetUniqueLabel()))
                    {
                        _convertedChannels.Add(channel.GetUniqueLabel(), isoUnit);
                    }

                    _protocol.AddChannel(channel);
                }
            }
        }

        /// <summary>
        /// Compares name plus localized unit of each existing channel, in order, against the
        /// current candidate. On every match it appends the next number to the plain name. Example:
        /// with channels "Temp" and "Temp (2)" in °C, the candidate "Temp" first becomes "Temp (2)"
        /// and then "Temp (3)". The unit only affects the comparison and is not part of the
        /// returned name.
        /// </summary>
        private string CreateUniqueColumnName(string columnNamePlain, Unit newUnit)
        {
            string columnName = columnNamePlain;
            string unitName = UnitName.GetLocalizedName(newUnit);
            int realIndex = 2;

            foreach (Channel channel in _protocol.Channels)
            {
                if (channel.Name + UnitName.GetLocalizedName(channel.Unit) == columnName + unitName)
                {
                    columnName = columnNamePlain + " (" + realIndex + ")";
                    realIndex++;
                }
            }


            return columnName;
        }

        /// <summary>
        /// Adds a temperature channel and then a velocity channel for the first probe, and again
        /// for the second and third probes depending on numProbes. The order must match
        /// AddRowTurbulence, which expects probe k at channels 2k and 2k+1.
        /// </summary>
        private void ReadTurbChannelsIntoProtocol(wm.WMmFileProtocolTURB turb)
        {
            this._convertedChannels.Clear();

            var numProbes = 0;
            using (var protocolAddData = turb.ProtocolAdditionalData)
            {
                numProbes = protocolAddData.wNumProbes;

                if (numProbes >= 1)
                {
                    using (var protocolInformation = turb.ProtocolInformation)
                    {
                        // The first probe takes its alias and units from ProtocolInformation, and
                        // its exponents and serial from index 0 of the additional data.
                        AddOneChannel(protocolInformation.ecAlias, wm.T480Physval.TEMP, protocolAddData.get_byTempExp(0), protocolInformation.wTemperatureUnit, protocolAddData.get_dwSerNr(0), protocolInformation.wTemperatureISOUnit);
                        AddOneChannel(protocolInformation.ecAlias, wm.T480Physval.VELOCITY, protocolAddData.get_byVelExp(0), protocolInformation.wFlowVelocityUnit, protocolAddData.get_dwSerNr(0), protocolInformation.wFlowVelocityISOUnit);
                    }

                    if (numProbes >= 2)
                    {
                        // The second probe uses index 1 for its exponents and serial but index 0
                        // for its units, because the unit arrays only cover the probes after the
                        // first.
                        AddOneChannel(protocolAddData.tAliasSet1, wm.T480Physval.TEMP, protocolAddData.get_byTempExp(1), protocolAddData.get_wTemperatureUnit(0), protocolAddData.get_dwSerNr(1), protocolAddData.get_wTemperatureISOUnit(0));
                        AddOneChannel(protocolAddData.tAliasSet1, wm.T480Physval.VELOCITY, protocolAddData.get_byVelExp(1), protocolAddData.get_wFlowVelocityUnit(0), protocolAddData.get_dwSerNr(1), protocolAddData.get_wFlowVelocityISOUnit(0));

                        if (numProbes == 3)
                        {
                            AddOneChannel(protocolAddData.tAliasSet2, wm.T480Physval.TEMP, protocolAddData.get_byTempExp(2), protocolAddData.get_wTemperatureUnit(1), protocolAddData.get_dwSerNr(2), protocolAddData.get_wTemperatureISOUnit(1));
                            AddOneChannel(protocolAddData.tAliasSet2, wm.T480Physval.VELOCITY, protocolAddData.get_byVelExp(2), protocolAddData.get_wFlowVelocityUnit(1), protocolAddData.get_dwSerNr(2), protocolAddData.get_wFlowVelocityISOUnit(1));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The last parameter holds the source unit, and an unknown number maps to Unit.Unknown.
        /// Unlike ReadChannelsIntoProtocol, the target is always the view unit, the exponent is
        /// always adjusted, and the name is not made unique.
        /// </summary>
        private void AddOneChannel(string columnName, wm.T480Physval pv, int precision, int viewUnit, uint probeSerial, int intUnit)
        {
            Unit isoUnit = ConvertIntToUnit(intUnit);

            if (Unit.notIdentified == isoUnit)
            {
                isoUnit = Unit.Unknown;
            }

            // Special physical values replace the alias with a fixed label. Other columns keep the
            // alias.
            columnName = ConvertStaticColumName(columnName, pv);

            Unit destinationUnit = isoUnit;

            destinationUnit = ConvertIntToUnit(viewUnit);

            var channel = new Channel
            {
                Name = columnName,
                Ident = ConvertProbeSerialToMeasIdent(probeSerial),
                Precision = UnitConversion.GetDestinationExponent((sbyte)precision, isoUnit, destinationUnit),
                Unit = destinationUnit,
            };

            var debugString = string.Format("ProtocolReaderArg::GetConvertedChannel {0} {1}", isoUnit, channel.Unit);
            Log.Info(debugString);

            // Same rule as in ReadChannelsIntoProtocol: channels whose unit differs from the
            // source unit have their values converted in SetMeasureValue.
            if (isoUnit != channel.Unit && false == _convertedChannels.ContainsKey(channel.GetUniqueLabel()))
            {
                this._convertedChannels.Add(channel.GetUniqueLabel(), isoUnit);
            }

            _protocol.AddChannel(channel);
        }

        /// <summary>
        /// Übersetzt die Bezeichnung des Messkanals für besondere physikalische Größen (WBGT, PMV, PPD, NET, CET).
        /// </summary>
        /// <param name="protocolFile">die aktuelle Protokolldatei</param>
        /// <param name="ColumnIndex">Spaltenindex dieser Spalte im Alias-Set der aktuellen Protokolldatei</param>
        /// <param name="columnNameFromDevice">Bezeichnung des Messkanals wie aus dem mmf-File ausgelesen</param>
        /// <returns>die Bezeichnung des Messkanals</returns>
        private static string GetSpecialChannelName(wm.WMmFileProtocol protocolFile, int ColumnIndex, string columnNameFromDevice)
        {
            // Looks up the physical value of the column in the header and lets
            // ConvertStaticColumName replace the name. The header objects are disposed through
            // using.
            using (var protocolInformation = protocolFile.ProtocolInformation)
            {
                var physVal = wm.T480Physval.ZERO_ID;

                using (var MeasParams = protocolInformation.get_MeasParams(ColumnIndex))
                {
                    physVal = (wm.T480Physval)MeasParams.dwPhysVal;
                }

                columnNameFromDevice = ConvertStaticColumName(columnNameFromDevice, physVal);
            }

            return columnNameFromDevice;
        }

        /// <summary>
        /// Maps WBGT, PMV, PPD, NET, CET and WBGTS, and their calculated variants, to fixed English
        /// labels. Any other physical value keeps the device name.
        /// </summary>
        private static string ConvertStaticColumName(string columnNameFromDevice, wm.T480Physval pv)
        {
            if (pv == wm.T480Physval.WBGT)
            {
                columnNameFromDevice = "WBGT";
            }
            else if (pv == wm.T480Physval.WBGT_CALC)
            {
                columnNameFromDevice = "WBGT Calc";
            }
            else if (pv == wm.T480Physval.PMV)
            {
                columnNameFromDevice = "PMV";
            }
            else if (pv == wm.T480Physval.PMV_CALC)
            {
                columnNameFromDevice = "PMV Calc";
            }
            else if (pv == wm.T480Physval.PPD)
            {
                columnNameFromDevice = "PPD";
            }
            else if (pv == wm.T480Physval.PPD_CALC)
            {
                columnNameFromDevice = "PPD Calc";
            }
            else if (pv == wm.T480Physval.NET)
            {
                columnNameFromDevice = "NET";
            }
            else if (pv == wm.T480Physval.NET_CALC)
            {
                columnNameFromDevice = "NET Calc";
            }
            else if (pv == wm.T480Physval.CET)
            {
                columnNameFromDevice = "CET";
            }
            else if (pv == wm.T480Physval.CET_CALC)
            {
                columnNameFromDevice = "CET Calc";
            }
            else if (pv == wm.T480Physval.WBGTS)
            {
                columnNameFromDevice = "WBGTS";
            }
            else if (pv == wm.T480Physval.WBGTS_CALC)
            {
                columnNameFromDevice = "WBGTS Calc";
            }

            return columnNameFromDevice;
        }

        /// <summary>
        /// converts an unit from a integer value to an enum
        /// </summary>
        /// <param name="i">intValue of a unit</param>
        /// <returns>converted unit enum</returns>
        private Unit ConvertIntToUnit(int i)
        {
            try
            {
                // Enum.ToObject does not check that a value is defined, so an unknown number comes
                // back as that number cast to Unit. notIdentified is only returned when the call
                // throws.
                return (Unit)Enum.ToObject(typeof(Unit), i);
            }
            catch (Exception)
            {
                return Unit.notIdentified;
            }
        }

        /// <summary>
        /// converts the serial number of a probe to a MeasIdent
        /// </summary>
        /// <param name="probeSerial">probeSerialnumber from mmgr</param>
        /// <returns>converted enum with ProbeSerialnumber</returns>
        private MeasIdent ConvertProbeSerialToMeasIdent(uint probeSerial)
        {
            try
            {
                // Same pattern for probe serials: the number is cast to MeasIdent, and Invalid is
                // only returned when the call throws.
                return (MeasIdent)Enum.ToObject(typeof(MeasIdent), probeSerial);
            }
            catch (Exception)
            {
                return MeasIdent.Invalid;
            }
        }

        /// <summary>
        /// helper function
        /// </summary>
        /// <param name="value">checks if value is valid</param>
        /// <returns>1 if the value is valid, otherwise null</returns>
        private int? GetIndexOfRow(float value)
        {
            // Uses the same bit-pattern error check as CreateMeasureValue. It returns 1 for a
            // valid value and null, after logging the error, otherwise.
            int? result = null;
            byte[] b = BitConverter.GetBytes(value);
            uint dwError = BitConverter.ToUInt32(b, 0);
            MeasError measError = GetmeasureValueMeasError(value, dwError);

            if (measError == MeasError.valid)
            {
                return 1;
            }
            else
            {
                Log.Info("ProtocolReaderArg::GetIndexOfRow error " + measError.ToString());
                result = null;
            }
            return result;
        }

        private IMeasureValue CreateMeasureValue(DateTime measuredAt, float value, IChannel channel, int row)
        {

            // The returned value always carries the timestamp and the channel. A number is only
            // set when the value is valid.
            var measureValue = new MeasureValue();

            // get the timestamp of the measured value
            measureValue.MeasuredAt = measuredAt;
            measureValue.Channel = channel;

            // is the value valid?
            byte[] b = BitConverter.GetBytes(value);
            // Both BitConverter calls use the machine byte order, so the uint has exactly the
            // float's bit pattern. Error codes are stored in that pattern instead of a reading.
            uint dwError = BitConverter.ToUInt32(b, 0);
            measureValue.MeasError = GetmeasureValueMeasError(value, dwError);
            if (measureValue.MeasError == MeasError.valid)
            {
                // Invalid values keep their default number; only valid ones are converted and
                // stored.
                SetMeasureValue(value, channel, measureValue, row);
            }

            return measureValue;
        }

        /// <summary>
        /// Maps each listed error code to its MeasError. Any other bit pattern counts as a reading,
        /// except NaN, which is reported as DeviceNotCalibrated.
        /// </summary>
        private static MeasError GetmeasureValueMeasError(float value, uint dwError)
        {
            MeasError measError = MeasError.valid;

            switch (dwError)
            {
                case (uint)wm._WE_MEASERR.T480_MEASERR_NOREADING:
                    measError = MeasError.DeviceNoMeasuringValue;
                    break;

                case (uint)wm._WE_MEASERR.T480_MEASERR_DEVICE_OFF:
                    measError = MeasError.DeviceOff;
                    break;

                case (uint)wm._WE_MEASERR.T480_MEASERR_OUT_OF_RANGE:
                    measError = MeasError.DeviceOutOfRange;
                    break;

                case (uint)wm._WE_MEASERR.T480_MEASERR_OVERLOAD:
                    measError = MeasError.DeviceOverloaded;
                    break;

                case (uint)wm._WE_MEASERR.T480_MEASERR_NOT_CALIBRATED:
                    measError = MeasError.DeviceNotCalibrated;
                    break;

                case (uint)wm._WE_MEASERR.T480_MEASERR_UNKNOWN:
                    measError = MeasError.MeasNoMeasureResult;
                    break;

                case (uint)wm._WE_MEASERR.T480_MEASERR_NOT_IDENTIFIED:
                    measError = MeasError.DeviceNotIdentified;
                    break;

                default:

                    // maybe NaN but without error
                    if (Single.IsNaN(value))
                    {
                        measError = MeasError.DeviceNotCalibrated;
                    }
                    else
                    {
                        measError = MeasError.valid;
                    }
                    break;
            }
            return measError;
        }

        /// <summary>
        /// Converts the value from the source unit recorded in _convertedChannels to the channel's
        /// unit, or stores it unchanged when the label is not in the map. If the conversion throws,
        /// the value becomes NaN and a line is logged, while MeasError stays valid.
        /// </summary>
        private void SetMeasureValue(float value, IChannel channel, MeasureValue measureValue, int row)
        {
            try
            {
                string uniqueLabel = channel.GetUniqueLabel();

                if (this._convertedChannels.ContainsKey(uniqueLabel))
                {
                    measureValue.ValueAsFloat = UnitConversion.UserToUser(value, this._convertedChannels[uniqueLabel], channel.Unit);
                }
                else
                {
                    measureValue.ValueAsFloat = value;
                }
            }
            catch (Exception)
            {
                Log.Info("ProtocolReaderArg::SetMeasureValue row" + row.ToString() + " " + channel.Unit);
                measureValue.ValueAsFloat = float.NaN;
            }
        }
    }
}
