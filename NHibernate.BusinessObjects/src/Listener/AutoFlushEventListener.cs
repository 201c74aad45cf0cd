/*
 * Replaces NHibernate's auto-flush handling so that, for the calling thread's own session, the
 * document's added objects are saved before the flush and reloaded if needed after it;
 * auto-flushes of any other NHibernate session go through unchanged.
 */
namespace NHibernate.BusinessObjects.Listener
{
    using System.Collections.Generic;

    using NHibernate.Event.Default;

    internal class AutoFlushEventListener : DefaultAutoFlushEventListener
    {
        public AutoFlushEventListener(BusinessDocument document)
        {
            this.Document = document;
        }

        public override void OnAutoFlush(global::NHibernate.Event.AutoFlushEvent @event)
        {
            if (@event.Session.Equals(((BusinessSession)this.Document.CurrentSession).NHibernateSession))
            {
                IList<BusinessObject> addedObjects = this.Document.SaveAddedObjects();
                base.OnAutoFlush(@event);
                addedObjects.ReloadAddedObjectsIfNeeded();
            }
            else
            {
                base.OnAutoFlush(@event);
            }
        }

        public BusinessDocument Document { get; private set; }
    }
}
