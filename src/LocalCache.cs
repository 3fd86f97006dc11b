/*
 * Puts an in-memory table cache in front of an inner data provider and forwards to that provider
 * whatever the cache cannot answer. A table is cached only when its TableInfo reports
 * CacheType.LocalFull, and then all of its rows are loaded once into an ObjectSet held in the
 * shared cacheSpace. Reads that the cache can answer (an empty select query, a filter object, or a
 * matchable condition) are served from that set, and everything else goes to the inner provider.
 * Writes go to the inner provider first when passThrough is on, and then the same change is
 * applied to the cached set. The isLoading, isDeleting and isUpdating flags are raised around
 * those steps so that calls arriving back into this cache while they run skip the cache or the
 * second write.
 */
using System;
using System.Data;

namespace Galdezo.NObject
{
    public partial class LocalCache : DataProviderBase
    {
        /// <summary>
        /// Provider that loads cached tables and answers every uncached request; it is null for the
        /// memory-only cache.
        /// </summary>
        private DataProviderBase innerProvider;
        private ObjectSpace cacheSpace;
        /// <summary>
        /// When false, data changes are applied only to the cached sets and not forwarded to the
        /// inner provider.
        /// </summary>
        private bool passThrough;
        /// <summary>
        /// Set only while GetOrLoadCache runs a full-table load, so that reads arriving during the
        /// load go to the inner provider instead of starting another load.
        /// </summary>
        private bool isLoading;
        /// <summary>
        /// Set while a match delete edits the cached set, so DeleteObject does not forward those
        /// per-object deletes a second time.
        /// </summary>
        private bool isDeleting;
        /// <summary>
        /// Set while a match update edits the cached set; SaveObject returns at once during that
        /// time.
        /// </summary>
        private bool isUpdating;

        #region Constructors

        /// <summary>
        /// 没有内部数据提供对象的缓存: 对象只保存在内存中
        /// </summary>
        protected LocalCache() : this( null )
        {
        }

        /// <summary>
        /// 内部数据提供对象前面的缓存: 修改同时传给内部数据提供对象
        /// </summary>
        /// <param name="innerProvider">内部数据提供对象</param>
        internal LocalCache( DataProviderBase innerProvider )
        {
            this.innerProvider = innerProvider;
            cacheSpace = new ObjectSpace();
            // Writes are forwarded by default only when there is an inner provider to forward them
            // to.
            passThrough = innerProvider != null;
        }

        #endregion Constructors

        #region Transaction Methods

        /// <summary>
        /// Transactions belong wholly to the inner provider, and the cache only adjusts its sets in
        /// DoBeforeObjectCommit.
        /// </summary>
        protected internal override void BeginTransaction()
        {
            GetInnerProvider().BeginTransaction();
        }

        protected internal override void Commit()
        {
            GetInnerProvider().Commit();
        }

        protected internal override void DoBeforeObjectCommit( IDataObject dataObject )
        {
            ObjectStateData stateData = dataObject.GetDataObject().GetStateData();
            // Compares the state at the last commit with the current state to decide what the
            // cached set must gain or lose.
            if ( stateData.CommitedState == ObjectState.New )
            {
                // An object created and deleted before any commit never entered the cache, so
                // there is nothing to add or remove.
                if ( stateData.CurrentState == ObjectState.Deleted )
                {
                    return;
                }
                // GetOrLoadCache returns null for tables that are not LocalFull, and then the
                // commit leaves the cache untouched.
                ObjectSet objectSet = GetOrLoadCache( dataObject.GetDataObject().GetTableInfo() );
                if ( objectSet != null )
                {
                    objectSet.Add( dataObject );
                }
                return;
            }
            // An object that already existed and is now deleted is removed from the cached set.
            if ( stateData.CurrentState == ObjectState.Deleted )
            {
                ObjectSet objectSet = GetOrLoadCache( dataObject.GetDataObject().GetTableInfo() );
                if ( objectSet != null )
                {
                    objectSet.Remove( dataObject );
                }
            }
        }

        protected internal override void Rollback()
        {
            GetInnerProvider().Rollback();
        }

        #endregion Transaction Methods

        #region Data Manipulation Methods

