/*
 * Represents a record's modification state as one of four shared instances, each wrapping a
 * ModificationData value that Data exposes.
 */
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.DA;

namespace Obbera.Framework.Archive.BL
{
	public class Modification : IModification
	{
		private static Modification m_new = new Modification(ModificationData.New);
		private static Modification m_unchanged = new Modification(ModificationData.Unchanged);
		private static Modification m_changed = new Modification(ModificationData.Changed);
		private static Modification m_deleted = new Modification(ModificationData.Deleted);


		private ModificationData m_data;

		/// <summary>
		/// The constructor is private and only the four static fields call it, so every instance is
		/// one of them and reference equality matches state equality.
		/// </summary>
		private Modification(ModificationData data)
		{
			m_data = data;
		}

		public static IModification New
		{
			get
			{
				return m_new;
			}
		}

		public static IModification Unchanged
		{
			get
			{
				return m_unchanged;
			}
		}

		public static IModification Changed
		{
			get
			{
				return m_changed;
			}
		}

		public static IModification Deleted
		{
			get
			{
				return m_deleted;
			}
		}

		public ModificationData Data
		{
			get
			{
				return m_data;
			}
		}

		public override string ToString()
		{
			return m_data.ToString();
		}
	}
}
