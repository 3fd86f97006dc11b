/*
 * Reads the objects of an in-memory ObjectSet one at a time through the ObjectReaderBase
 * interface. ReadNext advances a position that starts before the first item. It then either
 * returns the cached object or copies its field values into a given target.
 */
using System;

namespace Galdezo.NObject
{
	/// <summary>
	/// 读取内存中对象集的对象阅读器
	/// </summary>
	internal class ObjectSetReader : ObjectReaderBase
	{
		private ObjectManager objectManager;
		private TableInfo tableInfo;
		private ObjectSet objectSet;
		private bool useAlias;
		private int index;
		private IDataObject current;
		private bool isClosed;

		#region Constructor

		internal ObjectSetReader( ObjectManager objectManager, TableInfo tableInfo, ObjectSet objectSet, bool useAlias )
		{
			this.objectManager = objectManager;
			this.tableInfo = tableInfo;
			this.objectSet = objectSet;
			this.useAlias = useAlias;
			// The position starts at -1, so the first ReadNext moves to item 0.
			index = -1;
			current = null;
			isClosed = false;
		}

		#endregion Constructor

		#region Methods

		protected internal override IDataObject getCurrent()
		{
			return current;
		}

		protected internal override bool getIsClosed()
		{
			return isClosed;
		}

		/// <summary>
		/// 返回缓存的对象; 给定目标对象时把缓存的值复制到目标对象中
		/// </summary>
		protected internal override IDataObject DoRead( IDataObject dataObject, FieldInfoBase getField )
		{
			IDataObject cached = objectSet.GetItemAt( index );
			if ( dataObject == null )
			{
				return cached;
			}
			FieldSet fromFields = cached.GetDataObject().GetFieldValues();
			FieldSet toFields = dataObject.GetDataObject().GetFieldValues();
			int count = toFields.Count;
			for ( int i = 0; i < count; ++i )
			{
				// Fields are matched by position, so both objects need the same field order, and
				// with getField set only that one field is loaded and accepted.
				if ( getField == null || i == getField.GetIndex() )
				{
					toFields.GetIndex( i ).LoadValue( fromFields.GetIndex( i ).GetValue() );
					toFields.GetIndex( i ).AcceptValue();
				}
			}
			// AcceptChanges runs only for a full copy, and a single-field load leaves the rest of
			// the object's state as it was.
			if ( getField == null )
			{
				dataObject.GetDataObject().AcceptChanges();
			}
			return dataObject;
		}

		public override void Close()
		{
			isClosed = true;
		}

		internal override bool ReadNext()
		{
			current = null;
			++index;
			// After Close this returns false, even when items remain.
			return !isClosed && index < objectSet.Count;
		}

		internal override bool ReadNext( IDataObject dataObject, FieldInfoBase getField )
		{
			if ( Advance() )
			{
				current = DoRead( dataObject, getField );
				return true;
			}
			return false;
		}

		#endregion Methods
	}
}
