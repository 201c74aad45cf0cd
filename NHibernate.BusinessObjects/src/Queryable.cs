/*
 * Wraps an NHibernate LINQ queryable so that building queries stays inside the business layer.
 * Expression and ElementType pass straight to the wrapped query, while Provider is replaced by a
 * QueryProvider bound to the same business session, which also runs the enumeration. LINQ operators applied to this
 * object therefore create their next query through that provider, which wraps each typed result in
 * this class again.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections;
using System.Collections.Generic;

namespace NHibernate.BusinessObjects
{
    /// <summary>
    /// Decorator for the <see cref="IQueryable{T}" /> interface and its NHibernate implementation.
    /// This class is the IQueryable implementation that is provided by the BusinessObject layer.
    /// </summary>
    /// <typeparam name="T">The type of the query object.</typeparam>
    internal class Queryable<T> : IOrderedQueryable<T>
    {
        #region Property - InternalQueryable

        private IQueryable<T> _internalQueryable;
        private IQueryable<T> InternalQueryable
        {
            get { return _internalQueryable; }
            set { _internalQueryable = value; }
        }

        #endregion

        #region Property - Session

        private BusinessSession _session;
        private BusinessSession Session
        {
            get { return _session; }
            set { _session = value; }
        }

        #endregion

        public Queryable(IQueryable<T> queryable, BusinessSession session)
        {
            Session = session;
            InternalQueryable = queryable;
            // The wrapping provider is built once from the inner query's provider, so every query
            // derived from this one carries the same session.
            Provider = new QueryProvider(InternalQueryable.Provider, session);
        }

        #region Implementation of IEnumerable<T>

        /// <summary>
        /// Enumeration runs the query through QueryProvider.Execute, so it stays bound to the session.
        /// </summary>
        public IEnumerator<T> GetEnumerator() { return Provider.Execute<IEnumerable<T>>(Expression).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }

        #endregion

        #region Implementation of IQueryable<T>

        public Expression Expression { get { return InternalQueryable.Expression; } }
        public Type ElementType { get { return InternalQueryable.ElementType; } }

        private IQueryProvider _provider;
        public IQueryProvider Provider
        {
            get { return _provider; }
            set { _provider = value; }
        }

        #endregion
    }
}
