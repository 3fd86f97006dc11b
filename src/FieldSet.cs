using System;
using System.Collections;

namespace Galdezo.NObject
{
	/// <summary>
	/// The FieldSet class holds the DataField objects of a DataObject, one for each field of its table, in the order of the fields.
	/// </summary>
	public class FieldSet : CollectionBase
	{
		/// <summary>
		/// There is one DataField per field, in the same order, so position i here is field ordinal
		/// i. FieldByInfo and the positional loops in DataObject rely on this.
		/// </summary>
		internal FieldSet(DataObject owner)
		{
			FieldInfoSet fieldInfos = owner.GetTableInfo().GetFields();
			for(int count = fieldInfos.Count, index = 0; index < count; index++)
			{
				InnerList.Add(new DataField(owner, fieldInfos.GetIndex(index)));
			}
		}

		/// <summary>
		/// Retrieves the DataField at the specified location.
		/// </summary>
		internal DataField GetIndex(int index)
		{
			return (DataField)InnerList[index];
		}

		/// <summary>
		/// Gets the DataField at the specified location.
		/// </summary>
		public DataField this[int index]
		{
			get
			{
				return GetIndex(index);
			}
		}

		/// <summary>
		/// Retrieves the DataField of the specified field.
		/// </summary>
		/// <param name="fieldInfo">A field of the table of this FieldSet's object.</param>
		public DataField FieldByInfo(FieldInfoBase fieldInfo)
		{
			// The ordinal is used without checking the owner table. A field of another table
			// returns whatever DataField sits at that position, or throws
			// ArgumentOutOfRangeException.
			return GetIndex(fieldInfo.GetIndex());
		}

		/// <summary>
		/// Retrieves the DataField whose field alias matches (case-insensitive) the specified alias, or null if there is none.
		/// </summary>
		internal DataField FieldByAlias(string alias)
		{
			for(int count = Count, index = 0; index < count; index++)
			{
				DataField dataField = GetIndex(index);
				// The first match wins, and null is returned when no alias matches.
				if(string.Compare(dataField.GetFieldInfo().GetAlias(), alias, true) == 0)
				{
					return dataField;
				}
			}
			return null;
		}
	}
}
