using System;
using System.Data;
using System.Collections;

namespace Galdezo.NObject 
{
	/// <summary>
	/// A class to manage the objects:
	/// 1. create, update, and delete objects 
	/// 2. retrieve objects
	/// 3. get data set
	/// </summary>
	public class ObjectManager
	{
		/// <summary>
		/// Nesting depth of BeginTransaction calls. The provider transaction spans level 1 up to
		/// the matching return to 0. For example, Begin, Begin, Commit leaves level 1 with nothing
		/// committed yet.
		/// </summary>
		private int transactionLevel = 0;
		/// <summary>
		/// Keyed by the object itself, so this acts as a set: saving or removing the same object
		/// twice in one transaction records it once.
		/// </summary>
		private Hashtable modifiedObjectTable;
		private Hashtable modifiedObjectSetTable;

		private DataProviderBase dataProvider;

		/// <summary>
		/// Creates an object manager working through the specified data provider.
		/// </summary>
		public ObjectManager(DataProviderBase provider)
		{
			Init(provider);
		}

		private void Init(DataProviderBase provider)
		{
			this.dataProvider = provider;
			// The provider is linked back to this manager before the tracking tables exist.
			this.dataProvider.AttachObjectManager(this);
			this.modifiedObjectTable = new Hashtable();
			this.modifiedObjectSetTable = new Hashtable();
			OqlConfig.EnsureLoaded();
		}

		//transaction
		/// <summary>
		/// Start a transaction.
		/// Any changes of the data objects/sets will be remembered and 
		/// take effect only after Commit() is called.
		/// Transation level will be increased by one.
		/// </summary>
		public void BeginTransaction()
		{
			// The provider transaction is opened only by the outermost call; nested calls only
			// raise the level, so the work of all levels commits or rolls back as one unit.
			if (transactionLevel==0) 
			{
				GetDataProvider().BeginTransaction();
			}

			++transactionLevel;

		}

		/// <summary>
		/// Commit a transaction.
		/// Transaction level will be decreased by one.
		/// </summary>
		public void Commit()
		{
			// InTransaction asks the provider, not transactionLevel. A Commit without an open
			// provider transaction throws before the level is lowered.
			if (!InTransaction)
			{
				throw new Exception("Not in transaction");
			}

			--transactionLevel;

			// Only the outermost Commit reaches the provider and runs the after-commit callbacks.
			// An inner Commit only lowers the level.
			if (transactionLevel==0) 
			{
				GetDataProvider().Commit();
				PostTransactionCommit();
			}

		}

		/// <summary>
		/// Return whether there is a pending transaction.
		/// </summary>
		public bool InTransaction
		{
			get
			{
				return IsInTransaction();
			}

		}

		internal bool IsInTransaction()
		{
			// Transaction state comes from the provider, so it can differ from transactionLevel.
			return GetDataProvider().getInTransaction();
		}

		/// <summary>
		/// Rollback a transaction.
		/// Transaction level will be decreased by one.
		/// </summary>
		public void Rollback()
		{
			if (!InTransaction)
			{
				throw new Exception("Not in transaction");
			}

			--transactionLevel;

			// An inner Rollback only lowers the level and undoes nothing by itself. The provider
			// rollback waits for the outermost call.
			if (transactionLevel==0) 
			{
				GetDataProvider().Rollback();
				PostTransactionRollback();
			}

		}

		private void PostTransactionCommit()
		{
			foreach (DictionaryEntry entry in modifiedObjectTable) 
			{
				(entry.Value as IDataObject).GetDataObject().AfterCommit();
			}

			ObjectSet objectSet;
			// One timestamp is taken before the loop, so every set touched in the transaction gets
			// the same load time.
			DateTime now = DateTime.Now;
			foreach (DictionaryEntry entry in modifiedObjectSetTable) 
			{
				objectSet = (ObjectSet)(entry.Value);
				objectSet.SetLoadedAt(now);
				// Sets are stamped and pruned only after a successful commit. On rollback they are
				// just forgotten.
				objectSet.RemoveDeleted();
			}

			// Both tables are cleared so the next transaction starts with no tracked objects or
			// sets.
			modifiedObjectTable.Clear();
			modifiedObjectSetTable.Clear();
		}

