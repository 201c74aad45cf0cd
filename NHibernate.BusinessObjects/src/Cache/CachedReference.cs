/*
 * Wraps WeakReference so cached values are read and written as TValue; the target may be collected
 * at any time, after which Target returns null.
 */
using System;

namespace NHibernate.BusinessObjects.Cache
{
    /// <summary>
    /// Weak reference to an object in cache with a typed target.
    /// </summary>
    public class CachedReference<TValue> : WeakReference
        where TValue : class
    {
        #region Constructor
        internal CachedReference(TValue target)
            : base(target)
        {
        }
        #endregion

        #region Properties
        internal TValue Target
        {
            get
            {
                return (TValue)base.Target;
            }
            set
            {
                base.Target = value;
            }
        }
        #endregion
    }
}
