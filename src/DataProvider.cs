/*
 * Turns data-object operations into SQL, runs them through the ConnectionProviderBase given at
 * construction, and returns the results as ObjectReader objects, data readers or data sets. Most
 * operations make a new SqlBuilder through the overridable NewSqlBuilder. The builder writes the
 * statement and records its parameters as it goes, and the text is then passed with that builder's
 * QueryParams to an execute call. Subclasses change the SQL dialect by overriding only
 * NewSqlBuilder. Condition-based delete and update instead build an OQL command and hand it to the
 * ObjectManager. A LocalCache wrapping this provider is created at construction, and
 * GetActiveProvider returns it in place of this provider when local caching is on.
 */
using System.Data;
using System.Runtime.Serialization;

namespace Galdezo.NObject
{
	/// <summary>
	/// 数据提供对象,用于实现Sql访问模式.
	/// </summary>
	public partial class DataProvider : DataProviderBase
	{
		private ConnectionProviderBase _connectionProvider;
		/// <summary>
		/// Created by the constructor with this provider as its argument, so the clearing methods
		/// call it without a null check.
		/// </summary>
		private LocalCache _localCache;
		/// <summary>
		/// Set through the private UseGlobalCache property by the constructor. Both public
		/// constructors pass false.
		/// </summary>
		private bool _useGlobalCache;
		private bool _useLocalCache;

		/// <param name="connectionProvider"></param>
		public DataProvider(ConnectionProviderBase connectionProvider):this(connectionProvider,true,false)
		{}

		/// <param name="connectionProvider"></param>
		/// <param name="useLocalCache"></param>
		public DataProvider(ConnectionProviderBase connectionProvider,bool useLocalCache):this(connectionProvider,useLocalCache,false)
		{}
		/// <summary>
		/// Leaves the connection provider null, with local caching on and global caching off.
		/// </summary>
		internal DataProvider():this(null,true,false)
		{}

		/// <summary>
		/// The public constructors default useLocalCache to true and useGlobalCache to false.
		/// </summary>
		internal DataProvider(ConnectionProviderBase connectionProvider, bool useLocalCache, bool useGlobalCache)
		{
			this._connectionProvider = connectionProvider;
			this.UseGlobalCache = useGlobalCache;
			this.UseLocalCache = useLocalCache;
			_localCache = new LocalCache(this);
		}

		#region Create SqlBuilder
		// ***************************************

		/// <summary>
		/// 创建一个SqlBuilder对象
		/// </summary>
		/// <returns>一个SqlBuilder对象</returns>
		protected internal override SqlBuilder NewSqlBuilder()
		{
			// The connection provider supplies the QueryParams object that the builder fills while
			// writing the SQL.
			return new SqlBuilder(getConnection().GetNewQueryParams());
		}
		// ***************************************
		#endregion

		#region Delete
		// ***************************************

		/// <summary>
		/// 通过实例对象过滤参数删除数据
		/// </summary>
		/// <param name="filterObject">过滤对象</param>
		protected internal override void DeleteMatch(IDataObject filterObject)
		{
			SqlBuilder sqlBuilder = this.NewSqlBuilder();
			// C# evaluates arguments left to right, so BuildDeleteMatchSql runs and fills
			// sqlBuilder.QueryParams before that property is read. Reading the parameters first
			// would not have the statement's parameters in it yet.
			this.ExecuteNonQuery(sqlBuilder.BuildDeleteMatchSql(filterObject),sqlBuilder.QueryParams);
		}

		/// <param name="tableInfo"></param>
		/// <param name="queryCondition"></param>
		protected internal override void DeleteMatch(TableInfo tableInfo,QueryCondition queryCondition)
		{
			// Takes the OQL path instead of SqlBuilder, so the statement runs through the
			// ObjectManager returned by GetObjectManager and not through ExecuteNonQuery here.
			this.GetObjectManager().ExecuteCommand(OQL.DeleteFrom(tableInfo).Where(queryCondition));
		}