		private void PostTransactionRollback()
		{
			// Only objects get a callback on rollback. Touched object sets are dropped without
			// being re-stamped or pruned.
			foreach (DictionaryEntry entry in modifiedObjectTable) 
			{
				(entry.Value as IDataObject).GetDataObject().AfterRollback();
			}

			modifiedObjectTable.Clear();
			modifiedObjectSetTable.Clear();
		}

		//object related
		/// <summary>
		/// Create a new data object of the specified table, bound to this manager.
		/// </summary>
		public IDataObject CreateTableObject(TableInfo tableInfo)
		{
			return tableInfo.CreateDataObject(this);
		}

		/// <summary>
		/// Delete the objects which match the specified filterObject.
		/// Any non-null fields in the filterObject will be used as the criteria.
		/// <code>
		/// The example below will delete all the users 
		/// whose age is 28 and first name is john .
		/// User u = new User();
		/// u.Age = 28;
		/// u.FirstName = "John" ;
		/// objMgr.DeleteMatch(u);
		/// </code>
		/// </summary>
		/// <param name="filterObject">
		/// A data object, whose any non-null fields (of value types only)
		/// will be used as the criteria.
		/// </param>
		public void DeleteMatch(IDataObject filterObject) 
		{
			GetDataProvider().DeleteMatch(filterObject);
		}

		public void DeleteMatch(FieldInfoBase fieldInfo, object value)
		{
			GetDataProvider().DeleteMatch(fieldInfo, value);
		}

		public void DeleteMatch(TableInfo tableInfo, QueryCondition queryCondition)
		{
			GetDataProvider().DeleteMatch(tableInfo, queryCondition);
		}

		/// <summary>
		/// Update the fields of all the objects which match 
		/// the specified filterObject.
		/// Any non-null fields in the filterObject will be used as the criteria.
		/// </summary>
		/// <param name="filterObject">
		/// A data object, whose any non-null fields (of value types only)
		/// will be used as the criteria.
		/// </param>
		/// <param name="valueObject">
		/// A data object, whose any non-null fields (of value types only)
		/// will be as the values to set.
		/// </param>
		public void UpdateMatch(IDataObject filterObject, IDataObject valueObject) 
		{
			GetDataProvider().UpdateMatch(filterObject, valueObject);
		}

		public void UpdateMatch(TableInfo tableInfo, QueryCondition queryCondition, IDataObject valueObject) 
		{
			GetDataProvider().UpdateMatch(tableInfo, queryCondition, valueObject);
		}

		/// <summary>
		/// Get the first object which matches the specified filter object.
		/// </summary>
		public IDataObject GetObject(IDataObject filterObject)
		{
			return GetDataProvider().GetObject(filterObject);
		}

		public IDataObject GetObject(FieldInfoBase fieldInfo, object value)
		{
			return GetDataProvider().GetObject(fieldInfo, value);
		}

		public IDataObject GetObject(TableInfo tableInfo)
		{
			return GetObject(tableInfo, string.Empty);
		}

		public IDataObject GetObject(TableInfo tableInfo, string selectQuery)
		{
			return GetDataProvider().GetObject(tableInfo, selectQuery);
		}

		public IDataObject GetObject(TableInfo tableInfo, SelectQuery selectQuery)
		{
			return GetDataProvider().GetObject(tableInfo, selectQuery);
		}

		public IDataObject GetObject(TableInfo tableInfo, QueryCondition queryCondition)
		{
			return GetDataProvider().GetObject(tableInfo, queryCondition);
		}


		/// <summary>
		/// Get the objects which match the specified filter object.
		/// </summary>
		public ObjectReaderBase GetObjectReader(IDataObject filterObject)
		{
			return GetDataProvider().GetObjectReader(filterObject, false, null);
		}

		public ObjectReaderBase GetObjectReader(TableInfo tableInfo)
		{
			return GetObjectReader(tableInfo, string.Empty);
		}

		/// <summary>
		/// Get the objects defined in the select query.
		/// </summary>
		public ObjectReaderBase GetObjectReader(TableInfo tableInfo, string selectQuery)
		{
			return GetDataProvider().GetObjectReader(tableInfo, selectQuery);
		}

		internal ObjectReaderBase CreateObjectReaderFromReader(TableInfo tableInfo, IDataReader dataReader)
		{
			// The false flag is passed with a reader the caller supplies.
			return GetDataProvider().GetObjectReader(tableInfo, dataReader, false);
		}

