/*
 * Record of one lock on a business object, holding the locked object's Id, the holder and the
 * time. The members are virtual, as NHibernate needs for proxying mapped classes.
 */
using System;

namespace NHibernate.BusinessObjects.Locking
{
    internal class Lock
    {
        #region Property - Id

        private Guid _id;
        public virtual Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        #endregion

        #region Property - ObjectId

        private Guid _objectId;
        public virtual Guid ObjectId
        {
            get { return _objectId; }
            set { _objectId = value; }
        }

        #endregion

        #region Property - LockedBy

        private string _lockedBy;
        public virtual string LockedBy
        {
            get { return _lockedBy; }
            set { _lockedBy = value; }
        }

        #endregion

        #region Property - LockedAt

        /// <summary>
        /// Not nullable, unlike BusinessObjectLockInfo.LockedAt; it holds DateTime.MinValue until
        /// it is set.
        /// </summary>
        private DateTime _lockedAt;
        public virtual DateTime LockedAt
        {
            get { return _lockedAt; }
            set { _lockedAt = value; }
        }

        #endregion

        public Lock()
        {
            // Each new instance gets a fresh Guid; an instance that is loaded has this value
            // replaced through the public setter.
            Id = Guid.NewGuid();
        }
    }
}
