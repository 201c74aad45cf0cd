/*
 * Abstract base for descriptors that keeps the name-to-TypeDescriptor dictionary and this item's
 * XML element, both set once by the constructor and visible only to subclasses; MarshalByRefObject
 * lets instances be used across application domains through proxies.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace NHibernate.BusinessObjects.Structure
{
    public abstract class Descriptor : MarshalByRefObject
    {
        #region Constructors

        protected Descriptor(Dictionary<string, TypeDescriptor> typeDescriptors, XmlElement description)
        {
            this.TypeDescriptors = typeDescriptors;
            this.Description = description;
        }

        #endregion

        #region Properties

        protected Dictionary<string, TypeDescriptor> TypeDescriptors { get; private set; }
        protected XmlElement Description { get; private set; }

        #endregion
    }
}
