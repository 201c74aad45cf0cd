/*
 * Holds the search feature's settings: the resource type for its command image, fixed at
 * construction; a case-sensitivity flag that stays writable; and a list of custom tree commands
 * that grows through Add.
 */
using System.Collections.Generic;

using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;

namespace Obbera.Framework.Archive.BL.Description
{
    /// <summary>
    /// See <see cref="IArchiveSearchDescription"/>
    /// </summary>
    public class ArchiveSearchDescription :
      IArchiveSearchDescription
    {
      private List<ICustomTreeCommandDescription> m_customCommands;
         
      public ArchiveSearchDescription(ResourceType eSearchCommandImageResourceType, bool bCaseSensitve)
      {
        m_customCommands = new List<ICustomTreeCommandDescription>();
        SearchCommandImageResourceType = eSearchCommandImageResourceType;
        CaseSensitive = bCaseSensitve;
      }

      #region IArchiveSearchDescription Members

     /// <summary>
    /// See <see cref="IArchiveSearchDescription.Add(ICustomTreeCommandDescription)"/>
    /// </summary>
    public void Add(ICustomTreeCommandDescription customCommand)
    {
      // Commands are appended in call order with no duplicate check, and CustomCommands yields
      // them in that order.
      m_customCommands.Add(customCommand);
    }


    /// <summary>
    /// See <see cref="IArchiveSearchDescription.CustomCommands"/>
    /// </summary>
    public IEnumerable<ICustomTreeCommandDescription> CustomCommands
    {
      get
      {
        return m_customCommands; 
      }
    }

    /// <summary>
    /// See <see cref="IArchiveSearchDescription.SearchCommandImageResourceType"/>
    /// </summary>
    public ResourceType SearchCommandImageResourceType
    {
      // The private setter means only the constructor assigns the resource type.
      get; private set;
    }

    /// <summary>
    /// See <see cref="IArchiveSearchDescription.CaseSensitive"/>
    /// </summary>
    public bool CaseSensitive
    {
      get; set;
    }

      #endregion
    }
}
