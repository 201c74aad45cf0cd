using System;
using System.Collections.Generic;
using System.Linq;

namespace Obbera.Library.Measurement.MeanValues
{
  /// <summary>
  /// Default implementation of the mean value calculator.
  /// If you need else rounding behavior, then you can e.g. instantiate multiple
  /// MeanValueCalculator or implement your own one.
  /// </summary>
  public class MeanValueCalculator : IMeanValueCalculator
  {
    List<float> ValueList { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="MeanValueCalculator"/> class.
    /// </summary>
    /// <param name="precision">The precision.</param>
    public MeanValueCalculator(int precision = -2)
    {
      Precision = precision;

      RoundAddedValue = false;
      RoundResultValue = false;

      ValueList = new List<float>();
    }

    /// <summary>
    /// Gets or sets the precison which should be applied to rounding.
    /// Math.Round is called with the negated precision as argument 2.
    /// int is the C# default type for this.
    /// </summary>
    /// <value>The precision.</value>
    public int Precision { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the to be added values have to be rounded.
    /// </summary>
    /// <value><c>true</c> if [round added value]; otherwise, <c>false</c>.</value>
    public bool RoundAddedValue { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether [round result value].
    /// </summary>
    /// <value><c>true</c> if [round result value]; otherwise, <c>false</c>.</value>
    public bool RoundResultValue { get; set; }

    /// <summary>
    /// Adds a value to the list of values which are taken into account.
    /// If the Flag "RoundAddedValue" is <c>true</c>
    /// then the added value is rounded according to the current Pricision.
    /// </summary>
    /// <param name="value">The value.</param>
    public void AddValue(float value)
    {
      float Temp = value;

      if (RoundAddedValue)
      {
        Temp = (float)Math.Round(Temp, this.Precision * (-1));
      }

      ValueList.Add(Temp);
    }

    /// <summary>
    /// Number of added values.
    /// </summary>
    public int ValueCount { get { return ValueList.Count; } }

    /// <summary>
    /// Returns the mean value represented by the added values.
    /// If RoundResultValue is true, then the result is rounded according to the current prec.
    /// </summary>
    public float ResultingMeanValue
    {
      get
      {
        var retVal = ValueList.Sum();
        retVal /= ValueList.Count;

        if (RoundResultValue)
        {
          retVal = (float)Math.Round(retVal, this.Precision * (-1));
        }

        return retVal;
      }
    }
  }
}
