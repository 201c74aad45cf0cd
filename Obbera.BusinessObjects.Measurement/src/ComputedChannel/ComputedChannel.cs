/*
 * Represents a channel whose values are calculated per data row from a formula, which it holds
 * both as the entered text and as a token queue in postfix order. CreateValue first asks one
 * ReversePolishNotation instance, shared by every instance of the class, whether the row holds all
 * the channels the tokens refer to. If it does, the value is computed from the queue and the row,
 * and the channel takes the highest precision among the inputs. Otherwise the value is returned
 * marked NoData.
 */
namespace Obbera.BusinessObjects.Measurement.ComputedChannel
{
    #region Using

    using System.Collections.Generic;

    using Obbera.BusinessObjects.Measurement.Interfaces;
    using Obbera.BusinessObjects.Measurement.Interfaces.ComputedChannel;
    using Obbera.Library.Measurement;

    #endregion

    internal sealed class ComputedChannel : Channel, IComputedChannel
    {
        
        #region Static Fields
        #region Internal Fields

        /// <summary>
        /// Shared by all instances; each use here passes this channel's token queue and the row
        /// explicitly.
        /// </summary>
        private static ReversePolishNotation reversePolishNotation = new ReversePolishNotation();
        #endregion
        #endregion
        #region Constructors and Destructors

        public ComputedChannel(string formula, Queue<Token> rpnFormula)
        {
            this.Formula = formula;
            this.RpnFormula = rpnFormula;
        }

        #endregion
        #region Properties
        #region Public Properties

        public string Formula { get; private set; }

        public Queue<Token> RpnFormula { get; private set; }
        #endregion
        #endregion
        #region Public Methods

        public IMeasureValue CreateValue(IMeasureDataRow measureDataRow)
        {
            IMeasureValue measureValue = new MeasureValue { Channel = this };
            if (this.HasAllNeededChannels(measureDataRow))
            {
                measureValue.MeasError = MeasError.valid;
                measureValue.MeasuredAt = measureDataRow.DateTime;
                measureValue.ValueAsFloat = reversePolishNotation.ComputeRpnFormulaValue(this.RpnFormula, measureDataRow);

                // Precision is stored on the channel rather than on the value, so it reflects the
                // last row for which a value was computed.
                this.Precision = reversePolishNotation.GetHighestPrecision(this.RpnFormula, measureDataRow);
            }
            else
            {
                // Only the channel and the error flag are set on this path; MeasuredAt and the
                // numeric value are left untouched.
                measureValue.MeasError = MeasError.NoData;
            }

            return measureValue;
        }
        #endregion
        #region Methods

        private bool HasAllNeededChannels(IMeasureDataRow measureDataRow)
        {
            return reversePolishNotation.HasAllNeededChannels(this.RpnFormula, measureDataRow);
        }

        #endregion
    }
}
