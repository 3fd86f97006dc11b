/*
 * Builds a searched CASE clause as a chain of builder objects, where each call appends one
 * OqlElement tagged with an operator and returns the builder allowed to come next. QueryCase
 * offers When and Else, QueryCaseThen offers only Then, and Then returns a fresh QueryCase, so the
 * types force When and Then to alternate. Each step sets CurrNode, calls ApplyOperator, then gives
 * the new builder the resulting base.CurrNode as its PrevNode.
 */
namespace Galdezo.NObject
{
	#region Query case

	public class QueryCase
		: OqlMeta
	{
		internal QueryCase
		NextCase()
		{
			// Split carries no operand; the returned QueryCase starts another case with this node
			// as its predecessor.
			OqlElement		node = EmptyElement.Create();
			node.Operator = Operators.Split;
			this.CurrNode = node;

			ApplyOperator();

			QueryCase		another = new QueryCase();
			another.PrevNode = base.CurrNode;

			return another;
		}

		public QueryCaseThen
		When(
			QueryCondition		expression
		)
		{
			// ConditionElement rather than ScalarElement, so When holds a full condition; the
			// string overload below builds the same kind of node from text.
			OqlElement		node = ConditionElement.Create(expression);

			node.Operator = Operators.When;
			this.CurrNode = node;

			ApplyOperator();

			QueryCaseThen		another = new QueryCaseThen();
			another.PrevNode = base.CurrNode;

			return another;
		}

		public QueryCaseThen
		When(
			string expression
		)
		{
			OqlElement		node = ConditionElement.Create(expression);

			node.Operator = Operators.When;
			this.CurrNode = node;

			ApplyOperator();

			QueryCaseThen		another = new QueryCaseThen();
			another.PrevNode = base.CurrNode;

			return another;
		}

		public CaseEnd
		Else(
			IScalarExpr	expression
		)
		{
			// Else is recorded as an empty node; the default value itself is added by
			// CaseElse.Else, whose CaseEnd result ends the chain.
			OqlElement		node = EmptyElement.Create();
			node.Operator = Operators.Else;
			this.CurrNode = node;

			ApplyOperator();

			CaseElse		another = new CaseElse();
			another.PrevNode = base.CurrNode;

			return another.Else(expression);
		}

		public CaseEnd
		Else(
			object	value
		)
		{
			OqlElement		node = EmptyElement.Create();
			node.Operator = Operators.Else;
			this.CurrNode = node;

			ApplyOperator();

			CaseElse		another = new CaseElse();
			another.PrevNode = base.CurrNode;

			return another.Else(value);
		}
	}

	#endregion
	
	#region Query case then

	public class QueryCaseThen
		: OqlMeta
	{
		public QueryCase
		Then(
			IScalarExpr	expression
		)
		{
			OqlElement		node = ScalarElement.Create(expression);

			node.Operator = Operators.Then;
			this.CurrNode = node;

			ApplyOperator();

			// Returning a QueryCase lets another When or an Else follow each Then.
			QueryCase		another = new QueryCase();
			another.PrevNode = base.CurrNode;

			return another;
		}
		
		public QueryCase
		Then(
			object	value
		)
		{
			OqlElement		node = ScalarElement.Create(value);

			node.Operator = Operators.Then;
			this.CurrNode = node;

			ApplyOperator();
			
			QueryCase		another = new QueryCase();
			another.PrevNode = base.CurrNode;

			return another;
		}
	}

	#endregion

}
