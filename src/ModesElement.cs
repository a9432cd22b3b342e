using System.Xml;

namespace PuntoExe.Patterns.PXWorkWith
{
	/// <summary>
	/// The modes node of an element.
	/// </summary>
	public class ModesElement
	{
		public ModesElement(XmlNode node)
		{
			this.Node = node;
		}

		public XmlNode Node { get; }
	}
}
