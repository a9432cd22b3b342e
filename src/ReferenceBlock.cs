/*
 * Writes an optional comment header into generated source, naming the pattern instance and the
 * time of generation. RenderCode does nothing unless the general configuration's
 * GenerateInstanceReference value is "true", compared case-insensitively. GlobalConfigGeneral must
 * therefore already be loaded, and ExportExcelSource loads it before rendering this block. The
 * instance comes from the property table under the key PatternInstance, and a null instance leaves
 * the name empty.
 */
using System;
using System.IO;
using System.ComponentModel;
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

using PuntoExe.Patterns.PXTools.Helper;
namespace Artech.TemplateEngine
{
	[Serializable()]
	public class ReferenceBlock : Template, ITemplateInterface, ITemplateInfoInterface
	{
		/// <summary>
		/// These are static, so a set through any instance changes the value for every
		/// ReferenceBlock.
		/// </summary>
		private static string myDirectoryName = "P:\\Patterns\\PuntoExe\\5.0\\for XTilo\\DktCompiler\\PXWorkWith\\";
		public static string myLanguageString = "C#";
		public static string myDescription = "Security Block for Objects";
		public static string myTargetLanguage = "GX";
		
		/// <summary>
		/// Holds a single PatternInstance spec, which ExportExcelSource fills through SetProperty
		/// before rendering.
		/// </summary>
		protected Artech.Helper.PropertyTable m_Properties = CreatePropertiesTable();
		
		public ReferenceBlock()
		{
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
		[Description("")]
		public virtual PatternInstance PatternInstance
		{
			set
			{
				m_Properties["PatternInstance"] = value;
			}
			get
			{
				return (PatternInstance)m_Properties["PatternInstance"]; 
			}
		}
		
		public virtual void CreateEmptyPropertiesTable()
		{
			m_Properties = CreatePropertiesTable();
		}
		
		public virtual void RenderCode(System.IO.TextWriter writer)
		{
			if (GlobalConfigGeneral.Config.Template("GenerateInstanceReference").ToLower()=="true")
			{
				// DateTime.Now.ToString uses the local clock and the current culture, so the
				// header text changes on every render and with the machine's culture settings.
				string mTime = System.DateTime.Now.ToString();
				string mPatternName = ((PatternInstance!=null)?PatternInstance.Name:"");
				// The header is written as a tab-indented block comment, so it does not change the
				// behaviour of the code around it.
				this.Write(writer, "\t");
				this.Write(writer, "/*\r\n");
 				this.Write(writer, "\t\tInstance....: ");
 				this.Write(writer, mPatternName);
 				this.Write(writer, "\r\n");
			 	this.Write(writer, "\t\t");
 				this.Write(writer, "Generated on: ");
				this.Write(writer, mTime);
				this.Write(writer, "\r\n");
				this.Write(writer, "\t\t");
				this.Write(writer, "Pattern.....: PX Work With\r\n");
				this.Write(writer, "\t\tBy..........: PXTools (Sample Pattern Vendor)\r\n");
				this.Write(writer, "\t\tReference...: www.patternvendor.example\r\n");
				this.Write(writer, "\t*/\r\n");
			}
		}

		public virtual void DisposeDomain()
		{
		}
		/// <summary>
		/// Registers the one PatternInstance key that the typed property reads and writes.
		/// </summary>
		private static Artech.Helper.PropertyTable CreatePropertiesTable()
		{
			Artech.Helper.PropertyTable propertyTable = new Artech.Helper.PropertyTable();
			Artech.Helper.PropertySpec propertySpec = new Artech.Helper.PropertySpec("PatternInstance", typeof(PatternInstance), "", "");
			
			propertyTable.Properties.Add(propertySpec);
			return propertyTable;
		}
	}
}
