using System;
using System.Data;
using System.Collections;

namespace Galdezo.NObject
{
	public partial class ObjectSet : CollectionBase
	{
		private TableInfo _info;
		private DateTime _lastUpdateTime;

		/// <summary>
		/// Creates an empty ObjectSet of the given table.
		/// </summary>
		/// <param name="tableInfo">The mapping info of the objects in the set.</param>
		internal ObjectSet(TableInfo tableInfo)
		{
			_info = tableInfo;
		}

		/// <summary>
		/// Gets the object that describes how the table is mapped from an object to a database table.
		/// </summary>
		/// <returns>The mapping info object.</returns>
		internal TableInfo GetTableInfo()
		{
			while(_info != null) return _info;

			if(Count > 0) return GetItemAt(0).GetDataObject().GetTableInfo();
			return null;
		}

		internal IDataObject GetItemAt(int index)
		{
			// An index outside 0 to Count - 1 throws from the inner list.
			return (IDataObject)InnerList[index];
		}

		/// <summary>
		/// Gets the last time the current object was updated from the database.
		/// </summary>
		internal DateTime GetLoadedAt()
		{
			// This is default(DateTime) until SetLoadedAt is called.
			return _lastUpdateTime;
		}

		/// <summary>
		/// Gets the property item at the specified index.
		/// </summary>
		public IDataObject this[int index]
		{
			get
			{
				return this.GetItemAt(index);
			}
		}

		/// <summary>
		/// Gets the object that describes how the table is mapped from an object to a database table.
		/// </summary>
		/// <returns>The mapping info object.</returns>
		public TableInfo INFO
		{
			get{ return GetTableInfo();}
		}

		/// <summary>
		/// Sets the last time the current object was updated from the database.
		/// </summary>
		internal void SetLoadedAt(DateTime value)
		{
			_lastUpdateTime = value;
		}

		/// <summary>
		/// Remove the state-deleted object from this, and itself(cache cleanup.)
		/// </summary>
		internal void RemoveDeleted()
		{
			// This walks backwards so RemoveAt does not skip the item after one that was removed.
			for(int i=Count-1; i>=0; i--)
			{
				if(GetItemAt(i).GetDataObject().IsDeleted )
					RemoveAt(i);
			}
		}

		/// <summary>
		/// Determines whether it contains a specific value.
		/// </summary>
		/// <param name="dataObject">The DataObject.</param>
		/// <returns>true if it contains such a value.</returns>
		public bool Contains( IDataObject dataObject )
		{
			return InnerList.Contains( dataObject );
		}

		/// <summary>
		/// Deletes the objects in this ObjectSet that match the filter object's state.
		/// In other words, the object in this ObjectSet will be deleted if the filter
		/// object's value is unspecified or is identical to (=) the corresponding field
		/// value in an object of this ObjectSet.
		/// </summary>
		/// <returns>The number of the matched/deleted objects.</returns>
		public int DeleteMatch(IDataObject filterObject)
		{
			// The count includes matched items that stay in this set because a transaction is
			// open.
			return GetSubSetPrivate(filterObject, RemoveMode.Delete).Count;

		}

        /// <summary>
        /// delete matched rows of query condition
        /// </summary>
        /// <param name="condition">query conditon</param>
        /// <returns>count of delete succeeded</returns>
        public int DeleteMatch(QueryCondition condition)
        {
            return this.SelectMatches(condition, RemoveMode.Delete).Count;
        }

		/// <summary>
		/// Deletes the objects in this ObjectSet that match the specific fieldInfo object
		/// and value parameters. In other words, the object in this ObjectSet will be deleted 
		/// if the field specified by <code>fieldInfo</code> has a specific <code>value</code>. 
		/// </summary>
		/// <param name="fieldInfo">Field information object, which holds the field schema and DAO metadata.</param>
		/// <param name="value">A value object of the corresponding property.
		/// It represents the index value which is used to match the certain field.</param>
		/// <returns>The number of the matched/deleted objects.</returns>
		public int DeleteMatch(FieldInfoBase fieldInfo, object value)
		{
			return GetSubSetPrivate(fieldInfo, value, RemoveMode.Delete).Count;
		}

