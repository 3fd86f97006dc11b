using System;

namespace Galdezo.NObject
{
	/// <summary>
	/// The base class of the mapped data objects: one row of a table, with its field values and its state.
	/// A subclass passes its TableInfo to the constructor and may add typed properties over Fields.
	/// </summary>
	public class DataObject : IDataObject
	{
		private TableInfo m_tableInfo;
		private FieldSet m_fieldValues;
		private ObjectStateData m_stateData;
		private ObjectManager m_objectManager;

		/// <summary>
		/// Constructs a new, unbound data object of the specified table.
		/// </summary>
		/// <param name="tableInfo">The table the object is a row of.</param>
		public DataObject(TableInfo tableInfo)
		{
			// m_tableInfo must be set first, because FieldSet's constructor reads the table's
			// fields through this owner.
			m_tableInfo = tableInfo;
			m_stateData = new ObjectStateData(this);
			m_fieldValues = new FieldSet(this);
		}

		#region Table, fields and manager

		internal TableInfo GetTableInfo()
		{
			return m_tableInfo;
		}

		internal FieldSet GetFieldValues()
		{
			return m_fieldValues;
		}

		internal void SetObjectManager(ObjectManager objectManager)
		{
			m_objectManager = objectManager;
		}

		internal ObjectManager GetObjectManager()
		{
			return m_objectManager;
		}

		internal ObjectStateData GetStateData()
		{
			return m_stateData;
		}

		/// <summary>
		/// Returns the current field values.
		/// </summary>
		internal object GetCurrent()
		{
			return GetFieldValues();
		}

		/// <summary>
		/// Returns this object.
		/// </summary>
		public DataObject GetDataObject()
		{
			return this;
		}

		/// <summary>
		/// The field values of this object.
		/// </summary>
		public FieldSet Fields
		{
			get
			{
				return GetFieldValues();
			}
		}

		/// <summary>
		/// The table information (metadata) of this object.
		/// </summary>
		public TableInfo INFO
		{
			get
			{
				return GetTableInfo();
			}
		}

		#endregion

		#region State

		/// <summary>
		/// Whether the object has not been inserted into the store yet.
		/// </summary>
		public bool IsNew
		{
			get
			{
				// IsNew reads PendingState, while IsModified and IsDeleted read CurrentState.
				return m_stateData.PendingState == ObjectState.New;
			}
		}

		/// <summary>
		/// Whether the object has unsaved changes.
		/// </summary>
		public bool IsModified
		{
			get
			{
				return m_stateData.CurrentState == ObjectState.Modified;
			}
		}

		/// <summary>
		/// Whether the object has been deleted.
		/// </summary>
		public bool IsDeleted
		{
			get
			{
				return m_stateData.CurrentState == ObjectState.Deleted;
			}
		}

		internal void NotifyModified()
		{
			ObjectStateManager.Modify(m_stateData);
		}

		#endregion

		#region Lifecycle

		/// <summary>
		/// Saves the object (insert or update). Outside a transaction the change is committed at once.
		/// </summary>
		public bool Save()
		{
			// Inside a transaction the commit is left to AfterCommit. The object needs a manager
			// from SetObjectManager, or a successful save ends in NullReferenceException.
			bool saved = ObjectStateManager.Save(m_stateData);
			if(saved && !GetObjectManager().IsInTransaction())
			{
				ObjectStateManager.Commit(m_stateData);
			}
			return saved;
		}

		/// <summary>
		/// Deletes the object. Outside a transaction the change is committed at once.
		/// </summary>
		public bool Delete()
		{
			bool deleted = ObjectStateManager.Delete(m_stateData);
			if(deleted && !GetObjectManager().IsInTransaction())
			{
				ObjectStateManager.Commit(m_stateData);
			}
			return deleted;
		}

		/// <summary>
		/// Reads the object again from the store by its primary key.
		/// </summary>
		public bool Refresh()
		{
			ObjectReaderBase reader = GetObjectManager().GetDataProvider().GetObjectReader(this, true, null);
			try
			{
				// The reader is closed whether ReadNext returns or throws.
				return reader.ReadNext(this, null);
			}
			finally
			{
				reader.Close();
			}
		}

		/// <summary>
		/// Discards the unsaved changes of the object.
		/// </summary>
		public bool Reset()
		{
			return ObjectStateManager.Reset(m_stateData);
		}

