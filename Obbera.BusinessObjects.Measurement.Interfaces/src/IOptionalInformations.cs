/*
 * Holds optional protocol details both as typed properties and as a string dictionary through
 * GetAllValues and SetAllValues, with a ValuesChanged event for listeners.
 */
using System;
using System.Collections.Generic;

namespace Obbera.BusinessObjects.Measurement.Interfaces
{
  public interface IOptionalInformations
  {
    event EventHandler ValuesChanged;

    IDictionary<string, string> GetAllValues();
    void SetAllValues(IDictionary<string, string> optionalInfos);

    float SmokeNumber1 { get; set; }
    string Refrigerant { get; set; }
    float RefrigerantFillingAmount { get; set; }
    int PressureMode { get; set; }
    float Altitude { get; set; }
    float Emissivity { get; set; }
    string EmissivityRange { get; set; }
  }
}
