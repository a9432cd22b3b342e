using System;
using Artech.TemplateEngine;

namespace PuntoExe.Patterns.PXWorkWith.Helpers
{
	public static class GeneXusInterface
	{
		/// <summary>
		/// The running host's version: that of its SDK's assembly.
		/// </summary>
		public static Version GeneXusVersion()
		{
			return typeof(Template).Assembly.GetName().Version;
		}
	}
}
