using NHibernate.Event;

namespace NHibernate.BusinessObjects.Notification
{
	/// <summary>
	/// Listens to raised NHibernate events and asserts the document dirty state.
	/// </summary>
	internal class EventListener
	{
		/// <summary>
		/// Gets or sets the change manager.
		/// </summary>
		/// <value>The change manager.</value>
		public BusinessObjectChangeManager ChangeManager { get; set; }

		/// <summary>
		/// Gets the handler for the document of the specified business object.
		/// </summary>
		/// <param name="bo">The business object.</param>
		protected BusinessObjectChangeHandler GetChangedHandler(IBusinessObject bo)
		{
			return ChangeManager.GetChangeHandler(bo.Session);
		}
	}
}
