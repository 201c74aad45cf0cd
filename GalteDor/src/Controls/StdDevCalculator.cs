/*
 * Computes the sample standard deviation of a grid column's numeric values for a summary row.
 * Aggregate accumulates the count, the sum and the sum of squares in one pass, skipping text that
 * does not parse as a double. EndCalculation derives the variance from these totals and builds the
 * format string that ApplyDefaultFormat uses, so BeginCalculation, Aggregate and EndCalculation
 * must run in that order before formatting.
 */
using Infragistics.Windows.DataPresenter;
using System;

namespace GalteDor.Controls
{
    public class StdDevCalculator : SummaryCalculator
    {
        private int _count;

        private int _decimals;

        private double _sum;

        /// <summary>
        /// Holds the sum of squared values, which lets the variance come from running totals
        /// without keeping the values themselves.
        /// </summary>
        private double _squaredSum;

        private string _formatString;

        public override string Description
        {
            get
            {
                return "calculates standard deviation";
            }
        }

        public override string Name
        {
            get
            {
                return StringLocalizer.Instance.GetLocalizedString("Label.StdDeviation.Text", "StdDeviation");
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
            this._count = 0;
            this._sum=0.0;
            this._squaredSum=0.0;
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
                this._squaredSum+=value* value;
                this._count++;
                string text= dataValue.ToString();
                // Counts the digits after the current culture's decimal separator. The widest
                // count across all values drives the precision chosen in EndCalculation.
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
            // At least two values are needed, because the variance divides by count - 1. With zero
            // or one value, a dash is shown.
            if(this._count> 1)
            {
                // The precision is twice the widest decimal count, because squaring doubles the
                // decimals. Inputs with two decimals give F4.
                this._formatString="{1} = {0:F"+ (2* this._decimals).ToString()+ "}";
                double mean= this._sum/this._count;
                // Sample variance is (Σx² - Σx·mean)/(n - 1). For 1, 2 and 3, the sums are 6 and
                // 14 and the mean is 2, so (14 - 12)/2 = 1 and the result is 1.
                double variance= (this._squaredSum- this._sum* mean)/(this._count- 1);
                return Math.Sqrt(Math.Max(0.0, variance));
            }
            this._formatString="{1} = -";
            return "-";
        }
    }
}
