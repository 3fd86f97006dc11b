/*
 * Keeps table object sets in memory and loads them from or saves them to an XML file, so
 * transactions only set a flag. Readers are built only from cached sets, and any non-empty select
 * query is refused. A missing table set is created empty and registered, so this provider reports
 * every table as cached.
 */
using System;
namespace Galdezo.NObject
{
	/// <summary>
	/// Xml用的Cache
	/// </summary>
	public class XmlDataProvider : LocalCache
	{
		/// <summary>
		/// 开始一个事务
		/// </summary>
		protected internal override void BeginTransaction()
		{
			// Commit and Rollback both just clear this flag. Nothing is written or restored.
			inTransaction = true;
		}

		/// <summary>
		/// 提交一个事务
		/// </summary>
		protected internal override void Commit()
		{
			inTransaction = false;
		}

		/// <summary>
		/// 事务回滚
		/// </summary>
		protected internal override void Rollback()
		{
			inTransaction = false;
		}

		protected internal override bool getInTransaction()
		{
			return this.inTransaction;
		}

		protected internal override ObjectReaderBase GetObjectReader(IDataObject filterObject, bool isGetSelf, FieldInfoBase getField)
		{
			ObjectSet objectSet = GetFromCache(filterObject, isGetSelf, getField, true);
			// A null set means the filter matched nothing, which is reported as an error naming
			// the table.
			if (objectSet == null)
			{
				throw new Exception(filterObject.GetDataObject().GetTableInfo().GetName() + " not found");
			}
			return new ObjectReaderXml(this.GetContext(), filterObject.GetDataObject().GetTableInfo(), objectSet, false);
		}

		protected internal override ObjectReaderBase GetObjectReader(TableInfo tableInfo, string selectQuery, QueryParams queryParams)
		{
			// Only an empty query is accepted, because data comes solely from cached sets.
			if (selectQuery != string.Empty)
			{
				throw new Exception(tableInfo.GetName() + " not found");
			}
			// The override below creates any missing set, so a first read of an unknown table
			// yields zero rows.
			ObjectSet objectSet = GetFromCache(tableInfo);
			if (objectSet == null)
			{
				throw new Exception(tableInfo.GetName() + " not found");
			}
			return new ObjectReaderXml(this.GetContext(), tableInfo, objectSet, false);
		}

		internal override ObjectSet GetFromCache(TableInfo tableInfo)
		{
			ObjectSet objectSet = base.GetFromCache(tableInfo);
			if (objectSet == null)
			{
				objectSet = new ObjectSet(tableInfo);
				this.GetObjectSets().Add(objectSet);
			}
			return objectSet;
		}

		internal override bool IsCached(TableInfo tableInfo)
		{
			return true;
		}

		public void Load(SchemaInfo schemaInfo)
		{
			// FileName must be set first. The schema guides how the file is turned back into
			// object sets.
			this.Load(XmlHelper.Unserialize(this.FileName, this.GetContext(), schemaInfo));
		}

		public void Save()
		{
			// Every registered set is written, including empty ones created by reads.
			XmlHelper.Serialize(this.GetObjectSets(), this.FileName);
		}

		internal string FileName
		{
			get
			{
				return this.GetFileName();
			}
			set
			{
				this.SetFileName(value);
			}
		}

		private void SetFileName(string value)
		{
			this.fileName = value;
		}

		private string GetFileName()
		{
			return this.fileName;
		}

		/// <summary>
		/// Clearing does nothing, so in-memory data stays until it is saved.
		/// </summary>
		internal override void Clear()
		{
		}

		internal override void ClearCache(TableInfo tableInfo)
		{
		}
	}
}
