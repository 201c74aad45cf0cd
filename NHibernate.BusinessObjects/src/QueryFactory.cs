/*
 * Builds HQL queries, without running them, that find the objects pointing at a given business
 * object. Reverse-link queries look for types whose single references or reference lists target
 * the object's type. Parent queries do the same through child and child-list descriptors. Each
 * combining method appends the results of its single-valued builder and then its list-valued
 * builder, and every builder writes the object's Guid Id into the query text as a quoted literal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.BusinessObjects.Structure;

namespace NHibernate.BusinessObjects
{
    internal class QueryFactory
    {
        /// <summary>
        /// Single-reference queries come first in the result, then list queries; an empty
        /// referencingDescriptors sequence gives an empty list.
        /// </summary>
        public static IList<IQuery> CreateReverseLinkQueries(ISession session, IBusinessObject bo,
            TypeDescriptor typeDescriptor, IEnumerable<TypeDescriptor> referencingDescriptors)
        {
            List<IQuery> list = new List<IQuery>();
            list.AddRange(CreateSimpleReverseLinkQueries(session, bo, typeDescriptor, referencingDescriptors));
            list.AddRange(CreateListReverseLinkQueries(session, bo, typeDescriptor, referencingDescriptors));
            return list;
        }

        public static IList<IQuery> CreateSimpleReverseLinkQueries(ISession session, IBusinessObject bo,
            TypeDescriptor typeDescriptor, IEnumerable<TypeDescriptor> referencingDescriptors)
        {
            List<IQuery> list = new List<IQuery>();
            // Pairs every referencing type with each of its reference descriptors whose
            // TypeDescriptor equals the target type, so a type holding two such references yields
            // two queries.
            var referencingDescriptorsAndReferences =
                from referencingDescriptor in referencingDescriptors
                from reference in referencingDescriptor.ReferenceDescriptors.Values
                where reference.TypeDescriptor == typeDescriptor
                select new
                {
                    referencingDescriptor,
                    reference
                };
            foreach (var rdar in referencingDescriptorsAndReferences)
            {
                // The key is addressed as the reference name plus Id, and the Guid is written in B
                // format with braces; for example, type Order with reference Customer gives from
                // Order where CustomerId = '{…}'.
                IQuery query = session.CreateQuery(string.Format("from {0} where {1}Id = '{2}'", 
                    rdar.referencingDescriptor.Name, rdar.reference.Name, bo.Id.ToString("B")));
                list.Add(query);
            }
            return list;
        }

        public static IList<IQuery> CreateListReverseLinkQueries(ISession session, IBusinessObject bo,
            TypeDescriptor typeDescriptor, IEnumerable<TypeDescriptor> referencingDescriptors)
        {
            List<IQuery> list = new List<IQuery>();
            // Same pairing as the single-reference case, but taken over ReferenceListDescriptors.
            var referencingDescriptorsAndReferences =
                from referencingDescriptor in referencingDescriptors
                from reference in referencingDescriptor.ReferenceListDescriptors.Values
                where reference.TypeDescriptor == typeDescriptor
                select new
                {
                    referencingDescriptor,
                    reference
                };
            foreach (var rdar in referencingDescriptorsAndReferences)
            {
                string referencingName = rdar.referencingDescriptor.Name;
                string referencingNameAlias = referencingName.ToLower();

                string referenceName = rdar.reference.Name;
                string referenceNameAlias = referenceName.ToLower();

                // The lower-cased names act as HQL aliases, and the Guid uses D format without
                // braces; for example, Team with list Members gives select team from Team team
                // left join team.Members members where members.Id = '…', which selects each Team
                // whose Members contain the object.
                IQuery query = session.CreateQuery(string.Format("select {1} from {0} {1} " +
                    "left join {1}.{2} {3} where {3}.Id = '{4}'",
                    referencingName, referencingNameAlias, referenceName, referenceNameAlias,
                    bo.Id.ToString("D")));
                list.Add(query);
            }
            return list;
        }

        /// <summary>
        /// Follows the same pattern as CreateReverseLinkQueries for the parent relation:
        /// single-child queries first, then child-list queries.
        /// </summary>
        public static IList<IQuery> CreateParentQueries(ISession session, IBusinessObject bo,
            TypeDescriptor typeDescriptor, IEnumerable<TypeDescriptor> parentDescriptors)
        {
            List<IQuery> list = new List<IQuery>();
            list.AddRange(CreateSimpleParentQueries(session, bo, typeDescriptor, parentDescriptors));
            list.AddRange(CreateListParentQueries(session, bo, typeDescriptor, parentDescriptors));
            return list;
        }

        public static IList<IQuery> CreateSimpleParentQueries(ISession session, IBusinessObject bo,
            TypeDescriptor typeDescriptor, IEnumerable<TypeDescriptor> parentDescriptors)
        {
            List<IQuery> list = new List<IQuery>();
            // Matches child descriptors, rather than references, whose TypeDescriptor is the
            // object's type.
            var parentDescriptorsAndParents =
                from parentDescriptor in parentDescriptors
                from parent in parentDescriptor.ChildDescriptors.Values
                where parent.TypeDescriptor == typeDescriptor
                select new
                {
                    parentDescriptor,
                    parent
                };
            foreach (var rdar in parentDescriptorsAndParents)
            {
                // Unlike the simple reverse-link query, the column comes from MappingName as
                // given, with no Id suffix, while the Guid is still in B format with braces.
                IQuery query = session.CreateQuery(string.Format("from {0} where {1} = '{2}'",
                    rdar.parentDescriptor.Name, rdar.parent.MappingName, bo.Id.ToString("B")));
                list.Add(query);
            }
            return list;
        }

        public static IList<IQuery> CreateListParentQueries(ISession session, IBusinessObject bo,
            TypeDescriptor typeDescriptor, IEnumerable<TypeDescriptor> parentDescriptors)
        {
            List<IQuery> list = new List<IQuery>();
            var parentDescriptorsAndParents =
                from parentDescriptor in parentDescriptors
                from parent in parentDescriptor.ChildListDescriptors.Values
                where parent.TypeDescriptor == typeDescriptor
                select new
                {
                    parentDescriptor,
                    parent
                };
            foreach (var rdar in parentDescriptorsAndParents)
            {
                string parentName = rdar.parentDescriptor.Name;
                string parentNameAlias = parentName.ToLower();

                string parentCollectionName = rdar.parent.Name;
                string parentCollectionAlias = parentCollectionName.ToLower();

                // Same join shape as the list reverse-link query, walking the parent's child
                // collection named by the descriptor and matching its element Id in D format.
                IQuery query = session.CreateQuery(string.Format("select {1} from {0} {1} " +
                    "left join {1}.{2} {3} where {3}.Id = '{4}'",
                    parentName, parentNameAlias, parentCollectionName, parentCollectionAlias,
                    bo.Id.ToString("D")));
                list.Add(query);
            }
            return list;
        }
    }
}
