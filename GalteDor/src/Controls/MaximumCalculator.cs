/*
 * Finds the largest numeric value in a grid column for a summary row. BeginCalculation resets the
 * state, Aggregate is called per value and skips text that does not parse as a double, and
 * EndCalculation picks the value or a dash and builds the format string that ApplyDefaultFormat
 * later uses. The calls must therefore come in this order.
 */
using Infragistics.Windows.DataPresenter;
using System;
using System.Globalization;

namespace GalteDor.Controls
{
    public class MaximumCalculator : SummaryCalculator
    {
        private int _decimals;

        private double _maxValue;

        private string _formatString;

        public override string Description
        {
            get
            {
                return "calculates maximum";
            }
        }

        public override string Name
        {
            get
            {
                return StringLocalizer.Instance.GetLocalizedString("Label.Maximum.Text", "Maximum");
            }
        }

        public override string ApplyDefaultFormat(object summaryResultValue, SummaryResult context)
        {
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
            // double.MinValue marks that no value has been seen yet. EndCalculation tests for it
            // to choose the dash.
            this._maxValue=double.MinValue;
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
                if(value> this._maxValue)
                {
                    this._maxValue=value;
                }
                string text= dataValue.ToString();
                // Counts the digits after the current culture's decimal separator; "3.14" gives 4
                // - 1 - 1 = 2. The widest count across all values sets the display precision, even
                // when the maximum itself has fewer decimals.
                int separatorIndex= text.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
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
            if(this._maxValue!=double.MinValue)
            {
                // Values 2.5 and 7.125 give 7.125 with F3, shown as "Maximum = 7.125".
                this._formatString="{1} = {0:F"+ this._decimals+ "}";
                return this._maxValue;
            }
            this._formatString="{1} = -";
            return "-";
        }
    }
}
