/*
 * Maps a template name to a new instance of the matching template class, using exact,
 * case-sensitive comparison and returning null for any other name.
 */
using System;

namespace Artech.TemplateEngine
{
	[Serializable()]
	public class TemplatesClassesFactory
	{
		private TemplatesClassesFactory()
		{
		}

		public static Artech.TemplateEngine.Template GetTemplateInstance(string templateName)
		{
			if (templateName == "ExportExcelSource")
			{
				return new Artech.TemplateEngine.ExportExcelSource();
			}
			if (templateName == "ReferenceBlock")
			{
				return new Artech.TemplateEngine.ReferenceBlock();
			}
			return null;
		
		}

	}
}
