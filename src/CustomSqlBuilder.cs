using System;
using System.Globalization;

namespace Galdezo.NObject
{
	public partial class CustomSqlBuilder
	{
		/// <summary>Returns the value of the given DataField as a SQL literal, written by the field's DataType.</summary>
		/// <param name="dataField">The DataField whose value is written.</param>
		/// <returns>Null, a quoted string, date or guid, '1'/'0' for a boolean, 0x... for binary data, or a number in the invariant culture.</returns>
		public string ToSqlString(DataField dataField) {
			object value = dataField.Value;
			if (value == null || value is DBNull) {
				return "Null";
			}
			switch (dataField.GetFieldInfo().GetDataType()) {
				case DataType.Bool:
					return Convert.ToBoolean(value, CultureInfo.InvariantCulture) ? "'1'" : "'0'";
				case DataType.DateTime:
					DateTime date = Convert.ToDateTime(value, CultureInfo.InvariantCulture);
					return SqlHelper.SingleQuotes(date.ToString(date.Millisecond == 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
				case DataType.Guid:
				case DataType.String:
				case DataType.Text:
					return SqlHelper.SingleQuotes(Convert.ToString(value, CultureInfo.InvariantCulture));
				case DataType.Binary:
				case DataType.Blob:
					return "0x" + BitConverter.ToString((byte[]) value).Replace("-", "");
				default:
					return Convert.ToString(value, CultureInfo.InvariantCulture);
			}
		}
	}
}
