/*
 * Tests the grid summary calculators. Each run passes values through BeginCalculation, one
 * Aggregate call per value, EndCalculation and ApplyDefaultFormat, under the invariant culture.
 * The results show that text is skipped, that a standard deviation needs two values, and that a
 * run with no numbers prints a dash.
 */
using System.Globalization;
using System.Threading;
using GalteDor.Controls;
using Infragistics.Windows.DataPresenter;
using Xunit;

namespace Obbera.Tests.GalteDor
{
    // J18: the grid's summary rows (average, standard deviation, minimum, maximum).
    public class SummaryCalculatorTests
    {
        private static string Summarize(SummaryCalculator calculator, params object[] values)
        {
            // Switches to the invariant culture so text like "1.25" parses and prints with a
            // point, and restores the previous culture in finally even if a calculator throws.
            var previous = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var result = new SummaryResult();
                calculator.BeginCalculation(result);
                foreach (var value in values)
                    calculator.Aggregate(value, result, null);
                return calculator.ApplyDefaultFormat(calculator.EndCalculation(result), result);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = previous;
            }
        }

        [Fact]
        public void AverageSkipsTextAndShowsTheWidestDecimals()
        {
            // "n/a" is skipped: (1.25 + 2.75) / 2 = 2, shown with the two decimals of the inputs.
            Assert.Equal("Average = 2.00", Summarize(new AverageCalculator(), "1.25", 2.75, "n/a"));
        }

        [Theory]
        [InlineData(new object[] { "3.5", -1.0, "10" }, "Minimum = -1.0", "Maximum = 10.0")]
        [InlineData(new object[] { "4", "1.25" }, "Minimum = 1.25", "Maximum = 4.00")]
        public void MinimumAndMaximum(object[] values, string minimum, string maximum)
        {
            Assert.Equal(minimum, Summarize(new MinimumCalculator(), values));
            Assert.Equal(maximum, Summarize(new MaximumCalculator(), values));
        }

        [Theory]
        [InlineData(new object[] { 1.0, 2.0, 3.0 }, "StdDeviation = 1")]
        [InlineData(new object[] { "1.5", "2.5", "3.5" }, "StdDeviation = 1.00")]
        [InlineData(new object[] { "7.5" }, "StdDeviation = -")]
        public void SampleStandardDeviationNeedsTwoValues(object[] values, string expected)
        {
            Assert.Equal(expected, Summarize(new StdDevCalculator(), values));
        }

        [Fact]
        public void EqualValuesGiveZeroNotNaN()
        {
            Assert.Equal("StdDeviation = 0.00", Summarize(new StdDevCalculator(), "0.1", "0.1", "0.1"));
        }

        [Fact]
        public void NoNumbersGiveADashAndARestartForgetsEarlierValues()
        {
            var average = new AverageCalculator();
            // The same calculator is reused: after a run over 5.5, a run over text alone shows a
            // dash, so the second BeginCalculation drops the earlier value.
            Summarize(average, "5.5");
            Assert.Equal("Average = -", Summarize(average, "x"));
            Assert.Equal("Minimum = -", Summarize(new MinimumCalculator()));
            Assert.Equal("Maximum = -", Summarize(new MaximumCalculator()));
        }

        [Fact]
        public void NamesComeFromTheStringLocalizer()
        {
            global::GalteDor.StringLocalizer.Instance.AddLocalizedString("Label.StdDeviation.Text", "Std.-Abw.");
            try
            {
                Assert.Equal("Std.-Abw. = 1", Summarize(new StdDevCalculator(), 1.0, 2.0, 3.0));
            }
            finally
            {
                // Sets the key back to null after the assertion, whether or not the assertion
                // held.
                global::GalteDor.StringLocalizer.Instance.AddLocalizedString("Label.StdDeviation.Text", null);
            }
        }
    }
}
