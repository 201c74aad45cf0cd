namespace Obbera.BusinessObjects.Measurement.Interfaces
{
  /// <summary>
  /// Values of <see cref="IOptionalInformations.PressureMode"/>.
  /// </summary>
  public static class PressureMode
  {
    public const int Relativ = 0;
    public const int Absolut = 1;
  }
}
