// Stand-in for the host IDE's SDK: the template engine's base class and interfaces, with the
// members that the templates and the example call.
using System;
using System.IO;

namespace Artech.TemplateEngine
{
	/// <summary>
	/// Base of every template: writes values and renders a template into a response.
	/// </summary>
	public class Template
	{
		protected TextWriter Response;
		protected bool m_NewLinePending;

		public int IndentLevel { get; set; }

		public void Write(TextWriter writer, object value)
		{
			writer.Write(value);
		}

		/// <summary>
		/// Sets the template's public property of that name.
		/// </summary>
		public void SetProperty(string name, object value)
		{
			this.GetType().GetProperty(name).SetValue(this, value);
		}

		/// <summary>
		/// Renders the template into response, carrying the pending new line flag in and out.
		/// </summary>
		public void Render(TextWriter response, ref bool newLinePending)
		{
			this.Response = response;
			this.m_NewLinePending = newLinePending;
			((ITemplateInterface)this).RenderCode(response);
			newLinePending = this.m_NewLinePending;
		}
	}

	public interface ITemplateInterface
	{
		Artech.Helper.PropertyTable PropertiesObject { get; }
		void RenderCode(TextWriter writer);
	}

	public interface ITemplateInfoInterface
	{
	}

	public interface IMainTemplateInterface
	{
	}
}
