/*
 * Exception raised throughout the layer, carrying the session in effect and an error category.
 * When both a session and an inner exception are given, the session is asked to evaluate the
 * exception while it is being built.
 */
#region Using

using System;

#endregion

namespace NHibernate.BusinessObjects
{
    /// <summary>
    /// Business application exception.
    /// </summary>
    public class BusinessException : Exception
    {
        private readonly IBusinessSession _session;
        /// <summary>
        /// Every constructor overwrites this initializer, so it only shows the default category.
        /// </summary>
        private readonly EBusinessError _error = EBusinessError.Document;

        /// <summary>
        /// Initializes a new instance of the <see cref="BusinessException"/> class.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="error">The layer in that error occured.</param>
        public BusinessException(IBusinessSession session, EBusinessError error)
        {
            _session = session;
            _error = error;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BusinessException"/> class.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="error">The layer in that error occured.</param>
        /// <param name="message">The explanatory message.</param>
        public BusinessException(IBusinessSession session, EBusinessError error, string message) : base(message)
        {
            _session = session;
            _error = error;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BusinessException"/> class.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="error">The layer in that error occured.</param>
        /// <param name="message">The explanatory message.</param>
        /// <param name="innerException">The inner exception that could be catched.</param>
        public BusinessException(IBusinessSession session, EBusinessError error, string message, Exception innerException)
            : base(message, innerException)
        {
            _session = session;
            _error = error;

            // EvaluateException runs during construction, before the exception is thrown, and sees
            // the message, inner exception and category already set. The cast requires the session
            // to be a BusinessSession; without a session or an inner exception nothing is
            // evaluated.
            if (_session != null && innerException != null)
                ((BusinessSession)_session).EvaluateException(this);
        }

        /// <summary>
        /// Returns the error the exceptions has occured in.
        /// </summary>
        /// <value>A implementation of <see cref="EBusinessError"/> denoting the error type.</value>
        public EBusinessError BusinessError
        {
            get
            {
                return _error;
            }
        }
    }
}
