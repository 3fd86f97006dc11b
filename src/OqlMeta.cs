/*
 * Holds the state every fluent OQL step carries: CurrNode, the element being added, and PrevNode,
 * the element the chain continues from. A step sets CurrNode and calls ApplyOperator, which
 * splices it into PrevNode's tree by comparing operator priorities, lower numbers binding tighter;
 * the next step then starts with PrevNode set to that node. Rendering and the clause lookups start
 * from the root of Node, so any step sees the whole statement. GetFromTable and GetWhereCondition
 * pick out the single FROM table and the WHERE condition of the first Select.
 */
using System;

namespace Galdezo.NObject
{
	/// <summary>
	/// 对象查询语言元数据类
	/// </summary>
	public class OqlMeta
	{
		private OqlElement _currNode = null;
		private OqlElement _prevNode = null;
		private OqlElement _oldPrevNode = null;


		/// <summary>
		/// Set once ApplyOperator has run and cleared by Advance, so a second call before Advance
		/// does nothing.
		/// </summary>
		private bool _isArranged = false;

		internal OqlMeta()
		{
		}

		internal bool IsEmpty
		{
			get
			{
				if ( _currNode != null ) return false;

				return _prevNode == null;
			}
		}

		internal OqlElement CurrNode
		{
			get
			{
				// With no current node a new detached EmptyElement with None is returned on each
				// read; it is never stored.
				if ( _currNode == null )
				{
					OqlElement empty = new EmptyElement();
					empty.Operator = Operators.None;
					return empty;
				}

				return _currNode;
			}

			set{ this._currNode = value; }
		}

		internal OqlElement PrevNode
		{
			get{ return this._prevNode; }
			set{ this._prevNode = value; }
		}

		internal OqlElement OldPrevNode
		{
			get{ return this._oldPrevNode; }
			set{ this._oldPrevNode = value; }
		}

		internal OqlElement Node
		{
			get
			{
				if ( PrevNode != null ) return PrevNode;
				return CurrNode;
			}
		}

		/// <summary>
		/// 存储节点
		/// </summary>
		internal void Advance()
		{
			PrevNode = CurrNode;
			_isArranged = false;
		}

		/// <summary>
		/// 规整节点
		/// </summary>
		internal void ApplyOperator()
		{
			if ( PrevNode != null && CurrNode != null && !_isArranged )
			{
				_isArranged = true;

				// Equal priority makes CurrNode a sibling after PrevNode; a Comma following the
				// first child turns that child's operator into CommaNewLine.
				if ( PrevNode.Operator.PriorityNo == CurrNode.Operator.PriorityNo )
				{
					EnsureRoot( PrevNode );
					PrevNode.Parent.Children.Add( CurrNode );

					if ( PrevNode.Index == 0 && CurrNode.Operator == Operators.Comma )
					{
						PrevNode.Operator = Operators.CommaNewLine;
					}
					return;
				}
				else if ( PrevNode.Operator.PriorityNo > CurrNode.Operator.PriorityNo )
				{
					if ( PrevNode.Children.Count > 1 && 
						 CurrNode.Operator.PriorityNo > PrevNode.Children.PriorityNo )
					{
						EmptyElement rootElement = new EmptyElement();
						rootElement.Operator = Operators.None;
						while( PrevNode.Children.Count > 0 )
						{
							rootElement.Children.Add( PrevNode.Children[0] );
						}
						PrevNode.Children.Add( rootElement);
					}

					// An EmptyElement PrevNode already groups its children, so CurrNode simply
					// joins them.
					if ( PrevNode is EmptyElement )
					{
						PrevNode.Children.Add( CurrNode );
						return;
					}

					EmptyElement group = new EmptyElement();
					group.Operator = PrevNode.Operator;
					EnsureRoot( PrevNode );
					PrevNode.Parent.Children.Insert( PrevNode.Index, group );
					PrevNode.Parent.Children.Remove( PrevNode );
					PrevNode.Operator = Operators.None;
					group.Children.Add( PrevNode );
					group.Children.Add( CurrNode );
					return;
				}

				// CurrNode binds looser: climb parents until one whose priority is not lower, then
				// apply again there.
				OldPrevNode = PrevNode;

				while ( PrevNode != null && 
						PrevNode.Operator.PriorityNo < CurrNode.Operator.PriorityNo )
				{
					PrevNode = PrevNode.Parent;
				}

				if ( PrevNode == null )
				{
					// Climbing past the root wraps it in a new None root (priority 99), whose
					// EmptyElement branch then adds CurrNode as its child.
					PrevNode = EnsureRoot( OldPrevNode.Root );
				}

				// Cleared so the recursive call is not stopped by the guard.
				_isArranged = false;
				ApplyOperator();
			}
		}