        protected internal override void DeleteMatch( IDataObject filterObject )
        {
            // The inner store is changed first, so a failure there leaves the cached set as it
            // was.
            if ( passThrough )
            {
                GetInnerProvider().DeleteMatch( filterObject );
            }
            isDeleting = true;
            try
            {
                ObjectSet objectSet = GetOrLoadCache( filterObject.GetDataObject().GetTableInfo() );
                if ( objectSet != null )
                {
                    objectSet.RemoveMatch( filterObject );
                    AddCacheSet( objectSet );
                }
            }
            finally
            {
                isDeleting = false;
            }
        }

        protected internal override void DeleteMatch( TableInfo tableInfo, QueryCondition queryCondition )
        {
            if ( passThrough )
            {
                GetInnerProvider().DeleteMatch( tableInfo, queryCondition );
            }
            isDeleting = true;
            try
            {
                ObjectSet objectSet = GetOrLoadCache( tableInfo );
                if ( objectSet != null )
                {
                    // A null result from SelectMatches causes the whole cached set for the table
                    // to be dropped, so the next access reloads it from the inner provider instead
                    // of the set being patched in place.
                    if ( objectSet.SelectMatches( queryCondition, RemoveMode.RemoveCache ) == null )
                    {
                        InvalidateCache( tableInfo );
                    }
                    else
                    {
                        AddCacheSet( objectSet );
                    }
                }
            }
            finally
            {
                isDeleting = false;
            }
        }

        protected internal override void UpdateMatch( IDataObject filterObject, IDataObject valueObject )
        {
            if ( passThrough )
            {
                GetInnerProvider().UpdateMatch( filterObject, valueObject );
            }
            isUpdating = true;
            try
            {
                ObjectSet objectSet = GetOrLoadCache( filterObject.GetDataObject().GetTableInfo() );
                // The set is touched only when at least one cached object matched and was changed.
                if ( objectSet != null && ( objectSet.UpdateMatch( filterObject, valueObject, true ) > 0 ) )
                {
                    AddCacheSet( objectSet );
                }
            }
            finally
            {
                isUpdating = false;
            }
        }

        protected internal override void UpdateMatch( TableInfo tableInfo, QueryCondition queryCondition, IDataObject valueObject )
        {
            if ( passThrough )
            {
                GetInnerProvider().UpdateMatch( tableInfo, queryCondition, valueObject );
            }
            isUpdating = true;
            try
            {
                ObjectSet objectSet = GetOrLoadCache( tableInfo );
                if ( objectSet != null && ( objectSet.UpdateMatch( queryCondition, valueObject, true ) > 0 ) )
                {
                    AddCacheSet( objectSet );
                }
            }
            finally
            {
                isUpdating = false;
            }
        }

        protected internal override void DeleteObject( IDataObject dataObject )
        {
            // Deletes that happen during a match delete are skipped, because the inner provider
            // already ran the same match delete.
            if ( !isDeleting && passThrough )
            {
                GetInnerProvider().DeleteObject( dataObject );
            }
        }

        protected internal override void SaveObject( IDataObject dataObject )
        {
            // The match update already sent its change to the inner provider, so saves caused by
            // it are not repeated.
            if ( isUpdating )
            {
                return;
            }
            if ( passThrough )
            {
                // The table's set is loaded before the inner save runs, so the load happens ahead
                // of the saved change.
                GetOrLoadCache( dataObject.GetDataObject().GetTableInfo() );
                GetInnerProvider().SaveObject( dataObject );
            }
            // Touches the set even when writes are not forwarded, because then the cache is the
            // only copy.
            RefreshCache( dataObject.GetDataObject().GetTableInfo() );
        }

        #endregion Data Manipulation Methods

        #region Cache Manipulation Methods

        internal override void ClearCache()
        {
            cacheSpace.Clear();
        }

        internal override void ClearLocalCacheFor( TableInfo tableInfo )
        {
            InvalidateCache( tableInfo );
        }

        /// <summary>
        /// Drops the table's set so that the next GetOrLoadCache reloads it in full; a table with
        /// no cached set is ignored.
        /// </summary>
        private void InvalidateCache( TableInfo tableInfo )
        {
            int index = cacheSpace.IndexOf( tableInfo );
            if ( index >= 0 )
            {
                cacheSpace.RemoveAt( index );
            }
        }

