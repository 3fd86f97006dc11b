/*
 * Defines the abstract base that each data provider extends: it keeps the object manager it is
 * attached to, forwards transaction calls to the connection from getConnection, and declares the
 * delete, update, save, read and data-set operations a provider must implement. Most concrete
 * overloads are thin adapters onto the abstract ones. A single field and value become a filter
 * object with only that field set. A SelectQuery or QueryCondition becomes SQL plus parameters
 * through OqlToSql and the provider's own SqlBuilder. The private helpers behind GetObject and
 * GetObjectSet close every reader they are handed, even when reading throws. The cache hooks
 * default to behaving as if there were no cache.
 */
using System;
using System.Data;

namespace Galdezo.NObject
{
	/// <summary>
	/// 数据提供对象的基类: DataProvider, LocalCache 和 XmlDataProvider 的共同接口.
	/// </summary>
	public abstract class DataProviderBase
	{
		/// <summary>
		/// Null until AttachObjectManager runs. CreateDataObject passes it to
		/// TableInfo.CreateDataObject, so objects created here are tied to this manager.
		/// </summary>
		private ObjectManager _objectManager;

		#region Object Manager
		// ***************************************

		/// <summary>
		/// 连接对象管理器
		/// </summary>
		/// <param name="objectManager">对象管理器</param>
		internal virtual void AttachObjectManager(ObjectManager objectManager)
		{
			_objectManager = objectManager;
		}

		/// <summary>
		/// 得到连接的对象管理器
		/// </summary>
		/// <returns>对象管理器</returns>
		internal ObjectManager GetObjectManager()
		{
			return _objectManager;
		}

		/// <summary>
		/// 创建一个属于连接的对象管理器的数据对象
		/// </summary>
		/// <param name="tableInfo">表的元数据</param>
		/// <returns>新的数据对象</returns>
		protected IDataObject CreateDataObject(TableInfo tableInfo)
		{
			return tableInfo.CreateDataObject(GetObjectManager());
		}

		/// <summary>
		/// 得到实际处理请求的数据提供对象
		/// </summary>
		internal virtual DataProviderBase GetActiveProvider()
		{
			// By default this provider handles its own requests; an override may return a
			// different provider.
			return this;
		}

		/// <summary>
		/// 得到链接对象
		/// </summary>
		/// <returns>链接对象</returns>
		protected internal abstract ConnectionProviderBase getConnection();

		/// <summary>
		/// 创建一个SqlBuilder对象
		/// </summary>
		/// <returns>一个SqlBuilder对象</returns>
		protected internal abstract SqlBuilder NewSqlBuilder();
		// ***************************************
		#endregion

		#region Transaction
		// ***************************************

		protected internal virtual void BeginTransaction()
		{
			// getConnection is called again for each transaction operation, so these calls act on
			// whatever connection it returns at that moment.
			getConnection().BeginTransaction();
		}

		protected internal virtual void Commit()
		{
			getConnection().Commit();
		}

		protected internal virtual void Rollback()
		{
			getConnection().Rollback();
		}

		protected internal virtual bool getInTransaction()
		{
			return getConnection().GetInTransaction();
		}

		/// <summary>
		/// 对象提交之前的通知
		/// </summary>
		/// <param name="dataObject">要提交的对象</param>
		protected internal virtual void DoBeforeObjectCommit(IDataObject dataObject)
		{
		}
		// ***************************************
		#endregion

		#region Delete / Update / Save
		// ***************************************

		protected internal abstract void DeleteMatch(IDataObject filterObject);

		/// <summary>
		/// The filter object has only the given field marked as having a value, so only that field
		/// constrains the match.
		/// </summary>
		internal void DeleteMatch(FieldInfoBase fieldInfo, object value)
		{
			DeleteMatch(GetFilterObject(fieldInfo, value));
		}

		protected internal abstract void DeleteMatch(TableInfo tableInfo, QueryCondition queryCondition);

		protected internal abstract void DeleteObject(IDataObject dataObject);

		protected internal abstract void UpdateMatch(IDataObject filterObject, IDataObject valueObject);

		protected internal abstract void UpdateMatch(TableInfo tableInfo, QueryCondition queryCondition, IDataObject valueObject);

		protected internal abstract void SaveObject(IDataObject dataObject);

		/// <summary>
		/// 把对象集中的对象作为新对象保存到指定的表中
		/// </summary>
		/// <param name="toTable">目标表</param>
		/// <param name="fromSet">来源对象集</param>
		/// <returns>是否全部保存成功</returns>
		internal bool SaveTableObjects(TableInfo toTable, ObjectSet fromSet)
		{
			// Starts true and is combined with each save result, so an empty source set reports
			// success.
			bool result = true;
			for(int i = 0; i < fromSet.Count; i++)
			{
				FieldSet fromFields = fromSet[i].GetDataObject().GetFieldValues();
				IDataObject toObject = CreateDataObject(toTable);
				FieldSet toFields = toObject.GetDataObject().GetFieldValues();
				for(int j = 0; j < toFields.Count; j++)
				{
					// Fields are paired by alias, case-insensitively, so a source alias "Name"
					// fills a target field aliased "NAME". A target field stays unset when no
					// source field has its alias, or when that source field has no value.
					DataField fromField = fromFields.FieldByAlias(toFields.GetIndex(j).GetFieldInfo().GetAlias());
					if(fromField != null && fromField.IsValueEnabled())
					{
						// Assigning through Value converts to the target field's data type, so an
						// Int32 5 stored into a String field becomes "5".
						toFields.GetIndex(j).Value = fromField.Value;
					}
				}
				// Save() is evaluated before the &&, so every remaining object is still saved
				// after a failure. With the operands swapped, short-circuiting would skip all
				// saves after the first false.
				result = toObject.Save() && result;
			}
			return result;
		}
		// ***************************************
		#endregion

