using System;

namespace Galdezo.NObject
{
	// ***************************************

	/// <summary>
	/// 数据类型
	/// </summary>
	public enum DataType
	{
		Int16,
		Int32,
		Int64,
		Float,
		Double,
		Decimal,
		Bool,
		DateTime,
		Guid,
		String,
		Text,
		Binary,
		Blob
	}

	/// <summary>
	/// 数据库类型
	/// </summary>
	public enum DatabaseType
	{
		Generic,
		SqlServer,
		Access,
		Oracle,
		Xml
	}

	/// <summary>
	/// 数据库连接类型
	/// </summary>
	public enum ConnectionType
	{
		Odbc,
		OleDb,
		Sql,
		Oracle,
		Xml
	}

	/// <summary>
	/// 数据缓存类型
	/// </summary>
	public enum CacheType
	{
		None,
		LocalFull = 3
	}

	/// <summary>
	/// 逻辑类型
	/// </summary>
	public enum LogicalType
	{//0:Numeric, 1:String, 2:Bool,3:DateTime,4:Other, 5:Unknow
		Numeric,
		String,
		Bool,
		DateTime,
		Other,
		Unknown
	}

	/// <summary>
	/// 连接类型
	/// </summary>
	public enum JoinType
	{
		Join,
		InnerJoin,
		LeftJoin,
		RightJoin,
		FullJoin,
		CrossJoin
	}

	/// <summary>
	/// 当对象集合缓存失效后, 重新获取新的刷新时间点状态:获取删除的对象或重新获取整个集合
	/// </summary>
	internal enum RemoveMode
	{
		None,
		Delete,
		Remove,
		RemoveCache
	}

	/// <summary>
	/// 对象集合的刷新时间点
	/// </summary>
	public struct ObjectSetState
	{
		public DateTime UpdateTime;
	}

	/// <summary>
	/// 集合运算符
	/// </summary>
	internal enum SetOperator
	{
		In,
		NotIn
	}

	/// <summary>
	/// 字段状态
	/// </summary>
	internal enum FieldState : byte
	{
		New = 0,
		Uncommited = 1,
		Modified = 2,
		Commited = 3
	}

	/// <summary>
	/// 对象状态
	/// </summary>
	internal enum ObjectState
	{
		New = 0,
		Uncommited = 1,
		Modified = 2,
		Commited = 3,
		Deleted = 4
	}
	// ***************************************
}