        internal void SetCacheSpace( ObjectSpace cacheSpace )
        {
            this.cacheSpace = cacheSpace;
        }

        internal void ExpireEntries()
        {
            // One timestamp is taken for all sets, so each cached set ends up with the same load
            // time.
            DateTime now = DateTime.Now;
            int count = CacheSpace.Count;
            for ( int index = 0; index < count; ++index )
            {
                cacheSpace.GetAt( index ).SetLoadedAt( now );
            }
        }

        internal ObjectSet GetOrLoadCache( TableInfo tableInfo )
        {
            ObjectSet objectSet = FindCachedSet( tableInfo );
            // Only a LocalFull table that has no cached set yet triggers a load; other tables
            // return null and callers use the inner provider.
            if ( objectSet == null && IsLocalFull( tableInfo ) )
            {
                isLoading = true;
                try
                {
                    // An empty query with no parameters asks the inner provider for every row of
                    // the table.
                    objectSet = GetInnerProvider().GetObjectSet( tableInfo, string.Empty, null );
                }
                finally
                {
                    isLoading = false;
                }
                // If the load throws, isLoading is still reset and no set is added, so the next
                // call tries the load again.
                cacheSpace.Add( objectSet );
            }
            return objectSet;
        }

        /// <summary>
        /// Returns null when getField is given or the table is not cached, and callers then use the
        /// inner provider; with cachedOnly the set is only looked up and never loaded.
        /// </summary>
        internal ObjectSet GetCachedSubSet( IDataObject filterObject, bool isGetSelf, FieldInfoBase getField, bool cachedOnly )
        {
            ObjectSet objectSet = null;
            if ( getField == null )
            {
                objectSet = cachedOnly ? FindCachedSet( filterObject.GetDataObject().GetTableInfo() ) : GetOrLoadCache( filterObject.GetDataObject().GetTableInfo() );
                if ( objectSet == null )
                {
                    return objectSet;
                }
                // With isGetSelf the filter is reduced to its primary key values, so only the row
                // with the same key matches and the filter's other values are ignored.
                if ( isGetSelf )
                {
                    IDataObject dataObject = CreateDataObject( filterObject.GetDataObject().GetTableInfo() );
                    int fieldCount = filterObject.GetDataObject().GetFieldValues().Count;
                    // Copies by position, which relies on the new object and the filter having
                    // their field values in the same order.
                    for ( int index = 0; index < fieldCount; ++index )
                    {
                        if ( filterObject.GetDataObject().GetFieldValues().GetIndex( index ).GetFieldInfo().GetIsPrimary() )
                        {
                            dataObject.GetDataObject().GetFieldValues().GetIndex( index ).SetValue( filterObject.GetDataObject().GetFieldValues().GetIndex( index ).GetValue() );
                        }
                    }
                    objectSet = objectSet.GetSubSet( dataObject );
                }
                else
                {
                    objectSet = objectSet.GetSubSet( filterObject );
                }
            }
            return objectSet;
        }

        internal virtual ObjectSet FindCachedSet( TableInfo tableInfo )
        {
            // Non-LocalFull tables never enter cacheSpace, so the search is skipped for them.
            if ( !IsLocalFull( tableInfo ) )
            {
                return null;
            }
            int index = cacheSpace.IndexOf( tableInfo );
            if ( index < 0 )
            {
                return null;
            }
            return cacheSpace.GetAt( index );
        }

        internal virtual bool IsLocalFull( TableInfo tableInfo )
        {
            return tableInfo.GetCacheType() == CacheType.LocalFull;
        }

        internal override bool HasNewerVersion( TableInfo tableInfo, ObjectSet objectSet )
        {
            // May load the table first; a table that cannot be cached never counts as newer.
            ObjectSet cachedSet = GetOrLoadCache( tableInfo );
            if ( cachedSet == null )
            {
                return false;
            }
            // For example, a cached set loaded at T+5 against a set loaded at T gives true; equal
            // load times give false.
            return cachedSet.GetLoadedAt() > objectSet.GetLoadedAt();
        }

