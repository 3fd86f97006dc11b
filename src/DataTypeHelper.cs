using System;

namespace Galdezo.NObject
{
	/// <summary>
	/// Classifies the DataType values.
	/// </summary>
	internal static class DataTypeHelper
	{
		/// <summary>
		/// Whether values of the type can be compared in a WHERE clause (large text and blob columns cannot).
		/// </summary>
		internal static bool IsCompareable(DataType dataType)
		{
			return dataType != DataType.Text && dataType != DataType.Blob;
		}

		/// <summary>
		/// Whether the type holds binary data (byte arrays).
		/// </summary>
		internal static bool IsBinary(DataType dataType)
		{
			return dataType == DataType.Binary || dataType == DataType.Blob;
		}

		/// <summary>
		/// Whether values of the type are written as quoted strings (the string logical type).
		/// </summary>
		internal static bool IsString(DataType dataType)
		{
			return dataType == DataType.String || dataType == DataType.Text || dataType == DataType.Guid;
		}
	}
}
