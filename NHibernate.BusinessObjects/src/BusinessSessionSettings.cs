/*
 * Stores two flags for business sessions, both false until set: whether every open/close pair
 * should map to one shared session and transaction, and whether objects touched by deletes or
 * updates are reloaded after a rollback. The class itself only stores these values.
 */
namespace NHibernate.BusinessObjects
{
    /// <summary>
    /// Settings for Busines sessions.
    /// </summary>
    public class BusinessSessionSettings
    {
        #region Fields
        /// <summary>
        /// Backing field for SingleConnection.
        /// </summary>
        private bool _singleConnection;
        /// <summary>
        /// Backing field for ReloadOnRollback.
        /// </summary>
        private bool _reloadOnRollback;
        #endregion

        #region Properties
        /// <summary>
        /// If this property is true then everytime the BusinessSession OpenSession method
        /// is called the application should always return the same BusinessSession instance and
        /// the transaction from the last resulting BusinessSession.OpenSession/CloseSession pair.
        /// This means that all BusinessSession OpenSession/CloseSession calls map to the same
        /// transaction! For simplicity, support for this option is not built into Business
        /// Objects for .NET.
        /// </summary>
        public bool SingleConnection
        {
            get { return _singleConnection; }
            set { _singleConnection = value; }
        }

        /// <summary>
        /// Defines wether BOs on which data manipulating operations (like delete or update) where is performed
        /// should be reloaded after a rollback.
        /// The default value is false.
        /// Setting this property to true can have an performance penalty in certain situations so
        /// it should only be used when really needed.
        /// </summary>
        public bool ReloadOnRollback
        {
            get { return _reloadOnRollback; }
            set { _reloadOnRollback = value; }
        }
        #endregion
    }
}
