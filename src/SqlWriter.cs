using System.Text;

namespace Galdezo.NObject
{
	/// <summary>
	/// Sql输出访问器
	/// </summary>
	internal class SqlWriter : Visitor
	{
		private ISqlBuilder _sqlBuilder;
		private StringBuilder _buffer;
		private bool _pending;
		private readonly string _space;
		private readonly string _openBracket;
		private readonly string _closeBracket;
		private readonly string _lineBreak;
		private readonly string _dot;
		private OqlElement _currentElement;
		private bool _keepLineBreaks;
		private bool _option2;
		private bool _option3;

		private SqlWriter( ISqlBuilder sqlBuilder, bool keepLineBreaks )
		{
			_sqlBuilder = sqlBuilder;
			_buffer = new StringBuilder();
			_pending = false;
			_space = " ";
			_openBracket = "(";
			_closeBracket = ")";
			// Symbols carry "\r\n" as a line break. With keepLineBreaks false, each one becomes a
			// single space.
			_lineBreak = "\r\n";
			_dot = ".";
			_keepLineBreaks = keepLineBreaks;
		}

		#region - static methods -

		/// <summary>
		/// The SQL of the tree, written with the given builder (a SqlBuilder turns data fields into parameters).
		/// </summary>
		internal static string Write( OqlElement root, ISqlBuilder sqlBuilder )
		{
			return new SqlWriter( sqlBuilder, true ).WriteTree( root );
		}

		/// <summary>
		/// The SQL of the tree, written with OQL.DefaultSqlBuilder; with keepLineBreaks false it is on one line.
		/// </summary>
		internal static string Write( OqlElement root, bool keepLineBreaks )
		{
			return new SqlWriter( OQL.DefaultSqlBuilder, keepLineBreaks ).WriteTree( root );
		}

		/// <summary>
		/// The text of the tree, written with OQL.DefaultSqlBuilder.
		/// </summary>
		internal static string WriteText( OqlElement root )
		{
			return Write( root, true );
		}

		#endregion

		#region - visitor -

		internal override void BeginVisit( OqlElement element )
		{
			_currentElement = element;
		}

		/// <summary>
		/// Writes the operator's symbol (before every element but the first, and before a first one
		/// when it is a prefix keyword), an opening bracket when the element binds looser than the
		/// operator that holds it, and the element's own text.
		/// </summary>
		internal override object Visit( OqlOperator oqlOperator )
		{
			OqlElement element = _currentElement;

			// A first child's operator is not written unless it is a prefix keyword, so a list
			// starts with its first operand.
			if ( oqlOperator != null && ( element.Index > 0 || oqlOperator.NeedChildren ) )
			{
				Append( _keepLineBreaks ? oqlOperator.Symbol : oqlOperator.Symbol.Replace( _lineBreak, _space ) );
			}
			if ( NeedBrackets( element ) )
			{
				Append( _openBracket );
			}

			PropertyBase property = element.GetProperty();
			if ( property != null )
			{
				Append( property.ToSqlString( _sqlBuilder ) );
			}
			return oqlOperator;
		}

		/// <summary>
		/// Writes the children (in brackets for a function, a field or value list, a list of values, a subquery
		/// and a tester) and closes the bracket opened in Visit.
		/// </summary>
		internal override void EndVisit( OqlElement element )
		{
			bool block = IsBlock( element );
			if ( block )
			{
				if ( element.Operator == Operators.Function )
				{
					// Without this, the function name and its bracket would be spaced: "COUNT"
					// then "(" would give "COUNT (". With _pending cleared, it gives "COUNT(".
					_pending = false;
				}
				Append( _openBracket );
			}

			foreach ( OqlElement child in element.Children )
			{
				child.Accept( this );
			}

			if ( block )
			{
				Append( _closeBracket );
			}
			// Closes after the block bracket, mirroring Visit, which opened the outer bracket
			// before the element's text.
			if ( NeedBrackets( element ) )
			{
				Append( _closeBracket );
			}
		}

		#endregion

		#region - private methods -

		private string WriteTree( OqlElement root )
		{
			root.Accept( this );
			// Trim drops the space or line break that a leading or trailing symbol may leave at
			// either end.
			return _buffer.ToString().Trim();
		}

