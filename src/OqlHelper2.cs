using System;
using System.Collections;
using System.Data;

namespace Galdezo.NObject
{
	internal partial class Operators
	{
		// 操作符集合
		private Hashtable _operatorTable = new Hashtable();

		private Operators() { }
		// 操作符
		internal static readonly Operators Instance = new Operators();

		// 根操作符
		internal static readonly OqlOperator Newline = new OqlOperator(Hash, "Zero", 0, "\r\n" );
		// 函数
		internal static readonly OqlOperator Function = new OqlOperator(Hash, "Function", 4, " ", true, false, true);
		// 点
		internal static readonly OqlOperator Dot = new OqlOperator(Hash, "Dot", 8, "." );
		// 乘法
		internal static readonly OqlOperator Multiply = new OqlOperator(Hash, "Mul", 10, "*");
		// 除法
		internal static readonly OqlOperator Divide = new OqlOperator(Hash, "Div", 10, "/", false, true);
		// 加法
		internal static readonly OqlOperator Add = new OqlOperator(Hash, "Add", 15, "+");
		// 减法
		internal static readonly OqlOperator Subtract = new OqlOperator(Hash, "Sub", 15, "-", true, true);
		// 连接
		internal static readonly OqlOperator Concat = new OqlOperator(Hash, "Concat", 15, "+");
		// 等式
		internal static readonly OqlOperator Equal = new OqlOperator(Hash, "Equal", 20, "=");
		// 不等式
		internal static readonly OqlOperator NotEqual = new OqlOperator(Hash, "NotEqual", 20, "<>");
		// 大于
		internal static readonly OqlOperator Greater = new OqlOperator(Hash, "Greater", 20, ">");
		// 不小于
		internal static readonly OqlOperator GreaterOrEqual = new OqlOperator(Hash, "GreaterOrEqual", 20, ">=");
		// 小于
		internal static readonly OqlOperator Lesser = new OqlOperator(Hash, "Lesser", 20, "<");
		// 不大于
		internal static readonly OqlOperator LesserOrEqual = new OqlOperator(Hash, "LesserOrEqual", 20, "<=");
		// 等于
		internal static readonly OqlOperator ShortEqual = new OqlOperator(Hash, "EQ", 20, "=");
		// 不等于
		internal static readonly OqlOperator ShortNotEqual = new OqlOperator(Hash, "NE", 20, "<>");
		// 大于
		internal static readonly OqlOperator ShortGreater = new OqlOperator(Hash, "GT", 20, ">");
		// 不小于
		internal static readonly OqlOperator ShortGreaterOrEqual = new OqlOperator(Hash, "GE", 20, ">=");
		// 小于
		internal static readonly OqlOperator ShortLesser = new OqlOperator(Hash, "LT", 20, "<");
		// 不大于
		internal static readonly OqlOperator ShortLesserOrEqual = new OqlOperator(Hash, "LE", 20, "<=");
		// 为空
		internal static readonly OqlOperator IsNull = new OqlOperator(Hash, "IsNull", 20, "Is Null");
		// 不为空
		internal static readonly OqlOperator IsNotNull = new OqlOperator(Hash, "IsNotNull", 20, "Is Not Null");
		// 相似于
		internal static readonly OqlOperator Like = new OqlOperator(Hash, "Like", 20, "Like");
		// 不相似于
		internal static readonly OqlOperator NotLike = new OqlOperator(Hash, "NotLike", 20, "Not Like");
		// 转义相似
		internal static readonly OqlOperator Escape = new OqlOperator(Hash, "Escape", 20, "Escape");
		// 之间
		internal static readonly OqlOperator Between = new OqlOperator(Hash, "Between", 20, "Between");
		// 不在之间
		internal static readonly OqlOperator NotBetween = new OqlOperator(Hash, "NotBetween", 20, "Not Between");
		// 之间
		internal static readonly OqlOperator BetweenAnd = new OqlOperator(Hash, "BetweenAnd", 20, "And");
		// 包含于
		internal static readonly OqlOperator In = new OqlOperator(Hash, "In", 20, "In");
		// 不包含于
		internal static readonly OqlOperator NotIn = new OqlOperator(Hash, "NotIn", 20, "Not In");
		// 存在
		internal static readonly OqlOperator Exists = new OqlOperator(Hash, "Exists", 20, "Exists", true);
		// 唯一
		internal static readonly OqlOperator Unique = new OqlOperator(Hash, "Unique", 20, "Unique", true);
		// 否定
		internal static readonly OqlOperator Not = new OqlOperator(Hash, "Not", 29, "Not", true);
		// 比较式
		internal static readonly OqlOperator Criteria = new OqlOperator(Hash, "Criteria", 30, " \r\n");
		// 与
		internal static readonly OqlOperator And = new OqlOperator(Hash, "And", 30, "And\r\n");
		// 或
		internal static readonly OqlOperator Or = new OqlOperator(Hash, "Or", 31, "Or\r\n");
		// 分隔符
		internal static readonly OqlOperator Split = new OqlOperator(Hash, "Split", 40, "\r\n");
		// 别名
		internal static readonly OqlOperator As = new OqlOperator(Hash, "As", 50, "As", true);
		// 反向排序
		internal static readonly OqlOperator Desc = new OqlOperator(Hash, "Desc", 50, "Desc", true);
		// 连接条件
		internal static readonly OqlOperator On = new OqlOperator(Hash, "On", 50, "\r\nOn", true);
		// 列举符
		internal static readonly OqlOperator Comma = new OqlOperator(Hash, "Comma", 60, ",");
		internal static readonly OqlOperator CommaNoLine = new OqlOperator(Hash, "CommaNoLine", 60, ",");
		// 列举符
		internal static readonly OqlOperator CommaNewLine = new OqlOperator(Hash, "CommaNewLine", 60, ",\r\n");
		// 选择
		internal static readonly OqlOperator Select = new OqlOperator(Hash, "Select", 70, "\r\nSelect", true);
		// 来自
		internal static readonly OqlOperator From = new OqlOperator(Hash, "From", 70, "\r\nFrom", true);
		// 连接符
		internal static readonly OqlOperator Join = new OqlOperator(Hash, "Join", 69, "\r\nJoin", true);
		// 内连接
		internal static readonly OqlOperator InnerJoin = new OqlOperator(Hash, "InnerJoin", 69, "\r\nInner Join", true);
		// 左连接
		internal static readonly OqlOperator LeftJoin = new OqlOperator(Hash, "LeftJoin", 69, "\r\nLeft Join", true);
		// 右连接
		internal static readonly OqlOperator RightJoin = new OqlOperator(Hash, "RightJoin", 69, "\r\nRight Join", true);
		// 全连接
		internal static readonly OqlOperator FullJoin = new OqlOperator(Hash, "FullJoin", 69, "\r\nFull Join", true);
		// 交叉连接
		internal static readonly OqlOperator CrossJoin = new OqlOperator(Hash, "CrossJoin", 69, "\r\nCross Join", true);
		// 条件
		internal static readonly OqlOperator Where = new OqlOperator(Hash, "Where", 70, "\r\nWhere", true);
		// 分组
		internal static readonly OqlOperator GroupBy = new OqlOperator(Hash, "GroupBy", 70, "\r\nGroup By", true);
		// 分组条件
		internal static readonly OqlOperator Having = new OqlOperator(Hash, "Having", 69, "\r\nHaving", true);
		// 排序
		internal static readonly OqlOperator OrderBy = new OqlOperator(Hash, "OrderBy", 70, "\r\nOrder By", true);
		// 删除
		internal static readonly OqlOperator DeleteFrom = new OqlOperator(Hash, "DeleteFrom", 70, "\r\nDelete From", true);
		// 更新
		internal static readonly OqlOperator Update = new OqlOperator(Hash, "Update", 70, "\r\nUpdate", true);
		// 更新设置 
		internal static readonly OqlOperator Set = new OqlOperator(Hash, "Set", 70, "\r\nSet", true);
		// 插入
		internal static readonly OqlOperator InsertInto = new OqlOperator(Hash, "InsertInto", 70, "\r\nInsert Into", true);
		// 字段集
		internal static readonly OqlOperator Fields = new OqlOperator(Hash, "Fields", 70, " \r\n", true, false, true);
		// 值集
		internal static readonly OqlOperator Values = new OqlOperator(Hash, "Values", 70, "\r\nValues\r\n", true, false, true );
		internal static readonly OqlOperator NoneBracket = new OqlOperator(Hash, "NoneBraket70", 70, "", false, false, false);
		// Case
		internal static readonly OqlOperator Case = new OqlOperator(Hash, "Case", 70, "\r\nCase", true);
		// When
		internal static readonly OqlOperator When = new OqlOperator(Hash, "When", 69, "\r\nWhen", true);
		// Then
		internal static readonly OqlOperator Then = new OqlOperator(Hash, "Then", 68, "\r\nThen", true);
		// Else
		internal static readonly OqlOperator Else = new OqlOperator(Hash, "Else", 69, "\r\nElse", true);
		// End
		internal static readonly OqlOperator End = new OqlOperator(Hash, "End", 70, "\r\nEnd", true);
		// 并结
		internal static readonly OqlOperator Union = new OqlOperator(Hash, "Union", 80, "\r\nUnion");
		// 语句终止符
		internal static readonly OqlOperator Semicolon = new OqlOperator(Hash, "Semicolon", 90, ";\r\n");
		// 无符
		internal static readonly OqlOperator None = new OqlOperator(Hash, "None", 99, string.Empty);
	}

