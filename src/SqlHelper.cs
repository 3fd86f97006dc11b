using System;

namespace Galdezo.NObject
{
	/// <summary>
	/// Quoting helpers for SQL text.
	/// </summary>
	internal static class SqlHelper
	{
		/// <summary>
		/// Quotes an identifier in double quotes, doubling the double quotes it holds.
		/// </summary>
		internal static string DoubleQuotes(string value)
		{
			return "\"" + value.Replace("\"", "\"\"") + "\"";
		}

		/// <summary>
		/// Quotes a string literal in single quotes, doubling the single quotes it holds.
		/// </summary>
		internal static string SingleQuotes(string value)
		{
			return "'" + value.Replace("'", "''") + "'";
		}

		/// <summary>
		/// Whether the string is null or empty.
		/// </summary>
		internal static bool IsNullOrEmpty(string value)
		{
			return value == null || value.Length == 0;
		}
	}
}
