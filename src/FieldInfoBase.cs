/*
 * Holds the fixed description of one table column: its owning table, names, data type, size,
 * default value and flags, all set in the constructor. Each value can be read three ways that all
 * route through the same Get method: the Get method itself, an internal property, and an explicit
 * IFieldInfo property. Implementing IScalarExpr lets a column be used in query expressions as a
 * ScalarElement, and ToString or a string cast yields its name.
 */
using System;

namespace Galdezo.NObject
{
    public class FieldInfoBase : IFieldInfo, IScalarExpr
    {
        #region 
        /// <summary>
        /// The owner is dereferenced to compute the column's ordinal, so a null owner throws
        /// NullReferenceException; every other field is assigned first, so CalcOrdinal receives a
        /// fully populated object.
        /// </summary>
        public FieldInfoBase(TableInfo owner,
        string caption, string alias,
        string name,
        DataType dataType,
        int width,
        int scale,
         object defaultValue,
        bool isAutoIncrement,
        bool isPrimary,
        bool isNullable,
        bool isReadOnly,
        bool isLazyLoad)
        {
            m_owner = owner;

            m_caption = caption;
            m_alias = alias;

            m_name = name;

            m_dataType = dataType;

            m_width = width;
            m_scale = scale;


            m_defaultValue = defaultValue;

            m_isAutoIncrement = isAutoIncrement;

            m_isPrimary = isPrimary;
            m_isNullable = isNullable;
            m_isReadOnly = isReadOnly;
            m_isLazyLoad = isLazyLoad;

            // The ordinal is taken from the owner's field collection once, here, and m_index is
            // not recomputed afterwards.
            m_index = owner.GetFields().CalcOrdinal(this);
        }
        #endregion

        /// <summary>
        /// The private backing fields are written only by the constructor, so a column description
        /// does not change after creation.
        /// </summary>
        private string m_alias;
        internal string GetAlias()
        {
            return m_alias;
        }

        private string m_caption;
        internal string GetCaption()
        {
            return m_caption;
        }

        private DataType m_dataType;
        internal DataType GetDataType()
        {
            return m_dataType;
        }

        private object m_defaultValue;
        internal object GetDefaultValue()
        {
            return m_defaultValue;
        }

        private int m_index;
        internal int GetIndex()
        {
            return m_index;
        }

        private bool m_isAutoIncrement;
        internal bool GetIsAutoIncrement()
        {
            return m_isAutoIncrement;
        }

        private bool m_isLazyLoad;
        internal bool GetIsLazyLoad()
        {
            return m_isLazyLoad;
        }

        private bool m_isNullable;
        internal bool GetIsNullable()
        {
            return m_isNullable;
        }

        private bool m_isPrimary;
        internal bool GetIsPrimary()
        {
            return m_isPrimary;
        }

        private bool m_isReadOnly;
        internal bool GetIsReadOnly()
        {
            return m_isReadOnly;
        }

        /// <summary>
        /// Collapses the physical DataType into a broad category: the six number types map to
        /// Numeric, Guid is grouped with String and Text as String, and any other DataType value
        /// falls to Other. For example DataType.Decimal gives Numeric and DataType.Guid gives
        /// String.
        /// </summary>
        internal LogicalType GetLogicalType()
        {
            switch (GetDataType())
            {
                case DataType.Int16:
                case DataType.Int32:
                case DataType.Int64:
                case DataType.Float:
                case DataType.Double:
                case DataType.Decimal:
                    return LogicalType.Numeric;
                case DataType.Bool:
                    return LogicalType.Bool;
                case DataType.DateTime:
                    return LogicalType.DateTime;
                case DataType.Guid:
                case DataType.String:
                case DataType.Text:
                    return LogicalType.String;
                default:
                    return LogicalType.Other;
            }
        }

        private string m_name;
        internal string GetName()
        {
            return m_name;
        }

        private TableInfo m_owner;
        internal TableInfo GetOwner()
        {
            return m_owner;
        }

        private int m_scale;
        internal int GetScale()
        {
            return m_scale;
        }

        private int m_width;
        internal int GetWidth()
        {
            return m_width;
        }

        #region internal impementation

        /// <summary>
        /// Explicit implementation: these IFieldInfo members are visible only through an IFieldInfo
        /// reference, which is why matching internal properties follow for use inside the assembly.
        /// </summary>
        string IFieldInfo.Alias
        {
            get { return GetAlias(); }
        }

        string IFieldInfo.Caption
        {
            get { return GetCaption(); }
        }

        DataType IFieldInfo.DataType
        {
            get { return GetDataType(); }
        }

        object IFieldInfo.DefaultValue
        {
            get { return GetDefaultValue(); }
        }

        int IFieldInfo.Index
        {
            get { return GetIndex(); }
        }

        bool IFieldInfo.IsAutoIncrement
        {
            get { return GetIsAutoIncrement(); }
        }

        bool IFieldInfo.IsLazyLoad
        {
            get { return GetIsLazyLoad(); }
        }

        bool IFieldInfo.IsNullable
        {
            get { return GetIsNullable(); }
        }

        bool IFieldInfo.IsPrimary
        {
            get { return GetIsPrimary(); }
        }

        bool IFieldInfo.IsReadOnly
        {
            get { return GetIsReadOnly(); }
        }

        string IFieldInfo.Name
        {
            get { return GetName(); }
        }

        TableInfo IFieldInfo.Owner
        {
            get { return GetOwner(); }
        }

        int IFieldInfo.Scale
        {
            get { return GetScale(); }
        }

        int IFieldInfo.Width
        {
            get { return GetWidth(); }
        }

        internal string Alias
        {
            get { return GetAlias(); }
        }

        internal string Caption
        {
            get { return GetCaption(); }
        }

        internal DataType DataType
        {
            get { return GetDataType(); }
        }

        internal object DefaultValue
        {
            get { return GetDefaultValue(); }
        }

        internal int Index
        {
            get { return GetIndex(); }
        }

        internal bool IsAutoIncrement
        {
            get { return GetIsAutoIncrement(); }
        }

        internal bool IsLazyLoad
        {
            get { return GetIsLazyLoad(); }
        }

        internal bool IsNullable
        {
            get { return GetIsNullable(); }
        }

        internal bool IsPrimary
        {
            get { return GetIsPrimary(); }
        }

        internal bool IsReadOnly
        {
            get { return GetIsReadOnly(); }
        }

        /// <summary>
        /// LogicalType has an internal property but no IFieldInfo counterpart here, and it is
        /// derived from DataType on each read rather than stored.
        /// </summary>
        internal LogicalType LogicalType
        {
            get { return GetLogicalType(); }
        }

        internal string Name
        {
            get { return GetName(); }
        }

        internal TableInfo Owner
        {
            get { return GetOwner(); }
        }

        internal int Scale
        {
            get { return GetScale(); }
        }

        /// <summary>
        /// Supplies this column to a query tree as the element ScalarElement.Create builds from it.
        /// </summary>
        OqlElement IScalarExpr.GetScalarElement()
        {
            return ScalarElement.Create(this);
        }

        internal int Width
        {
            get { return GetWidth(); }
        }
        #endregion

        /// <summary>
        /// Returns the physical name, not the alias or caption, so converting a column to a string
        /// gives its Name.
        /// </summary>
        public override string ToString()
        {
            return GetName();
        }

        /// <summary>
        /// Explicit only, so a cast (string)field is required; a null field throws
        /// NullReferenceException through ToString.
        /// </summary>
        public static explicit operator string(FieldInfoBase fieldInfo)
        {
            return fieldInfo.ToString();
        }
    }
}
