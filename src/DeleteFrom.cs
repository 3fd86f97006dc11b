/*
 * Builds the table and filter steps of a DELETE: SetTable records the target table, Where records
 * the condition, and each step links a new builder to the node it just applied.
 */
namespace Galdezo.NObject
{
	public class DeleteFrom: DeleteQuery
	{
		internal DeleteFrom SetTable(TableInfo table)
		{
            OqlElement node = VectorElement.Create(table);
			node.Operator = Operators.Split;
			CurrNode = node;
			ApplyOperator();
			
			DeleteFrom elem = new DeleteFrom();
			elem.PrevNode = CurrNode;
			// Returning a DeleteFrom gives the caller the Where methods declared below.
			return elem;
		}

		internal DeleteFrom SetTable(string table)
		{
            OqlElement node = VectorElement.Create(table);
			node.Operator = Operators.Split;
			CurrNode = node;
			ApplyOperator();
			
			DeleteFrom elem = new DeleteFrom();
			elem.PrevNode = CurrNode;
			return elem;
		}

		public DeleteQuery Where(QueryCondition expression)
		{
            // Unlike the SELECT Where, the condition sits in the same node as the Where operator
            // rather than after a separate keyword node.
            OqlElement node = ConditionElement.Create(expression);
			node.Operator = Operators.Where;
			CurrNode = node;
			ApplyOperator();
			
			DeleteQuery elem = new DeleteQuery();
			elem.PrevNode = CurrNode;
			return elem;
		}

		public DeleteQuery Where(string expression)
		{
            OqlElement node = ConditionElement.Create(expression);
			node.Operator = Operators.Where;
			CurrNode = node;
			ApplyOperator();
			
			DeleteQuery elem = new DeleteQuery();
			elem.PrevNode = CurrNode;
			return elem;
		}
	}
}
