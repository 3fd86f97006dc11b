/*
 * Collects the DataField values that a SQL builder turns into parameters, then binds them to an
 * IDbCommand. Subclasses decide how parameter names look. AddField appends a field and returns the
 * placeholder for its 1-based position. BindParameters creates one input parameter per field in
 * the same order, so placeholders in the SQL match bound parameters by number.
 */
using System;
using System.Collections;
using System.Data;

namespace Galdezo.NObject
{
	/// <summary>
	/// 查询参数集
	/// </summary>
	public abstract class QueryParams
	{
		private ArrayList _fields;

		internal abstract string GetParameterName(int index);

		internal abstract string FormatParameterName(int index);

		internal QueryParams()
		{
			_fields = new ArrayList();
		}

		internal string AddField(DataField dataField)
		{
			_fields.Add(dataField);
			// The count is read after the add, so the first field gets placeholder 1, the second
			// gets 2, and so on.
			return FormatParameterName(GetFieldCount());
		}

		internal void BindParameters(IDbCommand command)
		{
			int count = GetFieldCount();
			for(int i = 0; i < count; i++)
			{
				DataField dataField = (DataField)_fields[i];
				IDbDataParameter parameter = command.CreateParameter();
				parameter.ParameterName = GetParameterName(i + 1);
				parameter.DbType = GetDbType(dataField);
				parameter.Direction = ParameterDirection.Input;
				// Null field values bind as DBNull.Value.
				parameter.Value = dataField.Value == null ? DBNull.Value : dataField.Value;
				command.Parameters.Add(parameter);
			}
		}

		internal void ClearFields()
		{
			_fields.Clear();
		}

		/// <summary>
		/// Binary and Blob share Binary, and String and Text share String. Any other type maps to
		/// Object.
		/// </summary>
		internal static DbType GetDbType(DataField dataField)
		{
			switch(dataField.GetFieldInfo().GetDataType())
			{
				case DataType.Binary:
				case DataType.Blob:
					return DbType.Binary;
				case DataType.Bool:
					return DbType.Boolean;
				case DataType.DateTime:
					return DbType.DateTime;
				case DataType.Decimal:
					return DbType.Decimal;
				case DataType.Double:
					return DbType.Double;
				case DataType.Float:
					return DbType.Single;
				case DataType.Guid:
					return DbType.Guid;
				case DataType.Int16:
					return DbType.Int16;
				case DataType.Int32:
					return DbType.Int32;
				case DataType.Int64:
					return DbType.Int64;
				case DataType.String:
				case DataType.Text:
					return DbType.String;
				default:
					return DbType.Object;
			}
		}

		internal int GetFieldCount()
		{
			return _fields.Count;
		}
	}
}