		/// <summary>
		/// 删除单个对象
		/// </summary>
		/// <param name="dataObject">要删除的DataObject</param>
		protected internal override void DeleteObject(IDataObject dataObject)
		{
			SqlBuilder sqlBuilder = this.NewSqlBuilder();
			this.ExecuteNonQuery(sqlBuilder.BuildDeleteSingleSql(dataObject),sqlBuilder.QueryParams);
		}
		// ***************************************
		#endregion

		#region Update
		// ***************************************

		/// <param name="filterObject"></param>
		/// <param name="valueObject"></param>
		protected internal override void UpdateMatch(IDataObject filterObject,IDataObject valueObject)
		{
			SqlBuilder sqlBuilder = this.NewSqlBuilder();
			this.ExecuteNonQuery(sqlBuilder.BuildUpdateMatchSql(filterObject,valueObject),sqlBuilder.QueryParams);
		}

		/// <param name="tableInfo"></param>
		/// <param name="queryCondition"></param>
		/// <param name="valueObject"></param>
		protected internal override void UpdateMatch(TableInfo tableInfo,QueryCondition queryCondition,IDataObject valueObject)
		{
			Update update = OQL.Update(tableInfo);
			UpdateSet updateSet = null;
			// Only fields with HasModified enter the SET list. The first one starts it with
			// update.Set and each later one chains with Assign. Example: with fields A, B and C
			// where only A and C are modified, the command becomes
			// Update(table).Set(A).Assign(C).Where(condition).
			foreach(DataField dataField in valueObject.GetDataObject().Fields)
			{
				if(dataField.HasModified)
				{
					if(updateSet == null)
					{
						updateSet = update.Set(dataField.GetFieldInfo(),dataField.Value);
					}
					else
					{
						updateSet = updateSet.Assign(dataField.GetFieldInfo(),dataField.Value);
					}
				}
			}
			// If no field was modified, updateSet is still null and no command is executed, so a
			// statement with an empty SET list is never sent.
			if(updateSet != null)
				this.GetObjectManager().ExecuteCommand(updateSet.Where(queryCondition));
		}
		// ***************************************
		#endregion

		#region Save DataObject
		// ***************************************

		/// <summary>
		/// 保存对象
		/// </summary>
		/// <param name="dataObject">要保存的DataObject</param>
		protected internal override void SaveObject(IDataObject dataObject)
		{
			SqlBuilder sqlBuilder = this.NewSqlBuilder();
			// New objects are inserted and all others are written with BuildUpdateSingleSql.
			if(dataObject.GetDataObject().IsNew)
			{
				FieldInfoBase autoIncrementFieldInfo = dataObject.GetDataObject().INFO.GetAutoIncrementField();
				// When the builder supports auto-increment and the table has such a field, the
				// insert runs through ExecuteScalar. The single returned value is stored into that
				// field, so the object holds its database-generated key after saving. Otherwise
				// ExecuteNonQuery is used and nothing is read back.
				if(sqlBuilder.IsAutoIncrementFieldSupported&&autoIncrementFieldInfo!=null)
				{
					dataObject.GetDataObject().Fields.FieldByInfo(autoIncrementFieldInfo).Value = this.getConnection().ExecuteScalar(sqlBuilder.BuildInsertSql(dataObject,false),sqlBuilder.QueryParams);
				}
				else
				{
					this.ExecuteNonQuery(sqlBuilder.BuildInsertSql(dataObject,false),sqlBuilder.QueryParams);
				}
			}
			else
			{
				this.ExecuteNonQuery(sqlBuilder.BuildUpdateSingleSql(dataObject,false),sqlBuilder.QueryParams);
			}
		}
		// ***************************************
		#endregion

		#region Query
		// ***************************************

