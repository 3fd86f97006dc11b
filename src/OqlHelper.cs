/*
 * Registers the OQL operators with their priorities and SQL symbols, and evaluates parts of an
 * element tree against data objects in memory. CheckSupported walks a tree first and accepts it
 * only if every operator is in the caller's list and every leaf is a literal, Null text, a field
 * of the given table or a data field. ObjectCalculator, ObjectOrderComparer, ConditionFilter and
 * ConditionMatcher each check with their own list and throw on use when the check failed.
 * ObjectCalculator folds arithmetic over ObjectCalcResult values, widened to Int64, Decimal or
 * Double. ObjectOrderComparer compares objects key by key, and ConditionFilter reduces
 * comparisons, BETWEEN, null tests and And/Or to a boolean.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;

namespace Galdezo.NObject
{
	internal partial class Operators
	{
		// 操作符集合
		private Hashtable _operatorTable = new Hashtable();

		/// <summary>
		/// Only Instance exists; each operator below is built with its table (Hash), which the name
		/// indexer reads.
		/// </summary>
		private Operators() { }
		// 操作符
		internal static readonly Operators Instance = new Operators();

		// 操作符表
		private static Hashtable Hash
		{
			// Static fields initialize in textual order, so Instance, declared above the
			// operators, already exists when each operator reads this table.
			get{ return Instance._operatorTable; }
		}

		// 按名称获得操作符
		internal OqlOperator this[ string name ]
		{
			// Looks up by registered name, the second constructor argument, not the field name:
			// ShortEqual is found as "EQ". An unknown name gives null.
			get{ return (OqlOperator) _operatorTable[ name ]; }
		}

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
		/// <summary>
		/// Same priority and symbol as Comma, without the line break CommaNewLine adds. The third
		/// constructor argument is the priority: ApplyOperator nests a lower number inside a higher
		/// one, e.g. Multiply (10) binds before Add (15), which binds before And (30).
		/// </summary>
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
		/// <summary>
		/// Registered under the name given here, which is what the indexer must be asked for; its
		/// symbol is empty.
		/// </summary>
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
		/// <summary>
		/// Operators a calculation may contain: arithmetic and separators only, no comparisons.
		/// </summary>
		private static readonly ArrayList _supportedOperators;
		private bool _isSupported;
		private IDataObject _dataObject;
		/// <summary>
		/// A value with its logical and data type; the operators below expect values already
		/// converted by NewResult or Operate to Int64, Decimal or Double.
		/// </summary>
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
					// The left operand is unboxed as the type value2 names, so both sides must
					// already share a calculation type; Operate converts them before calling.
					// unchecked lets Int64 overflow wrap rather than throw, while Decimal overflow
					// still throws.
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
						// A non-numeric right side is parsed from its text as a double, using the
						// current culture.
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
							// Int64 division truncates toward zero, 7 / 2 giving 3, and throws
							// DivideByZeroException on zero; Double gives infinity or NaN; Decimal
							// throws on zero.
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

			/// <summary>
			/// The logical type of this side picks the comparison and the other side is converted
			/// to it; ObjectCalculator.Compare arranges that an untyped left side against a typed
			/// right is not the one that picks.
			/// </summary>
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
								double floatDifference = Convert.ToDouble( Value ) - Convert.ToDouble( value2.Value );
								// The sign of the difference gives -1, 0 or 1; when either value
								// is NaN neither test holds and 0 results.
								return floatDifference > 0 ? 1 : ( floatDifference < 0 ? -1 : 0 );
							case DataType.Double:
								double doubleDifference = Convert.ToDouble( Value ) - Convert.ToDouble( value2.Value );
								return doubleDifference > 0 ? 1 : ( doubleDifference < 0 ? -1 : 0 );
							default:
								// An integer left against a Float or Double right compares as
								// doubles, e.g. 2 against 2.5 gives -1, without passing the double
								// through decimal.
								if ( value2.Type == DataType.Float || value2.Type == DataType.Double )
									goto case DataType.Double;
								return decimal.Compare( Convert.ToDecimal( Value ), Convert.ToDecimal( value2.Value ) );
						}
					}
					else if ( LType == LogicalType.Bool )
					{
						return ToBoolean( Value ).CompareTo( ToBoolean( value2.Value ) );
					}
					else if ( LType == LogicalType.DateTime )
					{
						return Convert.ToDateTime( Value ).CompareTo( Convert.ToDateTime( value2.Value ) );
					}
					else if ( LType == LogicalType.String || LType == LogicalType.Unknown )
					{
						if ( value2.LType == LogicalType.Numeric )
						{
							// Text against a number: the numeric side does the comparing,
							// converting the text, and the sign is flipped back.
							return -1 * value2.CompareTo( this );
						}
						else
						{
							// 字符类型的字段存储数据时不会进行右截断补位， 这里统一进行右截断补位后再进行比较
							return string.Compare( Value.ToString().TrimEnd( new char[0] ), value2.Value.ToString().TrimEnd( new char[0] ), true );
						}
					}

					// Any other logical type compares as equal.
					return 0;
				}
			}

			// 逻辑值（"1"/"0" 及 "True"/"False" 文本也视为逻辑值）
			private static bool ToBoolean( object value )
			{
				if ( value is string )
				{
					string text = ((string) value).Trim();
					// '1' and true in any case count as true after trimming; every other text,
					// '0', 'yes' and empty included, is false.
					return text == "1" || string.Compare( text, bool.TrueString, true ) == 0;
				}
				// Non-string values go to Convert.ToBoolean, which throws for types it cannot
				// convert.
				return Convert.ToBoolean( value );
			}
		}

		internal ObjectCalculator( TableInfo table, OqlElement element )
		{
			_table = table;
			// The clone's operator is cleared, so the key's own operator, such as Comma in an
			// ORDER BY list, is neither checked nor applied; the caller's element keeps its
			// operator.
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

		/// <summary>
		/// 计算元素对于数据对象的值
		/// </summary>
		/// <param name="dataObject">The object whose field values are used.</param>
		/// <returns>The calculated value.</returns>
		internal ObjectCalcResult Calculate( IDataObject dataObject )
		{
			// Construction never throws for an unsupported tree; the error comes on the first
			// Calculate.
			if ( !_isSupported )
				throw new Exception( OqlErrors.OQL_UnknownCondition );

			// The object is kept in a field for the recursive calls, so one calculator must not
			// serve two calculations at once.
			_dataObject = dataObject;
			return CalculateElement( _element );
		}

		// 计算元素：叶子取值，列表按各子元素的操作符从左到右折算
		private ObjectCalcResult CalculateElement( OqlElement element )
		{
			if ( !element.HasChildren )
				return GetLeafResult( element, _dataObject );

			ObjectCalcResult result = CalculateElement( element.Children[0] );
			// A leading Subtract is a prefix minus: children [a(Subtract), b(Add)] give (0 - a) +
			// b.
			if ( element.Children[0].Operator == Operators.Subtract )
				result = Negate( result );

			for ( int i = 1; i < element.Children.Count; i++ )
			{
				OqlElement child = element.Children[i];
				// A child without an arithmetic operator replaces the running result, so [a,
				// b(Split)] evaluates to b.
				if ( IsArithmetic( child.Operator ) )
					result = Operate( child.Operator, result, CalculateElement( child ) );
				else
					result = CalculateElement( child );
			}
			return result;
		}

		private bool IsSupported( OqlElement element )
		{
			return CheckSupported( _table, element, _supportedOperators );
		}

		#region 内存计算的公共方法

		/// <summary>
		/// 检查元素树能否在内存中计算：每个操作符（null 视为 None）都在支持列表中，
		/// 每个叶子都是本表的字段、常量或数据域。
		/// </summary>
		internal static bool CheckSupported( TableInfo table, OqlElement element, ArrayList supportedOperators )
		{
			// An element with no operator counts as None.
			OqlOperator oqlOperator = element.Operator == null ? Operators.None : element.Operator;
			if ( !supportedOperators.Contains( oqlOperator ) )
				return false;

			// StringValueElement derives from StringElement, so it must be tested first; raw text
			// passes only when it is the word Null.
			if ( element is StringValueElement )
				return true;
			if ( element is StringElement )
				return IsNullText( ((StringElement) element).Value );
			if ( element is FieldInfoElement )
			{
				FieldInfoBase field = ((FieldInfoElement) element).FieldInfo;
				// The field's owner must be this very TableInfo object, compared by reference, and
				// its logical type must not be Other.
				return field != null && object.ReferenceEquals( field.GetOwner(), table ) && field.GetLogicalType() != LogicalType.Other;
			}
			if ( element is DataFieldElement )
			{
				DataField dataField = ((DataFieldElement) element).DataField;
				return dataField != null && dataField.GetFieldInfo().GetLogicalType() != LogicalType.Other;
			}
			// Tables, raw tester text and SET pairs cannot be evaluated in memory.
			if ( element is TableInfoElement || element is TesterElement || element is FieldValueElement )
				return false;
			// A childless element of any other kind passes only if it is an EmptyElement, which
			// evaluates to null.
			if ( !element.HasChildren )
				return element is EmptyElement;

			OqlElementList children = element.Children;
			bool arithmetic = false;
			for ( int i = 0; i < children.Count; i++ )
			{
				OqlElement child = children[i];
				if ( !CheckSupported( table, child, supportedOperators ) )
					return false;

				OqlOperator childOperator = child.Operator;
				// Not is allowed only on the first child, where evaluation treats it as a prefix.
				if ( i > 0 && childOperator == Operators.Not )
					return false;
				if ( childOperator == Operators.Between || childOperator == Operators.NotBetween )
				{
					// Between must follow an operand and be followed by BetweenAnd: [x(None),
					// lo(Between), hi(BetweenAnd)] passes, [lo(Between), hi(BetweenAnd)] does not.
					if ( i == 0 || i + 1 >= children.Count || children[i + 1].Operator != Operators.BetweenAnd )
						return false;
				}
				if ( childOperator == Operators.BetweenAnd )
				{
					// BetweenAnd must sit at index 2 or later, right after a Between or NotBetween
					// child.
					if ( i < 2 || ( children[i - 1].Operator != Operators.Between && children[i - 1].Operator != Operators.NotBetween ) )
						return false;
				}
				// An arithmetic operator counts from the second child on; on the first child only
				// Subtract, the prefix minus, counts.
				if ( IsArithmetic( childOperator ) && ( i > 0 || childOperator == Operators.Subtract ) )
					arithmetic = true;
			}

			if ( arithmetic )
			{
				foreach ( OqlElement child in children )
				{
					// Once arithmetic appears, every child must be numeric: [price(None),
					// 'a'(Add)] is refused because the quoted literal is text.
					if ( !IsNumeric( child ) )
						return false;
				}
			}
			return true;
		}

		// 算术运算的操作数必须是数值
		private static bool IsNumeric( OqlElement element )
		{
			if ( element is StringValueElement )
			{
				StringValueElement literal = (StringValueElement) element;
				// A quoted literal is never numeric, even '5'; unquoted text must parse as a
				// number or be Null, so True is refused.
				if ( literal.IsString )
					return false;
				ObjectCalcResult result = GetLiteralResult( literal.Value, false );
				return result.Value == null || result.LType == LogicalType.Numeric;
			}
			if ( element is FieldInfoElement )
				return ((FieldInfoElement) element).FieldInfo.GetLogicalType() == LogicalType.Numeric;
			if ( element is DataFieldElement )
				return ((DataFieldElement) element).DataField.GetFieldInfo().GetLogicalType() == LogicalType.Numeric;

			// Any other element is numeric when all its children are; an element with no children
			// passes.
			foreach ( OqlElement child in element.Children )
			{
				if ( !IsNumeric( child ) )
					return false;
			}
			return true;
		}

		/// <summary>
		/// 是否算术操作符
		/// </summary>
		internal static bool IsArithmetic( OqlOperator oqlOperator )
		{
			return oqlOperator == Operators.Add || oqlOperator == Operators.Subtract
				|| oqlOperator == Operators.Multiply || oqlOperator == Operators.Divide;
		}

		/// <summary>
		/// 是否空值（null 或 DBNull）
		/// </summary>
		internal static bool IsNull( object value )
		{
			return value == null || value is DBNull;
		}

		// 文本 Null 表示空值
		private static bool IsNullText( string text )
		{
			// Matches Null in any case with surrounding spaces, e.g. ' null '.
			return text != null && string.Compare( text.Trim(), "Null", true ) == 0;
		}

		/// <summary>
		/// 取叶子元素对于数据对象的值：字段、数据域或常量；空元素为空值。
		/// </summary>
		internal static ObjectCalcResult GetLeafResult( OqlElement element, IDataObject dataObject )
		{
			if ( element is FieldInfoElement )
			{
				FieldInfoBase field = ((FieldInfoElement) element).FieldInfo;
				// Reads the field's value from the object by the field's index.
				object value = dataObject.GetDataObject().GetFieldValues().GetIndex( field.GetIndex() ).Value;
				return NewResult( value, field.GetLogicalType(), field.GetDataType() );
			}
			if ( element is DataFieldElement )
			{
				DataField dataField = ((DataFieldElement) element).DataField;
				// A DataField supplies its own value, typed by its field.
				return NewResult( dataField.Value, dataField.GetFieldInfo().GetLogicalType(), dataField.GetFieldInfo().GetDataType() );
			}
			if ( element is StringValueElement )
			{
				StringValueElement literal = (StringValueElement) element;
				return GetLiteralResult( literal.Value, literal.IsString );
			}
			// Any other leaf, an EmptyElement after CheckSupported, yields a null of Unknown type.
			return new ObjectCalcResult( null, LogicalType.Unknown, DataType.String );
		}

		// 常量的值：引号内为字符串，否则按文本（InvariantCulture）识别为整数、小数、浮点数或逻辑值
		private static ObjectCalcResult GetLiteralResult( string text, bool isString )
		{
			// Quoted literals stay text, so '5' is the string 5, not a number.
			if ( isString )
				return new ObjectCalcResult( text, LogicalType.String, DataType.String );
			if ( text == null || IsNullText( text ) )
				return new ObjectCalcResult( null, LogicalType.Unknown, DataType.String );

			long longValue;
			// Parsing tries long, decimal, double, then bool: 42 is Int64, 1.5 and 1,000 are
			// Decimal, 1e3 is Double 1000 because NumberStyles.Number allows no exponent, and True
			// is Bool.
			if ( long.TryParse( text, NumberStyles.Integer, CultureInfo.InvariantCulture, out longValue ) )
				return new ObjectCalcResult( longValue, LogicalType.Numeric, DataType.Int64 );
			decimal decimalValue;
			if ( decimal.TryParse( text, NumberStyles.Number, CultureInfo.InvariantCulture, out decimalValue ) )
				return new ObjectCalcResult( decimalValue, LogicalType.Numeric, DataType.Decimal );
			double doubleValue;
			if ( double.TryParse( text, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue ) )
				return new ObjectCalcResult( doubleValue, LogicalType.Numeric, DataType.Double );
			bool boolValue;
			if ( bool.TryParse( text, out boolValue ) )
				return new ObjectCalcResult( boolValue, LogicalType.Bool, DataType.Bool );
			// Any other text is kept as text of Unknown type.
			return new ObjectCalcResult( text, LogicalType.Unknown, DataType.String );
		}

		// 数值统一为 Int64、Double 或 Decimal，因为运算符按这些类型拆箱
		private static ObjectCalcResult NewResult( object value, LogicalType lType, DataType type )
		{
			// Numeric values are converted so the operators can unbox them directly, e.g. an Int32
			// field value 5 becomes Int64 5; null values stay null.
			if ( lType == LogicalType.Numeric && !IsNull( value ) )
				value = ToCalcType( value, GetCalcType( type ) );
			return new ObjectCalcResult( value, lType, type );
		}

		private static DataType GetCalcType( DataType type )
		{
			switch( type )
			{
				case DataType.Decimal: return DataType.Decimal;
				case DataType.Float:
				case DataType.Double: return DataType.Double;
				// Every data type other than Decimal, Float and Double computes as Int64.
				default: return DataType.Int64;
			}
		}

		private static object ToCalcType( object value, DataType type )
		{
			switch( type )
			{
				case DataType.Decimal: return Convert.ToDecimal( value, CultureInfo.InvariantCulture );
				case DataType.Double: return Convert.ToDouble( value, CultureInfo.InvariantCulture );
				default: return Convert.ToInt64( value, CultureInfo.InvariantCulture );
			}
		}

		/// <summary>
		/// 算术运算：两边先统一为较宽的类型（Int64 &lt; Decimal &lt; Double），空值参与运算得空值。
		/// </summary>
		internal static ObjectCalcResult Operate( OqlOperator oqlOperator, ObjectCalcResult left, ObjectCalcResult right )
		{
			// Each side maps to Int64, Decimal or Double, a non-numeric side to Double, and the
			// wider wins: Int64 with Decimal gives Decimal, Decimal with Double gives Double.
			DataType leftType = left.LType == LogicalType.Numeric ? GetCalcType( left.Type ) : DataType.Double;
			DataType rightType = right.LType == LogicalType.Numeric ? GetCalcType( right.Type ) : DataType.Double;
			DataType type = DataType.Int64;
			if ( leftType == DataType.Double || rightType == DataType.Double )
				type = DataType.Double;
			else if ( leftType == DataType.Decimal || rightType == DataType.Decimal )
				type = DataType.Decimal;

			// Null on either side gives a null result still typed Numeric, so further arithmetic
			// keeps yielding null.
			if ( IsNull( left.Value ) || IsNull( right.Value ) )
				return new ObjectCalcResult( null, LogicalType.Numeric, type );

			object value = ToCalcType( left.Value, type );
			ObjectCalcResult operand = new ObjectCalcResult( ToCalcType( right.Value, type ), LogicalType.Numeric, type );
			if ( oqlOperator == Operators.Multiply )
				value = value * operand;
			else if ( oqlOperator == Operators.Divide )
				value = value / operand;
			else if ( oqlOperator == Operators.Subtract )
				value = value - operand;
			else
				value = value + operand;
			return new ObjectCalcResult( value, LogicalType.Numeric, type );
		}

		/// <summary>
		/// 取负（前缀减号）
		/// </summary>
		internal static ObjectCalcResult Negate( ObjectCalcResult value )
		{
			// Computes 0 - value; the zero widens with the value, so negating Decimal 1.5 gives
			// Decimal -1.5.
			return Operate( Operators.Subtract, new ObjectCalcResult( 0L, LogicalType.Numeric, DataType.Int64 ), value );
		}

		/// <summary>
		/// 比较两个非空值；字符串或未知类型的一边按另一边的类型比较。
		/// </summary>
		internal static int Compare( ObjectCalcResult left, ObjectCalcResult right )
		{
			bool leftUntyped = left.LType == LogicalType.String || left.LType == LogicalType.Unknown;
			bool rightUntyped = right.LType == LogicalType.String || right.LType == LogicalType.Unknown;
			// Swapping only when the left is untyped and the right typed lets the typed side
			// decide: '10' against 9 compares as numbers and gives 1, not as text.
			if ( leftUntyped && !rightUntyped )
				return -right.CompareTo( left );
			return left.CompareTo( right );
		}

		#endregion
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
		/// <summary>
		/// Arithmetic, separators, Desc, the three comma forms and OrderBy; no comparisons.
		/// </summary>
		private static readonly ArrayList _supportedOperators;

		internal ObjectOrderComparer( TableInfo table, OrderBy orderBy )
		{
			_table = table;
			// The whole tree is cloned from the root, so the ORDER BY is found wherever it sits in
			// the statement.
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

		// 排序键的计算器及其是否反向
		private ObjectCalculator[] _keyCalculators;
		private bool[] _keyDescending;

		private bool IsSupported( OqlElement element )
		{
			// Besides the operator check, the tree must contain an element with the OrderBy
			// operator.
			return ObjectCalculator.CheckSupported( _table, element, _supportedOperators ) && FindOrderBy( element ) != null;
		}

		// 查找 Order By 元素，其子元素为各排序键
		private static OqlElement FindOrderBy( OqlElement element )
		{
			// Depth-first; the first OrderBy element found wins.
			if ( element.Operator == Operators.OrderBy )
				return element;

			foreach ( OqlElement child in element.Children )
			{
				OqlElement orderBy = FindOrderBy( child );
				if ( orderBy != null )
					return orderBy;
			}
			return null;
		}

		// 为每个排序键建立计算器：键为 [表达式(None), Desc] 时反向
		private void PrepareKeys()
		{
			OqlElementList keys = FindOrderBy( _element ).Children;
			_keyCalculators = new ObjectCalculator[keys.Count];
			_keyDescending = new bool[keys.Count];

			for ( int i = 0; i < keys.Count; i++ )
			{
				OqlElement key = keys[i];
				// A key whose last child carries Desc is descending and its first child is the
				// expression: [price(None), (Desc)] sorts price from high to low.
				if ( key.HasChildren && key.Children[key.Children.Count - 1].Operator == Operators.Desc )
				{
					_keyDescending[i] = true;
					key = key.Children[0];
				}
				// Each calculator clones its key and clears the key's operator, such as the Comma
				// between keys.
				_keyCalculators[i] = new ObjectCalculator( _table, key );
			}
		}

		/// <summary>
		/// 按各排序键比较两个对象，第一个不相等的键决定结果；空值排在前面（反向时在后面）。
		/// </summary>
		private int CompareObjects( IDataObject x, IDataObject y )
		{
			// An unsupported ORDER BY throws on the first comparison, not at construction.
			if ( !_isSupported )
				throw new Exception( OqlErrors.OQL_UnknownCondition );
			// Keys are built on the first comparison and reused afterwards.
			if ( _keyCalculators == null )
				PrepareKeys();

			_firstObject = x;
			_secondObject = y;
			for ( int i = 0; i < _keyCalculators.Length; i++ )
			{
				_firstResult = _keyCalculators[i].Calculate( _firstObject );
				_secondResult = _keyCalculators[i].Calculate( _secondObject );

				bool firstNull = ObjectCalculator.IsNull( _firstResult.Value );
				bool secondNull = ObjectCalculator.IsNull( _secondResult.Value );
				int result;
				if ( firstNull || secondNull )
					result = firstNull == secondNull ? 0 : ( firstNull ? -1 : 1 );
				else
					result = ObjectCalculator.Compare( _firstResult, _secondResult );

				if ( result != 0 )
					return _keyDescending[i] ? -result : result;
			}
			return 0;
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
		/// <summary>
		/// Clones the condition from its root, so the whole condition is used.
		/// </summary>
		internal ConditionFilter( TableInfo table, QueryCondition condition ) : this( table, condition.Node.Root.Clone() )
		{}

		internal ConditionFilter( TableInfo table, OqlElement element )
		{
			_table = table;
			// This overload uses the element as given, without cloning.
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

		/// <summary>
		/// 条件能否在内存中判断（LocalCache 据此决定用缓存还是数据库）
		/// </summary>
		internal bool Matchable
		{
			get{ return _isSupported; }
		}

		private bool IsSupported( OqlElement element )
		{
			return ObjectCalculator.CheckSupported( _table, element, _supportedOperators );
		}

		/// <summary>
		/// 判断对象是否满足条件；空条件总是满足。
		/// </summary>
		/// <param name="dataObject">The object to test.</param>
		/// <returns>true if the object matches the condition.</returns>
		internal bool IsMatch( IDataObject dataObject )
		{
			if ( !_isSupported )
				throw new Exception( OqlErrors.OQL_UnknownCondition );

			_dataObject = dataObject;
			// A condition with no children matches every object.
			if ( !_element.HasChildren )
				return true;
			return ToBoolean( Evaluate( _element ) );
		}

		// 计算元素：叶子得 ObjectCalcResult，列表按各子元素的操作符从左到右折算（得逻辑值或 ObjectCalcResult）。
		// 两种树形都适用：[x(None), v(Equal)] 与 [x(Equal), v(Equal)]，第一个子元素的操作符只在为前缀（Not、Subtract）时起作用。
		private object Evaluate( OqlElement element )
		{
			if ( !element.HasChildren )
				return ObjectCalculator.GetLeafResult( element, _dataObject );

			OqlElementList children = element.Children;
			object result = Evaluate( children[0] );
			// Not and Subtract on the first child are prefixes; [x(Not)] gives the negation of x.
			if ( children[0].Operator == Operators.Not )
				result = !ToBoolean( result );
			else if ( children[0].Operator == Operators.Subtract )
				result = ObjectCalculator.Negate( ToResult( result ) );

			for ( int i = 1; i < children.Count; i++ )
			{
				OqlElement child = children[i];
				OqlOperator oqlOperator = child.Operator;

				if ( oqlOperator == Operators.And || oqlOperator == Operators.Criteria )
				{
					// And and Criteria conjoin; C#'s && skips evaluating the right child when the
					// left is already false. A non-boolean side counts as false.
					result = ToBoolean( result ) && ToBoolean( Evaluate( child ) );
				}
				else if ( oqlOperator == Operators.Or )
				{
					result = ToBoolean( result ) || ToBoolean( Evaluate( child ) );
				}
				else if ( oqlOperator == Operators.IsNull || oqlOperator == Operators.IsNotNull )
				{
					// A boolean is never null; otherwise the value decides, so a null field under
					// IsNull gives true.
					bool isNull = !( result is bool ) && ObjectCalculator.IsNull( ToResult( result ).Value );
					result = oqlOperator == Operators.IsNull ? isNull : !isNull;
				}
				else if ( oqlOperator == Operators.Between || oqlOperator == Operators.NotBetween )
				{
					_firstResult = ToResult( result );
					_secondResult = ToResult( Evaluate( child ) );
					// Advancing i consumes the upper bound, so [x(None), lo(Between),
					// hi(BetweenAnd)] is handled in one step; CheckSupported has ensured the
					// BetweenAnd child exists.
					_thirdResult = ToResult( Evaluate( children[++i] ) );
					if ( ObjectCalculator.IsNull( _firstResult.Value ) || ObjectCalculator.IsNull( _secondResult.Value ) || ObjectCalculator.IsNull( _thirdResult.Value ) )
					{
						// A null in any of the three makes both Between and NotBetween false.
						result = false;
					}
					else
					{
						// Both bounds are inclusive: x 5 with bounds 1 and 5 is between.
						bool between = ObjectCalculator.Compare( _firstResult, _secondResult ) >= 0 && ObjectCalculator.Compare( _firstResult, _thirdResult ) <= 0;
						result = oqlOperator == Operators.Between ? between : !between;
					}
				}
				else if ( ObjectCalculator.IsArithmetic( oqlOperator ) )
				{
					result = ObjectCalculator.Operate( oqlOperator, ToResult( result ), ToResult( Evaluate( child ) ) );
				}
				else if ( IsComparison( oqlOperator ) )
				{
					_firstResult = ToResult( result );
					_secondResult = ToResult( Evaluate( child ) );
					// A null on either side makes every comparison false, NotEqual included.
					if ( ObjectCalculator.IsNull( _firstResult.Value ) || ObjectCalculator.IsNull( _secondResult.Value ) )
						result = false;
					else
						result = IsTrue( oqlOperator, ObjectCalculator.Compare( _firstResult, _secondResult ) );
				}
				else
				{
					// None、Split、Newline：逻辑值相与，否则取后者
					object next = Evaluate( child );
					if ( result is bool && next is bool )
						result = (bool) result && (bool) next;
					else
						result = next;
				}
			}
			return result;
		}

		private static bool IsComparison( OqlOperator oqlOperator )
		{
			return oqlOperator == Operators.Equal || oqlOperator == Operators.ShortEqual
				|| oqlOperator == Operators.NotEqual || oqlOperator == Operators.ShortNotEqual
				|| oqlOperator == Operators.Greater || oqlOperator == Operators.ShortGreater
				|| oqlOperator == Operators.GreaterOrEqual || oqlOperator == Operators.ShortGreaterOrEqual
				|| oqlOperator == Operators.Lesser || oqlOperator == Operators.ShortLesser
				|| oqlOperator == Operators.LesserOrEqual || oqlOperator == Operators.ShortLesserOrEqual;
		}

		// 比较结果是否满足比较操作符
		private static bool IsTrue( OqlOperator oqlOperator, int compared )
		{
			if ( oqlOperator == Operators.Equal || oqlOperator == Operators.ShortEqual )
				return compared == 0;
			if ( oqlOperator == Operators.NotEqual || oqlOperator == Operators.ShortNotEqual )
				return compared != 0;
			if ( oqlOperator == Operators.Greater || oqlOperator == Operators.ShortGreater )
				return compared > 0;
			if ( oqlOperator == Operators.GreaterOrEqual || oqlOperator == Operators.ShortGreaterOrEqual )
				return compared >= 0;
			if ( oqlOperator == Operators.Lesser || oqlOperator == Operators.ShortLesser )
				return compared < 0;
			// Only the LesserOrEqual forms reach here, as IsComparison admits no others.
			return compared <= 0;
		}

		// 逻辑值：逻辑类型的值为 true 时才为真
		private static bool ToBoolean( object value )
		{
			if ( value is bool )
				return (bool) value;
			ObjectCalculator.ObjectCalcResult result = value as ObjectCalculator.ObjectCalcResult;
			// Only a result holding a bool (a Bool field or literal) can be true; numbers, text
			// and null are false.
			return result != null && result.Value is bool && (bool) result.Value;
		}

		// 把逻辑值也当作计算结果
		private static ObjectCalculator.ObjectCalcResult ToResult( object value )
		{
			if ( value is bool )
				return new ObjectCalculator.ObjectCalcResult( value, LogicalType.Bool, DataType.Bool );
			// Evaluate returns only bools and results, so the cast holds.
			return (ObjectCalculator.ObjectCalcResult) value;
		}
	}

	internal partial class ConditionMatcher
	{
		private bool IsSupported( OqlElement element )
		{
			// ConditionMatcher checks with its own, shorter operator list.
			return ObjectCalculator.CheckSupported( _table, element, _supportedOperators );
		}
	}
}
