/*
 * Holds a custom value type from an XML element. It keeps only the element's Name and the
 * namespace passed in, which together form QualifiedName.
 */
using System;
using System.Xml;

namespace NHibernate.BusinessObjects.Structure
{
	public class UserTypeDescriptor :MarshalByRefObject
	{
		public UserTypeDescriptor(XmlElement description, string @namespace)
		{
			Description = description;
			Namespace = @namespace;
			Read();
		}

		public String Namespace { get; private set; }
		public String Name  { get; private set; }
		public String QualifiedName
		{
			// Namespace "Model.Types" and Name "Money" give "Model.Types.Money".
			get { return String.Format("{0}.{1}", Namespace, Name); }
		}
		protected XmlElement Description { get; private set; }
		
		void Read()
		{
			 var attributes = Description.Attributes;
            Name = attributes["Name"].Value;
		}
	}
}
