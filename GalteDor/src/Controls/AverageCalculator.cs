/*
 * Averages a grid column's numeric values for a summary row. BeginCalculation resets the running
 * totals, Aggregate is called once per value and skips anything whose text does not parse as a
 * number, and EndCalculation computes the result and builds the format string. ApplyDefaultFormat
 * then uses that string, so the calls must come in this order.
 */
using Infragistics.Windows.DataPresenter;
using System;

namespace GalteDor.Controls
{
    public class AverageCalculator : SummaryCalculator
    {
        /// <summary>
        /// Counts the values that parsed. Zero at the end means there was no data, and a dash is
        /// shown.
        /// </summary>
        private int _count;

        /// <summary>
        /// Holds the most digits seen after the decimal separator in any parsed value. It sets the
        /// Fn precision of the displayed result.
        /// </summary>
        private int _decimals;

        private double _sum;

        private string _formatString;

        public override string Description
        {
            get
            {
                return "calculates average";
            }
        }

        public override string Name
        {
            get
            {
                return StringLocalizer.Instance.GetLocalizedString("Label.Average.Text", "Average");
            }
        }

        public override string ApplyDefaultFormat(object summaryResultValue, SummaryResult context)
        {
            // {1} is the localized name and {0} the value. With the default name, a result of 2.0
            // with two decimals gives "Average = 2.00".
            return string.Format(this._formatString, summaryResultValue, this.Name);
        }

        public override bool IsCalculationAffectedBySort
        {
            get
            {
                return false;
            }
        }

        public override void BeginCalculation(SummaryResult summaryResult)
        {
            this._count=0;
            this._sum=0.0;
            this._decimals=0;
        }

        public override bool CanProcessDataType(Type dataType)
        {
            return true;
        }

        public override void Aggregate(object dataValue, SummaryResult summaryResult, Record record)
        {
            double value= double.NaN;
            if(double.TryParse(dataValue.ToString(), out value))
            {
                this._sum+=value;
                this._count++;
                string text= dataValue.ToString();
                // Decimals are counted on the value's text in the current culture. For "12.345"
                // with a '.' separator, the index is 2, and 6 - 2 - 1 gives 3. A separator that is
                // absent or at index 0 leaves the count unchanged.
                int separatorIndex= text.IndexOf(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                if(separatorIndex> 0)
                {
                    int decimals= text.Length- separatorIndex- 1;
                    if(decimals> this._decimals)
                    {
                        this._decimals=decimals;
                    }
                }
            }
        }

        public override object EndCalculation(SummaryResult summaryResult)
        {
            if(this._count>0)
            {
                // Values 1.25 and 2.75 give a sum of 4.0 and a count of 2, so the result is 2.0
                // with two decimals.
                this._formatString="{1} = {0:F"+ this._decimals+ "}";
                return this._sum/this._count;
            }
            this._formatString="{1} = -";
            return "-";
        }
    }
}
