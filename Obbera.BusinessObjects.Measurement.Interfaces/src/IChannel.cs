/*
 * Describes a measurement channel: its names and label, display precision, unit, measurement
 * identity, alarm limits and index position, plus an event raised for comment changes.
 */
using System;
using Obbera.Library.Measurement;

namespace Obbera.BusinessObjects.Measurement.Interfaces
{
  public interface IChannel
  {
    event EventHandler CommentChanged;

    string Name { get; set; }
    
    string UniqueName { get; }
    
    string UniqueLabel { get; set; }
    
    string GetUniqueLabel();
    
    int Precision { get; set;}
    
    Unit Unit { get; set; }
    
    MeasIdent Ident { get; set; }
    
    float AlarmUpperLimit { get; set; }
    
    float AlarmLowerLimit { get; set; }
    
    int Index { get; set; }

    bool MeasureValueCommented { get; set; }
  }
}
