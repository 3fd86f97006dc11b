using System;

namespace Galdezo.NObject
{
	/// <summary>
	/// The IndexInfo class describes an index (or the primary key) of a table and the fields it is made of.
	/// </summary>
	public class IndexInfo
	{
		private string m_name;
		private bool m_isPrimaryKey;
		private FieldInfoSet m_fields;

		/// <summary>
		/// Constructs an IndexInfo and registers it in the indexes of its owner table.
		/// Its fields are added with TableInfo.AddIndexField.
		/// </summary>
		/// <param name="owner">The table the index belongs to.</param>
		/// <param name="name">The name of the index.</param>
		/// <param name="isPrimaryKey">Whether the index is the primary key of the table.</param>
		public IndexInfo(TableInfo owner, string name, bool isPrimaryKey)
		{
			m_name = name;
			m_isPrimaryKey = isPrimaryKey;
			m_fields = new FieldInfoSet();
			owner.GetIndexes().AddIndexInfo(this);
		}

		internal FieldInfoSet GetFields()
		{
			return m_fields;
		}

		internal bool IsPrimaryKey()
		{
			return m_isPrimaryKey;
		}

		internal void _AddField(FieldInfoBase field)
		{
			m_fields.CalcOrdinal(field);
		}
	}
}