		/// <summary>
		/// 按过滤参数单个数据对象返回一个数据阅读器
		/// </summary>
		/// <param name="filterObject">谓词对象</param>
		/// <param name="isGetSelf">检查谓词对象的相等性判断属性</param>
		/// <param name="getField">要获取的字段</param>
		/// <returns>数据阅读器</returns>
		protected internal override ObjectReaderBase GetObjectReader(IDataObject filterObject,bool isGetSelf,FieldInfoBase getField)
		{
			SqlBuilder sqlBuilder = this.NewSqlBuilder();

			// isGetSelf chooses a single-object select, optionally limited to getField. Otherwise
			// it chooses a match select on the filter object's values. All three branches read the
			// result with the filter object's table metadata.
			if(isGetSelf)
			{
				if(getField != null)
				{
					return GetObjectReader(filterObject.GetDataObject().INFO,sqlBuilder.BuildSelectSingleSql(filterObject,false,getField),sqlBuilder.QueryParams);
				}
				else
				{
					return GetObjectReader(filterObject.GetDataObject().INFO,sqlBuilder.BuildSelectSingleSql(filterObject,false,null),sqlBuilder.QueryParams);
				}
			}
			else
			{
				return GetObjectReader(filterObject.GetDataObject().INFO,sqlBuilder.BuildSelectMatchSql(filterObject,false),sqlBuilder.QueryParams);
			}
		}
		
		/// <param name="tableInfo"></param>
		/// <param name="selectQuery"></param>
		/// <param name="queryParams"></param>
		protected internal override ObjectReaderBase GetObjectReader(TableInfo tableInfo,string selectQuery,QueryParams queryParams)
		{
			// An empty query string means reading the whole table. A select for tableInfo is built
			// with no extra clause, and the builder's parameters replace the queryParams argument.
			if (selectQuery == string.Empty)
			{
				SqlBuilder sqlBuilder = this.NewSqlBuilder();
				selectQuery = sqlBuilder.BuildSelectSql(tableInfo,string.Empty,false);
				queryParams = sqlBuilder.QueryParams;
				return GetObjectReader(tableInfo,this.ExecuteReader(selectQuery,queryParams),false);
			}
			else
			{
				return GetObjectReader(tableInfo,this.ExecuteReader(selectQuery,queryParams),false);
			}
		}

		/// <param name="tableInfo"></param>
		/// <param name="dataReader"></param>
		/// <param name="useAlias"></param>
		protected internal override ObjectReaderBase GetObjectReader(TableInfo tableInfo,IDataReader dataReader,bool useAlias)
		{
			// Wraps the open reader together with the connection and ObjectManager. Every call
			// inside this class passes useAlias as false.
			return new ObjectReader(this.getConnection(),this.GetObjectManager(),tableInfo,dataReader,useAlias);
		}
		// ***************************************
		#endregion

		#region DataReader
		// ***************************************

		/// <summary>
		/// 按过滤参数单个数据对象返回一个数据阅读器
		/// </summary>
		/// <param name="filterObject">谓词对象</param>
		/// <returns>数据阅读器</returns>
		protected internal override IDataReader GetDataReader(IDataObject filterObject)
		{
			SqlBuilder sqlBuilder = this.NewSqlBuilder();
			// Builds a match select from the filter object and returns the raw reader without
			// wrapping it in an ObjectReader.
			return this.GetDataReader(sqlBuilder.BuildSelectMatchSql(filterObject,false),sqlBuilder.QueryParams);
		}

		/// <summary>
		/// 获得一个数据阅读器以对该表进行读取
		/// </summary>
		/// <param name="tableInfo">表的元数据</param>
		/// <returns>数据阅读器</returns>
		protected internal override IDataReader GetDataReader(TableInfo tableInfo)
		{
			SqlBuilder sqlBuilder = this.NewSqlBuilder();
			// Selects the whole table, because the extra clause passed to BuildSelectSql is empty.
			return this.GetDataReader(sqlBuilder.BuildSelectSql(tableInfo,string.Empty,false),sqlBuilder.QueryParams);
		}