		/// <summary>
		/// Marks the object as read from the store: it becomes committed.
		/// </summary>
		internal void AcceptChanges()
		{
			// Only when the state manager's Load returns false are the fields loaded here. All
			// three states are then set to Commited, in this order.
			if(!ObjectStateManager.Load(m_stateData))
			{
				InternalLoad();
				m_stateData.CommitedState = ObjectState.Commited;
				m_stateData.PendingState = m_stateData.CommitedState;
				m_stateData.CurrentState = m_stateData.PendingState;
			}
		}

		internal void AfterCommit()
		{
			ObjectStateManager.Commit(m_stateData);
		}

		internal void AfterRollback()
		{
			ObjectStateManager.Rollback(m_stateData);
		}

		#endregion

		#region State handler callbacks

		internal void InternalSave()
		{
			// The manager tracks the object first, then each DataField's state is saved. There is
			// one DataField per table field.
			GetObjectManager().SaveObjectTracked(this);
			for(int count = GetFieldValues().Count, index = 0; index < count; index++)
			{
				FieldStateManager.Save(GetFieldValues().GetIndex(index).GetStateData());
			}
		}

		internal void InternalCommit()
		{
			// The manager is notified before any field state is committed.
			GetObjectManager().NotifyBeforeCommit(this);
			for(int count = GetFieldValues().Count, index = 0; index < count; index++)
			{
				FieldStateManager.Commit(GetFieldValues().GetIndex(index).GetStateData());
			}
		}

		internal void InternalDelete()
		{
			GetObjectManager().RemoveObject(this);
		}

		internal void InternalLoad()
		{
			for(int count = GetFieldValues().Count, index = 0; index < count; index++)
			{
				FieldStateManager.Load(GetFieldValues().GetIndex(index).GetStateData());
			}
		}

		internal void InternalReset()
		{
			for(int count = GetFieldValues().Count, index = 0; index < count; index++)
			{
				FieldStateManager.Reset(GetFieldValues().GetIndex(index).GetStateData());
			}
		}

		internal void InternalRollback()
		{
			for(int count = GetFieldValues().Count, index = 0; index < count; index++)
			{
				FieldStateManager.Rollback(GetFieldValues().GetIndex(index).GetStateData());
			}
		}

		#endregion

		#region Matching and values

		/// <summary>
		/// Whether every primary-key field has a non-null value.
		/// </summary>
		internal bool IsIdentifierAllAssigned()
		{
			// An empty key set gives true. A key field counts as assigned only when it holds a
			// value that is not null. The key's ordinal is used as its position in the field set.
			FieldInfoSet primaryKeys = GetTableInfo().GetPrimaryKeys();
			for(int count = primaryKeys.Count, index = 0; index < count; index++)
			{
				DataField dataField = GetFieldValues().GetIndex(primaryKeys.GetIndex(index).GetIndex());
				if(!dataField.IsValueEnabled() || dataField.IsNull())
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Whether every field that has a value in the filter object has an equal value in this object.
		/// </summary>
		internal bool Match(IDataObject filterObject)
		{
			// Fields are paired by position, so the filter object must be of the same table.
			// Filter fields without a value are skipped, so a filter with no values matches every
			// object.
			FieldSet filterFields = filterObject.GetDataObject().GetFieldValues();
			for(int count = filterFields.Count, index = 0; index < count; index++)
			{
				DataField filterField = filterFields.GetIndex(index);
				object value = GetFieldValues().GetIndex(index).GetValue();
				// 数组表示"其中之一", 与 SqlBuilder.BuildWhereSql 的 IN ( ... ) 一致
				if(filterField.IsValueEnabled() && filterField.GetValue() is Array && !(filterField.GetValue() is byte[]))
				{
					// The row value is converted to the array's element type before the search.
					// For example, a filter of int[] {1, 2, 3} and a row value of 2L finds 2. A
					// null row value never matches, and a value that cannot be converted throws
					// instead of failing the match.
					if(value == null || Array.IndexOf((Array)filterField.GetValue(), Convert.ChangeType(value, ((Array)filterField.GetValue()).GetType().GetElementType())) < 0)
					{
						return false;
					}
				}
				else if(filterField.IsValueEnabled() && !object.Equals(filterField.GetValue(), value))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Copies the fields that have a value in the value object into this object.
		/// </summary>
		internal void SetValueObject(IDataObject valueObject)
		{
			// Fields are paired by position, so the value object must be of the same table. Fields
			// without a value there keep their current value here.
			FieldSet valueFields = valueObject.GetDataObject().GetFieldValues();
			for(int count = valueFields.Count, index = 0; index < count; index++)
			{
				DataField valueField = valueFields.GetIndex(index);
				if(valueField.IsValueEnabled())
				{
					GetFieldValues().GetIndex(index).SetValue(valueField.GetValue());
				}
			}
		}

		#endregion
	}
}
