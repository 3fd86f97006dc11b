namespace Galdezo.NObject {
    /// <summary>The IndexInfoSet class stores a count of members and a list of IndexInfo references.</summary>
    public class IndexInfoSet : System.Collections.CollectionBase {
        protected internal IndexInfoSet() {
        }
        /// <summary>Retrieves IndexInfo object from this IndexInfoSet which location in the collection corresponds to the specified index value.</summary>
        /// <param name="index">The location of the element in the IndexInfoSet to retrieve.</param>
        /// <returns>Returns a IndexInfo object from this IndexInfoSet at that index location.</returns>
        public IndexInfo this[int index] {
            get {
                return GetIndexInfoAt(index);
            }
        }
        /// <summary>Returns the location in this IndexInfoSet of a specified IndexInfo element.</summary>
        /// <param name="indexInfo">The IndexInfo object queried for in this IndexInfoSet.</param>
        /// <returns>The index of the indexInfo param in this IndexInfoSet, if found; otherwise, -1.</returns>
        public int IndexOf(IndexInfo indexInfo) {
            return InnerList.IndexOf(indexInfo);
        }
        /// <summary>Determines whether this IndexInfoSet contains the IndexInfo object specified.</summary>
        /// <param name="indexInfo">The IndexInfo object queried for in this IndexInfoSet.</param>
        /// <returns>True if the specified IndexInfo is in this IndexInfoSet; otherwise, false.</returns>
        public bool Contains(IndexInfo indexInfo) {
            return InnerList.Contains(indexInfo);
        }
        internal IndexInfo GetIndexInfoAt(int i_index) {
            return (IndexInfo)InnerList[i_index];
        }
        internal int AddIndexInfo(IndexInfo i_indexInfo) {
            // Duplicates are not rejected. The returned value is the new entry's position.
            return InnerList.Add(i_indexInfo);
        }
        internal void InsertIndexInfo(int i_index, IndexInfo i_indexInfo) {
            // Inserting shifts later entries to higher positions. Removing, by contrast, drops
            // only the first equal entry and does nothing if none is found.
            InnerList.Insert(i_index, i_indexInfo);
        }
        internal void RemoveIndexInfo(IndexInfo i_indexInfo) {
            InnerList.Remove(i_indexInfo);
        }
    }
    public class RelationInfo {
        private string m_childRelationAlias;
        private TableInfo m_childTable;
        private FieldInfoPairSet m_fieldInfoPairs;
        private int m_index;
        private TableInfo m_owner;
        private string m_parentRelationAlias;
        private TableInfo m_parentTable;
        public RelationInfo(TableInfo owner, string parentRelationAlias, string childRelationAlias) {
            m_owner = owner;
            m_parentRelationAlias = parentRelationAlias;
            m_childRelationAlias = childRelationAlias;
            m_fieldInfoPairs = new FieldInfoPairSet();
        }
        internal string GetChildAlias() {
            return m_childRelationAlias;
        }
        internal FieldInfoPairSet GetFieldInfoPairs() {
            return m_fieldInfoPairs;
        }
        internal int GetRelationIndex() {
            return m_index;
        }
        internal TableInfo GetRelationOwner() {
            return m_owner;
        }
        internal string GetParentAlias() {
            return m_parentRelationAlias;
        }
        internal void SetChildTable(TableInfo value) {
            m_childTable = value;
        }
        /// <summary>
        /// The subclass constructors call this with the position returned when the relation was
        /// added to its owner's set.
        /// </summary>
        internal void SetRelationIndex(int value) {
            m_index = value;
        }
        internal void SetParentTable(TableInfo value) {
            m_parentTable = value;
        }
        protected internal TableInfo getChildTable() {
            return m_childTable;
        }
        protected internal TableInfo getParentTable() {
            return m_parentTable;
        }
        /// <summary>Gets the alias used in SQL when querying child table.</summary>
        public string ChildRelationAlias {
            get {
                return GetChildAlias();
            }
        }
        /// <summary>Gets the field info pairs of this relation.</summary>
        public FieldInfoPairSet FieldInfoPairs {
            get {
                return GetFieldInfoPairs();
            }
        }
        /// <summary>Gets the index of this RelationInfo in the owner collection.</summary>
        public int Index {
            get {
                return GetRelationIndex();
            }
        }
        /// <summary>Gets the owner of this relation.</summary>
        public TableInfo Owner {
            get {
                return GetRelationOwner();
            }
        }
        /// <summary>Gets the alias used in SQL when querying parent table.</summary>
        public string ParentRelationAlias {
            get {
                return GetParentAlias();
            }
        }
    }
    /// <summary>The ChildRelationInfo class contains the information referencing the parent and child table field objects linked as a child relationship.</summary>
    public class ChildRelationInfo : RelationInfo {
        private ParentRelationInfo m_parentRelation;
        /// <summary>Constructs a ChildRelationInfo linked to the specified ParentRelationInfo parent and owner with relation alias strings.</summary>
        public ChildRelationInfo(ParentRelationInfo parentRelation, TableInfo owner, string parentRelationAlias, string childRelationAlias) : base(owner, parentRelationAlias, childRelationAlias) {
            // The base constructor has already run when this executes. This relation is added to
            // the owner's child relations before the link back is made, and Index is its position
            // at that moment. A null parentRelation fails two lines below, after this relation is
            // already in the owner's set.
            SetRelationIndex(owner.GetChildRelations().AddRelationInfo(this));
            m_parentRelation = parentRelation;
            // After this call, parentRelation.GetChildRelation returns this object. If a second
            // ChildRelationInfo is built for the same parent relation, the last one wins.
            parentRelation.SetChildRelation(this);
        }
        /// <summary>Retrieves the foreign key TableInfo that is the child for this ChildRelationInfo.</summary>
        internal TableInfo ResolveChildTable() {
            return getChildTable();
        }
        /// <summary>Retrieves the TableInfo that is the parent for this ChildRelationInfo.</summary>
        internal TableInfo ResolveOwnerTable() {
            return getParentTable();
        }
        /// <summary>Retrieves the ParentRelationInfo linked to this ChildRelationInfo.</summary>
        internal ParentRelationInfo GetParentRelation() {
            return m_parentRelation;
        }
        /// <summary>Retrieves the foreign key TableInfo that is the child for this ChildRelationInfo.</summary>
        public TableInfo ChildTable {
            get {
                return ResolveChildTable();
            }
        }
        /// <summary>Retrieves the TableInfo that is the parent for this ChildRelationInfo.</summary>
        public TableInfo OwnerTable {
            get {
                return ResolveOwnerTable();
            }
        }
    }
    /// <summary>The FieldInfoPair class contains the relation information referencing the parent and child fields.</summary>
    public class FieldInfoPair {
        private FieldInfoBase m_childField;
        private int m_index;
        private RelationInfo m_owner;
        private FieldInfoBase m_parentField;
        /// <summary>Constructs a FieldInfoPair linked to the specified RelationInfo parent and owner with field objects.</summary>
        public FieldInfoPair(RelationInfo owner, FieldInfoBase parentField, FieldInfoBase childField) {
            m_owner = owner;
            m_parentField = parentField;
            m_childField = childField;
            // The pair registers itself with its owner and keeps the position returned. The
            // owner's parent and child tables are then overwritten from the two fields' owners.
            // The last pair added therefore decides which tables the relation joins, so all pairs
            // of one relation should come from the same two tables.
            m_index = owner.GetFieldInfoPairs().AddFieldInfoPair(this);
            owner.SetParentTable(parentField.GetOwner());
            owner.SetChildTable(childField.GetOwner());
        }
        /// <summary>Retrieves the FieldInfoBase that used as the child relationship for constructing this FieldInfoPair.</summary>
        internal FieldInfoBase GetChildField() {
            return m_childField;
        }
        /// <summary>Retrieves the index number of this FieldInfoPair in its owning collection, RelationInfo.FieldInfoPairs.</summary>
        internal int GetPairIndex() {
            return m_index;
        }
        /// <summary>Retrieves the RelationInfo that owns this FieldInfoPair.</summary>
        internal RelationInfo GetPairOwner() {
            return m_owner;
        }
        /// <summary>Retrieves the FieldInfoBase that used as the parent relationship for constructing this FieldInfoPair.</summary>
        internal FieldInfoBase GetParentField() {
            return m_parentField;
        }
        /// <summary>Retrieves the FieldInfoBase that used as the child relationship for constructing this FieldInfoPair.</summary>
        public FieldInfoBase ChildField {
            get {
                return GetChildField();
            }
        }
        /// <summary>Retrieves the index number of this FieldInfoPair in its owning collection, RelationInfo.FieldInfoPairs.</summary>
        public int Index {
            get {
                return GetPairIndex();
            }
        }
        /// <summary>Retrieves the RelationInfo that owns this FieldInfoPair.</summary>
        public RelationInfo Owner {
            get {
                return GetPairOwner();
            }
        }
        /// <summary>Retrieves the FieldInfoBase that used as the parent relationship for constructing this FieldInfoPair.</summary>
        public FieldInfoBase ParentField {
            get {
                return GetParentField();
            }
        }
    }
    /// <summary>The FieldInfoPairSet class stores a count of members and a list of FieldInfoPair references.</summary>
    public class FieldInfoPairSet : System.Collections.CollectionBase {
        protected internal FieldInfoPairSet() {
        }
        /// <summary>Retrieves FieldInfoPair object from this FieldInfoPairSet which location in the collection corresponds to the specified index value.</summary>
        /// <param name="index">The location in the FieldInfoPairSet of the FieldInfoPair object to be retrieved.</param>
        /// <returns>Returns FieldInfoPair from this FieldInfoPairSet's List at specified index.</returns>
        public FieldInfoPair this[int index] {
            get {
                return GetFieldInfoPairAt(index);
            }
        }
        /// <summary>Returns the location in this FieldInfoPairSet of a specified FieldInfoPair element.</summary>
        /// <param name="fieldInfoPair">The FieldInfoPair object to be queried for in this FieldInfoPairSet.</param>
        /// <returns>The ordinal position in this FieldInfoPairSet where fieldInfoPair was found otherwise a return value of -1 indicates that element was not found.</returns>
        public int IndexOf(FieldInfoPair fieldInfoPair) {
            return InnerList.IndexOf(fieldInfoPair);
        }
        /// <summary>Determines whether this FieldInfoPairSet contains the FieldInfoPair specified.</summary>
        /// <param name="fieldInfoPair">The FieldInfoPair object to be queried for in this FieldInfoPairSet.</param>
        /// <returns>True if the specified FieldInfoPair exists in this FieldInfoPairSet; otherwise, false.</returns>
        public bool Contains(FieldInfoPair fieldInfoPair) {
            return InnerList.Contains(fieldInfoPair);
        }
        internal FieldInfoPair GetFieldInfoPairAt(int i_index) {
            return (FieldInfoPair)InnerList[i_index];
        }
        internal int AddFieldInfoPair(FieldInfoPair i_fieldInfoPair) {
            return InnerList.Add(i_fieldInfoPair);
        }
        internal void InsertFieldInfoPair(int i_index, FieldInfoPair i_fieldInfoPair) {
            // As with relations, inserting or removing shifts later pairs without updating the
            // Index each stored when added.
            InnerList.Insert(i_index, i_fieldInfoPair);
        }
        internal void RemoveFieldInfoPair(FieldInfoPair i_fieldInfoPair) {
            InnerList.Remove(i_fieldInfoPair);
        }
    }
    public class ParentRelationInfo : RelationInfo {
        private ChildRelationInfo m_childRelation;
        public ParentRelationInfo(TableInfo owner, string parentRelationAlias, string childRelationAlias) : base(owner, parentRelationAlias, childRelationAlias) {
            // The link to the child relation stays null until a ChildRelationInfo is constructed
            // for this parent relation.
            SetRelationIndex(owner.GetParentRelations().AddRelationInfo(this));
        }
        internal TableInfo ResolveChildTable() {
            return getChildTable();
        }
        internal TableInfo ResolveParentTable() {
            return getParentTable();
        }
        /// <summary>Retrieves the ChildRelationInfo linked to this ParentRelationInfo.</summary>
        internal ChildRelationInfo GetChildRelation() {
            return m_childRelation;
        }
        internal void SetChildRelation(ChildRelationInfo value) {
            m_childRelation = value;
        }
        /// <summary>
        /// For a parent relation, OwnerTable returns the relation's child table.
        /// ChildRelationInfo.OwnerTable, by contrast, returns the parent table.
        /// </summary>
        public TableInfo OwnerTable {
            get {
                return ResolveChildTable();
            }
        }
        /// <summary>Retrieves the TableInfo that is the parent for this ParentRelationInfo.</summary>
        public TableInfo ParentTable {
            get {
                return ResolveParentTable();
            }
        }
    }
    /// <summary>The RelationInfoSet class stores a count of members and a list of RelationInfo references.</summary>
    public class RelationInfoSet : System.Collections.CollectionBase {
        protected internal RelationInfoSet() {
        }
        /// <summary>Retrieves RelationInfo from this RelationInfoSet which location in the collection corresponds to the index specified.</summary>
        /// <param name="index">The index of the element in the RelationInfoSet you wish to retrieve.</param>
        /// <returns>Returns a RelationInfo at that index location.</returns>
        public RelationInfo this[int index] {
            get {
                return GetRelationInfoAt(index);
            }
        }
        internal RelationInfo GetRelationInfoAt(int i_index) {
            return (RelationInfo)InnerList[i_index];
        }
        internal RelationInfo FindRelationByTable(TableInfo i_tableInfo) {
            foreach (RelationInfo relationInfo in InnerList) {
                // Tables are matched by reference against either end, and the first match in
                // insertion order wins. The tables come from the last FieldInfoPair added. A
                // relation with no pairs has null tables, so it matches a null argument.
                if (object.ReferenceEquals(relationInfo.getParentTable(), i_tableInfo) || object.ReferenceEquals(relationInfo.getChildTable(), i_tableInfo)) {
                    return relationInfo;
                }
            }
            return null;
        }
        /// <summary>Retrieves the first RelationInfo in this RelationInfoSet whose parent or child table is the TableInfo specified.</summary>
        /// <param name="tableInfo">The TableInfo that the relation links to.</param>
        /// <returns>Returns the matching RelationInfo, or null if none is found.</returns>
        public RelationInfo this[TableInfo tableInfo] {
            get {
                return FindRelationByTable(tableInfo);
            }
        }
        /// <summary>Returns the location in this RelationInfoSet of a specified RelationInfo element.</summary>
        /// <param name="relationInfo">The RelationInfo object to be queried for in this RelationInfoSet.</param>
        /// <returns>The ordinal position in this RelationInfoSet where relationInfo was found otherwise a return value of -1 indicates that element was not found.</returns>
        public int IndexOf(RelationInfo relationInfo) {
            return InnerList.IndexOf(relationInfo);
        }
        /// <summary>Determines whether this RelationInfoSet contains the RelationInfo specified.</summary>
        /// <param name="relationInfo">The RelationInfo object queried for in this RelationInfoSet.</param>
        /// <returns>True if the specified RelationInfo is in this RelationInfoSet; otherwise, false.</returns>
        public bool Contains(RelationInfo relationInfo) {
            return InnerList.Contains(relationInfo);
        }
        internal int AddRelationInfo(RelationInfo i_relationInfo) {
            return InnerList.Add(i_relationInfo);
        }
        /// <summary>
        /// Inserting or removing shifts the positions of later entries, but the Index each relation
        /// stored when it was added is not updated.
        /// </summary>
        internal void InsertRelationInfo(int i_index, RelationInfo i_relationInfo) {
            InnerList.Insert(i_index, i_relationInfo);
        }
        internal void RemoveRelationInfo(RelationInfo i_relationInfo) {
            InnerList.Remove(i_relationInfo);
        }
    }
    /// <summary>The SchemaInfo class stores the name and tables defined for a database schema.</summary>
    public class SchemaInfo {
        private TableInfoSet m_tables;
        private string m_name;
        /// <summary>Constructs a SchemaInfo with the specified name and no tables; each TableInfo constructed for it registers itself.</summary>
        /// <param name="name">The name of the schema.</param>
        public SchemaInfo(string name) {
            m_name = name;
            m_tables = new TableInfoSet();
        }
        /// <summary>Retrieves the TableInfo of this schema whose alias matches the string specified.</summary>
        /// <param name="alias">The alias of the TableInfo to retrieve.</param>
        /// <returns>The matching TableInfo, or null if not found.</returns>
        public TableInfo TableByAlias(string alias) {
            return m_tables.TableByAlias(alias);
        }
        internal string GetSchemaName() {
            return m_name;
        }
        internal TableInfoSet GetTableSet() {
            return m_tables;
        }
        /// <summary>Gets the name of this schema.</summary>
        public string Name {
            get {
                return GetSchemaName();
            }
        }
        /// <summary>Gets the tables defined for this schema.</summary>
        public TableInfoSet Tables {
            get {
                return GetTableSet();
            }
        }
    }
    /// <summary>Represents database schema and Object Relation Mapping definitions for a single SQL database table.</summary>
    public abstract partial class TableInfo : ITableInfo, IOqlVectorExpr, IVectorExpr {
        private string m_alias;
        private CacheType m_cacheType;
        private string m_caption;
        private RelationInfoSet m_childRelations;
        private FieldInfoSet m_fields;
        private int m_index;
        private IndexInfoSet m_indexs;
        private bool m_isReadOnly;
        private string m_name;
        private SchemaInfo m_owner;
        private RelationInfoSet m_parentRelations;
        private string m_schemaName;
        internal IDataObject CreateDataObject(ObjectManager i_objectManager) {
            IDataObject dataObject = NewDataObject();
            // The object manager is set before the object is returned, so callers always receive
            // an object bound to i_objectManager.
            dataObject.GetDataObject().SetObjectManager(i_objectManager);
            return dataObject;
        }
        /// <summary>
        /// The base table reports itself as not cacheable. Subclasses may override this.
        /// </summary>
        internal virtual bool IsCacheable() {
            return false;
        }
        internal string GetAlias() {
            return m_alias;
        }
        internal FieldInfoBase GetAutoIncrementField() {
            // The first auto-increment field in field order is returned, or null if there is none.
            // The do/while(false) body runs exactly once.
            for (int r_count = GetFields().Count, r_fieldInfoIndex = 0; r_fieldInfoIndex < r_count; r_fieldInfoIndex++) {
                FieldInfoBase r_fieldInfo = GetFields().GetIndex(r_fieldInfoIndex);
                do {
                    if (r_fieldInfo.GetIsAutoIncrement()) {
                        return r_fieldInfo;
                    }
                } while (false);
            }
            return null;
        }
        internal CacheType GetCacheType() {
            return m_cacheType;
        }
        internal string GetCaption() {
            return m_caption;
        }
        internal RelationInfoSet GetChildRelations() {
            return m_childRelations;
        }
        internal FieldInfoSet GetFields() {
            return m_fields;
        }
        internal int GetTableIndex() {
            return m_index;
        }
        internal IndexInfoSet GetIndexes() {
            return m_indexs;
        }
        internal bool GetIsReadOnly() {
            return m_isReadOnly;
        }
        internal string GetName() {
            return m_name;
        }
        internal SchemaInfo GetOwner() {
            return m_owner;
        }
        internal RelationInfoSet GetParentRelations() {
            return m_parentRelations;
        }
        internal FieldInfoSet GetPrimaryKeys() {
            for (int r_count = GetIndexes().Count, r_index = 0; r_index < r_count; r_index++) {
                IndexInfo r_indexInfo = GetIndexes().GetIndexInfoAt(r_index);
                do {
                    if (r_indexInfo.IsPrimaryKey()) {
                        // The fields of the first index marked primary are returned. If no index
                        // is primary, this throws.
                        return GetIndexes().GetIndexInfoAt(r_index).GetFields();
                    }
                } while (false);
            }
            throw new System.Exception("No primary key");
        }
        internal string GetSchemaName() {
            return m_schemaName;
        }
        internal RelationInfo FindRelation(TableInfo i_otherTableInfo) {
            // Parent relations are searched first. If the other table is linked both ways, the
            // parent relation is returned; if it is linked neither way, the result is null.
            RelationInfo r_relationInfo = GetParentRelations().FindRelationByTable(i_otherTableInfo);
            if (r_relationInfo != null) {
                return r_relationInfo;
            }
            return GetChildRelations().FindRelationByTable(i_otherTableInfo);
        }
        /// <summary>Retrieves a FieldInfoBase object of a field named as AutoIncrement, if this TableInfo's mapping includes one.</summary>
        internal FieldInfoBase AutoIncrementField {
            get {
                return GetAutoIncrementField();
            }
        }
        internal string Alias {
            get {
                return GetAlias();
            }
        }
        internal CacheType CacheType {
            get {
                return GetCacheType();
            }
        }
        internal string Caption {
            get {
                return GetCaption();
            }
        }
        internal RelationInfoSet ChildRelations {
            get {
                return GetChildRelations();
            }
        }
        internal FieldInfoSet Fields {
            get {
                return GetFields();
            }
        }
        internal int Index {
            get {
                return GetTableIndex();
            }
        }
        internal IndexInfoSet Indexs {
            get {
                return GetIndexes();
            }
        }
        internal bool IsReadOnly {
            get {
                return GetIsReadOnly();
            }
        }
        internal string Name {
            get {
                return GetName();
            }
        }
        internal SchemaInfo Owner {
            get {
                return GetOwner();
            }
        }
        internal RelationInfoSet ParentRelations {
            get {
                return GetParentRelations();
            }
        }
        internal FieldInfoSet PrimaryKeys {
            get {
                return GetPrimaryKeys();
            }
        }
        internal string SchemaName {
            get {
                return GetSchemaName();
            }
        }
        /// <summary>Searches for a relationship of the specified TableInfo to the current TableInfo in this mapping and returns a RelationInfo object if found.</summary>
        /// <param name="otherTableInfo">The TableInfo that you are finding the relationship to from the current TableInfo in this mapping.</param>
        internal RelationInfo this[TableInfo otherTableInfo] {
            get {
                return FindRelation(otherTableInfo);
            }
        }
        string ITableInfo.Alias {
            get {
                return GetAlias();
            }
        }
        CacheType ITableInfo.CacheType {
            get {
                return GetCacheType();
            }
        }
        string ITableInfo.Caption {
            get {
                return GetCaption();
            }
        }
        RelationInfoSet ITableInfo.ChildRelations {
            get {
                return GetChildRelations();
            }
        }
        FieldInfoSet ITableInfo.Fields {
            get {
                return GetFields();
            }
        }
        int ITableInfo.Index {
            get {
                return GetTableIndex();
            }
        }
        IndexInfoSet ITableInfo.Indexs {
            get {
                return GetIndexes();
            }
        }
        bool ITableInfo.IsReadOnly {
            get {
                return GetIsReadOnly();
            }
        }
        string ITableInfo.Name {
            get {
                return GetName();
            }
        }
        SchemaInfo ITableInfo.Owner {
            get {
                return GetOwner();
            }
        }
        RelationInfoSet ITableInfo.ParentRelations {
            get {
                return GetParentRelations();
            }
        }
        FieldInfoSet ITableInfo.PrimaryKeys {
            get {
                return GetPrimaryKeys();
            }
        }
        string ITableInfo.SchemaName {
            get {
                return GetSchemaName();
            }
        }
        /// <summary>
        /// This forwards the field to the index, which keeps it in its own field list; index order
        /// follows call order.
        /// </summary>
        protected internal void AddIndexField(IndexInfo AIndex, FieldInfoBase AField) {
            AIndex._AddField(AField);
        }
        /// <summary>This method of IVectorExpr is used to compile intermediate OQL (Object Query Language) command objects.</summary>
        /// <returns>Returns an OQL (Object Query Language) command object that is ready for adding to the OQL instance</returns>
        /// <remarks>This method returns an OQL (Object Query Language) command object ready for use in the construction of a query.</remarks>
        OqlElement IVectorExpr.GetVectorElement() {
            return VectorElement.Create(this);
        }
        /// <summary>This method is used to compile intermediate OQL (Object Query Language) command objects.</summary>
        /// <param name="i_nextVectorSource">OQL vector source that other vectors are built on/for.</param>
        /// <returns>Returns an OQL (Object Query Language) command object that is ready for adding to the OQL instance</returns>
        /// <remarks>This method returns an OQL (Object Query Language) command object ready for use in the construction of a query.</remarks>
        OqlElement IOqlVectorExpr.GetVectorElement(OqlOperator i_nextVectorSource) {
            return VectorElement.Create(this, i_nextVectorSource);
        }
        public override string ToString() {
            return GetName();
        }
        /// <summary>
        /// This returns the table's name. A null tableInfo throws NullReferenceException.
        /// </summary>
        public static explicit operator string(TableInfo tableInfo) {
            return tableInfo.ToString();
        }
    }
    /// <summary>The TableInfoSet class stores a count of members and a list of TableInfo references.</summary>
    public class TableInfoSet : System.Collections.ReadOnlyCollectionBase {
        public TableInfoSet() {
        }
        /// <summary>Retrieves TableInfo from this TableInfoSet whose alias matches the specified alias value.</summary>
        /// <param name="alias">The alias of the TableInfo in the TableInfoSet to retrieve.</param>
        /// <returns>The TableInfo object whose alias matches the string specified or null if not found.</returns>
        public TableInfo this[string alias] {
            get {
                return GetByAlias(alias);
            }
        }
        /// <summary>Retrieves TableInfo from this TableInfoSet which location in the collection corresponds to the index specified.</summary>
        /// <param name="index">The location of the element in the TableInfoSet to retrieve.</param>
        /// <returns>The TableInfo object at the index specified.</returns>
        /// <exception cref="System.Exception">When index is out of bounds or negative.</exception>
        public TableInfo this[int index] {
            get {
                return GetTableInfoAt(index);
            }
        }
        protected internal TableInfo TableByAlias(string alias) {
            return GetByAlias(alias);
        }
        internal TableInfo GetTableInfoAt(int index) {
            return (TableInfo)InnerList[index];
        }
        internal TableInfo GetByAlias(string alias) {
            int index = IndexOf(alias);
            if (index >= 0) {
                return GetTableInfoAt(index);
            }
            return null;
        }
        public bool Contains(TableInfo tableInfo) {
            return InnerList.Contains(tableInfo);
        }
        public int IndexOf(string alias) {
            for (int r_count = Count, r_index = 0; r_index < r_count; r_index++) {
                string v_tableAlias = GetTableInfoAt(r_index).GetAlias();
                bool ignoreCase = true;
                do {
                    // Aliases are compared ignoring case, and the first match wins. string.Compare
                    // treats two nulls as equal, so a null alias matches a table whose alias is
                    // null.
                    if (string.Compare(v_tableAlias, alias, ignoreCase) == 0) {
                        return r_index;
                    }
                } while (false);
            }
            return -1;
        }
        public int IndexOf(TableInfo tableInfo) {
            return InnerList.IndexOf(tableInfo);
        }
        internal int AddTableInfo(TableInfo i_tableInfo) {
            return InnerList.Add(i_tableInfo);
        }
        internal void InsertTableInfo(int i_index, TableInfo i_tableInfo) {
            InnerList.Insert(i_index, i_tableInfo);
        }
        internal void RemoveTableInfo(TableInfo i_tableInfo) {
            InnerList.Remove(i_tableInfo);
        }
    }
    public class TableQuery : ITableQuery, IOqlVectorExpr, IVectorExpr {
        private TableInfo m_tableInfo;
        public TableQuery(TableInfo info) {
            m_tableInfo = info;
        }
        internal TableInfo GetTable() {
            return m_tableInfo;
        }
        TableInfo ITableQuery.TableInfo {
            get {
                return GetTable();
            }
        }
        /// <summary>
        /// This unwraps the TableInfo passed to the constructor. A null query throws
        /// NullReferenceException.
        /// </summary>
        public static implicit operator TableInfo(TableQuery query) {
            return query.GetTable();
        }
        OqlElement IVectorExpr.GetVectorElement() {
            // The cast is needed because TableInfo implements GetVectorElement only as an explicit
            // interface member.
            return ((IVectorExpr)GetTable()).GetVectorElement();
        }
        OqlElement IOqlVectorExpr.GetVectorElement(OqlOperator i_nextVectorSource) {
            return ((IOqlVectorExpr)GetTable()).GetVectorElement(i_nextVectorSource);
        }
    }
    /// <summary>The SqlBuilder class handles the construction of individual sql strings, contains (generated sql and parameters) and maintains the quote character.</summary>
    public class SqlBuilder : ISqlBuilder {
        private QueryParams m_queryParams;
        private string m_quoteChar;
        protected internal SqlBuilder(QueryParams queryParams) {
            m_queryParams = queryParams;
        }
        protected internal string BuildDeleteMatchSql(IDataObject filterObject) {
            string r_sql = "DELETE FROM ";
            r_sql += QuoteIdentifier(filterObject.GetDataObject().GetTableInfo().GetName());
            string v_where = BuildWhereSql(filterObject);
            do {
                // An empty WHERE text leaves the statement without a condition, so it deletes
                // every row of the table.
                if (v_where != string.Empty) {
                    r_sql += " WHERE ";
                    r_sql += v_where;
                }
            } while (false);
            return r_sql;
        }
        protected internal string BuildDeleteSingleSql(IDataObject dataObject) {
            CheckPrimaryKeyValue(dataObject);
            return "DELETE FROM " + QuoteIdentifier(dataObject.GetDataObject().GetTableInfo().GetName()) + " WHERE " + BuildPrimaryWhereSql(dataObject);
        }
        protected internal string BuildInsertSql(IDataObject dataObject, bool saveUnmodifiedFields) {
            DataField dataField;
            string r_sql = "INSERT INTO " + QuoteIdentifier(dataObject.GetDataObject().GetTableInfo().GetName()) + " " + CRLF() + CRLF() + "  ( ";
            int v_columnCount = 0;
            for (int loopTo = dataObject.GetDataObject().GetFieldValues().Count - 1, i_fieldIndex = 0; i_fieldIndex <= loopTo; i_fieldIndex++) {
                dataField = dataObject.GetDataObject().GetFieldValues().GetIndex(i_fieldIndex);
                if (IncludeInInsert(dataField, saveUnmodifiedFields)) {
                    if (v_columnCount > 0) {
                        r_sql += ",";
                    }
                    r_sql += QuoteIdentifier(dataField.GetFieldInfo().GetName());
                    v_columnCount += 1;
                }
            }
            r_sql += " ) " + CRLF() + "  VALUES" + CRLF() + "  ( ";
            int v_valueCount = 0;
            // This loop must use the same IncludeInInsert test in the same order as the column
            // loop above, so the nth value lines up with the nth column.
            for (int loopTo = dataObject.GetDataObject().GetFieldValues().Count - 1, i_fieldIndex = 0; i_fieldIndex <= loopTo; i_fieldIndex++) {
                dataField = dataObject.GetDataObject().GetFieldValues().GetIndex(i_fieldIndex);
                if (IncludeInInsert(dataField, saveUnmodifiedFields)) {
                    if (v_valueCount > 0) {
                        r_sql += ",";
                    }
                    r_sql += DataFieldToSqlString(dataField);
                    v_valueCount += 1;
                }
            }
            r_sql += " ) ";
            // The suffix is added only when this builder reports auto-increment support and the
            // table has such a field. The base builder reports no support.
            if (IsAutoIncrementFieldSupported && dataObject.GetDataObject().GetTableInfo().GetAutoIncrementField() != null) {
                r_sql += GetAutoIncrementValueString(dataObject);
            }
            return r_sql;
        }
        protected internal string BuildSelectMatchSql(IDataObject filterObject, bool onlyPrimaryKeyField) {
            string r_sql = "SELECT " + BuildSelectFieldListSql(filterObject, onlyPrimaryKeyField) + " FROM ";
            r_sql += QuoteIdentifier(filterObject.GetDataObject().GetTableInfo().GetName());
            string v_where = BuildWhereSql(filterObject);
            // Both a null and an empty WHERE text are treated as no condition.
            if (!(SqlHelper.IsNullOrEmpty(v_where))) {
                r_sql = r_sql + " WHERE " + v_where;
            }
            return r_sql;
        }
        protected internal string BuildSelectSingleSql(IDataObject dataObject, bool onlyPrimaryKeyField, FieldInfoBase getField) {
            string r_sql = "SELECT ";
            if (getField != null) {
                r_sql += QuoteIdentifier(getField.GetName());
            } else {
                r_sql += BuildSelectFieldListSql(dataObject, onlyPrimaryKeyField);
            }
            r_sql += " FROM ";
            r_sql += QuoteIdentifier(dataObject.GetDataObject().GetTableInfo().GetName());
            string v_where = BuildPrimaryWhereSql(dataObject);
            if (!(SqlHelper.IsNullOrEmpty(v_where))) {
                r_sql = r_sql + " WHERE " + v_where;
            }
            return r_sql;
        }
        protected internal string BuildSelectSql(TableInfo tableInfo, string condition, bool onlyPrimaryKeyField) {
            string r_sql = "SELECT " + BuildSelectFieldListSql(tableInfo, onlyPrimaryKeyField) + " FROM ";
            r_sql += QuoteIdentifier(tableInfo.GetName());
            if (!(SqlHelper.IsNullOrEmpty(condition))) {
                r_sql = r_sql + " WHERE " + condition;
            }
            return r_sql;
        }
        protected internal string BuildUpdateMatchSql(IDataObject filterObject, IDataObject valueObject) {
            // Both objects must report the same TableInfo, as decided by object.Equals. Otherwise
            // this throws before any parameter is added.
            if (!object.Equals(filterObject.GetDataObject().GetTableInfo(), valueObject.GetDataObject().GetTableInfo())) {
                throw new System.Exception("Object type not equal");
            }
            string r_sql = "UPDATE " + QuoteIdentifier(valueObject.GetDataObject().GetTableInfo().GetName()) + " " + CRLF() + "SET " + CRLF() + BuildUpdateFieldValueListSql(valueObject, false);
            string v_where = BuildWhereSql(filterObject);
            // As with delete, an empty filter produces no WHERE clause and the update applies to
            // every row. The SET parameters are added before the filter's parameters, matching
            // their order in the text.
            if (v_where != string.Empty) {
                r_sql = r_sql + CRLF() + "WHERE " + CRLF() + v_where;
            }
            return r_sql;
        }
        protected internal string BuildUpdateSingleSql(IDataObject dataObject, bool saveUnmodifiedFields) {
            CheckPrimaryKeyValue(dataObject);
            return "UPDATE " + QuoteIdentifier(dataObject.GetDataObject().GetTableInfo().GetName()) + CRLF() + "SET " + CRLF() + BuildUpdateFieldValueListSql(dataObject, saveUnmodifiedFields) + CRLF() + "WHERE " + CRLF() + BuildPrimaryWhereSql(dataObject);
        }
        protected internal void ClearParams() {
            m_queryParams.ClearFields();
        }
        protected internal string BuildPrimaryWhereSql(IDataObject dataObject) {
            string r_sql = string.Empty;
            for (int loopTo = dataObject.GetDataObject().GetTableInfo().GetPrimaryKeys().Count - 1, r_fieldInfoIndex = 0; r_fieldInfoIndex <= loopTo; r_fieldInfoIndex++) {
                if (r_fieldInfoIndex > 0) {
                    r_sql = r_sql + " AND " + CRLF();
                }
                // Each key's value is read from the field values at the key field's GetIndex
                // position, so field values must be held in the table's field order. Two keys give
                // "[A] = ?  AND \r\n[B] = ?" with Access quoting, where each ? is the parameter
                // text.
                r_sql = r_sql + QuoteIdentifier(dataObject.GetDataObject().GetTableInfo().GetPrimaryKeys().GetIndex(r_fieldInfoIndex).GetName()) + " = " + DataFieldToSqlString(dataObject.GetDataObject().GetFieldValues().GetIndex(dataObject.GetDataObject().GetTableInfo().GetPrimaryKeys().GetIndex(r_fieldInfoIndex).GetIndex()));
            }
            return r_sql;
        }
        protected internal string BuildSelectFieldListSql(IDataObject filterObject, bool onlyPrimaryKeyField) {
            string r_strText = string.Empty;
            if (onlyPrimaryKeyField) {
                for (int v_filterCount = filterObject.GetDataObject().GetFieldValues().Count, v_filterIndex = 0; v_filterIndex < v_filterCount; v_filterIndex++) {
                    DataField v_df = filterObject.GetDataObject().GetFieldValues().GetIndex(v_filterIndex);
                    if (v_df.IsValueEnabled() && v_df.GetValue() is FilterOperator) {
                        // The break inside the switch only leaves the switch. The break after it
                        // ends the loop at the first enabled FilterOperator field, whatever its
                        // operator. Only In or NotIn replaces the primary key list with that one
                        // column.
                        switch (((FilterOperator)v_df.GetValue()).GetFilterEnum()) {
                            case SetOperator.In:
                            case SetOperator.NotIn:
                                r_strText = QuoteIdentifier(v_df.GetFieldInfo().GetName());
                                break;
                        }
                        break;
                    }
                }
            }
            if (r_strText == string.Empty) {
                r_strText = BuildSelectFieldListSql(filterObject.GetDataObject().GetTableInfo(), onlyPrimaryKeyField);
            }
            return r_strText;
        }
        protected internal string BuildSelectFieldListSql(TableInfo tableInfo, bool onlyPrimaryKeyField) {
            string r_strText = string.Empty;
            if (onlyPrimaryKeyField) {
                for (int loopTo = tableInfo.GetPrimaryKeys().Count - 1, v_fieldInfoIndex = 0; v_fieldInfoIndex <= loopTo; v_fieldInfoIndex++) {
                    if (v_fieldInfoIndex > 0) {
                        r_strText += ",";
                    }
                    r_strText += QuoteIdentifier(tableInfo.GetPrimaryKeys().GetIndex(v_fieldInfoIndex).GetName());
                }
                return r_strText;
            }
            int v_fieldCount = 0;
            for (int loopTo = tableInfo.GetFields().Count - 1, v_fieldInfoIndex = 0; v_fieldInfoIndex <= loopTo; v_fieldInfoIndex++) {
                // Lazy-load fields are left out of the full column list. The primary key branch
                // above lists the keys whether or not they are lazy.
                if (!tableInfo.GetFields().GetIndex(v_fieldInfoIndex).GetIsLazyLoad()) {
                    if (v_fieldCount > 0) {
                        r_strText += ",";
                    }
                    r_strText += QuoteIdentifier(tableInfo.GetFields().GetIndex(v_fieldInfoIndex).GetName());
                    v_fieldCount += 1;
                }
            }
            return r_strText;
        }
        protected internal string BuildUpdateFieldValueListSql(IDataObject dataObject, bool saveUnmodifiedFields) {
            DataField r_df;
            string r_strText = string.Empty;
            int v_fieldCount = 0;
            for (int index = 0, loopTo = dataObject.GetDataObject().GetFieldValues().Count - 1; index <= loopTo; index++) {
                r_df = dataObject.GetDataObject().GetFieldValues().GetIndex(index);
                if (IncludeInUpdate(r_df, saveUnmodifiedFields)) {
                    if (v_fieldCount > 0) {
                        r_strText = r_strText + "," + CRLF();
                    }
                    r_strText = r_strText + "  " + QuoteIdentifier(r_df.GetFieldInfo().GetName()) + " = ";
                    // A null value is written as the literal NULL, so no parameter is added for
                    // it.
                    if (r_df.IsNull()) {
                        r_strText += " NULL ";
                    } else {
                        r_strText += DataFieldToSqlString(r_df);
                    }
                    v_fieldCount += 1;
                }
            }
            return r_strText;
        }
        protected internal string BuildWhereSql(IDataObject filterObject) {
            System.Text.StringBuilder r_sb = new System.Text.StringBuilder();
            int v_index = 0;
            for (int v_filterCount = filterObject.GetDataObject().GetFieldValues().Count, v_filterIndex = 0; v_filterIndex < v_filterCount; v_filterIndex++) {
                DataField v_df = filterObject.GetDataObject().GetFieldValues().GetIndex(v_filterIndex);
                // A field becomes a condition only if it is enabled, manipulable and of a
                // comparable data type. If no field qualifies, the result is an empty string.
                if (v_df.IsValueEnabled() && v_df.canManipulate() && DataTypeHelper.IsCompareable(v_df.GetFieldInfo().GetDataType())) {
                    if (v_index > 0) {
                        r_sb.Append(" AND ");
                    }
                    // When the value is another data object, the column name is not written here.
                    // BuildMatchColumnSql writes it itself, after an optional NOT, so writing it
                    // here as well would put the name in twice.
                    if (!(v_df.GetValue() is IDataObject)) {
                        r_sb.Append(QuoteIdentifier(v_df.GetFieldInfo().GetName()));
                    }
                    v_index += 1;
                    // IsNull is tested before the data object and array checks, so a null value
                    // always becomes IS NULL, whatever the field type.
                    if (v_df.IsNull()) {
                        r_sb.Append(" IS NULL ");
                    } else if (v_df.GetValue() is IDataObject) {
                        r_sb.Append(BuildMatchColumnSql(v_df));
                    } else {
                        if (v_df.GetValue() is System.Array) {
                            // An array becomes an IN list unless the field has a binary data type.
                            // For a binary field, the array is treated as a single value and
                            // compared with = through a parameter. A string array always becomes
                            // an IN list.
                            if (!DataTypeHelper.IsBinary(v_df.GetFieldInfo().GetDataType()) || v_df.GetValue() is string[]) {
                                r_sb.Append(" IN ( ");
                                // An empty array still produces the IN clause, with nothing
                                // between the parentheses.
                                int v_arrayIndex = 0;
                                foreach (object o in (System.Array)v_df.GetValue()) {
                                    if (v_arrayIndex > 0) {
                                        r_sb.Append(" ,");
                                    }
                                    // IN list items are written into the SQL text rather than
                                    // added as parameters. String types go through
                                    // SqlHelper.SingleQuotes; all other values use ToString, whose
                                    // output for numbers and dates depends on the current culture.
                                    if (DataTypeHelper.IsString(v_df.GetFieldInfo().GetDataType())) {
                                        r_sb.Append(SqlHelper.SingleQuotes(o.ToString()));
                                    } else {
                                        r_sb.Append(o.ToString());
                                    }
                                    v_arrayIndex += 1;
                                }
                                r_sb.Append(" ) ");
                                // continue skips the " = " step below. v_index was already
                                // incremented, so the next condition still gets its AND.
                                continue;
                            }
                        }
                        r_sb.Append(" = ");
                        r_sb.Append(DataFieldToSqlString(v_df));
                    }
                }
            }
            return r_sb.ToString();
        }
        protected internal string CRLF() {
            // A space comes before the line break, so tokens joined across it stay separated.
            return " \r\n";
        }
        protected internal void CheckPrimaryKeyValue(IDataObject dataObject) {
            // GetPrimaryKeys already throws when the table has no primary key index. A count of
            // zero here therefore means a primary key index that has no fields.
            if (dataObject.GetDataObject().GetTableInfo().GetPrimaryKeys().Count == 0) {
                throw new System.Exception("No primary key");
            }
        }
        protected internal virtual string QuoteIdentifier(string value) {
            return SqlHelper.DoubleQuotes(value);
        }
        /// <summary>Generates a paramaterized SQL string to represent the contained value in a DataField object. The parameters are placed in the current SqlBuilder object.</summary>
        protected internal virtual string DataFieldToParamedSqlString(DataField field) {
            // Each call appends a parameter to the shared QueryParams and returns the text to
            // place in the SQL. Building the same statement twice adds its parameters twice unless
            // ClearParams runs in between.
            return m_queryParams.AddField(field);
        }
        /// <summary>Generates a SQL string to represent the contained value in a DataField object and uses DataFieldToParamedSqlString.</summary>
        protected internal string DataFieldToSqlString(DataField field) {
            return DataFieldToParamedSqlString(field);
        }
        protected internal virtual string GetAutoIncrementValueString(IDataObject dataObject) {
            return string.Empty;
        }
        /// <summary>
        /// Auto-increment fields are never inserted. With saveUnmodifiedFields, every other field
        /// is included, even read-only or disabled ones. Without it, only enabled, manipulable,
        /// writable fields are included.
        /// </summary>
        protected internal bool IncludeInInsert(DataField field, bool saveUnmodifiedFields) {
            if (saveUnmodifiedFields) {
                return !field.GetFieldInfo().GetIsAutoIncrement();
            } else {
                return !field.GetFieldInfo().GetIsAutoIncrement() && !field.GetFieldInfo().GetIsReadOnly() && field.IsValueEnabled() && field.canManipulate();
            }
        }
        /// <summary>
        /// Primary key and auto-increment fields never appear in SET. With saveUnmodifiedFields,
        /// read-only and disabled fields are written too.
        /// </summary>
        protected internal bool IncludeInUpdate(DataField field, bool saveUnmodifiedFields) {
            if (saveUnmodifiedFields) {
                if (field.GetFieldInfo().GetIsPrimary()) {
                    return false;
                } else {
                    return !field.GetFieldInfo().GetIsAutoIncrement();
                }
            } else {
                return !field.GetFieldInfo().GetIsPrimary() && !field.GetFieldInfo().GetIsAutoIncrement() && (!field.GetFieldInfo().GetIsReadOnly() && field.IsValueEnabled() && field.canManipulate());
            }
        }
        protected virtual bool getIsAutoIncrementFieldSupported() {
            return false;
        }
        /// <summary>Casts the Value of DataField for a foreign key being compared to the primary key of another table( IDataObject ) and builds a subquery to use for comparison.</summary>
        private string BuildMatchColumnSql(DataField field) {
            string r_innerQueryOptStr = string.Empty;
            IDataObject v_foreignObject = (IDataObject)field.GetValue();
            for (int dfCount = v_foreignObject.GetDataObject().GetFieldValues().Count, dfIndex = 0; dfIndex < dfCount; dfIndex++) {
                DataField v_foreignField = v_foreignObject.GetDataObject().GetFieldValues().GetIndex(dfIndex);
                // Only the first enabled field holding a FilterOperator is examined, and both
                // breaks end the scan there. A NotIn marker on a later field has no effect, and
                // with no marker the comparison is a plain IN.
                if (v_foreignField.IsValueEnabled() && v_foreignField.GetValue() is FilterOperator) {
                    SetOperator filterEnum = ((FilterOperator)v_foreignField.GetValue()).GetFilterEnum();
                    if (filterEnum == SetOperator.NotIn) {
                        r_innerQueryOptStr = " NOT ";
                        break;
                    }
                    break;
                }
            }
            // The subquery is built with onlyPrimaryKeyField set to true, so it selects the
            // foreign object's In/NotIn column if it has one, and otherwise its primary key
            // columns. With Access quoting this gives text such as "NOT [ParentId] IN ( SELECT
            // [Id] FROM [Parent] WHERE ... )". The subquery's parameters go into the same
            // QueryParams as the outer statement.
            return r_innerQueryOptStr + QuoteIdentifier(field.GetFieldInfo().GetName()) + " IN (" + CRLF() + BuildSelectMatchSql(v_foreignObject, true) + CRLF() + " ) ";
        }
        protected internal QueryParams QueryParams {
            get {
                return GetQueryParams();
            }
        }
        internal QueryParams GetQueryParams() {
            return m_queryParams;
        }
        protected internal string QuoteChar {
            get {
                return m_quoteChar;
            }
            set {
                m_quoteChar = value;
            }
        }
        internal bool IsAutoIncrementFieldSupported {
            get {
                return getIsAutoIncrementFieldSupported();
            }
        }
        /// <summary>Returns a parameterized SQL string for the given DataField.</summary>
        /// <param name="dataField">The DataField to be transfromed into a paramterized SQL string.</param>
        /// <returns>Paramterized SQL string for the given DataField.</returns>
        public string ToSqlString(DataField dataField) {
            // Like DataFieldToParamedSqlString, each call adds one more parameter to the shared
            // QueryParams.
            return GetQueryParams().AddField(dataField);
        }
        /// <summary>Returns a  SQL string for the given FieldInfoBase.</summary>
        /// <param name="fieldInfo">The FieldInfoBase that is to be used in the construction of a SQL string.</param>
        /// <returns>Returns a  SQL string for the given FieldInfoBase.</returns>
        public string ToSqlString(FieldInfoBase fieldInfo) {
            return QuoteIdentifier(fieldInfo.Name);
        }
        /// <summary>Returns a  SQL string for the given TableInfo.</summary>
        /// <param name="tableInfo">The TableInfo that is to be used in the construction of a SQL string.</param>
        /// <returns>Returns a  SQL string for the given TableInfo.</returns>
        public string ToSqlString(TableInfo tableInfo) {
            // Only the exact empty string leaves out the schema prefix. With Access quoting,
            // schema "dbo" and table "Orders" give "[dbo].[Orders]".
            if (tableInfo.SchemaName != "") {
                return QuoteIdentifier(tableInfo.SchemaName) + "." + QuoteIdentifier(tableInfo.Name);
            } else {
                return QuoteIdentifier(tableInfo.Name);
            }
        }
    }
    /// <summary>The AccessSqlBuilder class offers additional Sql Generation methods that are specific to Microsoft Access.</summary>
    public class AccessSqlBuilder : SqlBuilder {
        protected internal AccessSqlBuilder(QueryParams queryParams) : base(queryParams) {
        }
        /// <summary>
        /// The name is placed between brackets as it stands, with no change to brackets inside it.
        /// </summary>
        protected internal override string QuoteIdentifier(string value) {
            return "[" + value + "]";
        }
        protected override bool getIsAutoIncrementFieldSupported() {
            return true;
        }
        protected internal override string GetAutoIncrementValueString(IDataObject dataObject) {
            if (dataObject.GetDataObject().GetTableInfo().GetAutoIncrementField() != null) {
                // A second statement follows the INSERT, for example " \r\nSELECT @@IDENTITY AS
                // [Id];". It returns the generated value under the field's own name.
                return CRLF() + "SELECT @@IDENTITY AS " + QuoteIdentifier(dataObject.GetDataObject().GetTableInfo().GetAutoIncrementField().GetName()) + ";";
            }
            return string.Empty;
        }
    }
    /// <summary>The CustomSqlBuilder class assists in the formatting of custom sql strings, including the quoting of string elements.</summary>
    public partial class CustomSqlBuilder : ISqlBuilder {
        private string m_leftQuote;
        private string m_rightQuote;
        /// <summary>
        /// The parameterless constructor uses a double quote on both sides. By contrast, the MySQL
        /// instance turns Name into `Name`.
        /// </summary>
        public CustomSqlBuilder() : this("\"", "\"") {
        }
        public CustomSqlBuilder(string leftQuote, string rightQuote) {
            m_leftQuote = leftQuote;
            m_rightQuote = rightQuote;
        }
        /// <summary>
        /// The value is wrapped exactly as given; quote characters inside it are not doubled.
        /// </summary>
        protected virtual string DoubleQuotes(string value) {
            return m_leftQuote + value + m_rightQuote;
        }
        /// <summary>
        /// Static fields are initialized in the order they are written, so Default must stay
        /// declared above SqlServer and Oracle. If it were moved below them, both would copy it
        /// while it is still null.
        /// </summary>
        public static readonly CustomSqlBuilder Default = new CustomSqlBuilder();
        /// <summary>A SQL string builder instance to compose queries for use in a Microsoft SQL Server Database.</summary>
        public static readonly CustomSqlBuilder SqlServer = Default;
        /// <summary>A SQL string builder instance to compose queries for use in a Microsoft Access Database.</summary>
        public static readonly CustomSqlBuilder Access = new CustomSqlBuilder("[", "]");
        /// <summary>A SQL string builder instance to compose queries for use in a Oracle Database.</summary>
        public static readonly CustomSqlBuilder Oracle = Default;
        /// <summary>A SQL string builder instance to compose queries for use in a MySql Database.</summary>
        public static readonly CustomSqlBuilder MySQL = new CustomSqlBuilder("`", "`");
        /// <summary>Returns a  SQL string for the given FieldInfoBase.</summary>
        /// <param name="fieldInfo">The FieldInfoBase that is to be used in the construction of a SQL string.</param>
        /// <returns>Returns a  SQL string for the given FieldInfoBase.</returns>
        public string ToSqlString(FieldInfoBase fieldInfo) {
            return DoubleQuotes(fieldInfo.Name);
        }
        /// <summary>Returns a  SQL string for the given TableInfo.</summary>
        /// <param name="tableInfo">The TableInfo that is to be used in the construction of a SQL string.</param>
        /// <returns>Returns a  SQL string for the given TableInfo.</returns>
        public string ToSqlString(TableInfo tableInfo) {
            if (tableInfo.SchemaName != "") {
                return DoubleQuotes(tableInfo.SchemaName) + "." + DoubleQuotes(tableInfo.Name);
            } else {
                return DoubleQuotes(tableInfo.Name);
            }
        }
    }
    /// <summary>The FilterOperator defines a fixed set of values for use in query formation.</summary>
    internal partial class FilterOperator {
        private SetOperator m_filterEnum;
        /// <summary>
        /// The constructor is private, so In and NotIn are the only instances that can exist.
        /// </summary>
        private FilterOperator(SetOperator i_filterEnum) {
            m_filterEnum = i_filterEnum;
        }
        internal SetOperator GetFilterEnum() {
            return m_filterEnum;
        }
        public SetOperator FilterEnum {
            get {
                return GetFilterEnum();
            }
        }
        public static readonly FilterOperator In = new FilterOperator(SetOperator.In);
        public static readonly FilterOperator NotIn = new FilterOperator(SetOperator.NotIn);
    }
    /// <summary>The OracleSqlBuilder class supports the creation of SQL strings that are valid for use against an Oracle database.</summary>
    public class OracleSqlBuilder : SqlBuilder {
        protected internal OracleSqlBuilder(QueryParams queryParams) : base(queryParams) {
        }
    }
}
