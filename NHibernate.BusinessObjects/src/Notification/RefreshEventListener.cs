using System.Collections;
using NHibernate.Event;

namespace NHibernate.BusinessObjects.Notification
{
	/// <summary>
	/// Listens to raised NHibernate events and asserts the document dirty state.
	/// </summary>
	internal class RefreshEventListener : EventListener, IRefreshEventListener
	{
		#region IRefreshEventListener Members

		/// <summary>
		/// Handles the event of refreshing (after object has been refreshed).
		/// </summary>
		/// <param name="event">The <see cref="RefreshEvent"/> instance containing the event data.</param>
		public void OnRefresh(RefreshEvent @event)
		{
			// call assert document dirty
			IBusinessObject bo = GetBusinessObject(@event);
			if (bo != null)
			{
				GetChangedHandler(bo).OnUpdate(bo);
			}
		}

		/// <summary>
		/// Does nothing.
		/// </summary>
		/// <param name="event">The <see cref="RefreshEvent"/> instance containing the event data.</param>
		/// <param name="refreshedAlready"><see cref="IDictionary"/> of objects already refreshed.</param>
		public void OnRefresh(RefreshEvent @event, IDictionary refreshedAlready)
		{
		}

		#endregion

		/// <summary>
		/// Gets the business object on which the specified event is operating.
		/// </summary>
		/// <param name="eventArgs">The <see cref="RefreshEvent" />
		/// instance containing the event data.</param>
		/// <returns>Business object on which the event is raised, or null if the object does not support business methods.</returns>
		protected IBusinessObject GetBusinessObject(RefreshEvent eventArgs)
		{
			return eventArgs.Entity as IBusinessObject;
		}
	}
}
