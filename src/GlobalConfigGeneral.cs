using System.Xml;
using PuntoExe.Patterns.PXWorkWith.Helpers;

namespace PuntoExe.Patterns.PXTools.Helper
{
	/// <summary>
	/// The general settings that were loaded last; before any load every setting reads "".
	/// </summary>
	public class GlobalConfigGeneral
	{
		private static GlobalConfigGeneral m_Config = new GlobalConfigGeneral(new XmlDocument());
		private XmlDocument m_Document;

		private GlobalConfigGeneral(XmlDocument document)
		{
			m_Document = document;
		}

		public static GlobalConfigGeneral Config
		{
			get
			{
				return m_Config;
			}
		}

		public static void FromXml(XmlDocument document)
		{
			m_Config = new GlobalConfigGeneral(document);
		}

		/// <summary>
		/// Text of the setting Template/name, else "".
		/// </summary>
		public string Template(string name)
		{
			return Global.NodeText(m_Document, "/*/Template/" + name);
		}
	}
}