		/// <summary>
		/// Appends a token, with a space between two tokens unless one of them is a line break, a bracket, a comma or a dot.
		/// </summary>
		private void Append( string text )
		{
			if ( text == null || text.Length == 0 )
			{
				return;
			}
			// Text after "(" loses its leading whitespace, and whitespace-only text there is
			// dropped, so "( a" is written as "(a".
			if ( _buffer.Length > 0 && _buffer[ _buffer.Length - 1 ] == _openBracket[0] )
			{
				text = text.TrimStart();
				if ( text.Length == 0 )
				{
					return;
				}
			}
			if ( _pending && _buffer.Length > 0 )
			{
				char last = _buffer[ _buffer.Length - 1 ];
				char first = text[0];
				if ( !char.IsWhiteSpace( last ) && !char.IsWhiteSpace( first )
					&& last != _openBracket[0] && last != _dot[0]
					&& first != _closeBracket[0] && first != ',' && first != _dot[0] )
				{
					_buffer.Append( _space );
				}
			}
			_buffer.Append( text );
			_pending = text != _openBracket;
		}

		private static OqlOperator OperatorOf( OqlElement element )
		{
			return element.Operator == null ? Operators.None : element.Operator;
		}

		/// <summary>
		/// A select statement, or a CASE expression: a tree whose first clause is Select or Case.
		/// </summary>
		private static bool IsStatement( OqlElement element, bool onlyQuery )
		{
			OqlOperator first = OperatorOf( element );
			// An element whose own operator is not a prefix is judged by its first child, so a
			// wrapper whose first clause is Select counts as a statement.
			if ( element.HasChildren && !first.NeedChildren )
			{
				first = OperatorOf( element.Children[0] );
			}
			// IsBlock passes onlyQuery true, so a CASE gets no block brackets. GetBinding passes
			// false, so a CASE still counts as binding tightly.
			return first == Operators.Select || ( !onlyQuery && first == Operators.Case );
		}

		/// <summary>
		/// A ScalarElement or ConditionElement that holds a copy of a statement.
		/// </summary>
		private static bool IsStatementWrapper( OqlElement element, bool onlyQuery )
		{
			return ( element is ScalarElement || element is ConditionElement )
				&& element.Children.Count == 1 && IsStatement( element.Children[0], onlyQuery );
		}

		/// <summary>
		/// Elements whose children are written in brackets of their own.
		/// </summary>
		private static bool IsBlock( OqlElement element )
		{
			if ( OperatorOf( element ).IsBracketed || element is TesterElement )
			{
				return true;
			}
			if ( element is VectorElement || IsStatementWrapper( element, true ) )
			{
				// NoneBracket switches off the block brackets of a vector or subquery.
				return element.Operator != Operators.NoneBracket;
			}
			return false;
		}

		/// <summary>
		/// The priority of the loosest operator at the top level of the element (0 for a leaf or a bracketed block).
		/// </summary>
		private static int GetBinding( OqlElement element )
		{
			if ( !element.HasChildren || IsBlock( element ) || IsStatementWrapper( element, false ) )
			{
				return 0;
			}
			if ( element is ConditionElement && element.Children[0] is StringElement && !element.Children[0].HasChildren )
			{
				// a condition in raw text may hold Or
				return Operators.Or.PriorityNo;
			}

			OqlOperator first = OperatorOf( element.Children[0] );
			if ( element.Children.Count == 1 )
			{
				return first.NeedChildren ? first.PriorityNo : GetBinding( element.Children[0] );
			}

			// A higher PriorityNo binds looser, since brackets are added when the binding exceeds
			// the holder's. The loosest operator among the children decides. The first child
			// counts only as a prefix, because otherwise its operator is not written.
			int binding = first.NeedChildren ? first.PriorityNo : 0;
			for ( int index = 1; index < element.Children.Count; index++ )
			{
				OqlOperator oqlOperator = OperatorOf( element.Children[index] );
				if ( oqlOperator.PriorityNo > binding )
				{
					binding = oqlOperator.PriorityNo;
				}
			}
			return binding;
		}

		/// <summary>
		/// Brackets around an element that binds looser than the operator that holds it: its own operator,
		/// or for a first element whose operator is not a prefix, the operator of the next element. A right
		/// operand of - / or * at the same level keeps its brackets: a * (b / c) is not a * b / c in integers.
		/// </summary>
		private static bool NeedBrackets( OqlElement element )
		{
			OqlElement parent = element.Parent;
			if ( parent == null )
			{
				return false;
			}
			int binding = GetBinding( element );
			if ( binding == 0 )
			{
				return false;
			}

			OqlOperator holder = OperatorOf( element );
			bool ownOperator = element.Index > 0 || holder.NeedChildren;
			if ( !ownOperator )
			{
				// A lone child without its own operator has nothing to bind against.
				if ( parent.Children.Count < 2 )
				{
					return false;
				}
				// A left operand is compared with the operator that joins it to the next sibling.
				holder = OperatorOf( parent.Children[1] );
			}

			if ( binding > holder.PriorityNo )
			{
				return true;
			}
			return ownOperator && binding == holder.PriorityNo && ( holder.NeedParentheses || holder == Operators.Multiply );
		}

		#endregion
	}
}
