using System;

namespace Galdezo.NObject
{
	public abstract partial class TableInfo
	{
		/// <summary>
		/// Constructs a TableInfo and registers it in the tables of its schema.
		/// A subclass creates its FieldInfo objects (in column order), indexes and relations after this constructor.
		/// </summary>
		/// <param name="owner">The schema the table belongs to.</param>
		/// <param name="caption">The description of the table.</param>
		/// <param name="alias">The alias of the table (the name used by the mapping).</param>
		/// <param name="name">The name of the table in the database.</param>
		/// <param name="schemaName">The name of the database schema the table is in; "" for none.</param>
		/// <param name="cacheType">The cache type of the table.</param>
		/// <param name="isReadOnly">Whether the table is read-only.</param>
		protected TableInfo(SchemaInfo owner, string caption, string alias, string name, string schemaName = "", CacheType cacheType = CacheType.None, bool isReadOnly = false)
		{
			m_fields = new FieldInfoSet();
			m_indexs = new IndexInfoSet();
			m_childRelations = new RelationInfoSet();
			m_parentRelations = new RelationInfoSet();
			m_owner = owner;
			m_caption = caption;
			m_alias = alias;
			m_name = name;
			m_schemaName = schemaName;
			m_cacheType = cacheType;
			m_isReadOnly = isReadOnly;
			m_index = owner.GetTableSet().AddTableInfo(this);
		}

		/// <summary>
		/// Creates a new, unbound data object of the class mapped to this table.
		/// </summary>
		public abstract IDataObject NewDataObject();
	}
}