		/// <summary>
		/// Get the objects defined in the select query.
		/// </summary>
		public ObjectReaderBase GetObjectReader(TableInfo tableInfo, SelectQuery selectQuery)
		{
			return GetDataProvider().GetObjectReader(tableInfo, selectQuery);
		}

		public ObjectReaderBase GetObjectReader(TableInfo tableInfo, QueryCondition queryCondition)
		{
			return GetDataProvider().GetObjectReader(tableInfo, queryCondition);
		}

		/// <summary>
		/// Get the object set matching the specified filter object.
		/// </summary>
		public ObjectSet GetObjectSet(IDataObject filterObject)
		{
			return GetDataProvider().GetObjectSet(filterObject);
		}

		public ObjectSet GetObjectSet(FieldInfoBase fieldInfo, object value)
		{
			return GetDataProvider().GetObjectSet(fieldInfo, value);
		}

		public ObjectSet GetObjectSet(TableInfo tableInfo)
		{
			return GetObjectSet(tableInfo, string.Empty);
		}

		public ObjectSet GetObjectSet(TableInfo tableInfo, string selectQuery)
		{
			return GetDataProvider().GetObjectSet(tableInfo, selectQuery);
		}

		internal ObjectSet CreateObjectSetFromReader(TableInfo tableInfo, IDataReader dataReader)
		{
			// useAlias is false: columns are read from the reader without aliasing.
			return GetObjectSet(tableInfo, dataReader, false);
		}

		public ObjectSet GetObjectSet(TableInfo tableInfo, SelectQuery selectQuery)
		{
			return GetDataProvider().GetObjectSet(tableInfo, selectQuery);
		}

		public ObjectSet GetObjectSet(TableInfo tableInfo, QueryCondition queryCondition)
		{
			return GetDataProvider().GetObjectSet(tableInfo, queryCondition);
		}

		//datareader
		public IDataReader GetDataReader(IDataObject filterObject) 
		{
			return GetDataProvider().GetDataReader(filterObject);
		}

		public IDataReader GetDataReader(TableInfo tableInfo) 
		{
			return GetDataProvider().GetDataReader(tableInfo);
		}

		public IDataReader GetDataReader(string selectQuery) 
		{
			return GetDataProvider().GetDataReader(selectQuery);
		}

		public IDataReader GetDataReader(SelectQuery selectQuery) 
		{
			return GetDataProvider().GetDataReader(selectQuery);
		}

		public IDataReader GetDataReader(TableInfo tableInfo, QueryCondition queryCondition) 
		{
			return GetDataProvider().GetDataReader(tableInfo, queryCondition);
		}

		//dataset
		public DataSet GetDataSet(IDataObject filterObject) 
		{
			return GetDataProvider().GetDataSet(filterObject);
		}

		public DataSet GetDataSet(TableInfo tableInfo) 
		{
			return GetDataProvider().GetDataSet(tableInfo);
		}

		public DataSet GetDataSet(string selectQuery) 
		{
			return GetDataProvider().GetDataSet(selectQuery);
		}

		public DataSet GetDataSet(SelectQuery selectQuery) 
		{
			return GetDataProvider().GetDataSet(selectQuery);
		}

		public DataSet GetDataSet(TableInfo tableInfo, QueryCondition queryCondition) 
		{
			return GetDataProvider().GetDataSet(tableInfo, queryCondition);
		}

		//commands
		public void ExecuteCommand(DeleteQuery deleteQuery)
		{
			QueryParams queryParams = null;
			// OqlToSql produces both the SQL text and its parameters, and both go to
			// ExecuteNonQuery together.
			string sql = GetDataProvider().OqlToSql(deleteQuery, out queryParams);
			GetDataProvider().ExecuteNonQuery(sql, queryParams);
		}

		public void ExecuteCommand(InsertQuery insertQuery)
		{
			QueryParams queryParams = null;
			string sql = GetDataProvider().OqlToSql(insertQuery, out queryParams);
			GetDataProvider().ExecuteNonQuery(sql, queryParams);
		}

		public void ExecuteCommand(UpdateQuery updateQuery)
		{
			QueryParams queryParams = null;
			string sql = GetDataProvider().OqlToSql(updateQuery, out queryParams);
			GetDataProvider().ExecuteNonQuery(sql, queryParams);
		}

