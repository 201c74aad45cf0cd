namespace Obbera.BusinessObjects.Measurement.Interfaces.RLT
{
  public interface ICrossSectionRectangle : ICrossSection
  {
    /// <summary>
    /// Get the number of measure points in x-direction (horizontal)
    /// </summary>
    int NumberOfPointsHorizontal { get; }
    /// <summary>
    /// Get the number of measure points in y-direction (vertical)
    /// </summary>
    int NumberOfPointsVertical { get; }
    /// <summary>
    /// Get the length of the rectangle
    /// </summary>
    int Length { get; }
    /// <summary>
    /// Get the the width of the rectangle
    /// </summary>
    int Width { get; }
  }
}