		#region Query Objects
		// ***************************************

		protected internal virtual IDataObject GetObject(IDataObject filterObject)
		{
			// Passes false and a null field, unlike Refresh and lazy loading, which pass true.
			// Only the first matching object is returned; any further rows are discarded when the
			// reader closes.
			return ReadFirstObject(GetObjectReader(filterObject, false, null));
		}

		internal IDataObject GetObject(FieldInfoBase fieldInfo, object value)
		{
			return GetObject(GetFilterObject(fieldInfo, value));
		}

		protected internal virtual IDataObject GetObject(TableInfo tableInfo, string selectQuery, QueryParams queryParams = null)
		{
			return ReadFirstObject(GetObjectReader(tableInfo, selectQuery, queryParams));
		}

		internal IDataObject GetObject(TableInfo tableInfo, SelectQuery selectQuery)
		{
			QueryParams queryParams;
			// The parameters collected while building the SQL come back through the out argument
			// and travel with the string to the string-based overload.
			string sql = OqlToSql(selectQuery, out queryParams);
			return GetObject(tableInfo, sql, queryParams);
		}

		protected internal virtual IDataObject GetObject(TableInfo tableInfo, QueryCondition queryCondition)
		{
			QueryParams queryParams;
			// The condition is wrapped in a select over the whole table, then takes the same route
			// as an explicit SelectQuery.
			string sql = OqlToSql(OQL.SelectFrom(tableInfo).Where(queryCondition), out queryParams);
			return GetObject(tableInfo, sql, queryParams);
		}

		protected internal abstract ObjectReaderBase GetObjectReader(IDataObject filterObject, bool isGetSelf, FieldInfoBase getField);

		protected internal abstract ObjectReaderBase GetObjectReader(TableInfo tableInfo, string selectQuery, QueryParams queryParams = null);

		protected internal abstract ObjectReaderBase GetObjectReader(TableInfo tableInfo, IDataReader dataReader, bool useAlias);

		internal ObjectReaderBase GetObjectReader(TableInfo tableInfo, SelectQuery selectQuery)
		{
			QueryParams queryParams;
			string sql = OqlToSql(selectQuery, out queryParams);
			return GetObjectReader(tableInfo, sql, queryParams);
		}

		protected internal virtual ObjectReaderBase GetObjectReader(TableInfo tableInfo, QueryCondition queryCondition)
		{
			QueryParams queryParams;
			string sql = OqlToSql(OQL.SelectFrom(tableInfo).Where(queryCondition), out queryParams);
			return GetObjectReader(tableInfo, sql, queryParams);
		}

		protected internal virtual ObjectSet GetObjectSet(IDataObject filterObject)
		{
			return ReadObjectSet(filterObject.GetDataObject().GetTableInfo(), GetObjectReader(filterObject, false, null));
		}

		internal ObjectSet GetObjectSet(FieldInfoBase fieldInfo, object value)
		{
			return GetObjectSet(GetFilterObject(fieldInfo, value));
		}

		protected internal virtual ObjectSet GetObjectSet(TableInfo tableInfo, string selectQuery, QueryParams queryParams = null)
		{
			return ReadObjectSet(tableInfo, GetObjectReader(tableInfo, selectQuery, queryParams));
		}

		internal ObjectSet GetObjectSet(TableInfo tableInfo, IDataReader dataReader, bool useAlias)
		{
			return ReadObjectSet(tableInfo, GetObjectReader(tableInfo, dataReader, useAlias));
		}

		internal ObjectSet GetObjectSet(TableInfo tableInfo, SelectQuery selectQuery)
		{
			QueryParams queryParams;
			string sql = OqlToSql(selectQuery, out queryParams);
			return GetObjectSet(tableInfo, sql, queryParams);
		}

		protected internal virtual ObjectSet GetObjectSet(TableInfo tableInfo, QueryCondition queryCondition)
		{
			QueryParams queryParams;
			string sql = OqlToSql(OQL.SelectFrom(tableInfo).Where(queryCondition), out queryParams);
			return GetObjectSet(tableInfo, sql, queryParams);
		}

		/// <summary>
		/// 读取第一个对象并关闭阅读器
		/// </summary>
		private IDataObject ReadFirstObject(ObjectReaderBase objectReader)
		{
			try
			{
				// Read passes a null object to ReadNext, so Current is an object the reader itself
				// produced. Null is returned when there is no row.
				if(objectReader.Read())
				{
					return objectReader.Current;
				}
				return null;
			}
			finally
			{
				// Closing in finally releases the reader on an early return and when Read throws.
				objectReader.Close();
			}
		}

