using System;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common;

namespace PuntoExe.Patterns.PXWorkWith.Helpers
{
	/// <summary>
	/// Reads the values of an instance's nodes.
	/// </summary>
	public static class Global
	{
		/// <summary>
		/// Text of the node that xpath selects under node, else "".
		/// </summary>
		internal static string NodeText(XmlNode node, string xpath)
		{
			XmlNode mNode = node.SelectSingleNode(xpath);
			return ((mNode!=null)?mNode.InnerText:"");
		}

		public static string AttributeValue(XmlNode node, string name)
		{
			return Global.NodeText(node, "@" + name);
		}

		public static string NodeName(XmlNode node)
		{
			return Global.AttributeValue(node, "name");
		}

		public static string NodeDescription(XmlNode node)
		{
			return Global.AttributeValue(node, "description");
		}

		/// <summary>
		/// A variable's own type, else the model's type of the attribute the node names.
		/// </summary>
		public static eDBType NodeDataType(XmlNode node, KBModel model)
		{
			string mType = Global.AttributeValue(node, "type");
			if (mType!="")
			{
				return Enum.Parse<eDBType>(mType);
			}
			return model.AttributeTypes[Global.NodeName(node)];
		}
	}
}