        internal void AddCacheSet( ObjectSet objectSet )
        {
            // Each cache change is reported to the object manager through TouchObjectSet with the
            // set that changed.
            GetObjectManager().TouchObjectSet( objectSet );
        }

        internal void RefreshCache( TableInfo tableInfo )
        {
            ObjectSet objectSet = GetOrLoadCache( tableInfo );
            if ( objectSet != null )
            {
                AddCacheSet( objectSet );
            }
        }

        #endregion Cache Manipulation Methods

        #region GetData Methods - IDataObject

        protected internal override IDataObject GetObject( IDataObject filterObject )
        {
            // When the table is cached, the Find result is returned even if it is null, and the
            // inner provider is not asked.
            ObjectSet objectSet = GetOrLoadCache( filterObject.GetDataObject().GetTableInfo() );
            if ( objectSet != null )
            {
                return objectSet.Find( filterObject );
            }
            return GetInnerProvider().GetObject( filterObject );
        }

        protected internal override IDataObject GetObject( TableInfo tableInfo, string selectQuery, QueryParams queryParams )
        {
            ObjectSet objectSet = null;
            // Only an unfiltered query can be answered from the full cached set; any query text
            // goes to the inner provider.
            if ( selectQuery == string.Empty )
            {
                objectSet = GetOrLoadCache( tableInfo );
            }
            if ( objectSet != null )
            {
                // Returns the first cached row, or null for an empty table, without querying the
                // inner provider.
                if ( objectSet.Count > 0 )
                {
                    return objectSet.GetItemAt( 0 );
                }
                return null;
            }
            return GetInnerProvider().GetObject( tableInfo, selectQuery, queryParams );
        }

        protected internal override IDataObject GetObject( TableInfo tableInfo, QueryCondition queryCondition )
        {
            ObjectSet objectSet = null;
            ConditionFilter conditionFilter = new ConditionFilter( tableInfo, queryCondition );
            // Only conditions that ConditionFilter reports as matchable use the cache; the others
            // go to SQL on the inner provider.
            if ( conditionFilter.Matchable )
            {
                objectSet = GetOrLoadCache( tableInfo );
            }
            if ( objectSet != null )
            {
                return objectSet.Find( queryCondition );
            }
            return GetInnerProvider().GetObject( tableInfo, queryCondition );
        }

        protected internal override ObjectReaderBase GetObjectReader( IDataObject filterObject, bool isGetSelf, FieldInfoBase getField )
        {
            // Passing isLoading as cachedOnly means that a read during a load uses only sets
            // already cached and never starts a nested load.
            ObjectSet objectSet = GetCachedSubSet( filterObject, isGetSelf, getField, isLoading );
            if ( objectSet != null )
            {
                return new ObjectSetReader( GetObjectManager(), filterObject.GetDataObject().GetTableInfo(), objectSet, false );
            }
            return GetInnerProvider().GetObjectReader( filterObject, isGetSelf, getField );
        }

        protected internal override ObjectReaderBase GetObjectReader( TableInfo tableInfo, string selectQuery, QueryParams queryParams )
        {
            // During a load this request is exactly the one the load issues itself, so it must
            // reach the inner provider and not the cache being filled.
            if ( selectQuery == string.Empty && !isLoading )
            {
                ObjectSet objectSet = GetOrLoadCache( tableInfo );
                if ( objectSet != null )
                {
                    return new ObjectSetReader( GetObjectManager(), tableInfo, objectSet, false );
                }
                return GetInnerProvider().GetObjectReader( tableInfo, selectQuery, queryParams );
            }
            return GetInnerProvider().GetObjectReader( tableInfo, selectQuery, queryParams );
        }

        /// <summary>
        /// A reader that already holds query results cannot be answered from the cache.
        /// </summary>
        protected internal override ObjectReaderBase GetObjectReader( TableInfo tableInfo, IDataReader dataReader, bool useAlias )
        {
            return GetInnerProvider().GetObjectReader( tableInfo, dataReader, useAlias );
        }

