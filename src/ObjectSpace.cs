using System;
using System.Collections;

namespace Galdezo.NObject
{
	/// <summary>
	/// 对象集空间: 按表保存的一组对象集
	/// </summary>
	public class ObjectSpace : CollectionBase
	{
		public ObjectSpace()
		{
		}

		/// <param name="schema">对象集所属的模式</param>
		public ObjectSpace(SchemaInfo schema)
		{
		}

		/// <summary>
		/// 添加一个对象集
		/// </summary>
		/// <param name="objectSet">对象集</param>
		/// <returns>对象集的位置</returns>
		public int Add(ObjectSet objectSet)
		{
			// Add does not check for a set of the same table already present. IndexOf then finds
			// the first one.
			return InnerList.Add(objectSet);
		}

		internal ObjectSet GetAt(int index)
		{
			return (ObjectSet)InnerList[index];
		}

		/// <summary>
		/// 得到指定位置的对象集
		/// </summary>
		public ObjectSet this[int index]
		{
			get
			{
				return GetAt(index);
			}
		}

		/// <summary>
		/// 得到表的对象集的位置
		/// </summary>
		/// <param name="tableInfo">表的元数据</param>
		/// <returns>位置, 没有该表的对象集时为 -1</returns>
		public int IndexOf(TableInfo tableInfo)
		{
			for(int i = 0; i < Count; i++)
			{
				// Tables are compared with Object.Equals, so TableInfo's own Equals decides, or
				// reference equality if it has none.
				if(Object.Equals(GetAt(i).GetTableInfo(), tableInfo))
				{
					return i;
				}
			}
			return -1;
		}
	}
}
