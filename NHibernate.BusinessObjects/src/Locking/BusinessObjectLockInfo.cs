/*
 * Holds the result of a lock query: a locking state plus the holder and the time, which are
 * optional. All values are set in the constructors and are read-only afterwards.
 */
using System;

namespace NHibernate.BusinessObjects.Locking
{
    /// <summary>
    /// Contains the information about a BusinessObject's lock state.
    /// </summary>
    internal class BusinessObjectLockInfo : IBusinessObjectLockInfo
    {
        #region Property - LockedAt

        /// <summary>
        /// Nullable because the state-only constructor has no time to record.
        /// </summary>
        private DateTime? _lockedAt;
        public DateTime? LockedAt 
        { 
            get { return _lockedAt; } 
            private set { _lockedAt = value; } 
        }

        #endregion

        #region Property - LockedBy

        private String _lockedBy;
        public String LockedBy 
        { 
            get { return _lockedBy; } 
            private set { _lockedBy = value; } 
        }

        #endregion

        #region Property - State

        private ELockingState _state;
        public ELockingState State 
        { 
            get { return _state; } 
            private set { _state = value; } 
        }

        #endregion

        /// <summary>
        /// Leaves LockedBy and LockedAt null, so readers of this info must handle null in both.
        /// </summary>
        public BusinessObjectLockInfo(ELockingState state)
        {
            State = state;
            LockedBy = null;
            LockedAt = null;
        }

        public BusinessObjectLockInfo(ELockingState state, String lockedBy, DateTime? lockedAt)
        {
            State = state;
            LockedBy = lockedBy;
            LockedAt = lockedAt;
        }
    }
}