		public void ExecuteCommand(string sql)
		{
			// Raw SQL runs with no parameter collection.
			GetDataProvider().ExecuteNonQuery(sql, null);
		}

		internal void NotifyBeforeCommit(DataObject dataObject) 
		{
			GetDataProvider().DoBeforeObjectCommit(dataObject);
		}

		//internal methods
		//delete
		internal void RemoveObject(DataObject dataObject)
		{
			GetDataProvider().DeleteObject(dataObject);
			// Changes made outside a transaction are not tracked, so they never get AfterCommit or
			// AfterRollback callbacks.
			if (InTransaction)
			{
				modifiedObjectTable[dataObject] = dataObject;
			}
		}


		internal bool ExistsInDatabase(DataObject dataObject)
		{
			return CheckObjectExists(dataObject, null);
		}


		internal bool CheckObjectExists(DataObject dataObject, FieldInfoBase excludedField)
		{
			// An object without all identifier fields assigned counts as not existing, and no
			// query is run.
			if (!dataObject.IsIdentifierAllAssigned())
			{
				return false;
			}

			bool exist = false;

			// isGetSelf is true here. The excluded field is passed both to build the reader and to
			// the existence check.
			ObjectReaderBase objReader = GetObjectReader(dataObject, true, excludedField);
			try
			{
				exist = objReader.ExistObject(dataObject, excludedField);
			}
			finally
			{
				objReader.Close();
			}
			return exist;
		}


		//save
		internal void SaveObjectTracked(DataObject dataObject)
		{
			GetDataProvider().SaveObject(dataObject);
			// Outside a transaction the save is not tracked, so no after-commit callback follows.
			if (InTransaction)
			{
				modifiedObjectTable[dataObject] = dataObject;
			}
		}

		//get objectset
		internal bool SaveTableObjects(TableInfo toTable,
			ObjectSet fromSet)
		{
			return GetDataProvider().SaveTableObjects(toTable, fromSet);
		}

		private ObjectReaderBase GetObjectReader(IDataObject filterObject, bool isGetSelf, FieldInfoBase excludedField)
		{
			return GetDataProvider().GetObjectReader(filterObject, isGetSelf, excludedField);
		}

		private ObjectSet GetObjectSet(TableInfo tableInfo, IDataReader dataReader, bool useAlias)
		{
			return GetDataProvider().GetObjectSet(tableInfo, dataReader, useAlias);
		}

		/// <summary>
		/// Every operation goes through GetActiveProvider() at call time, not the stored provider
		/// directly, so calls follow whichever provider is active then.
		/// </summary>
		internal DataProviderBase GetDataProvider()
		{
			return dataProvider.GetActiveProvider();
		}

		internal int GetTransactionLevel()
		{
			return transactionLevel;
		}

		//data provider and transaction level, for user to get info
		public DataProviderBase DataProvider
		{
			get
			{
				return GetDataProvider();
			}
		}

		public int TransactionLevel
		{
			get
			{
				return GetTransactionLevel();
			}
		}


		internal void TouchObjectSet(ObjectSet set) 
		{
			// Outside a transaction the set is stamped at once. Inside one, stamping is deferred
			// to commit, and a rollback drops it.
			if (!InTransaction)
			{
				set.SetLoadedAt(DateTime.Now);
				return;
			}

			AddObjectSet(set);
		}

		internal void AddObjectSet(ObjectSet set) 
		{
			// Keyed by the set itself, so touching a set repeatedly within one transaction records
			// it once.
			modifiedObjectSetTable[set] = set;
		}

		public void ClearCache()
		{
			GetDataProvider().ClearLocalCache();
		}

		public void ClearCache(TableInfo tableInfo)
		{
			GetDataProvider().ClearLocalCacheFor(tableInfo);
		}

		/// <summary>
		/// Unlike ExecuteCommand, this returns the count that ExecuteNonQuery reports.
		/// </summary>
		internal int ExecuteSql(string sql) 
		{
			return GetDataProvider().ExecuteNonQuery(sql);
		}

		public string OqlToSqlString(OqlMeta oqlMeta)
		{
			QueryParams queryParams = null;
			// Only the SQL text is returned. The parameters that OqlToSql builds are discarded, so
			// the string alone may not run as is.
			return GetDataProvider().OqlToSql(oqlMeta, out queryParams);
		}
	}

}
