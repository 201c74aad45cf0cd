using System;
using NHibernate.BusinessObjects.Notification;

namespace NHibernate.BusinessObjects
{
	/// <summary>
	/// Custom implementation of <see cref="INotificationLock" />.
	/// </summary>
	internal class NotificationLock : INotificationLock, IDisposable
	{
		/// <summary>
		/// Initializes an instance of the <see cref="NotificationLock" /> class.
		/// </summary>
		/// <param name="changeHandler">The change handler this object belongs to.</param>
		public NotificationLock(BusinessObjectChangeHandler changeHandler)
		{
			ChangeHandler = changeHandler;
			ChangeHandler.Lock();
		}

		/// <summary>
		/// Gets or sets a value indicating if this instance is disposed.
		/// </summary>
		/// <value><c>true</c> if this instance is disposed; otherwise, <c>false</c>.
		/// </value>
		private bool Disposed { get; set; }

		/// <summary>
		/// Gets or sets the change handler.
		/// </summary>
		/// <value>The change handler.</value>
		private BusinessObjectChangeHandler ChangeHandler { get; set; }

		/// <summary>
		/// Disposes this instance and releases all locks.
		/// </summary>
		public void Dispose()
		{
			if (Disposed)
			{
				return;
			}

			ChangeHandler.Unlock();
			Disposed = true;
		}
	}
}
