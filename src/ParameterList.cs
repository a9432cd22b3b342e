using System.Collections.Generic;
using System.Xml;
using PuntoExe.Patterns.PXWorkWith.Helpers;

namespace PuntoExe.Patterns.PXWorkWith
{
	/// <summary>
	/// The parameters of an element; a name without a leading "&amp;" is an attribute.
	/// </summary>
	public class ParameterList
	{
		private List<string> m_Attributes = new List<string>();

		public ParameterList(XmlNodeList parameterNodes)
		{
			foreach (XmlNode mNode in parameterNodes)
			{
				if (!Global.NodeName(mNode).StartsWith("&"))
				{
					m_Attributes.Add(Global.NodeName(mNode));
				}
			}
		}

		public bool IncludesAttributes()
		{
			return m_Attributes.Count>0;
		}

		/// <summary>
		/// "A = &amp;A" for each attribute A, joined by " and ".
		/// </summary>
		public string WhereCondition()
		{
			return string.Join(" and ", m_Attributes.ConvertAll(mName => mName + " = &" + mName));
		}
	}
}
