/*
 * Holds no state; each instance is simply a distinct object.
 */
namespace NHibernate.BusinessObjects.Cache
{
    /// <summary>
    /// LockTable object.
    /// </summary>
    internal class LockObject
    {
        #region Implementation
        #region Constructor
        public LockObject()
        {
        }
        #endregion
        #endregion
    }
}
