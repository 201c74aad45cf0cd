/*
 * Groups a resource type with the icon identifiers a node kind uses for its add command and for
 * tree entries in the new, unchanged and changed states.
 */
using Obbera.Framework.Archive.BL.Interfaces.Description;

namespace Obbera.Framework.Archive.BL.Description
{
  /// <summary>
  /// See <see cref="IArchiveNodeImageSet"/>
  /// </summary>
  public class ArchiveNodeImageSet : IArchiveNodeImageSet
  {

    #region private things

    ResourceType m_resourceType;

    #endregion



    #region ctors

    /// <summary>
    /// Leaves all four icon strings null; the public setters can fill them in afterwards.
    /// </summary>
    public ArchiveNodeImageSet(ResourceType resourceType)
    {
      m_resourceType = resourceType;
    }


    /// <summary>
    /// Chains to the one-argument constructor for the resource type, then fills in the four icon
    /// identifiers.
    /// </summary>
    public ArchiveNodeImageSet(ResourceType resourceType, string strAddCommandIcon, string strTreeIconNew, string strTreeIconUnchanged, string strTreeIconChanged)
      : this(resourceType)
    {
      AddCommandImage = strAddCommandIcon;

      TreeIconNew = strTreeIconNew;
      TreeIconUnchanged = strTreeIconUnchanged;
      TreeIconChanged = strTreeIconChanged;
    }

    #endregion


    #region IArchiveNodeImageSet

    /// <summary>
    /// See <see cref="IArchiveNodeImageSet.ResourceType"/>
    /// </summary>
    public ResourceType ResourceType
    {
      get
      {
        return m_resourceType;
      }
    }

    /// <summary>
    /// See <see cref="IArchiveNodeImageSet.AddCommandImage"/>
    /// </summary>
    public string AddCommandImage
    {
      get;
      set;
    }


    /// <summary>
    /// See <see cref="IArchiveNodeImageSet.TreeIconNew"/>
    /// </summary>
    public string TreeIconNew
    {
      get;
      set;
    }


    /// <summary>
    /// See <see cref="IArchiveNodeImageSet.TreeIconUnchanged"/>
    /// </summary>
    public string TreeIconUnchanged
    {
      get;
      set;
    }


    /// <summary>
    /// See <see cref="IArchiveNodeImageSet.TreeIconChanged"/>
    /// </summary>
    public string TreeIconChanged
    {
      get;
      set;
    }

    #endregion

  }
}
