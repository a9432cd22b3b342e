using System;
using System.Xml;
using Artech.Packages.Patterns.Objects;

namespace PuntoExe.Patterns.PXWorkWith
{
	/// <summary>
	/// A pattern instance and its document.
	/// </summary>
	public class PXWorkWithInstance
	{
		private XmlDocument m_Document;

		private PXWorkWithInstance(PatternInstance instance)
		{
			m_Document = instance.PatternPart.ToXmlDocument();
		}

		public static PXWorkWithInstance Load(PatternInstance instance)
		{
			return new PXWorkWithInstance(instance);
		}

		/// <summary>
		/// A T over the node of the element in the instance document.
		/// </summary>
		public T GetElement<T>(PatternInstanceElement element)
		{
			return (T)Activator.CreateInstance(typeof(T), m_Document.SelectSingleNode(element.InternalPath));
		}
	}
}
