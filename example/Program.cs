using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common;
using Artech.Helper;
using Artech.Packages.Patterns.Objects;
using Artech.TemplateEngine;

namespace Example
{
	/// <summary>
	/// Does the host's part: builds the model, instance and element from a knowledge base file,
	/// gets a template by name, fills its properties and renders it to standard output.
	/// Usage: Example &lt;template name&gt; &lt;kb file&gt; &lt;element path&gt;
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			Template mTemplate = TemplatesClassesFactory.GetTemplateInstance(args[0]);
			if (mTemplate == null)
			{
				Console.Error.WriteLine("Unknown template: " + args[0]);
				return 1;
			}
			XmlDocument mKnowledgeBase = new XmlDocument();
			mKnowledgeBase.Load(args[1]);
			Program.Render(mTemplate, mKnowledgeBase, args[2], Console.Out);
			return 0;
		}

		/// <summary>
		/// Renders template for the element at elementPath of the knowledge base's instance.
		/// </summary>
		public static void Render(Template template, XmlDocument knowledgeBase, string elementPath, TextWriter output)
		{
			Dictionary<string, eDBType> mAttributeTypes = new Dictionary<string, eDBType>();
			foreach (XmlNode mNode in knowledgeBase.SelectNodes("/*/attributes/attribute"))
			{
				mAttributeTypes[mNode.Attributes["name"].Value] = Enum.Parse<eDBType>(mNode.Attributes["type"].Value);
			}
			KBModel mModel = new KBModel(mAttributeTypes, Program.Document(knowledgeBase.SelectSingleNode("/*/settings")));
			XmlDocument mInstanceDocument = Program.Document(knowledgeBase.SelectSingleNode("/*/instance"));
			PatternInstance mInstance = new PatternInstance(mInstanceDocument.DocumentElement.GetAttribute("name"), mModel, new PatternInstancePart(mInstanceDocument));
			PatternInstanceElement mElement = new PatternInstanceElement(elementPath);

			PropertyTable mProperties = ((ITemplateInterface)template).PropertiesObject;
			foreach (PropertySpec mSpec in mProperties.Properties)
			{
				if (mSpec.Type == typeof(PatternInstance))
				{
					mProperties[mSpec.Name] = mInstance;
				}
				else if (mSpec.Type == typeof(PatternInstanceElement))
				{
					mProperties[mSpec.Name] = mElement;
				}
			}
			bool mNewLinePending = false;
			template.Render(output, ref mNewLinePending);
		}

		/// <summary>
		/// A document of its own holding node.
		/// </summary>
		private static XmlDocument Document(XmlNode node)
		{
			XmlDocument mDocument = new XmlDocument();
			mDocument.AppendChild(mDocument.ImportNode(node, true));
			return mDocument;
		}
	}
}
