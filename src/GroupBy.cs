/*
 * Collects the grouping keys of a query and leads on to HAVING and ORDER BY. Each key becomes a
 * scalar element with the Comma operator, which is applied and then linked as PrevNode of a new
 * GroupBy, so successive keys form a chain in call order. HAVING and ORDER BY first record an
 * empty keyword node and then pass their argument to the next builder. The ScalarList overloads
 * create no node themselves and only repeat the single-key calls.
 */
namespace Galdezo.NObject
{
	public class GroupBy: SelectQuery
	{
		public GroupBy GroupKeys(IScalarExpr expression)
		{
            // Keys are wrapped as scalar elements, whereas FROM sources are vector elements.
            OqlElement node = global::Galdezo.NObject.ScalarElement.Create(expression);
			node.Operator = Operators.Comma;
			CurrNode = node;
			ApplyOperator();
			
			GroupBy ret = new GroupBy();
			ret.PrevNode = CurrNode;
			return ret;
		}

		/// <summary>
		/// Example: GroupKeys(x, y) adds x here and y in the loop, giving two Comma nodes in that
		/// order; with no extra arguments only x is added.
		/// </summary>
		public GroupBy GroupKeys(IScalarExpr expression, params IScalarExpr[] expressions)
		{
            OqlElement node = global::Galdezo.NObject.ScalarElement.Create(expression);
			node.Operator = Operators.Comma;
			CurrNode = node;
			ApplyOperator();
			
			GroupBy ret = new GroupBy();
			ret.PrevNode = CurrNode;
			foreach (IScalarExpr m in expressions)
			{
				// Reassigning ret keeps each new key linked to the builder returned for the
				// previous key.
				ret = ret.GroupKeys(m);
			}
			return ret;
		}
		
		/// <summary>
		/// Add and GroupKeys share one body, so either name produces the same node.
		/// </summary>
		public GroupBy Add(IScalarExpr expression)
		{
            OqlElement node = global::Galdezo.NObject.ScalarElement.Create(expression);
			node.Operator = Operators.Comma;
			CurrNode = node;
			ApplyOperator();
			
			GroupBy ret = new GroupBy();
			ret.PrevNode = CurrNode;
			return ret;
		}
		
		public GroupBy Add(IScalarExpr expression, params IScalarExpr[] expressions)
		{
            OqlElement node = global::Galdezo.NObject.ScalarElement.Create(expression);
			node.Operator = Operators.Comma;
			CurrNode = node;
			ApplyOperator();
			
			GroupBy ret = new GroupBy();
			ret.PrevNode = CurrNode;
			foreach (IScalarExpr m in expressions)
			{
				// The loop calls GroupKeys, which matches Add, so the nodes are the same either
				// way.
				ret = ret.GroupKeys(m);
			}
			return ret;
		}

        public GroupBy GroupKeys(string expression)
        {
            OqlElement node = global::Galdezo.NObject.ScalarElement.Create(expression);
            node.Operator = Operators.Comma;
            CurrNode = node;
            ApplyOperator();

            GroupBy ret = new GroupBy();
            ret.PrevNode = CurrNode;
            return ret;
        }

        public GroupBy GroupKeys(string expression, params string[] expressions)
        {
            OqlElement node = global::Galdezo.NObject.ScalarElement.Create(expression);
            node.Operator = Operators.Comma;
            CurrNode = node;
            ApplyOperator();

            GroupBy ret = new GroupBy();
            ret.PrevNode = CurrNode;
            foreach (string m in expressions)
            {
                ret = ret.GroupKeys(m);
            }
            return ret;
        }

        public GroupBy Add(string expression)
        {
            OqlElement node = global::Galdezo.NObject.ScalarElement.Create(expression);
            node.Operator = Operators.Comma;
            CurrNode = node;
            ApplyOperator();

            GroupBy ret = new GroupBy();
            ret.PrevNode = CurrNode;
            return ret;
        }

        public GroupBy Add(string expression, params string[] expressions)
        {
            OqlElement node = global::Galdezo.NObject.ScalarElement.Create(expression);
            node.Operator = Operators.Comma;
            CurrNode = node;
            ApplyOperator();

            GroupBy ret = new GroupBy();
            ret.PrevNode = CurrNode;
            foreach (string m in expressions)
            {
                ret = ret.GroupKeys(m);
            }
            return ret;
        }
		
		/// <summary>
		/// Items are taken in list order; an item that isn't an IScalarExpr is cast to string, so a
		/// null item reaches the string overload and any other type throws InvalidCastException. An
		/// empty list adds nothing and returns this builder.
		/// </summary>
		public GroupBy GroupKeys(ScalarList list)
		{
			GroupBy path = this;
			foreach (object r in list.GetScalarExpressions())
			{
				if (r is IScalarExpr)
				{
					path = path.GroupKeys(r as IScalarExpr);
				}
				else
				{
					path = path.GroupKeys((string) r);
				}
			}
			return path;
		}
		
		/// <summary>
		/// The first list continues from this builder and each later list from the result of the
		/// one before; lists of 1 and 2 items give three Comma nodes.
		/// </summary>
		public GroupBy GroupKeys(ScalarList list, params ScalarList[] lists)
		{
			GroupBy path = GroupKeys(list);
			foreach (ScalarList e in lists)
			{
				path = path.GroupKeys(e);
			}
			return path;
		}

		/// <summary>
		/// Same walk as GroupKeys(ScalarList), but routing expression items through Add.
		/// </summary>
		public GroupBy Add(ScalarList list)
		{
			GroupBy path = this;
			foreach (object r in list.GetScalarExpressions())
			{
				if (r is IScalarExpr)
				{
					path = path.Add(r as IScalarExpr);
				}
				else
				{
					path = path.GroupKeys((string) r);
				}
			}
			return path;
		}

		public GroupBy Add(ScalarList list, params ScalarList[] lists)
		{
			// Starts with GroupKeys rather than Add, which builds the same nodes.
			GroupBy path = GroupKeys(list);
			foreach (ScalarList e in lists)
			{
				path = path.GroupKeys(e);
			}
			return path;
		}
		
		/// <summary>
		/// The Having node is empty; HavingCondition on the linked builder adds the condition after
		/// it.
		/// </summary>
		public Having Having(QueryCondition expression)
		{
            OqlElement node = EmptyElement.Create();
			node.Operator = Operators.Having;
			CurrNode = node;
			ApplyOperator();
			
			Having elem = new Having();
			elem.PrevNode = CurrNode;
			return elem.HavingCondition(expression);
		}
		
		public Having Having(string expression)
		{
            OqlElement node = EmptyElement.Create();
			node.Operator = Operators.Having;
			CurrNode = node;
			ApplyOperator();
			
			Having elem = new Having();
			elem.PrevNode = CurrNode;
			return elem.HavingCondition(expression);
		}

		/// <summary>
		/// These ORDER BY overloads repeat the ones on From, so sorting can follow GROUP BY
		/// directly.
		/// </summary>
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
		/// Returns Order's single-key result as an OrderByDesc, as the single string overload below
		/// does too.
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
