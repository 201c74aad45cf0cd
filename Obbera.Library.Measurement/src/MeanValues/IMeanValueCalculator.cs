using System;

namespace Obbera.Library.Measurement.MeanValues
{
  /// <summary>
  /// Interface definition for the MeanValueCalculator.
  /// There may be multiple types of implementations of mean value calculations.
  /// At first there is only one instance of this interface in the solution.
  /// </summary>
  public interface IMeanValueCalculator
  {
    /// <summary>
    /// Gets or sets the precison which should be applied to rounding.
    /// Math.Round is called with the negated precision as argument 2.
    /// int is the C# default type for this.
    /// </summary>
    /// <value>The precision.</value>
    int Precision { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the to be added values have to be rounded.
    /// </summary>
    /// <value><c>true</c> if [round added value]; otherwise, <c>false</c>.</value>
    bool RoundAddedValue { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether [round result value].
    /// </summary>
    /// <value><c>true</c> if [round result value]; otherwise, <c>false</c>.</value>
    bool RoundResultValue { get; set; }

    /// <summary>
    /// Adds a value to the list of values which are taken into account.
    /// If the Flag "RoundAddedValue" is <c>true</c>
    /// then the added value is rounded according to the current Pricision.
    /// </summary>
    /// <param name="value">The value.</param>
    void AddValue(float value);

    /// <summary>
    /// Number of added values.
    /// </summary>
    int ValueCount { get; }

    /// <summary>
    /// Returns the mean value represented by the added values.
    /// If RoundResultValue is true, then the result is rounded according to the current prec.
    /// </summary>
    float ResultingMeanValue { get; }
  }
}
