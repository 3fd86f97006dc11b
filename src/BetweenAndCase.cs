/*
 * Closes a BETWEEN test, builds the ELSE and END steps of a CASE expression, and sets up a matcher
 * that decides whether a condition can be tested in memory. Each step makes an element for its
 * argument, tags it with an operator, sets it as CurrNode and calls ApplyOperator, which splices
 * it into the tree after PrevNode. The builder a step returns has that node as its PrevNode, so
 * the chain goes on from there. CaseExpression ends the chain and, used as a scalar, yields a
 * wrapped clone of the whole tree.
 */
using System;
using System.Collections;

namespace Galdezo.NObject
{
	internal partial class ConditionMatcher
	{
		/// <summary>
		/// Operators a condition may use to be matched in memory; filled once by the static
		/// constructor and read by IsSupported.
		/// </summary>
		private static readonly ArrayList _supportedOperators;
		private TableInfo _table;
		private IDataObject _dataObject;
		private bool _isSupported;

		internal ConditionMatcher( TableInfo table, QueryCondition condition )
		{
			this._table = table;
			this._dataObject = _table.NewDataObject();
			// The check runs on a clone taken from the condition's root, so all of it is checked
			// and the caller's tree keeps its operators.
			this._isSupported = IsSupported( condition.Node.Root.Clone() );

			if ( _isSupported )
			{
				// Even when every operator passes, matching stays off if the table's new data
				// object gives null from GetDataObject().GetCurrent().
				this._isSupported = _dataObject.GetDataObject().GetCurrent() != null;
			}
		}

		static ConditionMatcher()
		{
			_supportedOperators = new ArrayList();
			_supportedOperators.Add( Operators.Newline );
			_supportedOperators.Add( Operators.Equal );
			_supportedOperators.Add( Operators.ShortEqual );
			_supportedOperators.Add( Operators.Criteria );
			_supportedOperators.Add( Operators.And );
			_supportedOperators.Add( Operators.Split );
			_supportedOperators.Add( Operators.None );
		}
	}

	/// <summary>
	/// 临界检验规范
	/// </summary>
	public class BetweenAnd : OqlMeta
	{
		/// <summary>
		/// 价值判断规范（关键字And）
		/// </summary>
		/// <param name="expression">价值的表达式</param>
		/// <returns>逻辑判断表达式符</returns>
		public QueryCondition And( IScalarExpr expression )
		{
			OqlElement node = ScalarElement.Create( expression );
			// BetweenAnd is written as And and has the same priority (20) as Between, so
			// ApplyOperator places the upper bound as a sibling after the lower bound.
			node.Operator = Operators.BetweenAnd;
			this.CurrNode = node;
			ApplyOperator();

			QueryCondition condition = new QueryCondition();
			// The next condition step continues from the spliced upper bound.
			condition.PrevNode = CurrNode;
			return condition;
		}


		/// <summary>
		/// 价值判断规范（关键字And）
		/// </summary>
		/// <param name="value">价值</param>
		/// <returns>逻辑判断表达式符</returns>
		public QueryCondition And( object value )
		{
			OqlElement node = ScalarElement.Create( value );
			node.Operator = Operators.BetweenAnd;
			this.CurrNode = node;
			ApplyOperator();

			QueryCondition condition = new QueryCondition();
			condition.PrevNode = CurrNode;
			return condition;
		}
	}

	/// <summary>
	/// 标准表达式
	/// </summary>
	public class CaseElse : OqlMeta
	{
		/// <summary>
		/// 若否则的条(Else关键字)
		/// </summary>
		/// <param name="expression">若否则的条表达式</param>
		/// <returns>标准表达式(End关键字)</returns>
		public CaseEnd Else( IScalarExpr expression )
		{
			OqlElement node = ScalarElement.Create( expression );
			// The else value is tagged Split (priority 40) before it is spliced in.
			node.Operator = Operators.Split;
			this.CurrNode = node;
			ApplyOperator();

			CaseEnd caseEnd = new CaseEnd();
			caseEnd.PrevNode = CurrNode;
			return caseEnd;
		}

		/// <summary>
		/// 若否则的条(Else关键字)
		/// </summary>
		/// <param name="value">价值</param>
		/// <returns>标准表达式(End关键字)</returns>
		public CaseEnd Else( object value )
		{
			OqlElement node = ScalarElement.Create( value );
			node.Operator = Operators.Split;
			this.CurrNode = node;
			ApplyOperator();

			CaseEnd caseEnd = new CaseEnd();
			caseEnd.PrevNode = CurrNode;
			return caseEnd;
		}
	}

	/// <summary>
	/// 标准条件完成句
	/// </summary>
	public class CaseEnd : OqlMeta
	{
		/// <summary>
		/// 标准条件完成定义
		/// </summary>
		/// <returns>标准表达式</returns>
		public CaseExpression End()
		{
			// End has no operand, so an empty element carries only the keyword operator.
			OqlElement node = EmptyElement.Create();
			node.Operator = Operators.End;
			this.CurrNode = node;
			ApplyOperator();

			CaseExpression caseExpression = new CaseExpression();
			caseExpression.PrevNode = CurrNode;
			return caseExpression;
		}
	}

	/// <summary>
	/// 标准表达式
	/// </summary>
	public class CaseExpression : OqlMeta, IScalarExpr
	{
		private IScalarExpr ScalarExpr
		{
			// Casting to the interface lets the class reach its own explicit implementation below.
			get{ return this; }	
		}

		internal OqlElement BuildScalarElement()
		{
			return ScalarExpr.GetScalarElement();
		}

		#region IScalarExpr 成员

		OqlElement IScalarExpr.GetScalarElement()
		{
			// Wraps a clone taken from the root of Node, so the whole CASE expression is used, not
			// just its last step.
			return ScalarElement.Create( Node );
		}

		#endregion
	}
}
