using System.Xml;
using PuntoExe.Patterns.PXWorkWith.Helpers;

namespace PuntoExe.Patterns.PXWorkWith
{
	/// <summary>
	/// The work with settings that were loaded last; before any load every setting reads "".
	/// </summary>
	public class GlobalWorkWithConfig
	{
		private static GlobalWorkWithConfig m_Config = new GlobalWorkWithConfig(new XmlDocument());
		private XmlDocument m_Document;

		private GlobalWorkWithConfig(XmlDocument document)
		{
			m_Document = document;
		}

		public static GlobalWorkWithConfig Config
		{
			get
			{
				return m_Config;
			}
		}

		public static void FromXml(XmlDocument document)
		{
			m_Config = new GlobalWorkWithConfig(document);
		}

		/// <summary>
		/// Text of the setting StandardActions/action/name, else "".
		/// </summary>
		public string StandardAction(string action, string name)
		{
			return Global.NodeText(m_Document, "/*/StandardActions/" + action + "/" + name);
		}

		public XmlNodeList ContextVariables()
		{
			return m_Document.SelectNodes("/*/ContextVariables/ContextVariable");
		}
	}
}
