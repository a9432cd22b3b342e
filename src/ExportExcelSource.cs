/*
 * Generates the source of a GeneXus procedure part that exports a pattern instance's grid, with
 * its order and filters, to an Excel file. RenderCode loads the instance, the element's XML node
 * and the model's global settings, and builds a DktExportExcelParameters from them. It then writes
 * the procedure as text: context loading, file setup, a title row, the user's Start, Refresh and
 * Load code, an optional For each loop, and the 'Excel Load' and 'CheckStatus' subroutines. Inputs
 * arrive through the property table behind Object, Part, Instance and Element. A ReferenceBlock
 * template is rendered near the top to add a header comment.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Xml;
using Artech.Architecture.Common.Collections;
using Artech.Architecture.Common.Descriptors;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Udm.Framework;
using Artech.Udm.Framework.References;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns.UIMethodSupport;

using PuntoExe.Patterns.PXWorkWith;
using PuntoExe.Patterns.PXWorkWith.Helpers;
using PuntoExe.Patterns.PXTools.Helper;
namespace Artech.TemplateEngine
{
	[Serializable()]
	public class ExportExcelSource : Template, ITemplateInterface, ITemplateInfoInterface, IMainTemplateInterface
	{
		/// <summary>
		/// The four descriptor fields are static, so setting DirectoryName, LanguageString,
		/// Description or TargetLanguage through any instance changes them for every
		/// ExportExcelSource.
		/// </summary>
		private static string myDirectoryName = "P:\\Patterns\\PuntoExe\\5.0\\for XTilo\\DktCompiler\\PXWorkWith\\";
		public static string myLanguageString = "C#";
		public static string myDescription = "";
		public static string myTargetLanguage = "GX";
		
		/// <summary>
		/// Rebuilt by CompileReferenceBlock on each RenderCode call and rendered into the head of
		/// the generated source.
		/// </summary>
		protected Artech.TemplateEngine.Template m_ReferenceBlock;
		/// <summary>
		/// Each instance starts with its own table holding the four specs from
		/// CreatePropertiesTable; the typed properties below read and write entries in it by key.
		/// </summary>
		protected Artech.Helper.PropertyTable m_Properties = CreatePropertiesTable();
		
		public ExportExcelSource()
		{
		}

		/// <summary>
		/// ReferenceBlock does not implement IMainTemplateInterface, so this is the template that
		/// produces the whole part.
		/// </summary>
		public virtual bool IsMainTemplate
		{
			get
			{
				return true;
			}
		}
		public virtual string DirectoryName
		{
			set
			{
				myDirectoryName = value;
			}
			get
			{
				return myDirectoryName;
			}
		}
		public virtual string LanguageString
		{
			set
			{
				myLanguageString = value;
			}
			get
			{
				return myLanguageString;
			}
		}
		public virtual string Description
		{
			set
			{
				myDescription = value;
			}
			get
			{
				return myDescription;
			}
		}
		public virtual string TargetLanguage
		{
			set
			{
				myTargetLanguage = value;
			}
			get
			{
				return myTargetLanguage;
			}
		}
		public virtual Artech.Helper.PropertyTable PropertiesObject
		{
			get
			{
				return m_Properties; 
			}
			set
			{
				m_Properties = value; 
			}
		}
		/// <summary>
		/// The getter casts the table entry, so the key string must match a spec name created in
		/// CreatePropertiesTable.
		/// </summary>
		[Description("")]
		public virtual Artech.Architecture.Common.Objects.KBObject Object
		{
			set
			{
				m_Properties["Object"] = value;
			}
			get
			{
				return (Artech.Architecture.Common.Objects.KBObject)m_Properties["Object"]; 
			}
		}
		[Description("")]
		public virtual Artech.Architecture.Common.Objects.KBObjectPart Part
		{
			set
			{
				m_Properties["Part"] = value;
			}
			get
			{
				return (Artech.Architecture.Common.Objects.KBObjectPart)m_Properties["Part"]; 
			}
		}
		[Description("")]
		public virtual PatternInstance Instance
		{
			set
			{
				m_Properties["Instance"] = value;
			}
			get
			{
				return (PatternInstance)m_Properties["Instance"]; 
			}
		}
		[Description("")]
		public virtual PatternInstanceElement Element
		{
			set
			{
				m_Properties["Element"] = value;
			}
			get
			{
				return (PatternInstanceElement)m_Properties["Element"]; 
			}
		}
		
		/// <summary>
		/// Replaces the table with a fresh one, dropping any Object, Part, Instance or Element
		/// assigned before.
		/// </summary>
		public virtual void CreateEmptyPropertiesTable()
		{
			m_Properties = CreatePropertiesTable();
		}
		
		private void CompileReferenceBlock()
		{
			m_ReferenceBlock = (new Artech.TemplateEngine.ReferenceBlock());
		}
		
		/// <summary>
		/// Writes the whole procedure part to writer in one pass. Instance and Element must be set
		/// first, because the first steps dereference both. The order of the written blocks
		/// matters: the title row, the data rows in 'Excel Load' and the CheckStatus calls use
		/// variables that earlier lines of the generated code assign.
		/// </summary>
		public virtual void RenderCode(System.IO.TextWriter writer)
		{
			// Obtener parametros.
			PXWorkWithInstance mPXWorkWithInstance = PXWorkWithInstance.Load(this.Instance);
			ModesElement mModesElement = mPXWorkWithInstance.GetElement<ModesElement>(this.Element);
			XmlDocument mPatternDocument = this.Instance.PatternPart.ToXmlDocument();
			
			// Element.InternalPath locates the modes node in the pattern XML, and its parent is
			// the element whose filter conditions are read below.
			XmlNode mModesNode = mPatternDocument.SelectSingleNode(this.Element.InternalPath);
			XmlNode mElementNode = mModesNode.ParentNode;
			
			// Global Params PX WorkWith
			PXWorkWithSettings mGlobalSettings = PXWorkWithSettings.Get(this.Instance.Model);
			// The static global configs are loaded here. This must come before
			// DktExportExcelParameters is built, before the StandardAction reads, and before
			// ReferenceBlock reads GlobalConfigGeneral.Config while rendering.
			GlobalWorkWithConfig.FromXml(mGlobalSettings.ToXmlDocument());
			GlobalConfigGeneral.FromXml(mGlobalSettings.ToXmlDocument());
			DktExportExcelParameters mDktExportExcelParameters = new DktExportExcelParameters(mPXWorkWithInstance, mModesElement, mModesNode);

			XmlNodeList mConditionsNodeList = mElementNode.SelectNodes("filter/conditions/condition");
			
			// Generar codigo
			bool mThereAreFilters;
			bool mMustWriteForEach;
		
			// Filters exist when the parameter list holds attributes or the element has
			// filter/conditions/condition nodes. A loop is needed for filters, an order, or direct
			// attribute children in the layout. For example, a layout with only variables and no
			// order or filters gets no For each.
			mThereAreFilters = mDktExportExcelParameters.ParameterList.IncludesAttributes() || mConditionsNodeList.Count>0;
			mMustWriteForEach = mThereAreFilters || mDktExportExcelParameters.HasOrder || 
				mDktExportExcelParameters.LayoutNode.SelectNodes("attributes/attribute").Count>0;

			// Leo valores para opciones de Procedimientos Estandar
			String mTemplate = GlobalWorkWithConfig.Config.StandardAction("Export", "Template");
			String mCellRow = GlobalWorkWithConfig.Config.StandardAction("Export", "StartRow");
			String mFirstColumn = GlobalWorkWithConfig.Config.StandardAction("Export", "StartColumn");
			
			// Empty settings default to 1. With no StartRow the titles go on row 1, and 'Excel
			// Load' writes the first data row on row 2, since it increments &CellRow before
			// writing.
			if (mCellRow=="") mCellRow = "1";
			if (mFirstColumn=="") mFirstColumn = "1";
			
			// Inbound Code - Code to load variables
			this.Write(writer, "<Part type=\"");
			this.Write(writer, PartType.Procedure);
			this.Write(writer, "\">\r\n");
			this.Write(writer, "<Source><![CDATA[");
			// A fresh ReferenceBlock is built for each render. It renders into the base template's
			// Response with the shared pending-newline flag, not through writer.
			CompileReferenceBlock();
			if (m_ReferenceBlock != null)
			{
				m_ReferenceBlock.SetProperty("IndentLevel", IndentLevel);
				m_ReferenceBlock.SetProperty("PatternInstance", Instance);
				m_ReferenceBlock.Render(Response, ref m_NewLinePending);
			}
			this.Write(writer, "// Exports the contents of a grid (using the selcted order and filters) to an Excel file.\r\n");
			// Each configured context variable gets a call to its load procedure. For example, a
			// node with LoadProcedure X and Name &Y yields "X.Call(&Y)".
			foreach (XmlNode mContextNode in GlobalWorkWithConfig.Config.ContextVariables())
			{
				this.Write(writer, mContextNode.SelectSingleNode("LoadProcedure").InnerText);
				this.Write(writer, ".Call(");
				this.Write(writer, mContextNode.SelectSingleNode("Name").InnerText);
				this.Write(writer, ")\r\n");
			}
			this.Write(writer, "\r\n");
			this.Write(writer, "// Set random value to Excel File.\r\n");
			this.Write(writer, "&Random = Random() * 10000\r\n");
			this.Write(writer, "\r\n");
			this.Write(writer, "// Load Config Preferences.\r\n");
			this.Write(writer, "call(PLoadConfig ,&Config )\r\n");
			this.Write(writer, "&PrivatePath  = &Config.Download.PrivatePath\r\n");
			this.Write(writer, "&PublicPath   = &Config.Download.PublicPath\r\n");
			this.Write(writer, "&InternalPath = &Config.Download.InternalPath\r\n");
			this.Write(writer, "\r\n");
			this.Write(writer, "// Set File Name.\r\n");
			// The file name is the object name plus a random suffix, e.g. 'WWCustomer-1234.xls',
			// after &PublicPath + &InternalPath. The open call then prefixes &PrivatePath to that
			// whole string.
			this.Write(writer, "&Filename = &PublicPath + &InternalPath + '");
			this.Write(writer, mDktExportExcelParameters.ObjectName);
			this.Write(writer, "-' + &Random.ToString().Trim() + '.xls'\r\n");
			this.Write(writer, "\r\n");
			// The UseAutomation line is emitted only when the platform's minor version is 0.
			if (GeneXusInterface.GeneXusVersion().Minor==0)
			{
				this.Write(writer, "// Inizialize Excel Properties.\r\n");
				this.Write(writer, "&ExcelDocument.UseAutomation = Boolean.False\r\n");
			}
			// A configured template is assigned before opening. Without one, the opened document
			// is cleared right after the status check.
			if (mTemplate!="")
			{
				this.Write(writer, "&ExcelDocument.Template = '");
				this.Write(writer, mTemplate);
				this.Write(writer, "'\r\n");
			}
			this.Write(writer, "\r\n");
			this.Write(writer, "// Open Excel Document.\r\n");
			this.Write(writer, "&ExcelDocument.Open(&PrivatePath + &Filename)\r\n");
			this.Write(writer, "\r\n");
			this.Write(writer, "// Chech Open Status.\r\n");
			this.Write(writer, "Do 'CheckStatus'\r\n");
			if (mTemplate=="") 
			{
				this.Write(writer, "\r\n");
				this.Write(writer, "// Clear Excel Document.\r\n");
				this.Write(writer, "&ExcelDocument.Clear()\r\n");
			}
			this.Write(writer, "\r\n");
			this.Write(writer, "// Initialize Row and Column Position.\r\n");
			this.Write(writer, "&CellRow = ");
			this.Write(writer, mCellRow);
			this.Write(writer, "\r\n");
			this.Write(writer, "&FirstColumn = ");
			this.Write(writer, mFirstColumn);
			this.Write(writer, "\r\n");
			this.Write(writer, "\r\n");
			this.Write(writer, "// Write titles\r\n");
			int mColumnIndex = 0;
			foreach (XmlNode mNode in mDktExportExcelParameters.LayoutNode.SelectNodes("attributes/*"))
			{
				if ((Global.AttributeValue(mNode, "excelVisible").ToLower()=="true") || 
				    ((Global.AttributeValue(mNode, "excelVisible").ToLower()=="<default>") && 
				     (Global.AttributeValue(mNode, "visible").ToLower()=="true") 
				     ))
				{
					this.Write(writer, "&ExcelDocument.Cells(&CellRow, &FirstColumn + ");
					this.Write(writer, mColumnIndex);
					this.Write(writer, ").Bold = Boolean.True\r\n");
					this.Write(writer, "&ExcelDocument.Cells(&CellRow, &FirstColumn + ");
					this.Write(writer, mColumnIndex);
					this.Write(writer, ").Text = '");
					this.Write(writer, Global.NodeDescription(mNode));
					this.Write(writer, "'\r\n");
					mColumnIndex++;
				}
			}
			this.Write(writer, mDktExportExcelParameters.TemplateHelper.GetObjectStandardEventStartCode(StandardEvent.Execution));
			this.Write(writer, "\r\n");
			this.Write(writer, "\r\n");
			this.Write(writer, "// Start Code\r\n");
			this.Write(writer, PuntoExe.Patterns.PXTools.Helper.TextFunctions.Indent(mDktExportExcelParameters.CodesData.GetCodeData("Start"), 1));
			this.Write(writer, "\r\n");
			this.Write(writer, mDktExportExcelParameters.TemplateHelper.GetObjectStandardEventEndCode(StandardEvent.Execution));
			this.Write(writer, "\r\n");
			// Inizialización de variables del Main
			bool mMustAssignIn = true;
			foreach (XmlNode mFilterVariableNode in mDktExportExcelParameters.FilterVariables)
			{
				string mName = "";
				// A leading '&' is dropped, so a filter variable named "&CustomerId" produces
				// "&CustomerId = &InCustomerId".
				if (Global.NodeName(mFilterVariableNode).StartsWith("&")) mName = Global.NodeName(mFilterVariableNode).Substring(1); else mName = Global.NodeName(mFilterVariableNode);
				if (mMustAssignIn)
				{
					this.Write(writer, "\r\n");
					this.Write(writer, "// Initialization variables with \"In\" parameters.\r\n");
					mMustAssignIn = false;
				}
				this.Write(writer, "&");
				this.Write(writer, mName);
				this.Write(writer, " ");
				this.Write(writer, "= ");
				this.Write(writer, "&In");
				this.Write(writer, mName);
				this.Write(writer, "\r\n");
			}
			this.Write(writer, mDktExportExcelParameters.TemplateHelper.GetObjectStandardEventStartCode(StandardEvent.Refresh));
			this.Write(writer, "\r\n");
			this.Write(writer, "\r\n");
			this.Write(writer, "// Refresh Code\r\n");
			this.Write(writer, PuntoExe.Patterns.PXTools.Helper.TextFunctions.Indent(mDktExportExcelParameters.CodesData.GetCodeData("Refresh"), 1));
			this.Write(writer, "\r\n");
			this.Write(writer, mDktExportExcelParameters.TemplateHelper.GetObjectStandardEventEndCode(StandardEvent.Refresh));
			this.Write(writer, "\r\n");
			this.Write(writer, mDktExportExcelParameters.TemplateHelper.GetObjectStandardEventStartCode(StandardEvent.Load));
			this.Write(writer, "\r\n");
			// Loop logic								
			string mExcelLoadCall = "// Load command simulation.\r\n" + 
				"Do 'Excel Load'\r\n";
			if (mMustWriteForEach)
			{
				this.Write(writer, "\r\n");
				this.Write(writer, "For each\r\n");
				// Order comes before the Where lines. The parameter-list condition comes first
				// when it is nonempty, then one Where line for each condition node, taken from its
				// "value" attribute.
				if (mThereAreFilters || mDktExportExcelParameters.HasOrder)
				{
					if (mDktExportExcelParameters.HasOrder)
					{
						this.Write(writer, PuntoExe.Patterns.PXTools.Helper.TextFunctions.Indent(mDktExportExcelParameters.OrderOptions.ForEachOrderExpression(), 1));
						this.Write(writer, "\r\n");
					}
					if (mThereAreFilters)
					{
						string mWhereExpression = mDktExportExcelParameters.ParameterList.WhereCondition();
						if (mWhereExpression!="")
						{
							this.Write(writer, "\t");
							this.Write(writer, "Where ");
							this.Write(writer, mWhereExpression);
							this.Write(writer, "\r\n");
						}
						foreach (XmlNode mNode in mConditionsNodeList)
						{							
								this.Write(writer, "\t");
								this.Write(writer, "Where ");
								this.Write(writer, mNode.Attributes["value"].Value);
								this.Write(writer, "\r\n");
							
						}
					}
				}
				// The template helper's where conditions go into every For each, whether or not
				// there are filters or an order.
				this.Write(writer, PuntoExe.Patterns.PXTools.Helper.TextFunctions.Indent(mDktExportExcelParameters.TemplateHelper.GetObjectWhereConditions(), 1));
				this.Write(writer, "\r\n");
				// Generate the Defined By attributes
				string mDefinedBy = "";
				foreach (XmlNode mNode in mDktExportExcelParameters.LayoutNode.SelectNodes("attributes//attribute"))
				{
					mDefinedBy = mDefinedBy + Global.NodeName(mNode) + " ";
				}
				if (mDefinedBy!=string.Empty)
				{
					this.Write(writer, "\t");
					this.Write(writer, "Defined By ");
					this.Write(writer, mDefinedBy);
					this.Write(writer, "\r\n");
				}
			}
			bool mMustEncapsulateCode = false;
			// The user's Load code goes through CommandCode.Parse with the 'Excel Load' call as
			// replacement text. Its boolean result decides whether the fallback call below is
			// skipped.
			string mOriginalLDCode = mDktExportExcelParameters.CodesData.GetCodeData("Load");
			if (mOriginalLDCode!=String.Empty) 
			{
				string mLDCode = "";
				mMustEncapsulateCode = CommandCode.Parse(mOriginalLDCode, "Load", "\r\n" + mExcelLoadCall + "\r\n", ref mLDCode);
				this.Write(writer, "\r\n\t");
				this.Write(writer, "// Generic Load Code\r\n");
				this.Write(writer, PuntoExe.Patterns.PXTools.Helper.TextFunctions.Indent(mLDCode, 1));
				this.Write(writer, "\r\n");
			}
			// Only variables with a nonempty loadCode attribute add code, and it lands inside the
			// For each when one was opened.
			if (mDktExportExcelParameters.HasCustomVariables)
			{
				foreach (XmlNode mVariableNode in mDktExportExcelParameters.LayoutNode.SelectNodes("attributes//variable"))
				{
					if (Global.AttributeValue(mVariableNode, "loadCode")!=String.Empty) 
					{
						this.Write(writer, "\r\n    ");
						this.Write(writer, "// Load variable '");
						this.Write(writer, Global.NodeName(mVariableNode));
						this.Write(writer, "'\r\n");
						this.Write(writer, PuntoExe.Patterns.PXTools.Helper.TextFunctions.Indent(Global.AttributeValue(mVariableNode, "loadCode"), 1));
						this.Write(writer, "\r\n");
					}
				}
			}
			// The fallback call is written only inside a loop, and only when Parse returned false.
			// Without a loop it is not written at all.
			if (mMustWriteForEach && !mMustEncapsulateCode)
			{
				this.Write(writer, PuntoExe.Patterns.PXTools.Helper.TextFunctions.Indent(mExcelLoadCall, 1));
				this.Write(writer, "\r\n");
			}
			if (mMustWriteForEach)
			{
				this.Write(writer, "Endfor\r\n");
			}
			this.Write(writer, mDktExportExcelParameters.TemplateHelper.GetObjectStandardEventEndCode(StandardEvent.Load));
			this.Write(writer, "\r\n");
			this.Write(writer, "\r\n");
			this.Write(writer, "// Save Document.\r\n");
			this.Write(writer, "&ExcelDocument.Save()\r\n");
			this.Write(writer, "Do 'CheckStatus'\r\n");
			this.Write(writer, "&ExcelDocument.Close()\r\n");
			this.Write(writer, "\r\n");
			this.Write(writer, "// Subroutine thas simulate Load command.\r\n");
			this.Write(writer, "Sub 'Excel Load'\r\n");
			this.Write(writer, "\t// Write cell values\r\n");
			this.Write(writer, "\t&CellRow += 1\r\n");
			mColumnIndex = 0;
			foreach (XmlNode mNode in mDktExportExcelParameters.LayoutNode.SelectNodes("attributes/*"))
			{
				if ((Global.AttributeValue(mNode, "excelVisible").ToLower()=="true") || 
				    ((Global.AttributeValue(mNode, "excelVisible").ToLower()=="<default>") && 
				     (Global.AttributeValue(mNode, "visible").ToLower()=="true") 
				     ))
				{
					// Character types map to Text, numeric to Number, and date and datetime to
					// Date. Any other type is written as Text with ".ToString()" appended, e.g. a
					// boolean attribute Active gives ".Text = Active.ToString()".
					eDBType mDT = Global.NodeDataType(mNode, this.Instance.Model);
					string mValue = Global.NodeName(mNode);
					string mType = "Text";
					if (mDT==eDBType.CHARACTER || mDT==eDBType.LONGVARCHAR || mDT==eDBType.VARCHAR)
						mType = "Text"; 
					else if (mDT==eDBType.NUMERIC) mType = "Number"; 
					else if (mDT==eDBType.DATE || mDT==eDBType.DATETIME) mType = "Date"; else mValue = mValue + ".ToString()";
					this.Write(writer, "\t");
					this.Write(writer, "&ExcelDocument.Cells(&CellRow, &FirstColumn + ");
					this.Write(writer, mColumnIndex);
					this.Write(writer, ").");
 					this.Write(writer, mType);
 					this.Write(writer, " ");
 					this.Write(writer, "= ");
					this.Write(writer, mValue);
					this.Write(writer, "\r\n");
					mColumnIndex++;
				}
			}
			this.Write(writer, "EndSub\r\n");
			this.Write(writer, "\r\n");
			this.Write(writer, "// Verify Excel Action Status.\r\n");
			// CheckStatus runs after open and after save. On a nonzero error code it empties
			// &Filename, copies the description to &ErrorMessage, closes the document and returns.
			this.Write(writer, "Sub 'CheckStatus'\r\n");
			this.Write(writer, "    If (&ExcelDocument.ErrCode <> 0)\r\n");
 			this.Write(writer, "        &Filename = \"\"\r\n");
 			this.Write(writer, "        &ErrorMessage = &ExcelDocument.ErrDescription\r\n");
 			this.Write(writer, "        &ExcelDocument.Close()\r\n");
 			this.Write(writer, "        Return\r\n");
 			this.Write(writer, "    Endif\r\n");
			this.Write(writer, "Endsub\r\n");
			this.Write(writer, "\r\n");
			this.Write(writer, "// Subroutines Code\r\n");
			// User subroutine code is appended last, inside the CDATA section that closes just
			// after it.
			this.Write(writer, PuntoExe.Patterns.PXTools.Helper.TextFunctions.Indent(mDktExportExcelParameters.CodesData.GetCodeData("Subroutine"), 1));
			this.Write(writer, "\r\n");
			this.Write(writer, "]]>\r\n");
			this.Write(writer, "\t</Source>\r\n");
			this.Write(writer, "</Part>\r\n");
			this.Write(writer, "\r\n");
			this.Write(writer, "\r\n");
		}

		public virtual void DisposeDomain()
		{
		}
		/// <summary>
		/// Builds the four specs, Object, Part, Instance and Element, whose names are the keys the
		/// typed properties use.
		/// </summary>
		private static Artech.Helper.PropertyTable CreatePropertiesTable()
		{
			Artech.Helper.PropertyTable propertyTable = new Artech.Helper.PropertyTable();
			Artech.Helper.PropertySpec propertySpec = new Artech.Helper.PropertySpec("Object", typeof(Artech.Architecture.Common.Objects.KBObject), "", "");
			
			propertyTable.Properties.Add(propertySpec);
			propertySpec = new Artech.Helper.PropertySpec("Part", typeof(Artech.Architecture.Common.Objects.KBObjectPart), "", "");
			
			propertyTable.Properties.Add(propertySpec);
			propertySpec = new Artech.Helper.PropertySpec("Instance", typeof(PatternInstance), "", "");
			
			propertyTable.Properties.Add(propertySpec);
			propertySpec = new Artech.Helper.PropertySpec("Element", typeof(PatternInstanceElement), "", "");
			
			propertyTable.Properties.Add(propertySpec);
			return propertyTable;
		}
	}
}
