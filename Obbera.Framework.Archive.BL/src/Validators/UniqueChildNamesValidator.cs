/*
 * Reports a duplicate name among the non-deleted direct children of a node, comparing names with
 * ordinal, case-sensitive equality.
 */
using System.Collections.Generic;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Validators;
using Obbera.Framework.Archive.DA;

namespace Obbera.Framework.Archive.BL.Validators
{
	public class UniqueChildNamesValidator : IArchiveNodeValidator
	{
		#region IArchiveNodeValidator Members

		public ILocalizableString GetError(IArchiveNode archiveNode)
		{
			FrameworkString error = null;

			List<string> nameList = new List<string>();

			foreach (IArchiveNode childNode in archiveNode.Children)
			{
				if (childNode.ModificationState != Modification.Deleted)
				{
					// Every repeat overwrites the error, so the last duplicate found is the one
					// named: children A, B, A, B report B.
					if (nameList.Contains(childNode.Name))
					{
						error = new FrameworkString("FW.ARCHIVE.Error_DuplicateChildName");
						error.AddParameter(new AsIsString(childNode.Name));
					}
					else
					{
						nameList.Add(childNode.Name);
					}
				}
			}

			return error;
		}

		#endregion
	}
}
