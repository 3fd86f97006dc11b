using System;
using System.Xml;
using System.Xml.Serialization;

namespace Galdezo.NObject
{
	#region Interfaces
	// ***************************************

	/// <summary>
	/// IDataObject
	/// </summary>
	public interface IDataObject
    {
		/// <summary>
		/// 获得DataObject
		/// </summary>
		DataObject GetDataObject();

		/// <summary>
		/// 删除对象
		/// </summary>
		bool Delete();

		/// <summary>
		/// 刷新对象
		/// </summary>
		bool Refresh();

		/// <summary>
		/// 把对象设置为刚获得的时间点状态
		/// </summary>
		bool Reset();

		/// <summary>
		/// 保存对象
		/// </summary>
		bool Save();

		/// <summary>
		/// 数据字段集合
		/// </summary>
		FieldSet Fields{get;}

		/// <summary>
		/// 获得对象属性(元数据)
		/// </summary>
		TableInfo INFO{get;}

		/// <summary>
		/// 是否删除
		/// </summary>
		bool IsDeleted{get;}

		/// <summary>
		/// 是否修改
		/// </summary>
		bool IsModified{get;}

		/// <summary>
		/// 是否新对象
		/// </summary>
		bool IsNew{get;}
    }

	/// <summary>
	/// Table information interface
	/// </summary>
	public interface ITableInfo
	{
		/// <summary>
		/// 己建索引
		/// </summary>
		IndexInfoSet Indexs{get;}

		/// <summary>
		/// 此表的外关联关系集
		/// </summary>
		RelationInfoSet ChildRelations{get;}

		/// <summary>
		/// 主键字段集
		/// </summary>
		FieldInfoSet PrimaryKeys{get;}

		/// <summary>
		/// 获得缓存类型
		/// </summary>
		CacheType CacheType{get;}

		/// <summary>
		/// 获得表别名
		/// </summary>
		string Alias{get;}

		/// <summary>
		/// 获得表名的描述
		/// </summary>
		string Caption{get;}

		/// <summary>
		/// 字段集
		/// </summary>
		FieldInfoSet Fields{get;}

		/// <summary>
		/// 获得表在其模式中的索引
		/// </summary>
		int Index{get;}

		/// <summary>
		/// 本表是否为只读
		/// </summary>
		bool IsReadOnly{get;}

		/// <summary>
		/// 获得表名
		/// </summary>
		string Name{get;}

		/// <summary>
		/// 表的所有者
		/// </summary>
		SchemaInfo Owner{get;}
		
		/// <summary>
		/// 该表的父关联关系集
		/// </summary>
		RelationInfoSet ParentRelations{get;}

		/// <summary>
		/// 获得表所在模式的名称
		/// </summary>
		string SchemaName{get;}
	}

	/// <summary>
	/// Field information interface
	/// </summary>
	public interface IFieldInfo
	{
		/// <summary>
		/// 获得字段的别名
		/// </summary>
		string Alias{get;}

		/// <summary>
		/// 获得字段的数据类型
		/// </summary>
		DataType DataType{get;}

		/// <summary>
		/// 获得此字段的默认值
		/// </summary>
		object DefaultValue{get;}

		/// <summary>
		/// 获得字段的描述
		/// </summary>
		string Caption{get;}

		/// <summary>
		/// 获得字段在其表中的索引
		/// </summary>
		int Index{get;}

		/// <summary>
		/// 是否为自增长字段
		/// </summary>
		bool IsAutoIncrement{get;}

		/// <summary>
		/// 是否为延时加载字段
		/// </summary>
		bool IsLazyLoad{get;}

		/// <summary>
		/// 该列是否可以为空
		/// </summary>
		bool IsNullable{get;}

		/// <summary>
		/// 获得此字段是否为主键
		/// </summary>
		bool IsPrimary{get;}

		/// <summary>
		/// 字段值是否为只读
		/// </summary>
		bool IsReadOnly{get;}

		/// <summary>
		/// 获得字段名
		/// </summary>
		string Name{get;}

		/// <summary>
		/// 获得字段所在的表
		/// </summary>
		TableInfo Owner{get;}

		/// <summary>
		/// 获得数值类型的数据小数点后的位数
		/// </summary>
		int Scale{get;}

		/// <summary>
		/// 获得字符串类型的数据的宽度
		/// </summary>
		int Width{get;}
	}

	/// <summary>
	/// Database DataObject's reader interface
	/// </summary>
	public interface IObjectReader
	{
		/// <summary>
		/// 关闭Reader
		/// </summary>
		void Close();
		
		/// <summary>
		/// 读取记录集中的下一个记录
		/// </summary>
		bool Read();

		/// <summary>
		/// 读取的DataObject
		/// </summary>
		IDataObject Current{get;}

		/// <summary>
		/// 该Reader是否关闭
		/// </summary>
		bool IsClosed{get;}
	}

	/// <summary>
	/// 表查询表达式
	/// </summary>
	public interface ITableQuery
	{
		/// <summary>
		/// 表
		/// </summary>
		TableInfo TableInfo{get;}
	}

	/// <summary>
	/// 标量表达式
	/// </summary>
	public interface IScalarExpr
	{
		/// <summary>
		/// 获得标量表达式的OqlElement
		/// </summary>
		OqlElement GetScalarElement();
	}

	/// <summary>
	/// 向量表达式
	/// </summary>
	public interface IVectorExpr
	{
		/// <summary>
		/// 获得向量表达式的OqlElement
		/// </summary>
		OqlElement GetVectorElement();
	}

	/// <summary>
	/// 带运算符的向量表达式
	/// </summary>
	internal interface IOqlVectorExpr : IVectorExpr
	{
		/// <summary>
		/// Overload that also receives the operator the vector expression is used with.
		/// </summary>
		OqlElement GetVectorElement(OqlOperator oqlOperator);
	}

	/// <summary>
	/// Sql生成接口
	/// </summary>
	internal interface ISqlBuilder
	{
		/// <summary>
		/// SqlWriter hands its builder to property.ToSqlString, so these overloads decide how a
		/// table, a field definition or a data field is written.
		/// </summary>
		string ToSqlString(TableInfo tableInfo);

		string ToSqlString(FieldInfoBase fieldInfo);

		string ToSqlString(DataField dataField);
	}

	/// <summary>
	/// 模式元素接口
	/// </summary>
	internal interface ISchemaItem
	{
		string Name{get;}

		/// <summary>
		/// The document is passed in because XmlDocument only appends nodes that were created by
		/// the same document.
		/// </summary>
		XmlElement ToXmlProperty(XmlDocument document);

		/// <summary>
		/// Counterpart of ToXmlProperty: it rebuilds an item from such an element.
		/// </summary>
		ISchemaItem FromXmlProperty(XmlElement xmlProperty);

		string ToSqlString();

		/// <summary>
		/// With a builder, the caller chooses how the item is turned into SQL.
		/// </summary>
		string ToSqlString(ISqlBuilder sqlBuilder);
	}
	// ***************************************
	#endregion
}
