// Stand-in for the host IDE's SDK: a pattern instance, its document and its elements.
using System.Xml;
using Artech.Architecture.Common.Objects;

namespace Artech.Packages.Patterns.Objects
{
	public class PatternInstance
	{
		public PatternInstance(string name, KBModel model, PatternInstancePart patternPart)
		{
			this.Name = name;
			this.Model = model;
			this.PatternPart = patternPart;
		}

		public string Name { get; }
		public KBModel Model { get; }
		public PatternInstancePart PatternPart { get; }
	}

	public class PatternInstancePart
	{
		private XmlDocument m_Document;

		public PatternInstancePart(XmlDocument document)
		{
			m_Document = document;
		}

		/// <summary>
		/// The instance document.
		/// </summary>
		public XmlDocument ToXmlDocument()
		{
			return m_Document;
		}
	}

	/// <summary>
	/// An element of an instance; InternalPath is the XPath of its node in the instance document.
	/// </summary>
	public class PatternInstanceElement
	{
		public PatternInstanceElement(string internalPath)
		{
			this.InternalPath = internalPath;
		}

		public string InternalPath { get; }
	}
}
