/*
 * Adds the HAVING condition and allows ORDER BY afterwards. HavingCondition stores the condition
 * in a condition element with the Split operator and links a new Having to it. The OrderBy
 * overloads record an empty OrderBy node and hand their keys to the linked OrderBy builder.
 */
namespace Galdezo.NObject
{
	public class Having: SelectQuery
	{
		/// <summary>
		/// GroupBy.Having calls this right after recording the empty Having node, so the condition
		/// follows that keyword node.
		/// </summary>
		internal Having HavingCondition(QueryCondition condition)
		{
            OqlElement node = ConditionElement.Create(condition);
			node.Operator = Operators.Split;
			CurrNode = node;
			ApplyOperator();
			
			// The new Having is linked to the condition node, so OrderBy called on it continues
			// from the condition.
			Having elem = new Having();
			elem.PrevNode = CurrNode;
			return elem;
		}

		/// <summary>
		/// Same as the QueryCondition overload, with the condition given as text.
		/// </summary>
		internal Having HavingCondition(string condition)
		{
            OqlElement node = ConditionElement.Create(condition);
			node.Operator = Operators.Split;
			CurrNode = node;
			ApplyOperator();
			
			Having elem = new Having();
			elem.PrevNode = CurrNode;
			return elem;
		}

		public OrderBy OrderBy(ScalarList list)
		{
			OqlElement node = EmptyElement.Create();
			node.Operator = Operators.OrderBy;
			CurrNode = node;
			ApplyOperator();

			OrderBy elem = new OrderBy();
			elem.PrevNode = CurrNode;
			return elem.Order(list);
		}

		public OrderBy OrderBy(ScalarList list, params ScalarList[] lists)
		{
			OqlElement node = EmptyElement.Create();
			node.Operator = Operators.OrderBy;
			CurrNode = node;
			ApplyOperator();

			OrderBy elem = new OrderBy();
			elem.PrevNode = CurrNode;
			return elem.Order(list, lists);
		}

		/// <summary>
		/// Single-key overloads return Order's result as OrderByDesc, while multi-key and list
		/// overloads return OrderBy.
		/// </summary>
		public OrderByDesc OrderBy(IScalarExpr expression)
		{
			OqlElement node = EmptyElement.Create();
			node.Operator = Operators.OrderBy;
			CurrNode = node;
			ApplyOperator();

			OrderBy elem = new OrderBy();
			elem.PrevNode = CurrNode;
			return elem.Order(expression);
		}

		public OrderBy OrderBy(IScalarExpr expression, params IScalarExpr[] expressions)
		{
			OqlElement node = EmptyElement.Create();
			node.Operator = Operators.OrderBy;
			CurrNode = node;
			ApplyOperator();

			OrderBy elem = new OrderBy();
			elem.PrevNode = CurrNode;
            return elem.Order(expression, expressions);
		}

		public OrderByDesc OrderBy(string expression)
		{
            OqlElement node = EmptyElement.Create();
			node.Operator = Operators.OrderBy;
			CurrNode = node;
			ApplyOperator();

			OrderBy elem = new OrderBy();
			elem.PrevNode = CurrNode;
			return elem.Order(expression);
		}

		public OrderBy OrderBy(string expression, params string[] expressions)
		{
			OqlElement node = EmptyElement.Create();
			node.Operator = Operators.OrderBy;
			CurrNode = node;
			ApplyOperator();

			OrderBy elem = new OrderBy();
			elem.PrevNode = CurrNode;
            return elem.Order(expression, expressions);
        }
	}
}
