/*
 * Creates business objects by reflection and takes them apart on delete, using the session's
 * structure metadata to find fields, references, owned children and lists at every level of a
 * type's inheritance chain. Creation maps an interface to its implementation type, calls a
 * non-public parameterless constructor and registers the object as inserted. It then creates
 * required children through the same path, fills default values and records the object in a list
 * that the session can take back for rollback. Deletion turns off auto-flush and detaches every
 * object that links to the target. It then empties the target's own references and lists, deletes
 * it through NHibernate, marks it transient and recursively deletes its owned children before
 * marking it deleted. Two dictionaries cache interface-to-type and name-to-type lookups, so each
 * type is resolved by reflection only once per factory.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using LinFu.DynamicProxy;
using NHibernate;
using NHibernate.BusinessObjects.Structure;
using BOLazyInitializer = NHibernate.ByteCode.LinFu.LazyInitializer;

namespace NHibernate.BusinessObjects
{
    /// <summary>
    /// Factory for business objects.
    /// Implements the Clean State algorithms.
    /// </summary>
    internal class BusinessObjectFactory
    {
        #region Fields
        /// <summary>
        /// Cache from interface type to implementation type; it is filled only by
        /// GetBOImplementationType and never cleared.
        /// </summary>
        private Dictionary<Type, Type> _interfaceImplementationTypeMapping;
        /// <summary>
        /// Cache from full implementation type name to type, shared by GetBOImplementationType and
        /// GetBOType; a name that Assembly.GetType could not resolve is stored with a null value.
        /// </summary>
        private Dictionary<string, Type> _stringTypeMapping;
        /// <summary>
        /// Owning session; it supplies the NHibernate session, the structure metadata and the
        /// inserted/modified/deleted tracking used throughout.
        /// </summary>
        private BusinessSession _sessionImpl;
        /// <summary>
        /// Objects created by this factory since the last ReleaseNewObjectList call, including
        /// required children created along with their parent.
        /// </summary>
        private IList<BusinessObject> _newObjects;
        #endregion

        #region Constructor
        public BusinessObjectFactory(BusinessSession sessionImpl)
        {
            this.SessionImpl = sessionImpl;
            InterfaceImplementationTypeMapping = new Dictionary<Type, Type>();
            StringTypeMapping = new Dictionary<string, Type>();
            NewObjects = new List<BusinessObject>();
        }
        #endregion

        #region Properties
        private Dictionary<Type, Type> InterfaceImplementationTypeMapping
        {
            get { return _interfaceImplementationTypeMapping; }
            set { _interfaceImplementationTypeMapping = value; }
        }

        private Dictionary<string, Type> StringTypeMapping
        {
            get { return _stringTypeMapping; }
            set { _stringTypeMapping = value; }
        }

        private BusinessSession SessionImpl
        {
            get { return _sessionImpl; }
            set { _sessionImpl = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The interface is mapped to its implementation type, e.g. an interface IOrder in
        /// namespace My.Model resolves to My.Model.Order, and the new instance is cast back to TBO.
        /// </summary>
        public TBO CreateObject<TBO>() where TBO : class, IBusinessObject
        {
            TBO result = (TBO) CreateObject(GetBOImplementationType(typeof(TBO)));

            return result;
        }

        /// <summary>
        /// Also runs for each owned child, because DeleteChildren invokes this method by
        /// reflection; every nested call saves and restores the flush mode on its own.
        /// </summary>
        public void DeleteObject<TBO>(TBO bo) where TBO : class, IBusinessObject
        {
            var session = this.SessionImpl.NHibernateSession;
        
            //Disable auto-flush, once the flush kicks in we cannot clean the session.
            var flushMode = session.FlushMode;
            // The cleanup steps run NHibernate queries, and any of them could otherwise trigger an
            // auto-flush midway through the cleanup.
            session.FlushMode = FlushMode.Never;

            try
            {
                CleanObject(bo);
            }
            finally
            {
                //Restore old flush mode.
                session.FlushMode = flushMode;
            }
        }

        /// <summary>
        /// Order of steps: other objects' links to bo are removed while bo is still queryable, then
        /// bo's own references and lists are emptied so it points at nothing when NHibernate
        /// deletes it. Owned children are deleted only after bo is marked transient and before bo
        /// is recorded as deleted.
        /// </summary>
        private void CleanObject<TBO>(TBO bo) where TBO : class, IBusinessObject
        {
            // process all direct reverse links:
            // - if neccessary reset association to null
            // - if neccessary remove from StrongObjectPool
            this.RemoveReverseLinks(bo);

            // clear all associations (not agains another bo!!):
            // - set all reference fields to null
            // - clear all strong owned object lists
            // - clear all weak object lists
            this.ClearReferences(bo);
            // Empties the Internal-prefixed reference list properties through
            // ICollection<T>.Clear; the linked objects themselves are not deleted.
            this.ClearReferenceLists(bo);
            // Owned child lists are emptied the same way; the objects they held are not passed to
            // DeleteObject here.
            this.ClearChildLists(bo);

            // must use NHibernate session due to interception in BusinessSession
            this.SessionImpl.NHibernateSession.Delete(bo);

            // Resolves an NHibernate proxy to its underlying instance so the state change lands on
            // the real object.
            BusinessObject businessObject = CastToBusinessObject(bo);
                businessObject.State = EBusinessObjectState.Transient;

            // mark owned children of currently processed object for deletion commit
            // this sets state of child objects to transient and clears parent ref
            this.DeleteChildren(bo);

            // Recorded as deleted last, after all children have been processed by DeleteChildren.
            SessionImpl.SetDeleted(bo);
        }

        /// <summary>
        /// Determines all reverse links from the given BO and returns the list of involved BOs.
        /// </summary>
        /// <param name="types">
        /// Valid types for the reverse link.
        /// If null is provided then all types will be returned.
        /// </param>
        public IList<IBusinessObject> GetDirectReverseLinks(IBusinessObject bo, Type[] types)
        {
            // Starts from bo's concrete type (proxies are resolved through their lazy initializer)
            // and collects the descriptors of all types that hold references to it.
            TypeDescriptor referencedDescriptor = this.SessionImpl.Structure.GetTypeDescriptor(this.GetImplementationType(bo));
            IEnumerable<TypeDescriptor> referencingTypes = this.SessionImpl.Structure.GetReferencingTypes(referencedDescriptor);

            // filter query per specified type
            if (null != types)
            {
                // HACK: the list of implementation types is calculated to avoid a call to Reflection.Assembly.GetType(string), which shows up amongst the TOP 10 functions in dotTrace
                List<string> implementationTypes = types.Select(type => GetBOImplementationType(type).FullName).ToList();
                // Each requested type is treated as an interface and mapped to its
                // implementation's full name; a referencing descriptor is kept only when its
                // QualifiedName is in that list, e.g. types = {IOrder} keeps only the descriptor
                // of the Order implementation.
                referencingTypes = referencingTypes.Where(t => implementationTypes.Contains(t.QualifiedName));
            }

            // enumerate referenes for type descriptor
            // find all reverse links for referenced type descriptor
            // with the referenced descriptor matching to the given bo

            List<IBusinessObject> result = new List<IBusinessObject>();

            // One query per reverse link is built by QueryFactory; all results are concatenated in
            // query order with no de-duplication here.
            foreach (IQuery query in QueryFactory.CreateReverseLinkQueries(this.SessionImpl.NHibernateSession, bo, referencedDescriptor, referencingTypes))
            {
                result.AddRange(query.List().Cast<IBusinessObject>());
            }

            IList<IBusinessObject> applicableList = result;
            
            return applicableList;
        }

        /// <summary>
        /// Runs the parent query for each possible parent type in turn and stops at the first
        /// non-null result; it returns null when none match. NHibernate's UniqueResult throws when
        /// a single query finds more than one row.
        /// </summary>
        internal IBusinessObject GetParent(IBusinessObject bo)
        {
            TypeDescriptor childDescriptor = this.SessionImpl.Structure.GetTypeDescriptor(this.GetImplementationType(bo));
            IEnumerable<TypeDescriptor> parentTypes = this.SessionImpl.Structure.GetParentTypes(childDescriptor);

            object result = null;

            foreach (IQuery query in QueryFactory.CreateParentQueries(this.SessionImpl.NHibernateSession, bo, childDescriptor, parentTypes))
            {
                result = query.UniqueResult();
                if (null != result)
                    break;
            }
            return (IBusinessObject)result;
        }

        /// <summary>
        /// Gets or sets the list of objects that are saved.
        /// Used for internal Rollback functionality.
        /// </summary>
        private IList<BusinessObject> NewObjects
        {
            get { return _newObjects; }
            set { _newObjects = value; }
        }
                
        /// <summary>
        /// Hands the current list to the caller and starts an empty one, so later creations are not
        /// added to the released list.
        /// </summary>
        internal IList<BusinessObject> ReleaseNewObjectList()
        {
            IList<BusinessObject> previousList = NewObjects;
            NewObjects = new List<BusinessObject>();
            return previousList;
        }

        /// <summary>
        /// bo must be a concrete BusinessObject, because the direct cast throws
        /// InvalidCastException for a proxy; removing an object that is not in the list does
        /// nothing.
        /// </summary>
        internal void RemoveOnRollback(IBusinessObject bo)
        {
            NewObjects.Remove((BusinessObject) bo);
        }
        
        #endregion

        #region Implementation
        /// <summary>
        /// Concrete objects report their own runtime type; LinFu proxies report the persistent
        /// class held by their lazy initializer, not the generated proxy type. Any other object
        /// must implement IProxy or the cast throws InvalidCastException, and a proxy with another
        /// interceptor raises a FatalError BusinessException.
        /// </summary>
        public Type GetImplementationType(IBusinessObject bo)
        {
            Type result = null;
            if (bo is BusinessObject)
            {
                result = bo.GetType();
            }
            else
            {
                LinFu.DynamicProxy.IProxy proxy = (LinFu.DynamicProxy.IProxy) bo;
                if (proxy.Interceptor is BOLazyInitializer)
                {
                    BOLazyInitializer initializer = (BOLazyInitializer) proxy.Interceptor;
                    result = initializer.PersistentClass;
                }
                else
                {
                    throw new BusinessException(SessionImpl, EBusinessError.FatalError, "Unknown implementation type for business object.");
                }
            }

            return result;
        }

        /// <summary>
        /// Unwraps proxies through NHibernate's INHibernateProxy interface, whose GetImplementation
        /// initializes the proxy if needed and can therefore load the object. A null bo, or any
        /// other object, ends in a Session BusinessException.
        /// </summary>
        internal BusinessObject CastToBusinessObject(IBusinessObject bo)
        {
            BusinessObject result = null;
            if (bo is BusinessObject)
            {
                result = (BusinessObject) bo;
            }
            else if (bo is NHibernate.Proxy.INHibernateProxy)
            {
                NHibernate.Proxy.INHibernateProxy proxy = (NHibernate.Proxy.INHibernateProxy) bo;
                result = (BusinessObject) proxy.HibernateLazyInitializer.GetImplementation();
            }

            if (null == result)
            {
                throw new BusinessException(SessionImpl, EBusinessError.Session, "Unknown implementation type for business object.");
            }
               
            return result;
        }

        /// <summary>
        /// implementationType must be registered in the structure under its full name and must
        /// declare a non-public parameterless constructor, otherwise GetConstructor returns null.
        /// When the type has an identity property, State keeps Transient and also gains the
        /// NeedsRefresh flag.
        /// </summary>
        private IBusinessObject CreateObject(Type implementationType)
        {            
            TypeDescriptor typeDescriptor = SessionImpl.Structure.TypeDescriptors[implementationType.FullName];
            
            //Create instance via parameterless non-public constructor
            ConstructorInfo constructor = implementationType.GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[0], null);
            BusinessObject bo = (BusinessObject) constructor.Invoke(BindingFlags.CreateInstance, null, new object[0], null);

            // Must be set before SetDefaultValues and the child creation below, which read the
            // object through its session.
            bo.State = EBusinessObjectState.Transient;
            bo.SessionImpl = SessionImpl;            
                        
            // The parent is registered as inserted before CreateChildren runs, so it is tracked
            // ahead of the children that CreateObject creates for it.
            SessionImpl.SetInserted(bo);

            //Initialize children that is required
            CreateChildren(bo, implementationType);

            //Set default values, required for nullable fields to work correctly
            SetDefaultValues(bo);
            
            //Add to tracking list
            NewObjects.Add(bo);
            
            //Bogus hack because NH don't set NeedRefresh flag
            if (ContainsIdentityColumn(typeDescriptor))
                bo.State |= EBusinessObjectState.NeedsRefresh;

            return bo;
        }

        /// <summary>
        /// True when any property of this descriptor is marked Identity; base type descriptors are
        /// not checked.
        /// </summary>
        private static bool ContainsIdentityColumn(TypeDescriptor descriptor)
        {
            return descriptor.PropertyDescriptors.Where(property => property.Value.Identity).Any();
        }

        /// <summary>
        /// Walks the descriptor chain and the CLR base type chain in step, so each level's
        /// properties are written to the private field declared on that level's class. GetField
        /// with NonPublic|Instance does not return private fields of base classes.
        /// </summary>
        private void SetDefaultValues(IBusinessObject bo)
        {
            Type implementationType = GetImplementationType(bo);
            for (TypeDescriptor typeDescriptor = SessionImpl.Structure.GetTypeDescriptor(implementationType); typeDescriptor != null; typeDescriptor = typeDescriptor.BaseType, implementationType = implementationType.BaseType)
            {
                foreach (PropertyDescriptor property in typeDescriptor.PropertyDescriptors.Values)
                {
                    // Default values are stored in the metadata as text and converted per field by
                    // ConvertValue.
                    string value = property.DefaultValue;

                    //property type is nullable, so naturally we wouldn't want to modify it
                    if (property.Name == "Id" || (property.IsNullableType && value == null))
                        continue;

                    // If the name cannot be resolved from the current context, everything before
                    // the last dot is used as the assembly name, e.g. "My.Types.Money" is retried
                    // as "My.Types.Money, My.Types". A name with no dot makes Substring throw
                    // ArgumentOutOfRangeException.
                    Type type = Type.GetType(property.SystemType);
                    if (type == null)
                    {
                        string systemType = property.SystemType;

                        int index = systemType.LastIndexOf('.');
                        string assembly = systemType.Substring(0, index);

                        type = Type.GetType(string.Format("{0}, {1}", systemType, assembly));
                    }                       
                                            
                    // With no default, value types other than DateTime keep their CLR default (0,
                    // false, ...). DateTime and reference types get an empty string, which
                    // ConvertValue turns into string.Empty, DateTime.UtcNow, an empty byte array,
                    // the invariant culture or typeof(Type).
                    if (null == value)
                    {
                        //Prepopulate type with sensible default value
                        if (type.IsValueType && !type.Equals(typeof(DateTime)))
                        {
                            continue;
                        }
                        value = string.Empty;
                    }

                    //Grab the field and set the default value according to the metadata
                    string fieldName = BuildFieldName(property.Name);
                    // Field name follows BuildFieldName, e.g. property Amount is stored in
                    // _amount; the class must declare that field or SetValue is called on null.
                    FieldInfo field = implementationType.GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance);
                    
                    field.SetValue(bo, ConvertValue(value, type, property.Type));
                }
            }
        }

        /// <summary>
        /// nhboType, the mapping's type name, only selects the DateTime parsing and appears in
        /// error messages. Plain value types use Convert.ChangeType with the invariant culture, so
        /// "1.5" becomes 1.5 as a double on any machine culture.
        /// </summary>
        private object ConvertValue(string value, Type targetType, string nhboType)
        {
            if (targetType == typeof(string))
                return value;

            //Use conversion method for normal value types
            if (targetType.IsValueType && !targetType.Equals(typeof(DateTime)) && !targetType.Equals(typeof(Guid)))
                return targetType == typeof(byte[])
                    ? new byte[0]
                    : Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);

            // The default text must be in a format the Guid constructor accepts, or it throws
            // FormatException.
            if (targetType.Equals(typeof(Guid)))
                return new Guid(value);

            // byte[] fields always start as an empty array, whatever the default text.
            if (targetType.Equals(typeof(byte[])))
                return new byte[0];

            // An empty string yields the invariant culture.
            if (targetType.Equals(typeof(CultureInfo)))
                return new CultureInfo(value);

            if (targetType.Equals(typeof(DateTime)))
            {
                if (string.IsNullOrEmpty(value))
                {
                    // An empty default for a DateTime field means the creation time in UTC.
                    return DateTime.UtcNow;
                }
                switch (nhboType)
                {
                    case "DateTime":
                    case "TimeStamp":
                        //DateTime results in XML format, for other serializers this might be a problem 
                        //but since we are targeting XML for now this is the most sensible format to serialize too.
                        return DateTime.Parse(value, CultureInfo.InvariantCulture);
                    case "Ticks":
                        // The text is parsed as Int64 ticks of 100 nanoseconds, so "10000000"
                        // gives one second after DateTime.MinValue; values beyond the Int64 range
                        // throw OverflowException.
                        return new DateTime(long.Parse(value, CultureInfo.InvariantCulture));
                    default:
                        // Any other mapping name for a DateTime field is a Schema error.
                        throw new BusinessException(SessionImpl, EBusinessError.Schema,
                                                    string.Format("Invalid type mapping: {0} to System.DateTime.",
                                                                  nhboType));
                } 
            }

            if (targetType.Equals(typeof(TimeSpan)))
                return new TimeSpan(int.Parse(value));

            // An empty default yields typeof(Type); otherwise Type.GetType returns null for a name
            // it cannot resolve.
            if (targetType.Equals(typeof(Type)))
            {
                if (string.IsNullOrEmpty(value))
                    return typeof(Type);

                return Type.GetType(value);
            }

            // Reached for reference types not handled above.
            throw new BusinessException(SessionImpl, EBusinessError.Schema, string.Format("Invalid type mapping: Not supported type {0}.", nhboType));
        }

        /// <summary>
        /// Finds every single reference and every reference list, on any type, whose target
        /// descriptor is exactly bo's descriptor. It queries the objects currently linking to bo,
        /// detaches them and marks each detached object modified in the session. The cast in the
        /// list branch uses TBO, the static type the delete was called with.
        /// </summary>
        private void RemoveReverseLinks<TBO>(TBO bo) where TBO: IBusinessObject
        {
            #region Get descriptors involved
            // find all descriptors that reference this object
            TypeDescriptor referencedDescriptor = SessionImpl.Structure.GetTypeDescriptor(this.GetImplementationType(bo));

            // find all descriptors referencing the type descriptor in question
            IEnumerable<TypeDescriptor> referencingDescriptors = SessionImpl.Structure.GetReferencingTypes(referencedDescriptor);
            #endregion

            #region Remove reverse links
            // find all references where type descriptor equals a referenced descriptor and enumerate
            var references = (from property in referencingDescriptors.SelectMany(
                                 referencingDescriptor => referencingDescriptor.ReferenceDescriptors.Values, (referencingDescriptor, reference) => new { referencingDescriptor, reference })
                             where property.reference.TypeDescriptor == referencedDescriptor
                             select new { reference = property.reference, referencingDescriptor = property.referencingDescriptor });
            foreach (var property in references)
            {
                {
                    // Builds HQL from descriptor and property names, e.g. descriptor Order with
                    // reference Customer gives "from Order where Customer = :id".
                    IQuery query = SessionImpl.NHibernateSession.CreateQuery(string.Format("from {0} where {1} = :id",
                            property.referencingDescriptor.Name, property.reference.Name));
                    query.SetGuid("id", bo.Id);
                    foreach (object linkingObject in query.List())
                    {
                        //Remove Reverse Links
                        PropertyInfo info = linkingObject.GetType().GetProperty(property.reference.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);
                        // The property is found whether it is public or not, and set to null on
                        // the loaded linking object.
                        info.SetValue(linkingObject, null, null);
                        SessionImpl.SetModified((IBusinessObject) linkingObject);
                    }
                }
            }
            #endregion

            #region Remove reverse links db lists
            // find all referenceLists where type descriptor equals a referenced descriptor and enumerate
            var referencedLists = (from property in referencingDescriptors.SelectMany(
                                      referencingDescriptor => referencingDescriptor.ReferenceListDescriptors.Values, (referencingDescriptor, reference) => new { referencingDescriptor, reference })
                                  where property.reference.TypeDescriptor == referencedDescriptor
                                  select new { reference = property.reference, referencingDescriptor = property.referencingDescriptor });
            
            foreach (var property in referencedLists)
            {
                {
                    // Lowercased names serve as HQL aliases, e.g. Order with list Tags gives
                    // "select order from Order order inner join order.Tags tags where tags.Id =
                    // :id".
                    string firstChar = property.referencingDescriptor.Name;
                    string lower = firstChar.ToLower();
                    string secondChar = property.reference.Name;
                    string second = secondChar.ToLower();
                    string format = string.Format("select {1} from {0} {1} inner join {1}.{2} {3} where {3}.Id = :id",
                            firstChar, lower, secondChar, second);
                    IQuery query = SessionImpl.NHibernateSession.CreateQuery(format);
                    query.SetGuid("id", bo.Id);
                    foreach (object linkingObject in query.List())
                    {
                        //Remove Reverse Links
                        PropertyInfo info = linkingObject.GetType().GetProperty(string.Format("Internal{0}", secondChar), BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);
                        // Only the Internal-prefixed property exposes the removable list; its
                        // value must be non-null.
                        IBusinessRefList<TBO> bindingList = (IBusinessRefList<TBO>) info.GetValue(linkingObject, null);
                        bindingList.Remove(bo);
                        SessionImpl.SetModified((IBusinessObject) linkingObject);
                    } 
                }
            }
            #endregion
        }

        /// <summary>
        /// Nulls every reference field at every inheritance level, using the BuildFieldName
        /// convention, e.g. reference Customer clears field _customer; the referenced objects are
        /// left alone.
        /// </summary>
        private void ClearReferences<TBO>(TBO bo) where TBO : class, IBusinessObject
        {
            Type implementationType = GetImplementationType(bo);
            for (TypeDescriptor typeDescriptor = SessionImpl.Structure.GetTypeDescriptor(implementationType); typeDescriptor != null; typeDescriptor = typeDescriptor.BaseType, implementationType = implementationType.BaseType)
            {
                foreach (KeyValuePair<string, ReferenceDescriptor> property in typeDescriptor.ReferenceDescriptors)
                {
                    string fieldName = BuildFieldName(property.Value.Name);
                    FieldInfo fieldInfo = implementationType.GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance);
                    fieldInfo.SetValue(bo, null);
                }
            }
        }

        /// <summary>
        /// For each non-null owned child field, the public generic DeleteObject is invoked with the
        /// field's declared type, which recurses into that child's own children before the field is
        /// set to null.
        /// </summary>
        private void DeleteChildren<TBO>(TBO bo) where TBO : class, IBusinessObject
        {
            Type implementationType = GetImplementationType(bo);
            for (TypeDescriptor typeDescriptor = SessionImpl.Structure.GetTypeDescriptor(implementationType); typeDescriptor != null; typeDescriptor = typeDescriptor.BaseType, implementationType = implementationType.BaseType)
            {
                foreach (KeyValuePair<string, ChildDescriptor> property in typeDescriptor.ChildDescriptors)
                {
                    string fieldName = BuildFieldName(property.Value.Name);

                    FieldInfo fieldInfo = implementationType.GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance);

                    Type targetType = fieldInfo.FieldType;
                    object targetObject = fieldInfo.GetValue(bo);
                    if (targetObject != null)
                    {
                        MethodInfo method = GetType().GetMethod("DeleteObject").MakeGenericMethod(new[] { targetType });
                        method.Invoke(this, new[] { targetObject });
                        fieldInfo.SetValue(bo, null);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the Internal-prefixed non-public property and clears it through whichever
        /// ICollection&lt;T&gt; it implements, found by interface name, so the element type does
        /// not need to be known. The property value must be non-null.
        /// </summary>
        private void ClearChildLists<TBO>(TBO bo)
        {
            Type implementationType = GetImplementationType((IBusinessObject) bo);
            for (TypeDescriptor typeDescriptor = SessionImpl.Structure.GetTypeDescriptor(implementationType); typeDescriptor != null; typeDescriptor = typeDescriptor.BaseType, implementationType = implementationType.BaseType)
            {
                foreach (KeyValuePair<string, ChildListDescriptor> property in typeDescriptor.ChildListDescriptors)
                {
                    string fieldName = string.Format("Internal{0}", property.Value.Name);
                    PropertyInfo propertyInfo = implementationType.GetProperty(fieldName, BindingFlags.NonPublic | BindingFlags.Instance);
                    object reflectionTarget = propertyInfo.GetValue(bo, new object[0]);

                    Type reflectionTargetType = reflectionTarget.GetType().GetInterface("ICollection`1");
                    MethodInfo method = reflectionTargetType.GetMethod("Clear");
                    method.Invoke(reflectionTarget, new object[0]);
                }
            }
        }

        /// <summary>
        /// Unlike ClearChildLists, this sets the non-prefixed, non-public list property itself to
        /// null rather than emptying the collection.
        /// </summary>
        internal void DeleteChildLists(IBusinessObject bo)
        {
            Type implementationType = GetImplementationType(bo);
            for (TypeDescriptor typeDescriptor = SessionImpl.Structure.GetTypeDescriptor(implementationType); typeDescriptor != null; typeDescriptor = typeDescriptor.BaseType, implementationType = implementationType.BaseType)
            {
                foreach (KeyValuePair<string, ChildListDescriptor> property in typeDescriptor.ChildListDescriptors)
                {
                    string fieldName = string.Format(property.Value.Name);
                    PropertyInfo propertyInfo = implementationType.GetProperty(fieldName, BindingFlags.NonPublic | BindingFlags.Instance);
                    propertyInfo.SetValue(bo, null, null);
                }
            }
        }

        /// <summary>
        /// Same pattern as ClearChildLists, applied to reference lists: the collection is emptied,
        /// and the linked objects stay untouched.
        /// </summary>
        private void ClearReferenceLists<TBO>(TBO bo)
        {
            Type implementationType = GetImplementationType((IBusinessObject) bo);
            for (TypeDescriptor typeDescriptor = SessionImpl.Structure.GetTypeDescriptor(implementationType); typeDescriptor != null; typeDescriptor = typeDescriptor.BaseType, implementationType = implementationType.BaseType)
            {
                foreach (KeyValuePair<string, ReferenceListDescriptor> property in typeDescriptor.ReferenceListDescriptors)
                {
                    string fieldName = string.Format("Internal{0}", property.Value.Name);
                    PropertyInfo propertyInfo = implementationType.GetProperty(fieldName, BindingFlags.NonPublic | BindingFlags.Instance);
                    object reflectionTarget = propertyInfo.GetValue(bo, new object[0]);

                    Type reflectionTargetType = reflectionTarget.GetType().GetInterface("ICollection`1");
                    MethodInfo method = reflectionTargetType.GetMethod("Clear");
                    method.Invoke(reflectionTarget, new object[0]);
                }
            }
        }

        /// <summary>
        /// Sets the non-prefixed, non-public reference list property to null at every inheritance
        /// level.
        /// </summary>
        internal void DeleteReferenceLists(IBusinessObject bo)
        {
            Type implementationType = GetImplementationType(bo);
            for (TypeDescriptor typeDescriptor = SessionImpl.Structure.GetTypeDescriptor(implementationType); typeDescriptor != null; typeDescriptor = typeDescriptor.BaseType, implementationType = implementationType.BaseType)
            {
                foreach (KeyValuePair<string, ReferenceListDescriptor> property in typeDescriptor.ReferenceListDescriptors)
                {
                    string fieldName = string.Format(property.Value.Name);
                    PropertyInfo propertyInfo = implementationType.GetProperty(fieldName, BindingFlags.NonPublic | BindingFlags.Instance);
                    propertyInfo.SetValue(bo, null, null);
                }
            }
        }

        /// <summary>
        /// Lowercases only the first character and adds an underscore prefix: "Customer" becomes
        /// "_customer" and "ID" becomes "_iD"; an empty name makes Substring throw.
        /// </summary>
        private static string BuildFieldName(string propertyName)
        {
            return string.Format("_{0}{1}", propertyName.Substring(0, 1).ToLower(), propertyName.Substring(1));
        }

        /// <summary>
        /// Drops the interface name's first character and keeps its namespace, e.g. IOrder in
        /// My.Model maps to My.Model.Order, then caches the result in both dictionaries.
        /// </summary>
        public Type GetBOImplementationType(Type interfaceType)
        {
            Type result;
            if (InterfaceImplementationTypeMapping.TryGetValue(interfaceType, out result))
            {
                return result;
            }
            else
            {
                string namespaceValue = interfaceType.Namespace;
                string nameValue = interfaceType.Name.Substring(1);
                string fullname = string.Format("{0}.{1}", namespaceValue, nameValue);
                result = GetBOType(fullname);
                
                InterfaceImplementationTypeMapping.Add(interfaceType, result);
                AddToStringTypeMapping(fullname, result);
              
                return result;
            }
        }

        /// <summary>
        /// Climbs to the class that derives directly from BusinessObject, e.g. SpecialOrder : Order
        /// : BusinessObject yields Order; the implementation type must derive from BusinessObject.
        /// </summary>
        public Type GetBaseBOImplementationType(Type interfaceType)
        {
            Type boType = GetBOImplementationType(interfaceType);
            while (!boType.BaseType.Equals(typeof(BusinessObject)))
            {
                boType = boType.BaseType;
            }
            return boType;
        }

        private void AddToStringTypeMapping(string implementationTypeName, Type implementationType)
        {                        
            StringTypeMapping[implementationTypeName] = implementationType;
        }

        /// <summary>
        /// Treats everything before the last dot as the assembly name, so My.Model.Order is loaded
        /// from assembly My.Model. Assembly.Load throws if that assembly cannot be found, while an
        /// unknown type name yields null, which is cached.
        /// </summary>
        private Type GetBOType(string implementationTypeName)
        {
            Type result;
            if (StringTypeMapping.TryGetValue(implementationTypeName, out result))
            {
                return result;
            }
            else
            {
                int index = implementationTypeName.LastIndexOf('.');
                string assemblyName = implementationTypeName.Substring(0, index);
                Assembly assembly = Assembly.Load(assemblyName);
                result = assembly.GetType(implementationTypeName);
                AddToStringTypeMapping(implementationTypeName, result);
                return result;
            }
        }

        #region Child Creation
        /// <summary>
        /// Create Child objects of Master
        /// Required Children are automatically created
        /// </summary>
        private void CreateChildren(IBusinessObject bo, Type implementationType)
        {
            //Create children in super types first
            for (TypeDescriptor typeDescriptor = SessionImpl.Structure.TypeDescriptors[implementationType.FullName]; typeDescriptor != null; typeDescriptor = typeDescriptor.BaseType)
            {
                // The loop starts at the concrete descriptor and moves to base descriptors. Each
                // required child is a full CreateObject call, so required grandchildren are
                // created in turn.
                foreach (ChildDescriptor child in typeDescriptor.ChildDescriptors.Values)
                {
                    if (child.Required)
                        CreateChild(bo, child);
                }
            }
        }

        /// <summary>
        /// Create Child objects of Master that are not user defined
        /// Child Objects 
        /// </summary>
        private void CreateChild(IBusinessObject bo, ChildDescriptor childDescriptor)
        {
            // The descriptor's Type is a full type name resolved through the name cache.
            Type childType = GetBOType(childDescriptor.Type);
            IBusinessObject childBusinessObject = CreateObject(childType);

            // The child is complete before it is attached, and the property setter, public or not,
            // is used rather than the field.
            PropertyInfo property = GetImplementationType(bo).GetProperty(childDescriptor.Name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            property.SetValue(bo, childBusinessObject, null);
        }
        #endregion
        #endregion
    }
}
