/*
 * Base class for persisted entities. Each object gets a new Guid on construction that defines its
 * equality and hash code, and it hands reload, parent lookup, creation, deletion, session tests
 * and modification marking to the session implementation it is attached to. Property change
 * notifications are sent at once, or, while the session's change handler reports a lock, collected
 * and sent once each when the handler raises Unlocked. State reports Disconnected whenever the
 * session is not in the Created state.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using NHibernate.BusinessObjects.Locking;

#endregion

namespace NHibernate.BusinessObjects
{
    /// <summary>
    /// Base class of a business object that represents an entity within the business application implementation.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]    
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords")]
    public abstract class BusinessObject : IBusinessObject, IVisitable
    {
        /// <summary>
        /// Used to implicitly reference the parent object.
        /// </summary>
        private IBusinessObject _parent;
        /// <summary>
        /// Used to notify after an property of this object has changed.
        /// </summary>
        protected event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Contains the Id of this object.
        /// </summary>
        private Guid _id = Guid.NewGuid();

        /// <summary>
        /// Only reported while the session is in the Created state; see State.
        /// </summary>
        private EBusinessObjectState _state;
        /// <summary>
        /// Records that the change handler was found locked and that OnUnlock is subscribed; only
        /// OnUnlock clears it.
        /// </summary>
        private bool _isLocked;

        protected BusinessObject()
        {
            // Objects start as Persistent; the setter is internal, so only this layer changes the
            // state.
            State = EBusinessObjectState.Persistent;
        }

        /// <summary>
        /// Gets or sets the business session implementation.
        /// </summary>
        internal BusinessSession SessionImpl { get; set; }

        internal Locking.Lock ObjectLock { get; set; }

        /// <summary>
        /// Gets the Id.
        /// </summary>
        /// <value>The Id.</value>
        public Guid Id
        {
            get
            {
                return _id;
            }
        }

        /// <summary>
        /// Each call builds a new lock object for this entity; takeOver is passed through
        /// unchanged.
        /// </summary>
        public IBusinessObjectLock AcquireLock(bool takeOver)
        {
            return new BusinessObjectLock(this, takeOver);
        }

        public IBusinessObjectLockInfo GetLockInfo()
        {
            return BusinessObjectLocking.GetState(this);
        }

        public IBusinessSession Session
        {
            get
            {
                return SessionImpl;
            }
        }

        public void Reload(bool suppressNotification)
        {
            try
            {
                // Fails first if the session is closed. BusinessExceptions, including that one,
                // are rethrown as they are, while anything else becomes a ReadError.
                TestSession();

                SessionImpl.Reload(this, suppressNotification);
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new BusinessException(Session, EBusinessError.ReadError, "Reload has failed.", ex);
            }
        }

        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <value>The parent.</value>
        public IBusinessObject Parent
        {
            get
            {
                try
                {
                    // The parent is fetched from the session once and cached; a null result is not
                    // cached, so the next access asks the session again.
                    return _parent ?? (_parent = SessionImpl.GetParent(this));
                }
                catch (Exception ex)
                {
                    throw new BusinessException(Session, EBusinessError.ReadError, "Fetching parent object failed.", ex);
                }
            }
            internal set
            {
                // The comparison is by reference, so assigning the same instance raises no
                // notification, while a different instance with the same Id does.
                if (_parent == value) return;

                _parent = value;
                NotifyPropertyChanged("Parent");
            }
        }

        /// <summary>
        /// Finds a parent of a companion type.
        /// </summary>
        /// <typeparam name="TParent">The type of the parent.</typeparam>
        /// <returns>The parent object of the given type.</returns>
        public TParent FindParent<TParent>() where TParent : IBusinessObject
        {
            try
            {
                return SessionImpl.FindParent<TParent>(this);
            }
            catch (Exception ex)
            {
                throw new BusinessException(Session, EBusinessError.ReadError, "Fetching parent object failed.", ex);
            }
        }

        public EBusinessObjectState State
        {
            get
            {
                // Example: while the session's state is anything other than Created, an object
                // stored as Persistent reports Disconnected.
                return Session.State != EBusinessSessionState.Created ? EBusinessObjectState.Disconnected : _state;
            }
            internal set
            {
                _state = value;
            }
        }

        /// <summary>
        /// Visitor pattern: Applies the given visitor to all the objects.
        /// </summary>
        public virtual T Apply<T>(IVisitor<T> visitor)
        {
            // Only visitors that also implement IBusinessObjectVisitor<T> are accepted; any other
            // visitor ends in a FatalError naming both types.
            var tvisitor = visitor as IBusinessObjectVisitor<T>;
            if (tvisitor != null)
                return tvisitor.Visit(this);

            throw new BusinessException(Session, EBusinessError.FatalError,
                String.Format("Visitor of type '{0}' does not support visiting objects of type '{1}'.",
                visitor.GetType().FullName, GetType().FullName));
            
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to this object.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current object.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current object; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Objects with the same Id are equal even when they are different instances or
            // different classes implementing IBusinessObject. An empty Id matches only the same
            // instance.
            if (ReferenceEquals(this, obj)) return true;
            if (Id == Guid.Empty) return false;

            var other = obj as IBusinessObject;
            if (other == null)
                return false;

            return Id == other.Id;
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Falls back to the reference hash exactly when Equals falls back to reference
            // comparison, keeping the two consistent.
            return (Id == Guid.Empty) ? base.GetHashCode() : Id.GetHashCode();
        }


        #region Abstract member accessors
        /// <summary>
        /// Creates a new business object of type specified.
        /// </summary>
        /// <typeparam name="TBO">The type of the business object.</typeparam>
        /// <returns>A new business object of the type <typeparamref name="TBO"/>.</returns>
        protected TBO CreateObject<TBO>() where TBO : class, IBusinessObject
        {
            return SessionImpl.CreateObject<TBO>();
        }

        /// <summary>
        /// Deletes the specified business object.
        /// </summary>
        /// <typeparam name="TBO">The type of the business object.</typeparam>
        /// <param name="bo">The business object to delete.</param>
        protected void DeleteObject<TBO>(TBO bo) where TBO : class, IBusinessObject
        {
            SessionImpl.DeleteObject<TBO>(bo);
        }
        /// <summary>
        /// Tests wether the session of this object is open.
        /// </summary>
        /// <exception cref="BusinessException">The session is closed.</exception>
        protected void TestSession()
        {
            SessionImpl.TestSession(this);
        }
        /// <summary>
        /// Tests wether the session of this object's collection is open.
        /// </summary>
        /// <param name="proxy">The proxy.</param>
        /// <exception cref="BusinessException">The session is closed.</exception>
        protected void TestSession(Object proxy)
        {
            SessionImpl.TestSession(proxy, this);
        }
        /// <summary>
        /// Tests the lock of this object.
        /// </summary>
        protected void TestObjectLock()
        {
            BusinessObjectLocking.TestLock(this);
        }
        /// <summary>
        /// Sets the business object as modified.
        /// </summary>
        protected void SetModified()
        {
            SessionImpl.SetModified(this);
        }
        #endregion

        /// <summary>
        /// Notifies the specified event.
        /// </summary>
        /// <param name="propertyName">Name of the event.</param>
        /// <exception cref="BusinessException">
        /// Notification of events failed.</exception>
        protected void NotifyPropertyChanged(string propertyName)
        {
            // The Conditional attribute removes this call outside DEBUG builds, so a misspelled
            // name throws only in debug builds.
            VerifyPropertyName(propertyName);

            // With no subscribers nothing is sent or cached, and the lock state is not even
            // queried.
            if (PropertyChanged == null) return;

            // Reading IsLocked may subscribe OnUnlock; names raised while locked are queued,
            // duplicates included.
            if (!IsLocked)
                SendPropertyChangedNotification(propertyName);
            else
                 _notificationCache.Add(propertyName);
        }

        [Conditional("DEBUG"), DebuggerStepThrough]
        private void VerifyPropertyName(string propertyName)
        {
            // Verify that the property name matches a real, public, instance property
            if (System.ComponentModel.TypeDescriptor.GetProperties(this)[propertyName] == null)
                throw new Exception(String.Format("Invalid property name: {0}", propertyName));
        }

        private void SendPropertyChangedNotification(String propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));

           
        }

        private readonly List<string> _notificationCache = new List<string>();
        /// <summary>
        /// Runs once per lock period: it unsubscribes itself and clears the flag, so the next
        /// notification queries the handler again. Duplicates are dropped, e.g. a queue of Name,
        /// Parent, Name sends one Name and one Parent notification. The cache is cleared before
        /// sending, so handlers that raise further changes start a fresh queue.
        /// </summary>
        private void OnUnlock()
        {
            SessionImpl.ChangeHandler.Unlocked -= OnUnlock;
            _isLocked = false;

            var propertyNames = _notificationCache.Distinct().ToList();
      
            _notificationCache.Clear();


            foreach (var propertyName in propertyNames)
                SendPropertyChangedNotification(propertyName);
        }

        /// <summary>
        /// The handler is queried only while this object does not already consider itself locked,
        /// so OnUnlock is subscribed at most once per lock period.
        /// </summary>
        private bool IsLocked
        {
            get
            {
                if (!_isLocked)
                {
                    _isLocked = SessionImpl.ChangeHandler.IsLocked;
                    if (_isLocked)
                        SessionImpl.ChangeHandler.Unlocked += OnUnlock;
                }
                return _isLocked;
            }
        }
    }
}
