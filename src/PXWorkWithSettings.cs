/*
 * Wraps a model's pattern settings document: Get takes it from the model and ToXmlDocument returns
 * that same object, so changes to it reach the model.
 */
using System.Xml;
using Artech.Architecture.Common.Objects;

namespace PuntoExe.Patterns.PXWorkWith
{
	/// <summary>
	/// The pattern's settings that a model holds.
	/// </summary>
	public class PXWorkWithSettings
	{
		private XmlDocument m_Document;

		private PXWorkWithSettings(XmlDocument document)
		{
			m_Document = document;
		}

		public static PXWorkWithSettings Get(KBModel model)
		{
			return new PXWorkWithSettings(model.PatternSettings);
		}

		public XmlDocument ToXmlDocument()
		{
			return m_Document;
		}
	}
}