		/// <summary>
		/// 读取阅读器中的全部对象到一个新的对象集并关闭阅读器
		/// </summary>
		private ObjectSet ReadObjectSet(TableInfo tableInfo, ObjectReaderBase objectReader)
		{
			// The set is created before reading, so a reader with no rows yields an empty set
			// rather than null.
			ObjectSet objectSet = new ObjectSet(tableInfo);
			try
			{
				while(objectReader.Read())
				{
					objectSet.Add(objectReader.Current);
				}
			}
			finally
			{
				objectReader.Close();
			}
			return objectSet;
		}

		/// <summary>
		/// 创建只有一个字段有值的过滤对象
		/// </summary>
		private IDataObject GetFilterObject(FieldInfoBase fieldInfo, object value)
		{
			// A fresh object of the field's own table leaves every other field without a value
			// (IsValueEnabled is false), so those fields are ignored as filters.
			IDataObject dataObject = fieldInfo.GetOwner().NewDataObject();
			// The field's index is its position in the FieldSet, which is built in table field
			// order. SetValue converts the value, so "3" given for an Int32 field is stored as 3.
			dataObject.GetDataObject().GetFieldValues().GetIndex(fieldInfo.GetIndex()).SetValue(value);
			return dataObject;
		}
		// ***************************************
		#endregion

		#region DataReader / DataSet
		// ***************************************

		protected internal abstract IDataReader GetDataReader(IDataObject filterObject);

		protected internal abstract IDataReader GetDataReader(TableInfo tableInfo);

		protected internal abstract IDataReader GetDataReader(string selectQuery, QueryParams queryParams = null);

		internal IDataReader GetDataReader(SelectQuery selectQuery)
		{
			QueryParams queryParams;
			string sql = OqlToSql(selectQuery, out queryParams);
			return GetDataReader(sql, queryParams);
		}

		internal IDataReader GetDataReader(TableInfo tableInfo, QueryCondition queryCondition)
		{
			// Builds the select for the condition and reuses the SelectQuery overload, so the
			// parameters come from OqlToSql.
			return GetDataReader(OQL.SelectFrom(tableInfo).Where(queryCondition));
		}

		protected internal abstract DataSet GetDataSet(IDataObject filterObject);

		protected internal abstract DataSet GetDataSet(TableInfo tableInfo);

		protected internal abstract DataSet GetDataSet(string selectQuery, QueryParams queryParams = null);

		internal DataSet GetDataSet(SelectQuery selectQuery)
		{
			QueryParams queryParams;
			string sql = OqlToSql(selectQuery, out queryParams);
			return GetDataSet(sql, queryParams);
		}

		internal DataSet GetDataSet(TableInfo tableInfo, QueryCondition queryCondition)
		{
			return GetDataSet(OQL.SelectFrom(tableInfo).Where(queryCondition));
		}
		// ***************************************
		#endregion

		#region Commands
		// ***************************************

		/// <summary>
		/// 把OQL语句转化为本数据提供对象的Sql语句
		/// </summary>
		/// <param name="oqlMeta">OQL语句</param>
		/// <param name="queryParams">Sql语句的查询参数</param>
		/// <returns>Sql语句</returns>
		internal string OqlToSql(OqlMeta oqlMeta, out QueryParams queryParams)
		{
			// Each call gets a new builder, so the QueryParams read after BuildSql hold only this
			// statement's parameters.
			SqlBuilder sqlBuilder = NewSqlBuilder();
			string sql = oqlMeta.BuildSql(sqlBuilder);
			queryParams = sqlBuilder.QueryParams;
			return sql;
		}

		internal int ExecuteNonQuery(string sql, QueryParams queryParams = null)
		{
			return getConnection().ExecuteNonQuery(sql, queryParams);
		}

		protected IDataReader ExecuteReader(string sql, QueryParams queryParams)
		{
			return getConnection().ExecuteReader(sql, queryParams);
		}
		// ***************************************
		#endregion

		#region Cache
		// ***************************************

		/// <summary>
		/// 检查缓存中是否有比对象集更新的数据
		/// </summary>
		internal virtual bool HasNewerVersion(TableInfo tableInfo, ObjectSet objectSet)
		{
			// Without a cache there is never a newer version, so callers keep the object set they
			// already have.
			return false;
		}

		/// <summary>
		/// 清除缓存
		/// </summary>
		internal virtual void ClearCache()
		{
		}

		/// <summary>
		/// 清除本地缓存
		/// </summary>
		internal virtual void ClearLocalCache()
		{
			// By default, clearing the local cache is the same as clearing the whole cache, which
			// does nothing in this base class.
			ClearCache();
		}

		/// <summary>
		/// 清除一个表的本地缓存
		/// </summary>
		internal abstract void ClearLocalCacheFor(TableInfo tableInfo);
		// ***************************************
		#endregion
	}
}