		/// <param name="selectQuery">读取DataReader的查询语句</param>
		/// <param name="queryParams">查询参数</param>
		/// <returns>数据阅读器</returns>
		protected internal override IDataReader GetDataReader(string selectQuery,QueryParams queryParams)
		{
			return this.ExecuteReader(selectQuery,queryParams);
		}
		// ***************************************
		#endregion

		#region DataSet
		// ***************************************

		/// <summary>
		/// 按过滤参数单个数据对象返回一个数据集
		/// </summary>
		/// <param name="filterObject">谓词对象</param>
		/// <returns>数据集</returns>
		protected internal override DataSet GetDataSet(IDataObject filterObject)
		{
			SqlBuilder sqlBuilder = this.NewSqlBuilder();
			return this.GetDataSet(sqlBuilder.BuildSelectMatchSql(filterObject,false),sqlBuilder.QueryParams);
		}

		/// <param name="tableInfo"></param>
		protected internal override DataSet GetDataSet(TableInfo tableInfo)
		{
			SqlBuilder sqlBuilder = this.NewSqlBuilder();
			return this.GetDataSet(sqlBuilder.BuildSelectSql(tableInfo,string.Empty,false),sqlBuilder.QueryParams);
		}

		/// <param name="selectQuery">读取DataSet的查询语句</param>
		/// <param name="queryParams">查询参数</param>
		/// <returns>数据集</returns>
		protected internal override DataSet GetDataSet(string selectQuery,QueryParams queryParams)
		{
			// Data sets go straight to the connection provider, while readers go through this
			// provider's ExecuteReader.
			return this.getConnection().ExecuteDataSet(selectQuery,queryParams);
		}
		// ***************************************
		#endregion

		#region Properties
		// ***************************************

		/// <summary>
		/// 得到链接对象
		/// </summary>
		/// <returns>链接对象</returns>
		protected internal override ConnectionProviderBase getConnection()
		{
			return _connectionProvider;
		}

		/// <summary>
		/// Callers get the LocalCache when local caching is on, and this provider otherwise. The
		/// cache was built around this provider in the constructor, so both answer for the same
		/// connection.
		/// </summary>
		internal override DataProviderBase GetActiveProvider()
		{
			if(UseLocalCache)
			{
				return _localCache;
			}
			else
			{
				return this;
			}
		}

		/// <summary>
		/// These accessors expose the private cache-flag properties to the rest of the assembly
		/// without allowing them to be changed.
		/// </summary>
		internal bool GetUseGlobalCache()
		{
			return _useGlobalCache;
		}

		internal bool GetUseLocalCache()
		{
			return _useLocalCache;
		}

		private bool UseGlobalCache
		{
			get
			{
				return _useGlobalCache;
			}
			set
			{
				_useGlobalCache = value;
			}
		}

		private bool UseLocalCache
		{
			get
			{
				return _useLocalCache;
			}
			set
			{
				_useLocalCache = value;
			}
		}

		/// <summary>
		/// Gives the LocalCache the same ObjectManager as this provider, so both resolve objects
		/// through one manager. The null check skips the cache if it has not been created yet.
		/// </summary>
		internal override void AttachObjectManager(ObjectManager objectManager)
		{
			base.AttachObjectManager(objectManager);
			if(_localCache != null)
			{
				this._localCache.AttachObjectManager(objectManager);
			}
		}
		// ***************************************
		#endregion

		#region Other Implements
		// ***************************************

		internal override void ClearLocalCache()
		{
			// Clears the LocalCache whether or not UseLocalCache is set.
			this._localCache.ClearCache();
		}

		/// <summary>
		/// Removes only the cached data for the given table and leaves other tables' entries in
		/// place.
		/// </summary>
		internal override void ClearLocalCacheFor(TableInfo tableInfo)
		{
			this._localCache.ClearLocalCacheFor(tableInfo);
		}
		// ***************************************
		#endregion
	}
}
