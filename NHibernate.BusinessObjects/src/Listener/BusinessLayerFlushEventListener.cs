/*
 * Hooks into NHibernate's flush so that objects created through the business session are saved
 * before the default flush runs. For the document's current session, SaveAddedObjects takes the
 * factory's list of new objects, saves each one to NHibernate, caches it by Id and changes its
 * state from New to Persistent. The default flush then writes them, and afterwards each of those
 * objects flagged NeedsRefresh is reloaded once. Flushes of any other NHibernate session go
 * straight to the default behaviour.
 */
using System.Collections.Generic;
using NHibernate;
using NHibernate.Event;
using NHibernate.Event.Default;

namespace NHibernate.BusinessObjects.Listener
{
    /// <summary>
    /// Provides methods that can be used in flush listeners that are used in the BusinessObject framework.
    /// </summary>
    internal static class FlushListenerExtension
    {
        /// <summary>
        /// <para>
        /// Supports the Flush working by storing newly created objects to the database.
        /// </para>
        /// <para>
        /// After saving the objects some actions are accomplished that are required before the 
        /// default flushing must be called.
        /// </para>
        /// </summary>
        /// <param name="document">
        /// The document that is to be flushed.
        /// </param>
        public static IList<BusinessObject> SaveAddedObjects(this BusinessDocument document)
        {
            BusinessSession session = (BusinessSession)document.CurrentSession;
            // The same list is returned to the caller, so objects saved here can be checked for
            // reloading after the default flush.
            IList<BusinessObject> saved = session.BusinessObjectFactory.ReleaseNewObjectList();
            // An empty list is returned at once, and the NHibernate session is not touched.
            if (saved.Count == 0)
                return saved;

            ISession nhibernateSession = session.NHibernateSession;
            // The loop saves each object before caching it under its Id. The state update keeps
            // every other flag, so New|NeedsRefresh becomes Persistent|NeedsRefresh.
            foreach (BusinessObject savedBO in saved)
            {
                // Put it to the NHibernate session
                nhibernateSession.Save(savedBO);

                // Put it to the business object cache
                session.Cache.Add(savedBO.Id, savedBO);

                // Correct the state of the current business object (was new, now is persisted) 
                savedBO.State = (savedBO.State & ~EBusinessObjectState.New) | EBusinessObjectState.Persistent;
            }

            return saved;
        }

        /// <summary>
        /// <para>
        /// Checks all the given objects if the NeedsRefresh flag is set. If this is the case a reload of 
        /// the object is forced. Currently refreshing needs to be done in cases where objects are newly 
        /// created and afterwards their values are used in grouping or aggregating.
        /// </para>
        /// <para>
        /// After having sucessfully accomplished this the flag is removed so that the action will only be 
        /// taken once after creation.
        /// </para>
        /// </summary>
        public static void ReloadAddedObjectsIfNeeded(this IList<BusinessObject> added)
        {
            foreach (BusinessObject reloadedBO in added)
            {
                // The reload happens only when the NeedsRefresh bit is set, whatever other state
                // bits are present.
                if ((reloadedBO.State & EBusinessObjectState.NeedsRefresh) == EBusinessObjectState.NeedsRefresh)
                    reloadedBO.Reload(true);
                // The flag is cleared for every object in the list, whether or not it was
                // reloaded.
                reloadedBO.State &= ~EBusinessObjectState.NeedsRefresh;
            }
        }
    }

    /// <summary>
    /// This flush listener class is used for flushing the NHibernate session as part of the business document (unit of work).
    /// </summary>
    internal class FlushEventListener : DefaultFlushEventListener
    {
        #region Property - Document

        private BusinessDocument _document;
        public BusinessDocument Document
        {
            get { return _document; }
            private set { _document = value; }
        }

        #endregion

        public FlushEventListener(BusinessDocument document)
        {
            Document = document;
        }

        public override void OnFlush(FlushEvent @event)
        {
            // Only flushes of the NHibernate session that belongs to the document's current
            // business session take the extra save and reload steps.
            if (@event.Session.Equals(((BusinessSession)Document.CurrentSession).NHibernateSession))
            {
                IList<BusinessObject> added = FlushListenerExtension.SaveAddedObjects(Document);
                // The new objects are saved before the base flush so that it writes them, and
                // reloading happens after it so the values come from the database.
                base.OnFlush(@event);
                FlushListenerExtension.ReloadAddedObjectsIfNeeded(added);
            }
            else
            {
                base.OnFlush(@event);
            }
        }
    }
}
