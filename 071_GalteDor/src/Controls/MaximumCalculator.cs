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
        private int _stringLength;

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
            this._stringLength=0;
        }

        public override bool CanProcessDataType(Type dataType)
        {
            return true;
        }

        public override void Aggregate(object dataValue, SummaryResult summaryResult, Record record)
        {
            double num= double.NaN;
            if(double.TryParse(dataValue.ToString(), out num))
            {
                if(num> this._maxValue)
                {
                    this._maxValue=num;
                }
                string text= dataValue.ToString();
                // Counts the digits after the current culture's decimal separator; "3.14" gives 4
                // - 1 - 1 = 2. The widest count across all values sets the display precision, even
                // when the maximum itself has fewer decimals.
                int num2= text.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                if(num2> 0)
                {
                    int num3= text.Length- num2- 1;
                    if(num3> this._stringLength)
                    {
                        this._stringLength=num3;
                    }
                }
            }
        }

        public override object EndCalculation(SummaryResult summaryResult)
        {
            if(this._maxValue!=double.MinValue)
            {
                // Values 2.5 and 7.125 give 7.125 with F3, shown as "Maximum = 7.125".
                this._formatString="{1} = {0:F"+ this._stringLength+ "}";
                return this._maxValue;
            }
            this._formatString="{1} = -";
            return "-";
        }
    }
}
