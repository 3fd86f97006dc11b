/*
 * Keeps each table's objects in an in-memory cache space and uses an XML file only as storage:
 * Load replaces the cache with the file's contents, and Save writes the cache back. Readers are
 * built over cached sets, and a table with no set gets an empty one on first lookup. Transactions
 * only toggle a flag that Commit and Rollback both clear.
 */
using System;

namespace Galdezo.NObject
{
    public class XmlDataProvider : LocalCache
    {
        /// <summary>
        /// Set by BeginTransaction, cleared by Commit and Rollback, and exposed only through
        /// getInTransaction.
        /// </summary>
        private bool inTransaction;
        private string fileName;

        /// <summary>
        /// 把对象保存在内存中, 用Load和Save读写XML文件
        /// </summary>
        /// <param name="fileName">XML文件</param>
        public XmlDataProvider(string fileName)
        {
            SetFileName(fileName);
        }

        #region Database Methods

        protected internal override void BeginTransaction()
        {
            inTransaction = true;
        }

        protected internal override void Commit()
        {
            inTransaction = false;
        }

        protected internal override void Rollback()
        {
            // Like Commit, Rollback only clears the flag; this override restores no cached
            // objects.
            inTransaction = false;
        }

        protected internal override bool getInTransaction()
        {
            return inTransaction;
        }

        /// <summary>
        /// 获取对象
        /// </summary>
        /// <param name="filterObject"></param>
        /// <returns></returns>
        protected internal override ObjectReaderBase GetObjectReader(IDataObject filterObject, bool isGetSelf, FieldInfoBase getField)
        {
            // A null subset is reported as an exception naming the filter object's table alias,
            // not as an empty reader.
            ObjectSet setObject = this.GetCachedSubSet(filterObject, isGetSelf, getField, true);
            if (setObject == null)
            {
                throw new Exception(filterObject.GetDataObject().GetTableInfo().GetAlias() + " not found");
            }
            return new ObjectSetReader(this.GetObjectManager(), filterObject.GetDataObject().GetTableInfo(), setObject, false);
        }

        /// <summary>
        /// 获取对象
        /// </summary>
        /// <param name="tableInfo"></param>
        /// <returns></returns>
        protected internal override ObjectReaderBase GetObjectReader(TableInfo tableInfo, string selectQuery, QueryParams queryParams)
        {
            // Any non-empty query text throws, even if the table is cached; queryParams is never
            // used.
            if (selectQuery != string.Empty)
            {
                throw new Exception(tableInfo.GetAlias() + " not found");
            }
            ObjectSet setObject = this.FindCachedSet(tableInfo);
            if (setObject == null)
            {
                throw new Exception(tableInfo.GetAlias() + " not found");
            }
            return new ObjectSetReader(this.GetObjectManager(), tableInfo, setObject, false);
        }

        #endregion

        #region LocalCache

        /// <summary>
        /// 获取对象集合
        /// </summary>
        /// <param name="tableInfo"></param>
        /// <returns></returns>
        internal override ObjectSet FindCachedSet(TableInfo tableInfo)
        {
            // Registering a new empty set on a miss means later lookups for the same table get
            // this same instance, so a table missing from the file reads as empty.
            ObjectSet result = base.FindCachedSet(tableInfo);
            //如果获取不到，则添加
            if (result == null)
            {
                result = new ObjectSet(tableInfo);
                GetCacheSpace().Add(result);
            }
            return result;
        }

        internal override bool IsLocalFull(TableInfo tableInfo)
        {
            // Every table counts as fully held locally, whatever tableInfo is given.
            return true;
        }
        #endregion

        #region 文件操作

        public void Load(SchemaInfo schemaInfo)
        {
            ObjectSpace localObjectList = XmlHelper.Unserialize(this.FileName, GetObjectManager(), schemaInfo);
            //从文件读出的对象是已保存的对象: 像缓存一样用ObjectSetReader把每个对象读入它自己
            for (int i = 0; i < localObjectList.Count; i++)
            {
                ObjectSetReader reader = new ObjectSetReader(GetObjectManager(), localObjectList[i].GetTableInfo(), localObjectList[i], false);
                for (int j = 0; j < localObjectList[i].Count; j++)
                    reader.ReadNext(localObjectList[i][j], null);
            }
            // The cache is replaced only after every object has been read, so a failure partway
            // through leaves the previous cache in place.
            this.SetCacheSpace(localObjectList);
        }

        public void Save()
        {
            // Passes the whole current cache space, including any empty sets added by
            // FindCachedSet, to the file named at construction.
            XmlHelper.Serialize(this.GetCacheSpace(), this.FileName);
        }

        internal string FileName
        {
            get
            {
                return GetFileName();
            }
            set
            {
                SetFileName(value);
            }
        }

        private void SetFileName(string value)
        {
            fileName = value;
        }

        private string GetFileName()
        {
            return fileName;
        }
        #endregion

        /// <summary>
        /// Both clear overrides leave the cache untouched, so cached objects stay until Load
        /// replaces them.
        /// </summary>
        internal override void ClearCache()
        {
        }

        internal override void ClearLocalCacheFor(TableInfo tableInfo)
        {
        }
    }
}