	internal partial class ObjectCalculator
	{
		private TableInfo _table;
		private OqlElement _element;
		private static readonly ArrayList _supportedOperators;
		private bool _isSupported;
		private IDataObject _dataObject;
		internal class ObjectCalcResult
		{
			private object _value;
			private LogicalType _lType;
			private DataType _type;

			internal ObjectCalcResult( object value, LogicalType lType, DataType type )
			{
				_value = value;
				_lType = lType;
				_type = type;
			}

			internal object Value
			{
				get{ return _value; }
			}

			internal LogicalType LType
			{
				get{ return _lType; }
			}

			internal DataType Type
			{
				get{ return _type; }
			}

			public static object operator*( object value, ObjectCalculator.ObjectCalcResult value2 )
			{
				unchecked
				{
					if ( value2.LType == LogicalType.Numeric )
					{
						switch( value2.Type )
						{
							case DataType.Decimal: return ((decimal) value) * ((decimal) value2.Value);
							case DataType.Float:
							case DataType.Double: return ((double) value) * ((double) value2.Value);
							default: return ((long) value) * ((long) value2.Value);
						}
					}
					else
					{
						return ((double) value) * double.Parse( value2.Value.ToString() );
					}
				}
			}

			public static object operator/( object value, ObjectCalculator.ObjectCalcResult value2 )
			{
				unchecked
				{
					if ( value2.LType == LogicalType.Numeric )
					{
						switch( value2.Type )
						{
							case DataType.Decimal: return ((decimal) value) / ((decimal) value2.Value);
							case DataType.Float:
							case DataType.Double: return ((double) value) / ((double) value2.Value);
							default: return ((long) value) / ((long) value2.Value);
						}
					}
					else
					{
						return ((double) value) / double.Parse( value2.Value.ToString() );
					}
				}
			}