		/// <summary>
		/// Removes the (objects in this ObjectSet) objects from this ObjectSet that match 
		/// the filter object's state. In other words, the object in this ObjectSet will be
		/// removed if the filter object's value is unspecified or is identical to (=) the
		/// corresponding field value in an object of this ObjectSet.
		/// </summary>
		/// <param name="filterObject">Filter object value.</param>
		/// <returns>The number of the matched/removed objects.</returns>
		public int RemoveMatch(IDataObject filterObject)
		{
			return GetSubSetPrivate(filterObject, RemoveMode.Remove).Count;

		}

		/// <summary>
		/// Removes the objects from this ObjectSet that match the query condition object.
		/// </summary>
		/// <param name="condition">Query conditon object.</param>
		/// <returns>The number of the matched/removed objects.</returns>
		public int RemoveMatch(QueryCondition condition)
		{
			return SelectMatches(condition, RemoveMode.Remove).Count;
		}

		/// <summary>
		/// Removes the (objects in this ObjectSet) objects from this ObjectSet that match the 
		/// specific fieldInfo object and value parameters. In other words, the object in this ObjectSet will be
		/// removed if the field specified by <code>fieldInfo</code> has a specific <code>value</code>. 
		/// </summary>
		/// <param name="fieldInfo">Field information object, which holds the field schema and DAO metadata.</param>
		/// <param name="value">A value object of the corresponding property.
		/// It represents the index value which is used to match the certain field.</param>
		/// <returns>The number of the matched/removed objects.</returns>
		public int RemoveMatch(FieldInfoBase fieldInfo, object value)
		{
			return GetSubSetPrivate(fieldInfo, value, RemoveMode.Remove).Count;
		}

		/// <summary>
		/// Determines the index of the object in this ObjectSet.
		/// </summary>
		/// <param name="dataObject">The DataObject.</param>
		/// <returns>The index value of the given object in this ObjectSet. </returns>
		public int IndexOf( IDataObject dataObject )
		{
			return InnerList.IndexOf( dataObject );
		}


		/// <summary>
		/// Merge the objects from objectSet to this ObjectSet. (In other words, the objects in
		/// objectSet are added to the end of this ObjectSet.
		/// </summary>
		/// <param name="objectSet"></param>
		public void MergeWith( ObjectSet objectSet )
		{
			// The count is read once, so merging a set with itself doubles it instead of looping
			// forever. A set of 3 becomes 6 items.
			for( int i = objectSet.Count, j = 0; j < i; ++j)
				this.Add( objectSet.GetItemAt(j) );
		}

		
		/// <summary>
		/// Updates the DataObject in this ObjectSet from the valueObject that match the filter object's state.
		/// In other words, two items will be matched if the filter object's value is unspecified or identical
		/// to the corresponding field value of the item in ObjectSet.
		/// Only the objects in this ObjectSet are updated.
		/// </summary>
		/// <param name="filterObject">Filter object value.</param>
		/// <param name="valueObject">The value object used to update the matched items in ObjectSet.</param>
        /// <returns>Return updated rows' Count.</returns>
        public int UpdateMatch(IDataObject filterObject, IDataObject valueObject)
        {
            return this.UpdateMatch(filterObject, valueObject, false);
        }

		/// <summary>
		/// Updates the matched objects in this ObjectSet from the valueObject that match the filter object's state.
		/// In other words, two items will be matched if the filter object's value is unspecified or identical
		/// to the corresponding field value of the item in ObjectSet.
		/// Only the objects in this ObjectSet are updated.
		/// </summary>
		/// <param name="filterObject">Filter object value.</param>
		/// <param name="valueObject">The value object used to update the matched items in ObjectSet.</param>
		/// <param name="updateDatabase">True to update the matched items in database immediately;
		/// False to update the matched items lazily when they are saved.
		/// </param>
        /// <returns>Return count of updated rows</returns>
		public int UpdateMatch(IDataObject filterObject, IDataObject valueObject, bool updateDatabase)
		{
            // The subset is taken before any values change, so matching uses the values from
            // before the update.
            ObjectSet subset = GetSubSet(filterObject);
            Update(subset,valueObject,updateDatabase);
            // The count is the number of matched items, whether or not they were saved to the
            // database.
            return subset.Count;
		}

