using System.Xml;
using PuntoExe.Patterns.PXWorkWith.Helpers;

namespace PuntoExe.Patterns.PXWorkWith
{
	/// <summary>
	/// The code that the user wrote for an element, by section (Start, Refresh, Load, Subroutine).
	/// </summary>
	public class CodesData
	{
		private XmlNode m_LayoutNode;

		public CodesData(XmlNode layoutNode)
		{
			m_LayoutNode = layoutNode;
		}

		public string GetCodeData(string name)
		{
			return Global.NodeText(m_LayoutNode, "codes/" + name);
		}
	}
}
