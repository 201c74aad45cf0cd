/*
 * Wraps the set of child business objects of one owner and exposes it as a collection whose
 * changes go through the business session. The set and the session are reached through delegates
 * that are called on every use, and each read of InternalSet first checks the current set against
 * the owner's session. Every changing path (create, remove, clear, move) tests the owner's lock
 * before touching the set and marks the owner modified afterwards. Remove and Clear also delete
 * the objects through the session. Direct Add is refused, so new children enter only through
 * CreateObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Iesi.Collections.Generic;
using NHibernate.BusinessObjects.Locking;

namespace NHibernate.BusinessObjects
{
    /// <summary>
    /// This class collects objects in a one to many relationship. The members are accessible by 
    /// an enumerator. 
    /// </summary>
    public class BusinessList<TBO> : IBusinessList<TBO>
        where TBO : class, IBusinessObject
    {
        /// <summary>
        /// The set and the session are held as delegates and resolved at each call, not captured
        /// once at construction.
        /// </summary>
        public delegate ISet<TBO> GetInternalSetDelegate();
        public delegate IBusinessSession GetSessionDelegate();

        #region Property - InternalSet

        private GetInternalSetDelegate _internalSet;
        protected GetInternalSetDelegate InternalSet
        {
            get 
            {
                // The getter calls the delegate once for the session test and then returns the
                // delegate itself, so a caller's InternalSet() calls it a second time.
                TestSession(_internalSet());
                return _internalSet; 
            }
            set { _internalSet = value; }
        }

        #endregion

        #region Property - Session

        private GetSessionDelegate _session;
        protected GetSessionDelegate Session
        {
            get { return _session; }
            set { _session = value; }
        }

        #endregion

        public BusinessList(IBusinessObject owner, GetInternalSetDelegate internalSet, GetSessionDelegate session)
        {
            // The cast requires owner to be a BusinessObject; any other IBusinessObject
            // implementation throws InvalidCastException here.
            Owner = (BusinessObject)owner;
            Session = session;
            InternalSet = internalSet;
        }

        /// <summary>
        /// Moves the given business object into a target list. The target list must be a list of type 
        /// <see cref="IBusinessList{TTarget}" />.
        /// </summary>
        /// <typeparam name="TTarget">The type of the target list item.</typeparam>
        /// <param name="bo">The business object that is to be moved.</param>
        /// <param name="target">The target list.</param>
        /// <exception cref="BusinessException">
        /// Thrown with the error code <see cref="EBusinessError.Session" /> in the following cases:
        /// <ul>
        /// <li>The given business object cannot be moved to the target list because it is not of the target list's type.</li>
        /// <li>The given business object cannot be moved because it is not part of the current child list.</li>
        /// </ul>
        /// </exception>
        public void Move<TTarget>(TBO bo, IBusinessList<TTarget> target)
            where TTarget : IBusinessObject
        {
            // The type check runs first, so an object of the wrong type is rejected before
            // membership or the lock is looked at.
            if (!typeof(TTarget).IsInstanceOfType(bo))
                throw new BusinessException(Session(), EBusinessError.Session,
                                           "Business object cannot be moved. Wrong type of target list.");

            if (!InternalSet().Contains(bo))
                throw new BusinessException(Session(), EBusinessError.Session,
                                           "Business object cannot be moved. It is not a contained in the current child list.");

            // The cast through object succeeds only when target is a BusinessList with the same
            // element type TBO; any other IBusinessList implementation throws InvalidCastException
            // before this list is changed.
            BusinessList<TBO> targetList = (BusinessList<TBO>)(object)target;

            // Both this list's owner and the target list's owner are lock-tested before the object
            // is moved.
            TestObjectLock();
            BusinessObjectLocking.TestLock(targetList.Owner);

            InternalSet().Remove(bo);
            SetModified();
            targetList.InternalSet().Add(bo);
            // Both owners are marked modified, and then the moved object's Parent is switched to
            // the target list's owner.
            targetList.SetModified();
            ((BusinessObject)(object)bo).Parent = targetList.Owner;
        }

        protected BusinessObject Owner { get; private set; }

        private BusinessSession SessionImpl
        {
            get { return (BusinessSession)Session(); }
        }

        IBusinessSession IBusinessList<TBO>.Session
        {
            get { return Session(); }
        }

        IEnumerator<TBO> IEnumerable<TBO>.GetEnumerator()                       { return InternalSet().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator()                                 { return InternalSet().GetEnumerator(); }

        /// <summary>
        /// Adding is refused on purpose so that every child is created by the session through
        /// CreateObject and tracked as new.
        /// </summary>
        void ICollection<TBO>.Add(TBO item)                                     { throw new InvalidOperationException("Cannot add objects to the list. Use the Create...() method to add new objects to the list."); }
        void ICollection<TBO>.Clear()                                           
        {
            TestObjectLock(); 
            // Each child is deleted through the session before the set is emptied, so a cleared
            // list also removes its objects, not just the references to them.
            foreach (TBO item in InternalSet())
                SessionImpl.DeleteObject(item);
            InternalSet().Clear(); 
            SetModified(); 
        }

        bool ICollection<TBO>.Contains(TBO item)                                { return InternalSet().Contains(item); }
        void ICollection<TBO>.CopyTo(TBO[] array, int arrayIndex)               { InternalSet().CopyTo(array, arrayIndex); }
        bool ICollection<TBO>.Remove(TBO item)
        {
            // An item that is not in the set returns false without a lock test or a modification
            // mark.
            if (InternalSet().Contains(item)) 
            {
                TestObjectLock();
                SessionImpl.DeleteObject(item);
                InternalSet().Remove(item); 
                SetModified(); 
                return true; 
            }
            else 
                return false;
        }

        int ICollection<TBO>.Count                                          { get { return InternalSet().Count; } }
        bool ICollection<TBO>.IsReadOnly                                    { get { return InternalSet().IsReadOnly; } }
        
        /// <summary>
        /// The session creates the object, then it joins this set and the owner is marked modified.
        /// The method is protected, so derived lists offer typed create methods that call it.
        /// </summary>
        protected TNewBO CreateObject<TNewBO>() 
            where TNewBO : class, TBO
        {
            TestObjectLock();
            TNewBO newObject = SessionImpl.CreateObject<TNewBO>();
            InternalSet().Add(newObject);
            SetModified();
            return newObject;
        }

        protected void SetModified()
        {
            SessionImpl.SetModified(Owner);
        }

        private void TestSession(ISet<TBO> set)
        {
            // Passes both the set and the owner so the session can check that they belong to it.
            SessionImpl.TestSession(set, Owner);
        }

        private void TestObjectLock()
        {
            BusinessObjectLocking.TestLock(Owner);
        }
    }
}
