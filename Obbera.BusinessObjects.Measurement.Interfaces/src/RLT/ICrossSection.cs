/*
 * Declares the length unit that every cross-section kind exposes.
 */
using Obbera.Library.Measurement;

namespace Obbera.BusinessObjects.Measurement.Interfaces.RLT
{
  public interface ICrossSection
  {
    Unit LengthUnit { get; }
  }
}
