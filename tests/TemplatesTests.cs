/*
 * Renders the export template as the host does and checks its output. Each case builds a small
 * knowledge base with four typed attributes, optional settings and one Customers level, renders it
 * through Example.Program.Render at the level's modes node and looks for fragments in order.
 */
using System.IO;
using System.Xml;
using Artech.Genexus.Common;
using Artech.TemplateEngine;
using PuntoExe.Patterns.PXTools.Helper;
using PuntoExe.Patterns.PXWorkWith.Helpers;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Renders the templates as the host does, through the example's Render, on small instances.
	/// </summary>
	public class TemplatesTests
	{
		/// <summary>
		/// Turns on the header line "Instance....: Customers"; the settings test shows "false"
		/// turning it off.
		/// </summary>
		private const string Reference = "<Template><GenerateInstanceReference>TRUE</GenerateInstanceReference></Template>";
		/// <summary>
		/// An escaped &lt;default&gt; for an attribute value; as excelVisible it leaves visibility
		/// to the visible flag.
		/// </summary>
		private const string Default = "&lt;default&gt;";
		/// <summary>
		/// The types decide the cell property: NUMERIC as Number, DATE as Date, CHARACTER as Text,
		/// BOOLEAN as Text of ToString.
		/// </summary>
		private const string Attributes = "<attribute name=\"A\" type=\"NUMERIC\"/><attribute name=\"B\" type=\"CHARACTER\"/><attribute name=\"C\" type=\"DATE\"/><attribute name=\"D\" type=\"BOOLEAN\"/>";

		private static string Render(string level, string settings = "")
		{
			XmlDocument mKnowledgeBase = new XmlDocument();
			// The instance element becomes a document's root, so the path instance/level/modes
			// reaches the level's modes node.
			mKnowledgeBase.LoadXml("<kb><attributes>" + Attributes + "</attributes><settings>" + settings + "</settings><instance name=\"Customers\"><level name=\"Customers\">" + level + "</level></instance></kb>");
			StringWriter mOutput = new StringWriter();
			Example.Program.Render(TemplatesClassesFactory.GetTemplateInstance("ExportExcelSource"), mKnowledgeBase, "instance/level/modes", mOutput);
			return mOutput.ToString();
		}

		private static string Export(string level, string settings = "")
		{
			// An empty modes node comes first, so the element path always finds one.
			return Render("<modes/>" + level, settings);
		}

		private static string Column(string name, string visible, string excelVisible)
		{
			return "<attribute name=\"" + name + "\" description=\"T" + name + "\" visible=\"" + visible + "\" excelVisible=\"" + excelVisible + "\"/>";
		}

		private static void AssertInOrder(string text, params string[] parts)
		{
			// Each part is searched from just past the previous match, so parts must appear in
			// this order without overlapping.
			int mPosition = 0;
			foreach (string mPart in parts)
			{
				int mFound = text.IndexOf(mPart, mPosition);
				Assert.True(mFound >= 0, "Missing in order: " + mPart + "\n" + text);
				mPosition = mFound + mPart.Length;
			}
		}

		[Fact]
		public void FactoryGivesTemplatesByExactName()
		{
			Assert.IsType<ExportExcelSource>(TemplatesClassesFactory.GetTemplateInstance("ExportExcelSource"));
			Assert.IsType<ReferenceBlock>(TemplatesClassesFactory.GetTemplateInstance("ReferenceBlock"));
			Assert.Null(TemplatesClassesFactory.GetTemplateInstance("exportexcelsource"));
		}

		[Fact]
		public void ExportWritesTheWholeProcedure()
		{
			string mContext = "<ContextVariables><ContextVariable><Name>&amp;Ctx</Name><LoadProcedure>PLoad</LoadProcedure></ContextVariable></ContextVariables>";
			// The header needs Reference, the context variable is loaded by calling its
			// LoadProcedure, and the Subroutine code ends the source, indented one tab.
			string mOutput = Export("<attributes>" + Column("B", "true", Default) + "</attributes><codes><Subroutine>Sub 'Log'</Subroutine></codes>", Reference + mContext);
			AssertInOrder(mOutput, "<Part type=\"" + PartType.Procedure + "\">\r\n<Source><![CDATA[", "Instance....: Customers", "PLoad.Call(&Ctx)\r\n",
				"'Customers-' + &Random", "&ExcelDocument.Clear()", "&ExcelDocument.Cells(&CellRow, &FirstColumn + 0).Text = 'TB'\r\n",
				"For each\r\n", "\tDefined By B \r\n", "\tDo 'Excel Load'\r\n", "Endfor\r\n", "&ExcelDocument.Save()\r\nDo 'CheckStatus'",
				"Sub 'Excel Load'\r\n", "\t&ExcelDocument.Cells(&CellRow, &FirstColumn + 0).Text = B\r\n", "Sub 'CheckStatus'\r\n", "\tSub 'Log'\r\n]]>");
		}

		[Fact]
		public void ColumnsShowByVisibilityWithTitlesAndCellsOnTheSameIndexes()
		{
			string mOutput = Export("<attributes>" + Column("A", "false", "true") + Column("B", "true", Default) + Column("C", "false", Default) + Column("D", "true", "false") + "</attributes>");
			// An explicit excelVisible beats visible, and <default> follows it. A (false, true)
			// and B (true, default) show, while C and D don't. A and B take indexes 0 and 1 in
			// both titles and cells.
			AssertInOrder(mOutput, "&FirstColumn + 0).Text = 'TA'", "&FirstColumn + 1).Text = 'TB'", "&FirstColumn + 0).Number = A", "&FirstColumn + 1).Text = B");
			Assert.DoesNotContain("TC", mOutput);
			Assert.DoesNotContain("TD", mOutput);
		}

		[Fact]
		public void CellsAreWrittenByDataType()
		{
			string mOutput = Export("<attributes>" + Column("A", "true", "true") + Column("B", "true", "true") + Column("C", "true", "true") + Column("D", "true", "true") + "<variable name=\"&amp;V\" type=\"DATE\" excelVisible=\"true\"/></attributes>");
			// &V has no attribute entry and is written by its own DATE type.
			AssertInOrder(mOutput, "Sub 'Excel Load'", ").Number = A\r\n", ").Text = B\r\n", ").Date = C\r\n", ").Text = D.ToString()\r\n", ").Date = &V\r\n");
		}

		[Fact]
		public void LoadCodeCallsExcelLoadOnceInsideTheLoop()
		{
			string mColumn = "<attributes>" + Column("A", "true", "true") + "</attributes>";
			// The load line becomes the Excel Load call inside the If, with no second call added.
			string mReplaced = Export(mColumn + "<codes><Load>If A > 0\n  load\nEndIf</Load></codes>");
			AssertInOrder(mReplaced, "For each", "\tIf A > 0\r\n", "\tDo 'Excel Load'\r\n", "\tEndIf\r\n", "Endfor");
			Assert.Equal(mReplaced.IndexOf("Do 'Excel Load'"), mReplaced.LastIndexOf("Do 'Excel Load'"));
			// Without a load line the call follows the user's code.
			string mDefault = Export(mColumn + "<codes><Load>&amp;B = 1</Load></codes>");
			AssertInOrder(mDefault, "For each", "\t&B = 1\r\n", "\tDo 'Excel Load'\r\n", "Endfor");
			// No attribute columns give neither loop nor call.
			string mNoLoop = Export("<codes><Load>&amp;B = 1</Load></codes>");
			Assert.DoesNotContain("For each", mNoLoop);
			Assert.DoesNotContain("Do 'Excel Load'", mNoLoop);
		}

		[Fact]
		public void ForEachTakesOrdersWhereLinesAndEvents()
		{
			string mOutput = Render("<modes><event name=\"Load\" start=\"// load starts\" end=\"// load ends\"/><condition value=\"A > 0\"/></modes>"
				+ "<parameters><parameter name=\"A\"/><parameter name=\"&amp;P\"/><parameter name=\"B\"/></parameters>"
				+ "<filter><variables><variable name=\"&amp;F\"/><variable name=\"G\"/></variables><conditions><condition value=\"C = &amp;F\"/></conditions></filter>"
				+ "<orders><order attributes=\"B\" when=\"&amp;O = 1\"/><order attributes=\"(A)\"/></orders>");
			// The where lines come from the attribute parameters (&P is left out), then the filter
			// conditions, then the modes conditions. The Load event's start and end code enclose
			// the loop.
			AssertInOrder(mOutput, "&F = &InF\r\n&G = &InG\r\n", "// load starts\r\n\r\nFor each\r\n\tOrder B When &O = 1\r\n\tOrder (A)\r\n",
				"\tWhere A = &A and B = &B\r\n\tWhere C = &F\r\n\tWhere A > 0\r\n", "Endfor\r\n// load ends\r\n");
		}

		[Fact]
		public void SettingsShapeTheFileSetUpAndTheHeader()
		{
			string mColumn = "<attributes>" + Column("A", "true", "true") + "</attributes>";
			// An empty start row and column fall back to 1, and without an Excel template the
			// document is cleared.
			string mEmpty = Export(mColumn, "<StandardActions><Export><StartRow/><StartColumn/></Export></StandardActions>");
			AssertInOrder(mEmpty, "&ExcelDocument.Clear()\r\n", "&CellRow = 1\r\n&FirstColumn = 1\r\n");
			Assert.DoesNotContain("Instance....", mEmpty);
			Assert.DoesNotContain(".Template =", mEmpty);
			string mSet = Export(mColumn, Reference + "<StandardActions><Export><Template>T.xls</Template><StartRow>3</StartRow><StartColumn>2</StartColumn></Export></StandardActions>");
			AssertInOrder(mSet, "Instance....: Customers\r\n", "&ExcelDocument.Template = 'T.xls'\r\n", "&CellRow = 3\r\n&FirstColumn = 2\r\n");
			Assert.DoesNotContain("Clear()", mSet);
			Assert.DoesNotContain("Instance....", Export(mColumn, "<Template><GenerateInstanceReference>false</GenerateInstanceReference></Template>"));
		}

		[Fact]
		public void ReferenceBlockWithoutInstanceNamesNone()
		{
			XmlDocument mSettings = new XmlDocument();
			mSettings.LoadXml("<settings>" + Reference + "</settings>");
			// Loads the shared GlobalConfigGeneral, which later reads anywhere in the process also
			// see.
			GlobalConfigGeneral.FromXml(mSettings);
			StringWriter mOutput = new StringWriter();
			bool mNewLinePending = false;
			TemplatesClassesFactory.GetTemplateInstance("ReferenceBlock").Render(mOutput, ref mNewLinePending);
			// With no instance the header still appears, two tabs in, with an empty name.
			Assert.Contains("\t\tInstance....: \r\n", mOutput.ToString());
		}

		[Fact]
		public void CommandCodeReplacesCommandLinesAndIndentSkipsEmptyLines()
		{
			string mResult = "";
			// "  LOAD " matches after trimming and ignoring case, and the mixed line endings come
			// back as \r\n.
			Assert.True(CommandCode.Parse("If X\r\n  LOAD \nEndIf", "Load", "R", ref mResult));
			Assert.Equal("If X\r\nR\r\nEndIf", mResult);
			// Only whole lines match, so "Loader" stays.
			Assert.False(CommandCode.Parse("Loader\nX", "Load", "R", ref mResult));
			Assert.Equal("Loader\r\nX", mResult);
			// The empty middle line gets no tabs.
			Assert.Equal("\t\ta\r\n\r\n\t\tb", TextFunctions.Indent("a\n\r\nb", 2));
		}
	}
}
