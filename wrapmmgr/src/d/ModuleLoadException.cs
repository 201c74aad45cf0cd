/*
 * Support types for a C++ module: exceptions that report its load failure, and a process-wide list
 * of cleanup handlers. ModuleLoadExceptionHandlerException keeps a second, nested exception beside
 * the inner one, carries it through serialization and prints both in ToString. ModuleUninitializer
 * is a Stack of EventHandlers built once by its static constructor. It subscribes itself to the
 * AppDomain DomainUnload and ProcessExit events, and on either event it runs every pushed handler
 * under one lock.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Collections.Generic;
using System.Threading;


namespace d
{
    [Serializable]
    internal class ModuleLoadException : Exception
    {
        public const string Nested =
            "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

        protected ModuleLoadException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public ModuleLoadException(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        public ModuleLoadException(string message) : base(message)
        {
        }
    }

    [Serializable]
    class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        /// <summary>
        /// Placeholders: {0} is the exception type, {1} the message, {2} the inner exception text
        /// and {3} the nested exception text, each section wrapped in start and end marker lines.
        /// </summary>
        const string formatString =
            "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";

        Exception nestedException;

        /// <summary>
        /// Reads back the "NestedException" entry written by GetObjectData; the key string must
        /// match in both places.
        /// </summary>
        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            NestedException = (Exception) info.GetValue("NestedException", typeof (Exception));
        }

        public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }

        public Exception NestedException
        {
            get { return nestedException; }
            set { nestedException = value; }
        }

        /// <summary>
        /// A null message, inner exception or nested exception becomes an empty string before
        /// formatting. With no nested exception, for example, the nested section prints with
        /// nothing between its markers.
        /// </summary>
        public override string ToString()
        {
            string innerExceptionString;

            if (InnerException != null)
            {
                innerExceptionString = InnerException.ToString();
            }
            else
            {
                innerExceptionString = string.Empty;
            }

            string nestedExceptionString;

            if (NestedException != null)
            {
                nestedExceptionString = NestedException.ToString();
            }
            else
            {
                nestedExceptionString = string.Empty;
            }
            return string.Format(ModuleLoadExceptionHandlerException.formatString,
                new object[4] {GetType(), Message ?? string.Empty, innerExceptionString ?? string.Empty, nestedExceptionString ?? string.Empty});
        }

        [System.Security.SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("NestedException", NestedException, typeof (Exception));
        }
    }

    /// <summary>
    /// Handlers run in reverse order of registration, because a Stack enumerates from the most
    /// recently pushed item.
    /// </summary>
    internal class ModuleUninitializer : System.Collections.Stack
    {
        [System.Security.SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            bool lockTaken = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref lockTaken);
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareDelegate(handler);
                this.Push(handler);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(@lock);
                }
            }
        }

        static object @lock;

        /// <summary>
        /// Assigns the lock before building the singleton, whose constructor subscribes to the
        /// events whose handler takes that lock.
        /// </summary>
        [System.Security.SecurityCritical]
        static ModuleUninitializer()
        {
            @lock = new object();
            ModuleUninitializer._ModuleUninitializer = new ModuleUninitializer();
        }

        internal static ModuleUninitializer _ModuleUninitializer;

        /// <summary>
        /// Private, so the only instance is the one made in the static constructor. The same
        /// handler is attached to both events, so if both fire, each stored handler runs once per
        /// event.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private ModuleUninitializer()
            : base()
        {
            EventHandler handler = new EventHandler(this.SingletonDomainUnload);
            System.AppDomain.CurrentDomain.DomainUnload += handler;
            System.AppDomain.CurrentDomain.ProcessExit += handler;
        }

        /// <summary>
        /// Runs every stored handler while holding the lock. A handler must not call AddHandler:
        /// the monitor lets the same thread re-enter, and a Push during the foreach makes the Stack
        /// enumerator throw InvalidOperationException. An exception from one handler stops the
        /// remaining handlers, and the lock is still released by the finally block.
        /// </summary>
        [System.Security.SecurityCritical]
        [System.Runtime.ConstrainedExecution.PrePrepareMethod]
        void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool lockTaken = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref lockTaken);
                foreach (EventHandler handler in this)
                {
                    handler(source, arguments);
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(@lock);
                }
            }
        }
    }
}