		/// <summary>
		/// Updates the matched objects in this ObjectSet from the valueObject that matche the query condition object.
		/// In other words, two items will be matched if the filter object's value is unspecified or identical
		/// to the corresponding field value of the item in ObjectSet.
		/// Only the objects in this ObjectSet are updated.
		/// </summary>
		/// <param name="queryCondition">The query Condition object.</param>
		/// <param name="valueObject">The value object used to update the matched items in ObjectSet.</param>
		/// <param name="updateDatabase">True to update the matched items in database immediately;
		/// False to update the matched items lazily when they are saved.
		/// </param>
        /// <returns>Return count of updated rows</returns>
		public int UpdateMatch(QueryCondition queryCondition, IDataObject valueObject, bool updateDatabase)
		{
            ObjectSet subSet = this.GetSubSet(queryCondition);
            Update(subSet, valueObject, updateDatabase);
            return subSet.Count;
		}

        static void Update(ObjectSet subSet, IDataObject valueObject, bool updateDatabase)
        {
            // Each item takes the value object's values first. It is saved only when
            // updateDatabase is true; otherwise the change waits until the item is saved.
            foreach (IDataObject o in subSet)
            {
                o.GetDataObject().SetValueObject(valueObject);
                if (updateDatabase)
                    o.GetDataObject().Save();
            }
        }

		/// <summary>
		/// Adds an object to the ObjectSet.
		/// </summary>
		/// <param name="dataObject">The sbject to be added to the end of the ObjectSet.</param>
		/// <returns>The index value of the newly added object.</returns>
		public int Add( IDataObject dataObject )
		{
			// Writing through InnerList skips the CollectionBase OnInsert and OnValidate hooks.
			// RemoveAt on the collection still runs the remove hooks.
			return InnerList.Add( dataObject );
		}


