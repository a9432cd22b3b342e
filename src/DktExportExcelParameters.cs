/*
 * Gathers what the export reads of one element. The parent of the given modes node is taken as the
 * layout node. The parameters, orders, code sections and modes helper are built from it once, and
 * the other properties query it on each read.
 */
using System.Xml;
using PuntoExe.Patterns.PXWorkWith.Helpers;

namespace PuntoExe.Patterns.PXWorkWith
{
	/// <summary>
	/// What the export template reads of an element: the element node is the parent of its modes
	/// node.
	/// </summary>
	public class DktExportExcelParameters
	{
		public DktExportExcelParameters(PXWorkWithInstance instance, ModesElement modes, XmlNode modesNode)
		{
			// All later lookups are relative to this parent, so modesNode must have one.
			this.LayoutNode = modesNode.ParentNode;
			this.ParameterList = new ParameterList(this.LayoutNode.SelectNodes("parameters/parameter"));
			this.OrderOptions = new OrderOptions(this.LayoutNode.SelectNodes("orders/order"));
			this.CodesData = new CodesData(this.LayoutNode);
			this.TemplateHelper = new TemplateHelper(modes);
		}

		public XmlNode LayoutNode { get; }
		public ParameterList ParameterList { get; }
		public OrderOptions OrderOptions { get; }
		public CodesData CodesData { get; }
		public TemplateHelper TemplateHelper { get; }

		public string ObjectName
		{
			get
			{
				return Global.NodeName(this.LayoutNode);
			}
		}

		public bool HasOrder
		{
			get
			{
				return this.LayoutNode.SelectSingleNode("orders/order")!=null;
			}
		}

		public XmlNodeList FilterVariables
		{
			get
			{
				return this.LayoutNode.SelectNodes("filter/variables/*");
			}
		}

		public bool HasCustomVariables
		{
			get
			{
				// The descendant axis finds a variable at any depth.
				return this.LayoutNode.SelectSingleNode("attributes//variable")!=null;
			}
		}
	}
}
