namespace Obbera.BusinessObjects.Measurement.Interfaces.RLT
{
  public interface ICrossSectionEllipse : ICrossSection
  {
    /// <summary>
    /// Get the number of semi axes
    /// </summary>
    int NumberOfAxes { get; }
    /// <summary>
    /// Get the number of measure points on a semi axis
    /// </summary>
    int NumberOfPointsPerSemiAxis { get; }
  }
}