			public static object operator+( object value, ObjectCalculator.ObjectCalcResult value2 )
			{
				unchecked
				{
					if ( value2.LType == LogicalType.Numeric )
					{
						switch( value2.Type )
						{
							case DataType.Decimal: return ((decimal) value) + ((decimal) value2.Value);
							case DataType.Float:
							case DataType.Double: return ((double) value) + ((double) value2.Value);
							default: return ((long) value) + ((long) value2.Value);
						}
					}
					else
					{
						return ((double) value) + double.Parse( value2.Value.ToString() );
					}
				}
			}

			public static object operator-( object value, ObjectCalculator.ObjectCalcResult value2 )
			{
				unchecked
				{
					if ( value2.LType == LogicalType.Numeric )
					{
						switch( value2.Type )
						{
							case DataType.Decimal: return ((decimal) value) - ((decimal) value2.Value);
							case DataType.Float:
							case DataType.Double: return ((double) value) - ((double) value2.Value);
							default: return ((long) value) - ((long) value2.Value);
						}
					}
					else
					{
						return ((double) value) - double.Parse( value2.Value.ToString() );
					}
				}
			}

			public int CompareTo( ObjectCalculator.ObjectCalcResult value2 )
			{
				unchecked
				{
					if ( LType == LogicalType.Numeric )
					{
						switch( Type )
						{
							case DataType.Decimal: return decimal.Compare( Convert.ToDecimal( Value ), Convert.ToDecimal( value2.Value ) );
							case DataType.Float:
								double xc = Convert.ToDouble( Value ) - Convert.ToDouble( value2.Value );
								return xc > 0 ? 1 : ( xc < 0 ? -1 : 0 );
							case DataType.Double:
								double xd = Convert.ToDouble( Value ) - Convert.ToDouble( value2.Value );
								return xd > 0 ? 1 : ( xd < 0 ? -1 : 0 );
							default:
								long xi = Convert.ToInt64( Value ) - Convert.ToInt64( value2.Value );
								return xi > 0 ? 1 : ( xi < 0 ? -1 : 0 );
						}
					}
					else if ( LType == LogicalType.DateTime )
					{
						return Convert.ToDateTime( Value ).CompareTo( Convert.ToDateTime( value2.Value ) );
					}
					else if ( LType == LogicalType.String || LType == LogicalType.Unknown )
					{
						if ( value2.LType == LogicalType.Numeric )
						{
							return -1 * value2.CompareTo( this );
						}
						else
						{
							// 字符类型的字段存储数据时不会进行右截断补位， 这里统一进行右截断补位后再进行比较
							return string.Compare( Value.ToString().TrimEnd( new char[0] ), value2.Value.ToString().TrimEnd( new char[0] ), true );
						}
					}

					return 0;
				}
			}
		}

