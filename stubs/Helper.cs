// Stand-in for the host IDE's SDK: the property specs and values of a template.
using System;
using System.Collections.Generic;

namespace Artech.Helper
{
	public class PropertySpec
	{
		public PropertySpec(string name, Type type, string category, string description)
		{
			this.Name = name;
			this.Type = type;
		}

		public string Name { get; }
		public Type Type { get; }
	}

	/// <summary>
	/// The specs of a template's properties and their values by name; an unset value is null.
	/// </summary>
	public class PropertyTable
	{
		private Dictionary<string, object> m_Values = new Dictionary<string, object>();

		public List<PropertySpec> Properties { get; } = new List<PropertySpec>();

		public object this[string name]
		{
			get
			{
				object mValue;
				m_Values.TryGetValue(name, out mValue);
				return mValue;
			}
			set
			{
				m_Values[name] = value;
			}
		}
	}
}
