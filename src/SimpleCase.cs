/*
 * Builds a simple CASE with the same builder chain as the searched form: each call appends a node
 * tagged with an operator, calls ApplyOperator and returns the builder for the next step, linked
 * through PrevNode to the resulting base.CurrNode. SimpleCase offers When and Else, SimpleCaseThen
 * offers only Then, and Then returns to SimpleCase, so When and Then alternate. Here the case
 * value and each When take scalar operands instead of conditions.
 */
namespace Galdezo.NObject
{
	#region Query case

	public class SimpleCase
		: OqlMeta
	{
		internal SimpleCase
		CaseValue(
			IScalarExpr	expression
		)
		{
			// Unlike the searched form, the Split node here carries the tested expression as its
			// operand; CaseValue is internal and returns a SimpleCase ready for When.
			OqlElement		node = ScalarElement.Create(expression);
			node.Operator = Operators.Split;
			this.CurrNode = node;

			ApplyOperator();

			SimpleCase		another = new SimpleCase();
			another.PrevNode = base.CurrNode;

			return another;
		}

		internal SimpleCase
		CaseValue(
			object	value
		)
		{
			OqlElement		node = ScalarElement.Create(value);
			node.Operator = Operators.Split;
			this.CurrNode = node;

			ApplyOperator();

			SimpleCase		another = new SimpleCase();
			another.PrevNode = base.CurrNode;

			return another;
		}

		public SimpleCaseThen
		When(
			IScalarExpr		expression
		)
		{
			// When wraps a scalar or plain value through ScalarElement rather than
			// ConditionElement, so each branch supplies a value, not a full condition.
			OqlElement		node = ScalarElement.Create(expression);

			node.Operator = Operators.When;
			this.CurrNode = node;

			ApplyOperator();

			SimpleCaseThen	another = new SimpleCaseThen();
			another.PrevNode = base.CurrNode;

			return another;
		}

		public SimpleCaseThen
		When(
			object	value
		)
		{
			OqlElement		node = ScalarElement.Create(value);

			node.Operator = Operators.When;
			this.CurrNode = node;

			ApplyOperator();

			SimpleCaseThen	another = new SimpleCaseThen();
			another.PrevNode = base.CurrNode;
			return another;
		}

		public CaseEnd
		Else(
			IScalarExpr	expression
		)
		{
			// As in QueryCase, Else is an empty node and CaseElse.Else adds the default value and
			// returns the CaseEnd.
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

	public class SimpleCaseThen
		: OqlMeta
	{
		public SimpleCase
		Then(
			IScalarExpr	expression
		)
		{
			OqlElement		node = ScalarElement.Create(expression);

			node.Operator = Operators.Then;
			this.CurrNode = node;

			ApplyOperator();

			// Each Then returns a new SimpleCase, so another When or an Else may follow.
			SimpleCase		another = new SimpleCase();
			another.PrevNode = base.CurrNode;

			return another;
		}

		public SimpleCase
		Then(
			object	value
		)
		{
			OqlElement		node = ScalarElement.Create(value);

			node.Operator = Operators.Then;
			this.CurrNode = node;

			ApplyOperator();

			SimpleCase		another = new SimpleCase();
			another.PrevNode = base.CurrNode;

			return another;
		}
	}

	#endregion

}
