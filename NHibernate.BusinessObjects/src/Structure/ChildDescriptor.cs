/*
 * Describes one child reference from an XML element. The constructor reads the name, type, mapping
 * column and required flag at once. The TypeDescriptor it points to is looked up later, on first
 * access, in the dictionary passed to the base class. An unknown type name is printed with its
 * source file, then thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace NHibernate.BusinessObjects.Structure
{
	public class ChildDescriptor : ElementDescriptor
	{
		/// <summary>
		/// A failed TryGetValue leaves this null, so every later access looks the type up again and
		/// throws again.
		/// </summary>
		TypeDescriptor _typeDescriptor; // needed to remember which one is related.

		public ChildDescriptor(TypeDescriptor owner, Dictionary<string, TypeDescriptor> typeDescriptors, XmlElement description) : base(owner, typeDescriptors, description)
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
					if (!TypeDescriptors.TryGetValue(typeName, out _typeDescriptor))
					{
						// Only the last segment of the element's base URI is printed; a path
						// ending in Orders.xml prints "Orders.xml".
						string filename = Path.GetFileName(new Uri(Description.BaseURI).AbsolutePath);
						Console.WriteLine(String.Format("Error: Unknown type'{0}' used in child.", typeName));
						Console.WriteLine(String.Format("File: {0}", filename));
						throw new Exception(String.Format("Unknown type'{0}' used in child.", typeName));
					}
				}
				return _typeDescriptor;
			}
		}

		public string Name  { get; private set; }
        public String MappingName { get; private set; }
		public string Type  { get; private set; }
		public bool Required { get; private set; }

		void Read()
		{
			var attributes = Description.Attributes;
			// A missing Required attribute means true. Any value other than true or false makes
			// Boolean.Parse throw.
			Required = attributes["Required"] != null ? Boolean.Parse(attributes["Required"].Value) : true; // Defaults to True
			Name = attributes["Name"].Value;
			// Without MappingName, the column is this child's own name plus "Id"; Name "Customer"
			// gives "CustomerId".
			MappingName = attributes["MappingName"] != null ? attributes["MappingName"].Value : Name + "Id";
			Type = attributes["Type"].Value;
		}
	}
}
