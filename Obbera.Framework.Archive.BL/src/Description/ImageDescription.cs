using Obbera.Framework.Archive.BL.Interfaces.Description;

namespace Obbera.Framework.Archive.BL.Description
{
  /// <summary>
  /// See <see cref="IImageDescription"/>
  /// </summary>
  public class ImageDescription : IImageDescription
  {
    public ImageDescription(string strId, ResourceType resourceType)
    {
      Id = strId;
      ResourceType = resourceType;
    }


    /// <summary>
    /// See <see cref="IImageDescription.ResourceType"/>
    /// </summary>
    public ResourceType ResourceType { get; set; }


    /// <summary>
    /// See <see cref="IImageDescription.Id"/>
    /// </summary>
    public string Id { get; set; }

  }
}
