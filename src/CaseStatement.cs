/*
 * Opens a CASE expression: each overload records an empty node with the Case operator, then passes
 * control to a new builder linked to that node.
 */
namespace Galdezo.NObject
{
	public class CaseStatement: OqlMeta
	{
		public SimpleCase Case(IScalarExpr expression)
		{
			OqlElement node = EmptyElement.Create();
			node.Operator = Operators.Case;
			CurrNode = node;
			ApplyOperator();
			
			SimpleCase elem = new SimpleCase();
			elem.PrevNode = CurrNode;
			// The compared value goes into the SimpleCase chain, not into the Case node itself.
			return elem.CaseValue(expression);
		}
		
		public SimpleCase Case(object value)
		{
            OqlElement node = EmptyElement.Create();
			node.Operator = Operators.Case;
			CurrNode = node;
			ApplyOperator();
			
			SimpleCase elem = new SimpleCase();
			elem.PrevNode = CurrNode;
			return elem.CaseValue(value);
		}

		public QueryCase Case()
		{
            OqlElement node = EmptyElement.Create();
			node.Operator = Operators.Case;
			CurrNode = node;
			ApplyOperator();
			
			QueryCase elem = new QueryCase();
			elem.PrevNode = CurrNode;
			// Without a compared value, QueryCase starts directly at its first branch.
			return elem.NextCase();
		}
	}
}
