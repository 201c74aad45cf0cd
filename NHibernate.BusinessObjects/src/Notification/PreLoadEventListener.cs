using NHibernate.Event;

namespace NHibernate.BusinessObjects.Notification
{
	/// <summary>
	/// Listens to raised NHibernate events and asserts the document dirty state.
	/// </summary>
	internal class PreLoadEventListener : PreEventListener, IPreLoadEventListener
	{
		#region IPreLoadEventListener Members

		/// <summary>
		/// Handles the event of pre-loading (before actual business object has been loaded).
		/// Does nothing.
		/// </summary>
		/// <param name="event">The <see cref="PreLoadEvent"/> instance containing the event data.</param>
		public void OnPreLoad(PreLoadEvent @event)
		{
		}

		#endregion
	}
}
