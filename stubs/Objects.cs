// Stand-in for the host IDE's SDK: the knowledge base's objects and model.
using System.Collections.Generic;
using System.Xml;
using Artech.Genexus.Common;

namespace Artech.Architecture.Common.Objects
{
	public class KBObject
	{
	}

	public class KBObjectPart
	{
	}

	/// <summary>
	/// A knowledge base's model: its attribute types by name and its pattern settings document.
	/// </summary>
	public class KBModel
	{
		public KBModel(Dictionary<string, eDBType> attributeTypes, XmlDocument patternSettings)
		{
			this.AttributeTypes = attributeTypes;
			this.PatternSettings = patternSettings;
		}

		public Dictionary<string, eDBType> AttributeTypes { get; }
		public XmlDocument PatternSettings { get; }
	}
}
