using System.Collections.Generic;
using System.Xml;
using PuntoExe.Patterns.PXWorkWith.Helpers;

namespace PuntoExe.Patterns.PXWorkWith
{
	/// <summary>
	/// The orders of an element.
	/// </summary>
	public class OrderOptions
	{
		private XmlNodeList m_OrderNodes;

		public OrderOptions(XmlNodeList orderNodes)
		{
			m_OrderNodes = orderNodes;
		}

		/// <summary>
		/// An "Order" line for each order, with " When" and its condition where it has one.
		/// </summary>
		public string ForEachOrderExpression()
		{
			List<string> mLines = new List<string>();
			foreach (XmlNode mNode in m_OrderNodes)
			{
				string mLine = "Order " + Global.AttributeValue(mNode, "attributes");
				if (Global.AttributeValue(mNode, "when")!="")
				{
					mLine = mLine + " When " + Global.AttributeValue(mNode, "when");
				}
				mLines.Add(mLine);
			}
			return string.Join("\r\n", mLines);
		}
	}
}
