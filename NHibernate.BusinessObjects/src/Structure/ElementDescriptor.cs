/*
 * Abstract base for descriptors that belong to a type, adding the owning TypeDescriptor, fixed at
 * construction, to the shared type dictionary and XML description.
 */
using System.Collections.Generic;
using System.Xml;

namespace NHibernate.BusinessObjects.Structure
{
    public abstract class ElementDescriptor : Descriptor
    {
        #region Constructors

        protected ElementDescriptor(TypeDescriptor owner, Dictionary<string, TypeDescriptor> typeDescriptors,
            XmlElement description)
            : base(typeDescriptors, description)
        {
            this.Owner = owner;
        }

        #endregion

        #region Properties

        public TypeDescriptor Owner { get; private set; }

        #endregion
    }
}
