/*
 * Adds, replaces and removes computed channels in a protocol and keeps each row's values in step
 * with those changes. Each public operation changes the protocol's channel list, sets
 * AreComputedChannelsChanged, and then walks all measure data rows in parallel. Adding appends one
 * new value to every row. Updating swaps the old channel's value for one from the new channel and
 * then recomputes every computed value in the row. Removing recomputes the computed values still
 * present in each row.
 */
namespace Obbera.BusinessObjects.Measurement.ComputedChannel
{
    #region Using

    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Obbera.BusinessObjects.Measurement.Interfaces;
    using Obbera.BusinessObjects.Measurement.Interfaces.ComputedChannel;
    using Obbera.Library.Measurement;

    #endregion

    public sealed class ComputedChannelModel : IComputedChannelModel
    {
        
        #region Methods
        #region Public Methods

        public void CreateComputedChannelAndAddToProtocol(
            string channelName, string formula, Unit resultUnit, IProtocol protocol)
        {
            var rpn = new ReversePolishNotation();
            // The formula text is converted once into a postfix token queue, which is stored on
            // the channel and evaluated for every row.
            Queue<Token> rpnFormula = rpn.ConvertFormulaIntoReversePolishNotation(formula);
            IComputedChannel computedChannel = this.CreateComputedChannel(channelName, resultUnit, formula, rpnFormula);

            // Registration comes first; values are then computed for every existing row and
            // appended to it.
            this.AddComputedChannelToProtocol(computedChannel, protocol);
            this.FillComputedChannel(rpn, rpnFormula, protocol, computedChannel);
        }
        #endregion
        #endregion
        #region Methods

        private void AddComputedChannelToProtocol(IChannel channel, IProtocol protocol)
        {
            protocol.AddChannel(channel);

            // Each of the add, update and remove operations sets this flag after changing the
            // channel list.
            protocol.AreComputedChannelsChanged = true;
        }

        private void FillComputedChannel(
            ReversePolishNotation rpn, Queue<Token> rpnFormula, IProtocol protocol, IChannel computedChannel)
        {
            // Rows are processed concurrently, and each iteration creates and appends exactly one
            // value to its own row.
            Parallel.ForEach(
                protocol.MeasureDataRows, 
                measureDataRow =>
                    {
                        // Create value and add to the data row
                        IMeasureValue measureValue = this.CreateMeasureValue(
                            measureDataRow, rpn, rpnFormula, computedChannel);
                        measureDataRow.AddMeasureValue(measureValue);
                    });
        }

        /// <summary>
        /// Recomputes in place, in index order, every value in the row whose channel is computed.
        /// For example, if the computed value at index 1 reads the computed channel at index 3, it
        /// sees the value index 3 held before this pass, because index 3 is recomputed afterwards.
        /// </summary>
        private static void RecalculateComputedChannels(IMeasureDataRow measureDataRow)
        {
            for (int currentMeasureValueIdx = 0; currentMeasureValueIdx < measureDataRow.MeasureValues.Count; currentMeasureValueIdx++)
            {
                if (measureDataRow[currentMeasureValueIdx].Channel is IComputedChannel)
                {
                    var cc = measureDataRow[currentMeasureValueIdx].Channel as IComputedChannel;
                    IMeasureValue newMeasureValue = cc.CreateValue(measureDataRow);
                    measureDataRow.UpdateMeasureValue(measureDataRow[currentMeasureValueIdx], newMeasureValue);
                }
            }
        }

        private IComputedChannel CreateComputedChannel(string channelName, Unit resultUnit, string formula, Queue<Token> rpnFormula)
        {
            // Ident is always set to ComputedChannel, whatever the name and unit are.
            var computedChannel = new ComputedChannel(formula, rpnFormula) { Name = channelName, Unit = resultUnit };
            computedChannel.Ident = MeasIdent.ComputedChannel;
            // The label is the name followed by the localized unit name in parentheses, so name
            // "Sum" with unit name "V" gives "Sum (V)". An empty or whitespace unit name leaves
            // just the name.
            string localUnitName = UnitName.GetLocalizedName(computedChannel.Unit);
            computedChannel.UniqueLabel = string.IsNullOrWhiteSpace(localUnitName) ? 
                                              computedChannel.Name : computedChannel.Name + " (" + localUnitName + ")";

            return computedChannel;
        }

        private IMeasureValue CreateMeasureValue(
            IMeasureDataRow measureDataRow, 
            ReversePolishNotation rpn, 
            Queue<Token> rpnFormula, 
            IChannel computedChannel)
        {
            // The value comes from the channel's own CreateValue, which evaluates the token queue
            // stored on that channel.
            var castedComputedChannel = computedChannel as IComputedChannel;

            return castedComputedChannel.CreateValue(measureDataRow);
        }


        /// <summary>
        /// The channel and its measurement data are removed first, and then every remaining
        /// computed value in each row is recomputed.
        /// </summary>
        public void RemoveComputedChannelFromProtocol(IComputedChannel computedChannel, IProtocol protocol)
        {
            protocol.RemoveChannelWithMeasurementData(computedChannel);
            protocol.AreComputedChannelsChanged = true;

            Parallel.ForEach(protocol.MeasureDataRows, RecalculateComputedChannels);
        }

        public void UpdateComputedChannelInProtocol(
            IComputedChannel oldChannel, string channelName, string formula, Unit resultUnit, IProtocol protocol)
        {
            // Build new measure values and change channel for those value that are influenced by the new formula value.
            var rpn = new ReversePolishNotation();
            Queue<Token> rpnFormula = rpn.ConvertFormulaIntoReversePolishNotation(formula);
            IComputedChannel newChannel = this.CreateComputedChannel(channelName, resultUnit, formula, rpnFormula);

            // The protocol now holds the new channel, but rows still hold values that reference
            // oldChannel until the loop below swaps them.
            protocol.UpdateChannel(oldChannel, newChannel);
            protocol.AreComputedChannelsChanged = true;
            Parallel.ForEach(
                protocol.MeasureDataRows, 
                measureDataRow =>
                    {
                        for (int currentMeasureValueIdx = 0; currentMeasureValueIdx < measureDataRow.MeasureValues.Count; currentMeasureValueIdx++)
                        {
                            IMeasureValue currentMeasureValue = measureDataRow[currentMeasureValueIdx];
                            // Channels are compared by reference, and only the first value
                            // belonging to oldChannel is replaced before the scan stops.
                            if (currentMeasureValue.Channel == oldChannel)
                            {
                                IMeasureValue newMeasureValue = this.CreateMeasureValue(
                                    measureDataRow, rpn, rpnFormula, newChannel);
                                measureDataRow.UpdateMeasureValue(currentMeasureValue, newMeasureValue);
                                break;
                            }
                        }

                        // After the swap every computed value in the row is evaluated again, so
                        // other computed channels see the row as updated.
                        RecalculateComputedChannels(measureDataRow);
                    });
        }
        #endregion
    }
}
