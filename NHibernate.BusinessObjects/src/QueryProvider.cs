/*
 * Sits between LINQ operators and NHibernate's query provider. Typed CreateQuery wraps each new
 * query in a Queryable with the same session, so chained operators keep returning here. Both
 * Execute overloads check the calling thread through the session and turn any exception into a
 * BusinessException with ReadError that carries the original exception as its inner exception.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace NHibernate.BusinessObjects
{
    /// <summary>
    /// This class is used for the decoration of the query providers, which is required for almost every query provider method.
    /// It is needed for session checks and exception handling.
    /// </summary>
    internal class QueryProvider : IQueryProvider
    {
        #region Property - InternalQueryProvider

        private IQueryProvider _internalQueryProvider;
        private IQueryProvider InternalQueryProvider
        {
            get { return _internalQueryProvider; }
            set { _internalQueryProvider = value; }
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

        public QueryProvider(IQueryProvider provider, BusinessSession session)
        {
            Session = session;
            InternalQueryProvider = provider;
        }

        #region Implementation of IQueryProvider

        public IQueryable CreateQuery(Expression expression)
        {
            // The untyped overload returns the inner provider's query unwrapped, so queries built
            // this way no longer pass through this provider.
            return InternalQueryProvider.CreateQuery(expression);
        }

        public IQueryable<TElement> CreateQuery<TElement>(Expression expression)
        {
            return new Queryable<TElement>(InternalQueryProvider.CreateQuery<TElement>(expression), Session);
        }

        public object Execute(Expression expression)
        {
            try
            {
                // The thread test is inside the try block, so a failed test is also reported as a
                // ReadError BusinessException.
                Session.TestThread();
                return InternalQueryProvider.Execute(expression);
            }
            catch (Exception ex)
            {
                throw new BusinessException(Session, EBusinessError.ReadError, "Could not execute LINQ expression.", ex);
            }
        }

        public TResult Execute<TResult>(Expression expression)
        {
            try
            {
                Session.TestThread();
                // The typed overload is used by scalar operators; it keeps the same thread test
                // and error wrapping as the untyped one.
                return InternalQueryProvider.Execute<TResult>(expression);
            }
            catch (Exception ex)
            {
                throw new BusinessException(Session, EBusinessError.ReadError, "Could not execute LINQ expression.", ex);
            }
        }

        #endregion
    }
}