		/// <summary>
		/// 预插入空元素
		/// </summary>
		private OqlElement EnsureRoot( OqlElement element )
		{
			// Gives a parentless element a None EmptyElement root; returns the parent, new or
			// existing.
			if ( element.Parent == null )
			{
				EmptyElement root = new EmptyElement();
				root.Operator = Operators.None;
				root.Children.Add( element );
			}
			return element.Parent;
		}

		/// <summary>
		/// 转换OQL
		/// </summary>
		internal string ToSql()
		{
			// Rendering starts at Node's root, so any step of a chain renders the whole statement.
			return SqlWriter.Write( Node.Root, false );
		}
		
		internal string ToText()
		{
			return SqlWriter.WriteText( Node.Root );
		}

        internal string ToQueryText()
        {
            return new TraversalVisitor().ToText( Node.Root );
        }

		internal string BuildSql( ISqlBuilder sqlBuilder )
		{
			return SqlWriter.Write( Node.Root, sqlBuilder );
		}

		/// <summary>
		/// 转化为OQL字符串
		/// </summary>
		/// <returns>OQL字符串</returns>
		public override string ToString()
		{
			return ToString( OQL.DefaultSqlBuilder );
		}

		public string ToString( CustomSqlBuilder sqlBuilder )
		{
			OqlConfig.Validate();
			return BuildSql( sqlBuilder );
		}

		/// <summary>
		/// 显式转化为OQL字符串
		/// </summary>
		/// <returns>OQL字符串</returns>
		public static explicit operator string( OqlMeta meta )
		{
			return meta.ToString();
		}

		private OqlElement FindElement( OqlElement element, OqlOperator oqlOperator )
		{
			if ( element.Operator == oqlOperator ) return element;

			foreach( OqlElement child in element.Children )
			{
				OqlElement found = FindElement( child, oqlOperator );
				if ( found != null ) return found;
			}

			return null;
		}


		private OqlElement FindClause( OqlOperator oqlOperator )
		{
			OqlElement selectClause = FindElement( Node.Root, Operators.Select );
			if ( selectClause == null ) return null;

			// Clauses are the siblings after the first Select found depth-first.
			for ( int index = selectClause.Index + 1; index < selectClause.Parent.Children.Count; index++ )
			{
				OqlElement clause = selectClause.Parent.Children[index];
				if ( clause.Operator == oqlOperator ) return clause;
			}
			return null;
		}

		private OqlElement GetFromClause()
		{
			return FindClause( Operators.From );
		}

		private OqlElement GetWhereClause()
		{
			return FindClause( Operators.Where );
		}
		internal TableInfo GetFromTable()
		{
			OqlElement fromClause = GetFromClause();
			if ( fromClause != null && fromClause.Children.Count == 1 )
			{
				// A FROM followed by a sibling whose operator symbol ends with Join has more than
				// one table, so no single table is returned.
				if ( fromClause.GetNextSibling() != null && fromClause.GetNextSibling().Operator.Symbol.EndsWith( "Join" ) ) return null;

				return fromClause.Children.FirstNode is TableInfoElement ? ( fromClause.Children.FirstNode as TableInfoElement ).TableInfo : null;
			}

			return null;
		}

		internal OqlElement GetWhereCondition()
		{
			OqlElement whereClause = GetWhereClause();
			// Only a WHERE holding a single child gives its condition.
			if ( whereClause != null && whereClause.Children.Count == 1 )
			{
				return whereClause.Children.FirstNode;
			}
			return null;
		}
	}

	internal class OqlXmlReaderSource : ValueFunctionDefaults
	{
		internal OqlXmlReaderSource()
		{}

		private static readonly OqlXmlReaderSource _instance = new OqlXmlReaderSource();
		internal class OqlXmlReader2 : PathVisitor
		{
			internal OqlXmlReader2()
			{}
		}
	}
}