        protected internal override ObjectReaderBase GetObjectReader( TableInfo tableInfo, QueryCondition queryCondition )
        {
            ObjectSet objectSet = null;
            ConditionFilter conditionFilter = new ConditionFilter( tableInfo, queryCondition );
            if ( conditionFilter.Matchable )
            {
                objectSet = GetOrLoadCache( tableInfo );
            }
            if ( objectSet != null )
            {
                // Wraps a subset of the cached rows that match the condition, rather than the
                // whole set.
                return new ObjectSetReader( GetObjectManager(), tableInfo, objectSet.GetSubSet( queryCondition ), false );
            }
            return GetInnerProvider().GetObjectReader( tableInfo, queryCondition );
        }

        protected internal override ObjectSet GetObjectSet( IDataObject filterObject )
        {
            ObjectSet objectSet = GetCachedSubSet( filterObject, false, null, false );
            if ( objectSet == null )
            {
                objectSet = GetInnerProvider().GetObjectSet( filterObject );
            }
            return objectSet;
        }

        protected internal override ObjectSet GetObjectSet( TableInfo tableInfo, string selectQuery, QueryParams queryParams )
        {
            ObjectSet objectSet = null;
            if ( selectQuery == string.Empty )
            {
                objectSet = GetOrLoadCache( tableInfo );
            }
            if ( objectSet != null )
            {
                // Hands out objectSet.Clone() rather than the cached set itself.
                return objectSet.Clone();
            }
            return GetInnerProvider().GetObjectSet( tableInfo, selectQuery, queryParams );
        }

        protected internal override ObjectSet GetObjectSet( TableInfo tableInfo, QueryCondition queryCondition )
        {
            ObjectSet objectSet = null;
            ConditionFilter conditionFilter = new ConditionFilter( tableInfo, queryCondition );
            if ( conditionFilter.Matchable )
            {
                objectSet = GetOrLoadCache( tableInfo );
            }
            if ( objectSet != null )
            {
                // The matching subset is built from the cached rows in memory, without querying
                // the inner provider.
                return objectSet.GetSubSet( queryCondition );
            }
            return GetInnerProvider().GetObjectSet( tableInfo, queryCondition );
        }

        #endregion GetData Methods - IDataObject

        #region GetData Methods - No IDataObject

        /// <summary>
        /// Raw readers and data sets always come from the inner provider, because the cache holds
        /// only objects.
        /// </summary>
        protected internal override IDataReader GetDataReader( IDataObject filterObject )
        {
            return GetInnerProvider().GetDataReader( filterObject );
        }

        protected internal override IDataReader GetDataReader( TableInfo tableInfo )
        {
            return GetInnerProvider().GetDataReader( tableInfo );
        }

        protected internal override IDataReader GetDataReader( string selectQuery, QueryParams queryParams )
        {
            return GetInnerProvider().GetDataReader( selectQuery, queryParams );
        }

        protected internal override DataSet GetDataSet( IDataObject filterObject )
        {
            return GetInnerProvider().GetDataSet( filterObject );
        }

        protected internal override DataSet GetDataSet( TableInfo tableInfo )
        {
            return GetInnerProvider().GetDataSet( tableInfo );
        }

        protected internal override DataSet GetDataSet( string selectQuery, QueryParams queryParams )
        {
            return GetInnerProvider().GetDataSet( selectQuery, queryParams );
        }

        #endregion GetData Methods - No IDataObject

        #region Others

        protected internal override ConnectionProviderBase getConnection()
        {
            return GetInnerProvider().getConnection();
        }

        protected internal override bool getInTransaction()
        {
            return GetInnerProvider().getInTransaction();
        }

        internal virtual DataProviderBase GetInnerProvider()
        {
            return innerProvider;
        }

        internal ObjectSpace GetCacheSpace()
        {
            return cacheSpace;
        }

        /// <summary>
        /// Switching this off keeps reads and loads on the inner provider but makes data changes
        /// apply only in memory.
        /// </summary>
        internal void SetPassThrough( bool value )
        {
            passThrough = value;
        }

        protected internal override SqlBuilder NewSqlBuilder()
        {
            return GetInnerProvider().NewSqlBuilder();
        }

        #endregion Others

        #region Properties

        internal ObjectSpace CacheSpace
        {
            get
            {
                return GetCacheSpace();
            }
        }

        #endregion Properties
    }
}
