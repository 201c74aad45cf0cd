/*
 * Holds the lock on one business object for the life of this handle. The constructor asks
 * BusinessObjectLocking for the lock, optionally taking it over, and keeps the returned info.
 * Release and Dispose both release the lock, and IsDisposed makes every call after the first do
 * nothing, so a using block and an explicit Release can be combined.
 */
using System;

namespace NHibernate.BusinessObjects.Locking
{
    /// <summary>
    /// Implements the IBusinessObjectLock interface.
    /// </summary>
    internal class BusinessObjectLock : IBusinessObjectLock
    {
        #region Property - IsDisposed

        private bool _isDisposed;
        private bool IsDisposed
        {
            get { return _isDisposed; }
            set { _isDisposed = value; }
        }

        #endregion

        #region Property - BusinessObject

        private BusinessObject _bo;
        private BusinessObject BusinessObject
        {
            get { return _bo; }
            set { _bo = value; }
        }

        #endregion

        #region Property - Info

        private IBusinessObjectLockInfo _lockInfo;
        public IBusinessObjectLockInfo Info
        {
            get { return _lockInfo; }
            private set { _lockInfo = value; }
        }

        #endregion

        public BusinessObjectLock(IBusinessObject bo, bool takeOver)
        {
            BusinessObject = (BusinessObject)bo;
            // Whatever TryGetLock returns is kept unchanged in Info for the caller to inspect.
            Info = BusinessObjectLocking.TryGetLock(BusinessObject, takeOver);
        }

        #region Implementation of IBusinessObjectLock

        public void Release()
        {
            Dispose();
        }

        #endregion

        #region Implementation of IDisposable

        public void Dispose()
        {
            if (!IsDisposed)
            {
                BusinessObjectLocking.ReleaseLock(BusinessObject);
                // The flag is set only after ReleaseLock returns, so if releasing throws, a later
                // Dispose tries again.
                IsDisposed = true;
            }
        }

        #endregion
    }
}