		/// <summary>
		/// Inserts an element into the ObjectSet at the specified index.
		/// </summary>
		/// <param name="index">The index value to insert.</param>
		/// <param name="dataObject">The object to insert.</param>
		public void Insert( int index, IDataObject dataObject )
		{
			InnerList.Insert( index, dataObject );
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the ObjectSet.
		/// </summary>
		/// <param name="dataObject">The DataObject to remove from the ObjectSet.</param>
		public void Remove( IDataObject dataObject )
		{
			InnerList.Remove( dataObject );
		}

		/// <summary>
		/// Builds a new object of the field's owner table with only this field set. Its other
		/// fields stay unspecified, so they match any value in Match.
		/// </summary>
		private IDataObject GetFilterObject(FieldInfoBase fieldInfo, object value)
		{
			IDataObject dataObject = fieldInfo.GetOwner().NewDataObject();
			dataObject.GetDataObject().GetFieldValues().GetIndex(fieldInfo.GetIndex()).SetValue(value);
			return dataObject;
		}

		/// <summary>
		/// Creates a new ObjectSet that is a copy of the current instance.
		/// </summary>
		/// <returns>A new ObjectSet that is a copy of the current instance.</returns>
		public ObjectSet Clone()
		{
			// The new set holds the same item references, so changing an item through the clone
			// also changes it here.
			ObjectSet objectSet = new ObjectSet(this.GetTableInfo() );

			for(int i = this.Count, j = 0; j < i; j++ )
			{
				objectSet.Add( this.GetItemAt(j) );
			}
			return objectSet;
		}

		/// <summary>
		/// Sorts the elements in the entire ObjectSet according to the orderBy object.
		/// </summary>
		/// <param name="orderBy">OrderBy object that describes the orders of sorting.</param>
		public void Sort(OrderBy orderBy)
		{
			// An empty set, or one with no table info, is left unsorted. No comparer is created
			// for it.
			if(Count>0)
			{
				TableInfo tableInfo = this.GetTableInfo();
				if(tableInfo!=null)
				{
					this.InnerList.Sort(new ObjectOrderComparer(tableInfo,orderBy));
				}
			}
		}

		/// <summary>
		/// Sorts the elements in the entire ObjectSet according to the fieldInfo parameter their
		/// moreFields parameters.
		/// </summary>
		/// <param name="fieldInfo">Name of the field which is used to sort.</param>
		/// <param name="moreFields">More fields objects to sort when all previous fields are equal.</param>
		public void Sort(FieldInfoBase fieldInfo, params FieldInfoBase[] moreFields)
		{
			OrderBy orderBy = OQL.OrderBy(fieldInfo);
            foreach (FieldInfoBase nextField in moreFields)
				orderBy = orderBy.Order(nextField);
			this.Sort(orderBy);
		}

		
		/// <summary>
		/// Sorts the elements in the entire ObjectSet according to the fieldInfo parameter and  their
		/// moreFields parameters in the descent order.
		/// </summary>
		/// <param name="fieldInfo">Name of the field which is used to sort.</param>
		/// <param name="moreFields">More fields objects to sort when all previous fields are equal.</param>
		public void SortDesc(FieldInfoBase fieldInfo, params FieldInfoBase[] moreFields)
		{
			OrderBy orderBy = OQL.OrderBy(fieldInfo).Desc();
            foreach (FieldInfoBase nextField in moreFields)
				orderBy = orderBy.Order(nextField).Desc();
			this.Sort(orderBy);
		}


		/// <summary>
		/// Creates or gets a subset of this ObjectSet matching the query condition in queryCondition object.
		/// </summary>
		/// <param name="condition">The query object to hold query condition.</param>
		/// <returns>The subset where. The Count property == 0 if none objects are matched.</returns>
		public ObjectSet GetSubSet(QueryCondition condition)
		{
			return SelectMatches(condition, RemoveMode.None);
		}


        internal ObjectSet SelectMatches(QueryCondition condition, RemoveMode op)
		{
            ObjectSet objectSet = null;
            int i = this.Count;
            if (i > 0)
            {
                ConditionFilter calc = new ConditionFilter(GetTableInfo(), condition);
                // An unmatchable condition throws in every mode except RemoveCache. That mode
                // returns null, so its callers must check for null before reading Count.
                if (calc.Matchable == false)
                {
                    if (op != RemoveMode.RemoveCache)
                        throw new Exception(OqlErrors.OQL_UnknownCondition);
                    return null;
                }

                objectSet = new ObjectSet(GetTableInfo());
                // Walking backwards lets OperateObjectIf call RemoveAt(i) without shifting the
                // items still to be visited. Inserting each match at position 0 keeps the subset
                // in this set's order. For example, matches at 1 and 3 give a subset of [1, 3].
                for (--i; i >= 0; i--)
                {
                    IDataObject item = GetItemAt(i);

                    if (calc.IsMatch(item.GetDataObject()))
                    {
                        objectSet.Insert(0, item);
                        OperateObjectIf(op, item, i);
                    }
                }
            }
            // An empty set never builds a ConditionFilter, so an unmatchable condition on an empty
            // set returns an empty subset instead of throwing.
            return objectSet ?? new ObjectSet(GetTableInfo());
		}

        /// <summary>
        /// Applies the mode to one matched item at index. Callers must pass the item's current
        /// index and walk backwards, because Remove, RemoveCache and Delete outside a transaction
        /// shift the items after it. None leaves the set as it is.
        /// </summary>
        private void OperateObjectIf(RemoveMode op, IDataObject item, int index)
        {
            switch (op)
            {
                case RemoveMode.Delete:
                    // Outside a transaction the item leaves this set at once. Inside one it stays,
                    // and this set is registered with the object manager instead. Either way
                    // Delete is then called on the item.
                    if (!item.GetDataObject().GetObjectManager().IsInTransaction())
                    {
                        RemoveAt(index);
                    }
                    else
                        item.GetDataObject().GetObjectManager().AddObjectSet(this);
                    if (op == RemoveMode.Delete)
                        item.GetDataObject().Delete();
                    return;
                // the rows are gone from the database: no object is deleted that commit could remove later
                case RemoveMode.RemoveCache:
                case RemoveMode.Remove:
                    RemoveAt(index);
                    break;
            }
        }


		/// <summary>
		/// Creates or gets a subset of this ObjectSet in which the objects are matched to the filter object.
		/// If two objects match, the index fields of the two objects have an identical values, and 
		///and the object that has unspecified index fields always match other object. Therefore, instead 
		///of creating a new search condition, a filter objec wich has only partial index fields specified
		/// can be passed to this method.
		/// </summary>
		/// <param name="filterObject">The object to be matched with the object in ObjectSet.</param>
		/// <returns>The subset. The Count property == 0 if none objects are matched.</returns>
		public ObjectSet GetSubSet(IDataObject filterObject)
		{
			return GetSubSetPrivate(filterObject, RemoveMode.None);
		}

		/// <summary>
		/// Returns the subset of this ObjectSet in which the objects are matched to the filter object.
		/// If two objects match, then the index fields of the two objects have an identical values, and 
		/// an object that has unspecified index fields always match other object. Therefore, a filter object
		/// without all index fields specified can be passed to this method instead of creating a new condition.
		/// </summary>
		/// <param name="filterObject">The object to be matched with the object in ObjectSet.</param>
		/// <param name="op">The operation to add the objects matched the filter to the subset.</param>
		/// <returns>The subset. The Count property == 0 if none objects are matched.</returns>
		private ObjectSet GetSubSetPrivate(IDataObject filterObject, RemoveMode op)
		{
			ObjectSet objectSet = new ObjectSet( GetTableInfo() );
			// This walks backwards for the same reason as SelectMatches: removals by
			// OperateObjectIf must not shift items not yet visited. Inserting at 0 keeps the
			// subset in the set's order.
			for( int i = Count - 1; i >= 0; i-- )
			{
                IDataObject current = GetItemAt(i);
                DataObject dataObject = current.GetDataObject();
                if (dataObject.Match(filterObject))
                {
                    objectSet.Insert(0, current);
                    OperateObjectIf(op, current, i);
                }
			}
			return objectSet;
		}

		/// <summary>
		/// Creates or gets the subset of this ObjectSet matching the fieldInfo parameter and the value parameter. 
		/// </summary>
		/// <param name="fieldInfo">The Field information object, describes what field to be matched.</param>
		/// <param name="value">The object to be matched with the object in ObjectSet.</param>
		/// <returns>The subset. The Count property == 0 if none objects are matched.</returns>
		public ObjectSet GetSubSet(FieldInfoBase fieldInfo, object value)
		{
			return GetSubSetPrivate( fieldInfo, value, RemoveMode.None );
		}

		private ObjectSet GetSubSetPrivate(FieldInfoBase fieldInfo, object value, RemoveMode op)
		{
			return GetSubSetPrivate( GetFilterObject( fieldInfo, value ), op );
		}

		/// <summary>
		/// Gets the first object that matches the search criteria specified in the condition parameter. 
		/// </summary>
		/// <param name="condition">QueryCondition object that describes the search condition.</param>
		/// <returns>The first found object, or null if no object is found.</returns>
		public IDataObject Find(QueryCondition condition)
        {
            IDataObject result = null;
            if (Count > 0)
            {
                ConditionFilter calc = new ConditionFilter(GetTableInfo(),condition);
                // The condition is checked only when the set has items, so an empty set returns
                // null even for an unmatchable condition.
                if (calc.Matchable == false)
                    throw new Exception(OqlErrors.OQL_UnknownCondition);

                IEnumerator enumerator = this.GetEnumerator ();
                while(enumerator.MoveNext())
                {
                    IDataObject item = (IDataObject)enumerator.Current;
                    // The first match in enumeration order is returned, and the search stops
                    // there.
                    if (calc.IsMatch(item))
                    {
                        result = item;
                        break;
                    }
                }
            }

            return result;
		}


		/// <summary>
		/// Gets the first item in this ObjectSet of which the mapping table matches the filter object. 
		/// If two objects match, then the index fields of the two objects have an identical values, and 
		/// an object that has unspecified index fields always match other object. Therefore, a filter object
		/// without all index fields specified can be passed to this method instead of creating a new condition.
		/// </summary>
		/// <param name="filterObject">An object used as filter criteria.</param>
		/// <returns>The first found item, or null if none is found.</returns>
		public IDataObject Find(IDataObject filterObject)
		{
			// The count is read once at the start. The first matching item in index order is
			// returned.
			for(int i = Count, j=0; j<i; ++j)
			{
				DataObject current = this.GetItemAt(j).GetDataObject();
				if(current.Match(filterObject))
					return GetItemAt(j);
			}

			return null;
		}

		/// <summary>
		/// Gets the first item in this ObjectSet of which the mapping table matches the given search criteria.
		/// </summary>
		/// <param name="fieldInfo">The field info to be used.</param>
		/// <param name="value">The value to match. This value must be identical to the one of item in this ObjectSet.</param>
		/// <returns>The first found item, or null if none is found.</returns>
		public IDataObject Find(FieldInfoBase fieldInfo, object value)
		{
			return Find(GetFilterObject( fieldInfo, value) );
		}
	}
}
