using NHibernate.Event;

namespace NHibernate.BusinessObjects.Notification
{
	/// <summary>
	/// Listens to raised NHibernate events and asserts the document dirty state.
	/// </summary>
	internal class PreEventListener : EventListener
	{
		/// <summary>
		/// Gets the business object on which the specified event is operating.
		/// </summary>
		/// <param name="eventArgs">The <see cref="IPreDatabaseOperationEventArgs" />
		/// instance containing the event data.</param>
		/// <returns>Business object on which the event is raised, or null if the object does not support business methods.</returns>
		protected IBusinessObject GetBusinessObject(IPreDatabaseOperationEventArgs eventArgs)
		{
			return eventArgs.Entity as IBusinessObject;
		}
	}
}
