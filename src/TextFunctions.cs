using System;

namespace PuntoExe.Patterns.PXTools.Helper
{
	public static class TextFunctions
	{
		/// <summary>
		/// Puts level tabs in front of each non-empty line; lines are joined by "\r\n".
		/// </summary>
		public static string Indent(string text, int level)
		{
			string[] mLines = TextFunctions.Lines(text);
			for (int mIndex = 0; mIndex < mLines.Length; mIndex++)
			{
				if (mLines[mIndex]!="")
				{
					mLines[mIndex] = new string('\t', level) + mLines[mIndex];
				}
			}
			return String.Join("\r\n", mLines);
		}

		/// <summary>
		/// The lines of text, ended by "\r\n" or "\n".
		/// </summary>
		internal static string[] Lines(string text)
		{
			return text.Replace("\r\n", "\n").Split('\n');
		}
	}
}
