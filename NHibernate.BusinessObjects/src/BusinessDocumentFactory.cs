/*
 * Builds a business document from a sequence of description strings and returns it through the
 * IBusinessDocument interface.
 */
using System.Collections.Generic;
using Iesi.Collections.Generic;
using NHibernate.BusinessObjects.Structure;

namespace NHibernate.BusinessObjects
{
    public static class BusinessDocumentFactory
    {
        public static IBusinessDocument CreateDocument(IEnumerable<string> descriptions)
        {
            BusinessDocument doc = new BusinessDocument(descriptions);
            return doc;
        }
    }
}
