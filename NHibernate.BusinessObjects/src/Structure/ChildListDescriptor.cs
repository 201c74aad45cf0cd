/*
 * Describes a child collection from an XML element. The constructor reads the name, type and
 * mapping column. The element's TypeDescriptor is resolved on first access from the shared
 * dictionary, and an unknown type is printed with its file name before the exception is thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace NHibernate.BusinessObjects.Structure
{
	public class ChildListDescriptor : ElementDescriptor
	{
		TypeDescriptor _typeDescriptor; // Needed to remember which one is used

		public ChildListDescriptor(TypeDescriptor owner, Dictionary<string, TypeDescriptor> typeDescriptors, XmlElement description) : base(owner, typeDescriptors, description)
		{
			Read();
		}

		public TypeDescriptor TypeDescriptor
		{
			get
			{
				if (_typeDescriptor == null)
				{
					string typeName = Description.Attributes["Type"].Value;
					// A miss leaves the field null, so each access repeats the lookup and throws.
					if (!TypeDescriptors.TryGetValue(typeName, out _typeDescriptor))
					{
						string filename = Path.GetFileName(new Uri(Description.BaseURI).AbsolutePath);
						Console.WriteLine(String.Format("Error: Unknown type'{0}' used in child list.", typeName));
						Console.WriteLine(String.Format("File: {0}", filename));
						throw new Exception(String.Format("Unknown type'{0}' used in child list.", typeName));
					}
				}
				return _typeDescriptor;
			}
		}

		public string Name { get; private set; }
		public string Type { get; private set; }
		public String MappingName { get; private set; }

		void Read()
		{
			var attributes = Description.Attributes;
			Name = attributes["Name"].Value;
			// The default column uses the owner's name, not the list's: an owner named "Order"
			// gives "OrderId".
			MappingName = attributes["MappingName"] != null ? attributes["MappingName"].Value : Owner.Name + "Id";
			Type = attributes["Type"].Value;
		}
	}
}