		internal ObjectCalculator( TableInfo table, OqlElement element )
		{
			_table = table;
			_element = element.Clone();
			_element.Operator = Operators.None;
			_isSupported = IsSupported( _element );
		}

		static ObjectCalculator()
		{
			_supportedOperators = new ArrayList();
			_supportedOperators.Add( Operators.Newline );
			_supportedOperators.Add( Operators.Multiply );
			_supportedOperators.Add( Operators.Divide );
			_supportedOperators.Add( Operators.Add );
			_supportedOperators.Add( Operators.Subtract );
			_supportedOperators.Add( Operators.Split );
			_supportedOperators.Add( Operators.None );
		}
	}

	internal partial class ObjectOrderComparer : IComparer
	{
		private TableInfo _table;
		private OqlElement _element;
		private bool _isSupported;
		private IDataObject _firstObject = null;
		private IDataObject _secondObject = null;
		private ObjectCalculator.ObjectCalcResult _firstResult;
		private ObjectCalculator.ObjectCalcResult _secondResult;
		private static readonly ArrayList _supportedOperators;

		internal ObjectOrderComparer( TableInfo table, OrderBy orderBy )
		{
			_table = table;
			_element = orderBy.Node.Root.Clone();
			_isSupported = IsSupported( _element );
		}

		static ObjectOrderComparer()
		{
			_supportedOperators = new ArrayList();
			_supportedOperators.Add( Operators.Newline );
			_supportedOperators.Add( Operators.Multiply );
			_supportedOperators.Add( Operators.Divide );
			_supportedOperators.Add( Operators.Add );
			_supportedOperators.Add( Operators.Subtract );
			_supportedOperators.Add( Operators.Split );
			_supportedOperators.Add( Operators.Desc );
			_supportedOperators.Add( Operators.Comma );
			_supportedOperators.Add( Operators.CommaNoLine );
			_supportedOperators.Add( Operators.CommaNewLine );
			_supportedOperators.Add( Operators.OrderBy );
			_supportedOperators.Add( Operators.None );
		}

		public int Compare( object x, object y )
		{
			return this.CompareObjects((IDataObject)x, (IDataObject)y);
		}
	}


	internal partial class ConditionFilter
	{
		private TableInfo _table;
		private OqlElement _element;
		private bool _isSupported;
		private IDataObject _dataObject;
		private ObjectCalculator.ObjectCalcResult _firstResult;
		private ObjectCalculator.ObjectCalcResult _secondResult;
		private ObjectCalculator.ObjectCalcResult _thirdResult;
		private static readonly ArrayList _supportedOperators;
		internal ConditionFilter( TableInfo table, QueryCondition condition ) : this( table, condition.Node.Root.Clone() )
		{}

		internal ConditionFilter( TableInfo table, OqlElement element )
		{
			_table = table;
			_element = element;
			_isSupported = IsSupported( _element );
		}

		static ConditionFilter()
		{
			_supportedOperators = new ArrayList();
			_supportedOperators.Add( Operators.Newline );
			_supportedOperators.Add( Operators.Multiply );
			_supportedOperators.Add( Operators.Divide );
			_supportedOperators.Add( Operators.Add );
			_supportedOperators.Add( Operators.Subtract );
			_supportedOperators.Add( Operators.Equal );
			_supportedOperators.Add( Operators.NotEqual );
			_supportedOperators.Add( Operators.Greater );
			_supportedOperators.Add( Operators.GreaterOrEqual );
			_supportedOperators.Add( Operators.Lesser );
			_supportedOperators.Add( Operators.LesserOrEqual );
			_supportedOperators.Add( Operators.ShortEqual );
			_supportedOperators.Add( Operators.ShortNotEqual );
			_supportedOperators.Add( Operators.ShortGreater );
			_supportedOperators.Add( Operators.ShortGreaterOrEqual );
			_supportedOperators.Add( Operators.ShortLesser );
			_supportedOperators.Add( Operators.ShortLesserOrEqual );
			_supportedOperators.Add( Operators.IsNull );
			_supportedOperators.Add( Operators.IsNotNull );
			_supportedOperators.Add( Operators.Between );
			_supportedOperators.Add( Operators.NotBetween );
			_supportedOperators.Add( Operators.BetweenAnd );
			_supportedOperators.Add( Operators.Not );
			_supportedOperators.Add( Operators.Criteria );
			_supportedOperators.Add( Operators.And );
			_supportedOperators.Add( Operators.Or );
			_supportedOperators.Add( Operators.Split );
			_supportedOperators.Add( Operators.None );
		}
	}
}
