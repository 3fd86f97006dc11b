using System;
using System.Collections;

namespace Galdezo.NObject
{
	/// <summary>
	/// The FieldInfoSet class stores a count of members and a list of FieldInfoBase references.
	/// </summary>
	public class FieldInfoSet : CollectionBase
	{
		protected internal FieldInfoSet()
		{
		}

		/// <summary>
		/// Retrieves the FieldInfoBase at the specified location.
		/// </summary>
		internal FieldInfoBase GetIndex(int index)
		{
			return (FieldInfoBase)InnerList[index];
		}

		/// <summary>
		/// Adds a field to this set and returns its location (the field's ordinal).
		/// </summary>
		internal int CalcOrdinal(FieldInfoBase fieldInfo)
		{
			// The position returned by ArrayList.Add becomes the field's ordinal, which FieldSet
			// and DataObject use as an index. Fields must therefore be added in ordinal order, and
			// the set's order must not change afterwards.
			return InnerList.Add(fieldInfo);
		}

		/// <summary>
		/// Returns the location of the field whose column name matches (case-insensitive) the specified name; otherwise, -1.
		/// </summary>
		internal int IndexOfColumn(string columnName)
		{
			for(int count = Count, index = 0; index < count; index++)
			{
				// The comparison ignores case in the current culture. The first match wins, so two
				// names that differ only in case always find the first.
				if(string.Compare(GetIndex(index).GetName(), columnName, true) == 0)
				{
					return index;
				}
			}
			return -1;
		}

		/// <summary>
		/// Returns the location of the field whose alias matches (case-insensitive) the specified alias; otherwise, -1.
		/// </summary>
		internal int IndexOf(string alias)
		{
			for(int count = Count, index = 0; index < count; index++)
			{
				if(string.Compare(GetIndex(index).GetAlias(), alias, true) == 0)
				{
					return index;
				}
			}
			return -1;
		}
	}
}
