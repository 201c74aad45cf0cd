/*
 * Describes one timestamped row of measure values that also carries a comment. Values can be read
 * or replaced by index, appended, inserted at a position, or swapped for another instance.
 */
using System;
using System.Collections.Generic;

namespace Obbera.BusinessObjects.Measurement.Interfaces
{
  public interface IMeasureDataRow : ICommentable
  {
    DateTime DateTime { get; set; }
    ICollection<IMeasureValue> MeasureValues { get; }
    int SecondsSinceStarted { get; set; }

    IMeasureDataRow Clone();

    IMeasureValue this[int index]{ get; set; }
    IMeasureValue CreateNewMeasureValue();
    void AddMeasureValue(IMeasureValue measureValue);
    void InsertMeasureValue(int index, IMeasureValue measureValue);
    /// <summary>
    /// Takes a channel index instead of a value, unlike the other add methods.
    /// </summary>
    void AddSparseMeasure(int channelIndex);
    void UpdateMeasureValue(IMeasureValue oldValue, IMeasureValue newValue);
  }
}
