namespace Obbera.BusinessObjects.Measurement.Interfaces.SectionChannel
{
  /// <summary>
  /// A channel that numbers the merged protocols (section) or their points.
  /// </summary>
  public interface ISectionChannel : IChannel
  {
  }
}
