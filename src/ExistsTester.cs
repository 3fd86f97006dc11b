/*
 * Builds an exists condition inside a chained query. An empty node carries the exists operator,
 * and the argument follows it as a linked node, either a subquery or raw text. The chain ends in a
 * QueryCondition.
 */
namespace Galdezo.NObject
{
	public class ExistsTester: OqlMeta
	{
		public QueryCondition Exists(SelectQuery query)
		{
            OqlElement node = EmptyElement.Create();
			node.Operator = Operators.Exists;
			CurrNode = node;
			ApplyOperator();
			
			ExistsTester elem = new ExistsTester();
			elem.PrevNode = CurrNode;
			return elem.SubqueryCondition(query);
		}
		
		public QueryCondition Exists(string expression)
		{
            OqlElement node = EmptyElement.Create();
			node.Operator = Operators.Exists;
			CurrNode = node;
			ApplyOperator();
			
			// A text argument goes through TempTester rather than through this class's own
			// subquery path.
			TempTester elem = new TempTester();
			elem.PrevNode = CurrNode;
			return elem.InText(expression);
		}

		internal QueryCondition SubqueryCondition(SelectQuery query)
		{
            // The subquery is linked in whole as a single vector element.
            OqlElement node = VectorElement.Create(query);
			node.Operator = Operators.Newline;
			CurrNode = node;
			ApplyOperator();
			
			QueryCondition elem = new QueryCondition();
			elem.PrevNode = CurrNode;
			return elem;
		}
	}
}
