using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;

namespace Obbera.Framework.Archive.BL.Description
{
  /// <summary>
  /// Implements <see cref="ISortMode"/> to create an order for archive nodes which is
  /// determined by their <see cref="IArchiveNode.ManualSortIndex"/>.
  /// </summary>
  public class ManualSortMode : ISortMode
  {

    /// <summary>
    /// Creates a new instance.
    /// </summary>
    public ManualSortMode()
    {
    }

    /// <summary>
    /// See <see cref="ISortMode.GetSortKey(IArchiveNode)"/>.
    /// </summary>
    public object GetSortKey(IArchiveNode node)
    {
      return node.ManualSortIndex;
    }


    /// <summary>
    /// See <see cref="ISortMode.OrderIsAffectedByName"/>.
    /// </summary>
    public bool OrderIsAffectedByName
    {
      get
      {
        return false;
      }
    }


    /// <summary>
    /// See <see cref="ISortMode.OrderIsAffectedByManualSortIndex"/>.
    /// </summary>
    public bool OrderIsAffectedByManualSortIndex
    {
      get
      {
        return true;
      }
    }
  }


  /// <summary>
  /// Implements <see cref="ISortMode"/> to create an order for archive nodes which is
  /// determined by their name.
  /// </summary>
  public class NodeNameSortMode : ISortMode
  {

    /// <summary>
    /// Creates a new instance.
    /// </summary>
    public NodeNameSortMode()
    {
    }

    /// <summary>
    /// See <see cref="ISortMode.GetSortKey(IArchiveNode)"/>.
    /// </summary>
    public object GetSortKey(IArchiveNode node)
    {
      return node.Name;
    }


    /// <summary>
    /// See <see cref="ISortMode.OrderIsAffectedByName"/>.
    /// </summary>
    public bool OrderIsAffectedByName
    {
      get
      {
        return true;
      }
    }


    /// <summary>
    /// See <see cref="ISortMode.OrderIsAffectedByManualSortIndex"/>.
    /// </summary>
    public bool OrderIsAffectedByManualSortIndex
    {
      get
      {
        return false;
      }
    }
  }
}
