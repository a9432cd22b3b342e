// Stand-in for the host IDE's SDK: part types and attribute data types.
using System;

namespace Artech.Genexus.Common
{
	public static class PartType
	{
		/// <summary>
		/// The stand-in's own identifier of a procedure part.
		/// </summary>
		public static readonly Guid Procedure = new Guid("5b1e0a2c-7d3f-4c8e-9a61-2f4b8d0c3e75");
	}

	public enum eDBType
	{
		CHARACTER,
		LONGVARCHAR,
		VARCHAR,
		NUMERIC,
		DATE,
		DATETIME,
		BOOLEAN
	}
}
