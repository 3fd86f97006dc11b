using System;
using System.Globalization;

namespace Galdezo.NObject
{
	/// <summary>
	/// The DataField class holds the value of one field of a DataObject, together with the value's state.
	/// </summary>
	public class DataField
	{
		private DataObject m_owner;
		private FieldInfoBase m_fieldInfo;
		private FieldStateData m_stateData;
		private bool m_isValueEnabled;

		internal DataField(DataObject owner, FieldInfoBase fieldInfo)
		{
			m_owner = owner;
			m_fieldInfo = fieldInfo;
			m_stateData = new FieldStateData(this);
		}

		internal FieldInfoBase GetFieldInfo()
		{
			return m_fieldInfo;
		}

		internal FieldStateData GetStateData()
		{
			return m_stateData;
		}

		/// <summary>
		/// Returns the value of the current state. A lazy-load field of an object read from the database
		/// is fetched on first use.
		/// </summary>
		internal object GetValue()
		{
			if(IsLazyLoad && !IsValueEnabled() && m_owner.GetObjectManager() != null && !m_owner.IsNew)
			{
				ObjectReaderBase reader = m_owner.GetObjectManager().GetDataProvider().GetObjectReader(m_owner, true, m_fieldInfo);
				try
				{
					reader.ReadNext(m_owner, m_fieldInfo);
				}
				finally
				{
					reader.Close();
				}
			}
			return FieldStateManager.getValue(m_stateData);
		}

		/// <summary>
		/// Assigns a value (converted to the field's data type); the field and its object become modified.
		/// </summary>
		internal void SetValue(object value)
		{
			FieldStateManager.setValue(m_stateData, ConvertValue(value));
			m_isValueEnabled = true;
		}

		/// <summary>
		/// Whether the value is null.
		/// </summary>
		internal bool IsNull()
		{
			return GetValue() == null;
		}

		/// <summary>
		/// Whether the field has a value: assigned, or read from the store (a lazy-load field not yet fetched has none).
		/// </summary>
		internal bool IsValueEnabled()
		{
			return m_isValueEnabled && m_stateData.CurrentState != FieldState.New;
		}

		/// <summary>
		/// Whether the value is a real value rather than a filter marker (FilterOperator).
		/// </summary>
		internal bool canManipulate()
		{
			return !(FieldStateManager.getValue(m_stateData) is FilterOperator);
		}

		/// <summary>
		/// Stores a value read from the store as the field's committed value (DBNull becomes null).
		/// A field with unsaved or uncommitted edits keeps them.
		/// </summary>
		internal void LoadValue(object value)
		{
			object loadValue = ConvertValue(value);
			m_stateData[FieldStateManager.ValueIndex(FieldState.Commited)] = loadValue;
			FieldStateManager.Load(m_stateData);
			if(m_stateData.CurrentState == FieldState.Commited)
			{
				m_isValueEnabled = loadValue != null;
			}
		}

		/// <summary>
		/// Accepts the loaded value: pending edits are dropped and the field becomes committed.
		/// </summary>
		internal void AcceptValue()
		{
			m_stateData[FieldStateManager.ValueIndex(FieldState.Uncommited)] = null;
			m_stateData[FieldStateManager.ValueIndex(FieldState.Modified)] = null;
			m_stateData.CommitedState = FieldState.Commited;
			m_stateData.PendingState = m_stateData.CommitedState;
			m_stateData.CurrentState = m_stateData.PendingState;
			m_isValueEnabled = true;
		}

		/// <summary>
		/// Converts a value to the CLR type of the field's data type. Null, DBNull and values that are not
		/// IConvertible (byte arrays, Guids, arrays, data objects, filter markers) are kept as they are.
		/// </summary>
		private object ConvertValue(object value)
		{
			if(value == null || value is DBNull)
			{
				return null;
			}
			if(m_fieldInfo.GetDataType() == DataType.Guid && value is string)
			{
				return new Guid((string)value);
			}
			if(!(value is IConvertible))
			{
				return value;
			}
			switch(m_fieldInfo.GetDataType())
			{
				case DataType.Int16:
					return Convert.ToInt16(value, CultureInfo.InvariantCulture);
				case DataType.Int32:
					return Convert.ToInt32(value, CultureInfo.InvariantCulture);
				case DataType.Int64:
					return Convert.ToInt64(value, CultureInfo.InvariantCulture);
				case DataType.Float:
					return Convert.ToSingle(value, CultureInfo.InvariantCulture);
				case DataType.Double:
					return Convert.ToDouble(value, CultureInfo.InvariantCulture);
				case DataType.Decimal:
					return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
				case DataType.Bool:
					return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
				case DataType.DateTime:
					return Convert.ToDateTime(value, CultureInfo.InvariantCulture);
				case DataType.String:
				case DataType.Text:
					return Convert.ToString(value, CultureInfo.InvariantCulture);
				default:
					return value;
			}
		}

		/// <summary>
		/// The DataObject this field belongs to.
		/// </summary>
		internal DataObject DataObject
		{
			get
			{
				return m_owner;
			}
		}

		/// <summary>
		/// Gets or sets the value of this field. An assigned value is converted to the field's data type.
		/// </summary>
		public object Value
		{
			get
			{
				return GetValue();
			}
			set
			{
				SetValue(value);
			}
		}

		/// <summary>
		/// Whether the value has been modified and not yet saved.
		/// </summary>
		internal bool HasModified
		{
			get
			{
				return m_stateData.CurrentState == FieldState.Modified;
			}
		}

		/// <summary>
		/// Whether the field is loaded on demand.
		/// </summary>
		internal bool IsLazyLoad
		{
			get
			{
				return m_fieldInfo.GetIsLazyLoad();
			}
		}

		/// <summary>
		/// The value as culture-invariant text (Base64 for binary data, "" for null), as the XML file stores it.
		/// </summary>
		internal string ValueString
		{
			get
			{
				object value = GetValue();
				if(value == null)
				{
					return string.Empty;
				}
				if(value is byte[])
				{
					return Convert.ToBase64String((byte[])value);
				}
				if(value is DateTime)
				{
					return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);
				}
				return Convert.ToString(value, CultureInfo.InvariantCulture);
			}
		}
	}
}
