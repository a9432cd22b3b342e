using System;
using PuntoExe.Patterns.PXTools.Helper;

namespace PuntoExe.Patterns.PXWorkWith.Helpers
{
	public static class CommandCode
	{
		/// <summary>
		/// Replaces each line of code whose trimmed text is command, in any case, by replacement,
		/// and gives the code after that in result. Returns whether any line was replaced.
		/// </summary>
		public static bool Parse(string code, string command, string replacement, ref string result)
		{
			bool mReplaced = false;
			string[] mLines = TextFunctions.Lines(code);
			for (int mIndex = 0; mIndex < mLines.Length; mIndex++)
			{
				if (String.Equals(mLines[mIndex].Trim(), command, StringComparison.OrdinalIgnoreCase))
				{
					mLines[mIndex] = replacement;
					mReplaced = true;
				}
			}
			result = String.Join("\r\n", mLines);
			return mReplaced;
		}
	}
}
