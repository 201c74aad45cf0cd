/*
 * Manages the lifetime of a database-backed document built from structure descriptions. Open
 * builds an NHibernate configuration from the connection details, a change manager and the mapping
 * resources, then registers the flush listeners and builds the session factory; Close tears these
 * down again. Create opens the document and then exports the schema, and Delete closes it and
 * drops the schema. Sessions are handed out per thread through a thread-static map keyed by
 * document, so each thread holds at most one session per document, and the entry is removed when
 * the session reports that it closed. Open must succeed before OpenSession, because sessions are
 * built on the session factory and structure the document holds.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Iesi.Collections;
using NHibernate.BusinessObjects.Listener;
using NHibernate.BusinessObjects.Structure;
using NHibernate.Cfg;
using NHibernate.BusinessObjects.Notification;
using NHibernate.Connection;
using NHibernate.Dialect;
using NHibernate.Engine;
using NHibernate.Tool.hbm2ddl;
using NHibernate.Type;
using NHibernate.Event;

#endregion

namespace NHibernate.BusinessObjects
{
    /// <summary>
    /// Dispose only calls Close, so a using block releases the session factory and change manager.
    /// </summary>
    internal class BusinessDocument : IBusinessDocument, IDisposable
    {
        /// <summary>
        /// NHibernate configuration key under which LoadConfiguration stores the connection string
        /// built for this document, on top of whatever Configure() read.
        /// </summary>
        private const string CONNECTION_PROPERTY_STRING = "connection.connection_string";

        // Each thread runs only one session at a time for one document. The session is used within the object hierarchy
        // to access the document. The session access is necessary because the NHibernateSession must not be used from
        // different session objects or different threads at the same time.
        // There is no need to store a session that is closed.

        [ThreadStatic]
        private static IDictionary<IBusinessDocument, IBusinessSession> s_currentThreadSessions;

        #region Events

        /// <summary>
        /// OpenSession invokes this with the new session after it has been registered for the
        /// current thread, so handlers can already find it through CurrentSession.
        /// </summary>
        private BusinessSessionOpenedDelegate businessSessionOpened;
        internal event BusinessSessionOpenedDelegate BusinessSessionOpened
        {
            add { businessSessionOpened += value; }
            remove { businessSessionOpened -= value; }
        }

        #endregion

        #region Declarations

        /// <summary>
        /// Built by Open and released by Close; null whenever the document is closed.
        /// </summary>
        private ISessionFactory m_sessionFactory;

        #endregion
        /// <summary>
        /// A new one is created on each Open before the configuration is loaded, because
        /// LoadConfiguration initializes it against that configuration; Close uninitializes and
        /// drops it.
        /// </summary>
        private BusinessObjectChangeManager m_changeManager;
        /// <summary>
        /// Only the structure descriptions are parsed here; no database is touched until Open or
        /// Create. Any parsing failure is wrapped in a BusinessException with no session and the
        /// Document error.
        /// </summary>
        public BusinessDocument(IEnumerable<String> descriptions)
        {
            try
            {
                Structure = new StructureDescriptor(descriptions);
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, EBusinessError.Document,
                                            "Business document could not be instantiated.", ex);
            }
        }
        #region Properties
        /// <summary>
        /// The cast relies on the built factory implementing ISessionFactoryImplementor, and the
        /// factory exists only while the document is open.
        /// </summary>
        public global::NHibernate.Connection.IConnectionProvider ConnectionProvider
        {
            get { return ((ISessionFactoryImplementor)SessionFactory).ConnectionProvider; }
        }
        private ISessionFactory SessionFactory
        {
            get { return m_sessionFactory; }
            set { m_sessionFactory = value; }
        }

        /// <summary>
        /// Each thread lazily gets its own dictionary, so the same document can map to different
        /// sessions on different threads.
        /// </summary>
        private IBusinessSession CurrentThreadSession
        {
            get
            {
                // The field is ThreadStatic, so an initializer would run on only one thread;
                // creating the dictionary here on first access gives every thread its own.
                if (s_currentThreadSessions == null)
                    s_currentThreadSessions = new Dictionary<IBusinessDocument, IBusinessSession>();

                IBusinessSession session;
                // Yields null when this thread has no session for this document.
                s_currentThreadSessions.TryGetValue(this, out session);
                return session;
            }
            set
            {
                // Null removes the entry. A non-null value is added with Add, which throws if this
                // thread already has an entry for the document, so callers must check for an
                // existing session first, as OpenSession does.
                if (value== null)
                             s_currentThreadSessions.Remove(this);
                else
                    s_currentThreadSessions.Add(this, value);        
            }
        }

        internal BusinessObjectChangeManager ChangeManager
        {
            get { return m_changeManager; }
            set { m_changeManager = value; }
        }

        private StructureDescriptor m_structure;
        private StructureDescriptor Structure
        {
            get { return m_structure; }
            set { m_structure = value; }
        }

       

        private ConnectionInfo m_connection;
        /// <summary>
        /// Connection details of the most recent Open; cleared by Close.
        /// </summary>
        internal ConnectionInfo ConnectionInfo
        {
            get { return m_connection; }
            private set { m_connection = value; }
        }


        #endregion

        #region IBusinessDocument Members

        /// <summary>
        /// Creates a new document instance.
        /// </summary>
        /// <param name="server">The server the document should access.</param>
        /// <param name="database">The database the document should access.</param>
        /// <param name="user">The user for accessing the database.</param>
        /// <param name="password">The requested password.</param>
        /// <remarks>If database already exists, it will be replaced by a new database.
        /// The database will be opened automaticatically. </remarks>
        /// <exception cref="BusinessException">
        /// Document could not be created.</exception>
        public void Create(string server, string database, string user, string password)
        {
            // Open throws when the document is already open, so Create works only on a closed
            // document; that failure also surfaces as a BusinessException with the original as
            // inner exception.
            var opened = false;
            try
            {
              Open(server, database, user, password);
              opened = true;
               // Runs only after Open has built Configuration. With these arguments SchemaExport
               // prints no script, executes against the database and drops before creating, so
               // existing tables of the mapped types are replaced.
               new SchemaExport(Configuration).Execute(false, true, false);                
            }
            catch (Exception ex)
            {
                if (opened)
                {
                    try { Close(); }
                    catch (BusinessException) { }
                }
                throw new BusinessException(null, EBusinessError.Document, "Business document could not be created.", ex);
            }
        }

        /// <summary>
        /// Deletes the document.
        /// </summary>
        /// <exception cref="BusinessException">
        /// Document could not be deleted.</exception>
        public void Delete()
        {
            try
            {
                // Closing first means no session factory of this document is still open while the
                // schema is dropped. Close leaves Configuration in place, so the drop uses the
                // configuration from the last Open; Drop(false, true) prints no script and
                // executes against the database.
                if (IsOpen)
                    Close();

                new SchemaExport(Configuration).Drop(false, true);               
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, EBusinessError.Document, "Business document could not be deleted.", ex);
            }
        }

        /// <summary>
        /// Opens the document with the information that were used when the document was created.
        /// </summary>
        /// <param name="server">The server the document should access.</param>
        /// <param name="database">The database the document should access.</param>
        /// <param name="user">The user for accessing the database.</param>
        /// <param name="password">The requested password.</param>
        /// <exception cref="BusinessException">
        /// Document could not be opent.</exception>
        public void Open(string server, string database, string user, string password)
        {
            try
            {
                // The check is inside the try, so the caller receives this exception as the inner
                // exception of the "could not be opened" error.
                if (IsOpen)
                    throw new BusinessException(null, EBusinessError.Document, "Document is already open.");

                ConnectionInfo = new ConnectionInfo
                                     {
                                         Server = server,
                                         Database = database,
                                         User = user,
                                         Password = password,
                                     };

                // The change manager must exist before LoadConfiguration, which initializes it
                // against the new configuration.
                ChangeManager = new BusinessObjectChangeManager();

                Configuration = LoadConfiguration(ConnectionInfo);
                // Both listeners replace NHibernate's defaults for this configuration and hold the
                // document so they can reach the current thread's session. They must be registered
                // before the factory is built, because the factory takes its listeners from the
                // configuration at build time.
                Configuration.SetListeners(ListenerType.Flush, new FlushEventListener[] { new FlushEventListener(this) });
                Configuration.SetListeners(ListenerType.Autoflush, new AutoFlushEventListener[] { new AutoFlushEventListener(this)});
                
                // IsOpen is set only after the factory is built, so a failure anywhere above
                // leaves the document reported as closed.
                CreateSessionFactory(Configuration);

                // Set document to open
                IsOpen = true;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, EBusinessError.Document, "Business document could not be opened.", ex);
            }
        }

        /// <summary>
        /// Closes the opened document.
        /// </summary>
        /// <exception cref="BusinessException">
        /// Document could not be closed.</exception>
        public void Close()
        {
            // IsOpen is cleared first, so the document counts as closed even if releasing the
            // resources below fails.
            try
            {
                // Set document to closed
                IsOpen = false;

                if (ChangeManager != null)
                    ChangeManager.Uninitialize();
                ChangeManager = null;
                // Close session factory.
                if (SessionFactory == null) return;
                // The factory is closed, disposed and dropped; ConnectionProvider cannot be used
                // again until the next Open.
                SessionFactory.Close();
                SessionFactory.Dispose();
                SessionFactory = null;
                ConnectionInfo = null;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, EBusinessError.Document, "Business document could not be closed properly.", ex);
            }
        }

        /// <summary>
        /// Opens a new business session for this document.
        /// </summary>
        /// <returns>A new business session object.</returns>
        /// <exception cref="BusinessException">
        /// Session could not be opened.</exception>
        public IBusinessSession OpenSession()
        {
            // Default settings; both overloads go through the same per-thread check.
            var settings = new BusinessSessionSettings();
            return OpenSession(settings);
        }

        /// <summary>
        /// Opens a new business session for this document.
        /// </summary>
        /// <param name="settings">The settings the session should use.</param>
        /// <returns>A new business session object.</returns>
        /// <exception cref="BusinessException">
        /// Session could not be opened.</exception>
        public IBusinessSession OpenSession(BusinessSessionSettings settings)
        {
            // A second call on the same thread fails until the first session raises
            // BusinessSessionClosed, which clears the entry through OnBusinessSessionClosed. Other
            // threads are unaffected.
            if (CurrentThreadSession != null)
                throw new BusinessException(null, EBusinessError.Document, "New session could not be opend. A session for the current thread already exists.");

            try
            {
                // Create and setup new session instance.

                var impl = new BusinessSession(this, Structure, SessionFactory, Thread.CurrentThread, settings);
                // This subscription is what removes the per-thread entry when the session closes;
                // without it the thread could never open another session on this document.
                impl.BusinessSessionClosed += OnBusinessSessionClosed;

                // Registered before the opened event fires, so handlers calling CurrentSession
                // already see the new session.
                CurrentThreadSession = impl;

                // Raise OnSessionOpen event.
                if (businessSessionOpened != null)
                    businessSessionOpened(impl);

                return impl;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, EBusinessError.Document, "New session could not be opend.", ex);
            }
        }

        /// <summary>
        /// Returns the current business session of a document depending on the current thread.
        /// </summary>
        /// <returns>The current business session of a document for the current thread.</returns>
        /// <exception cref="BusinessException">
        /// Current session could not be retrieved.</exception>
        public IBusinessSession CurrentSession
        {
            get
            {
                try
                {
                    // Returns null, not an exception, when the current thread has no session for
                    // this document.
                    return CurrentThreadSession;
                }
                catch (Exception)
                {
                    throw new BusinessException(null, EBusinessError.Document, "Could not get current session.");
                }
            }
        }

        /// <summary>
        /// Disposes the business document.
        /// </summary>
        /// <exception cref="BusinessException">
        /// Document could not be disposed.</exception>
        public void Dispose()
        {
            // Any failure of Close is reported as a BusinessException.
            try
            {
                ((IBusinessDocument) this).Close();
            }
            catch (Exception)
            {
                throw new BusinessException(null, EBusinessError.Document, "Business document could not be disposed properly.");
            }
        }
        #endregion

        public bool IsOpen { get; private set; }

        /// <summary>
        /// Clears this document's entry in the calling thread's map, so it affects only the thread
        /// on which the session reports closing.
        /// </summary>
        private void OnBusinessSessionClosed(IBusinessSession session)
        {
            CurrentThreadSession = null;
        }

        #region NHibernate
        /// <summary>
        /// Close does not clear this, so Delete can still drop the schema after closing.
        /// </summary>
        private Configuration Configuration { get; set; }

        private void CreateSessionFactory(Configuration configuration)
        {
            SessionFactory = configuration.BuildSessionFactory();
        }

        /// <summary>
        /// Order matters: Configure() loads the default NHibernate settings, then the change
        /// manager hooks in, then this document's connection string is added, and the mappings come
        /// last. Properties.Add throws if the loaded settings already define the connection string
        /// key.
        /// </summary>
        private Configuration LoadConfiguration(ConnectionInfo info)
        {
            var configuration = new Configuration();
            configuration.Configure();
            ChangeManager.Initialize(configuration, this);
            configuration.Properties.Add(CONNECTION_PROPERTY_STRING, info.BuildConnectionString());

            // Mappings embedded in this assembly are added first, then those named by the
            // structure's type descriptors.
            configuration.AddAssembly(Assembly.GetExecutingAssembly());
            AddMappings(configuration);
            return configuration;
        }

        /// <summary>
        /// Each descriptor's Namespace is loaded as an assembly name, and its mapping resource is
        /// added once; the dictionary only records paths already added. Example: a type Order in
        /// namespace Shop gives resource "Shop.MappingFiles.Order.hbm.xml" loaded from assembly
        /// "Shop".
        /// </summary>
        private void AddMappings(Configuration configuration)
        {
            var namespaces = new Dictionary<String, String>();
            foreach (var type in Structure.TypeDescriptors.Values)
            {
                var assemblyName = type.Namespace;
                var path = BuildMappingName(type);

                if (namespaces.ContainsKey(path))
                    continue;
                var assembly = Assembly.Load(assemblyName);

                AddResource(path, assembly, configuration);

                namespaces.Add(path, path);
            }
        }

        /// <summary>
        /// A missing resource fails at once. MappingException passes through unchanged, other
        /// errors are wrapped with the resource path, and the stream is closed in every case.
        /// </summary>
        private static void AddResource(string path, Assembly assembly, Configuration configuration)
        {
            var stream = assembly.GetManifestResourceStream(path);
            if (stream == null)
            {
                throw new Exception("Resource not found: " + path);
            }
            try
            {
                configuration.AddInputStream(stream, path);
            }
            catch (MappingException)
            {
                throw;
            }
            catch (Exception me)
            {
                throw new Exception("Could not configure datastore from resource " + path, me);
            }
            finally
            {
                stream.Close();
            }
        }

        private static string BuildMappingName(TypeDescriptor type)
        {
            return type.Namespace + ".MappingFiles." + type.Name + ".hbm.xml";
        }



       

        #endregion
    }
}
