using System.Collections.Generic;
using System.Xml;
using PuntoExe.Patterns.PXWorkWith.Helpers;

namespace PuntoExe.Patterns.PXWorkWith
{
	/// <summary>
	/// The code of the modes of an element: its standard events and its conditions.
	/// </summary>
	public class TemplateHelper
	{
		private XmlNode m_ModesNode;

		public TemplateHelper(ModesElement modes)
		{
			m_ModesNode = modes.Node;
		}

		public string GetObjectStandardEventStartCode(StandardEvent standardEvent)
		{
			return Global.NodeText(m_ModesNode, "event[@name='" + standardEvent + "']/@start");
		}

		public string GetObjectStandardEventEndCode(StandardEvent standardEvent)
		{
			return Global.NodeText(m_ModesNode, "event[@name='" + standardEvent + "']/@end");
		}

		/// <summary>
		/// A "Where" line for each condition.
		/// </summary>
		public string GetObjectWhereConditions()
		{
			List<string> mLines = new List<string>();
			foreach (XmlNode mNode in m_ModesNode.SelectNodes("condition"))
			{
				mLines.Add("Where " + Global.AttributeValue(mNode, "value"));
			}
			return string.Join("\r\n", mLines);
		}
	}
}
