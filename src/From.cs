/*
 * Builds the FROM part of a query and the clauses that may follow it. Most methods follow one
 * pattern: create a node, set its operator, make it CurrNode, call ApplyOperator, then create the
 * next builder with PrevNode pointing at that node, so calls chain into a linked sequence. Sources
 * are added with the Comma operator. Joins, WHERE, GROUP BY and ORDER BY first record an empty
 * keyword node and then pass their argument to the next builder's own method. The VectorList
 * overloads create no node themselves and only repeat the single-item calls.
 */
namespace Galdezo.NObject
{
	public class From: SelectQuery
	{
		public From FromSource(IVectorExpr expression)
		{
            // Each source becomes a vector element with the Comma operator, and the new From
            // returned is what further sources or clauses attach to.
            OqlElement node = global::Galdezo.NObject.VectorElement.Create(expression);
			node.Operator = Operators.Comma;
			CurrNode = node;
			// ApplyOperator runs with CurrNode already holding the new node, and the next
			// builder's PrevNode is read from CurrNode only after that call returns.
			ApplyOperator();
			
			From ret = new From();
			ret.PrevNode = CurrNode;
			return ret;
		}
		
		/// <summary>
		/// Example: FromSource(a, b, c) adds a here, then the loop adds b and c onto each
		/// successive From, giving three Comma nodes in argument order; an empty params array
		/// leaves just a.
		/// </summary>
		public From FromSource(IVectorExpr expression, params IVectorExpr[] expressions)
		{
            OqlElement node = global::Galdezo.NObject.VectorElement.Create(expression);
			node.Operator = Operators.Comma;
			CurrNode = node;
			ApplyOperator();
			
			From ret = new From();
			ret.PrevNode = CurrNode;
			foreach (IVectorExpr r in expressions)
			{
				// ret is reassigned on each pass, so every later source links to the builder
				// returned for the previous one, not to the first.
				ret = ret.FromSource(r);
			}
			return ret;
		}
		
		/// <summary>
		/// Add has the same body as FromSource(IVectorExpr), so the two names produce identical
		/// nodes.
		/// </summary>
		public From Add(IVectorExpr expression)
		{
            OqlElement node = global::Galdezo.NObject.VectorElement.Create(expression);
			node.Operator = Operators.Comma;
			CurrNode = node;
			ApplyOperator();
			
			From ret = new From();
			ret.PrevNode = CurrNode;
			return ret;
		}
		
		public From Add(IVectorExpr expression, params IVectorExpr[] expressions)
		{
            OqlElement node = global::Galdezo.NObject.VectorElement.Create(expression);
			node.Operator = Operators.Comma;
			CurrNode = node;
			ApplyOperator();
			
			From ret = new From();
			ret.PrevNode = CurrNode;
			foreach (IVectorExpr r in expressions)
			{
				// The loop calls FromSource rather than Add, which yields the same nodes because
				// both bodies match.
				ret = ret.FromSource(r);
			}
			return ret;
		}
		
        /// <summary>
        /// String sources go through the same Comma step as expression sources, with the text
        /// handed to VectorElement.Create as given.
        /// </summary>
        public From FromSource(string expression)
        {
            OqlElement node = global::Galdezo.NObject.VectorElement.Create(expression);
            node.Operator = Operators.Comma;
            CurrNode = node;
            ApplyOperator();

            From ret = new From();
            ret.PrevNode = CurrNode;
            return ret;
        }

        /// <summary>
        /// Chains like the expression params overload: FromSource("a", "b") yields two Comma nodes,
        /// a then b.
        /// </summary>
        public From FromSource(string expression, params string[] expressions)
        {
            OqlElement node = global::Galdezo.NObject.VectorElement.Create(expression);
            node.Operator = Operators.Comma;
            CurrNode = node;
            ApplyOperator();

            From ret = new From();
            ret.PrevNode = CurrNode;
            foreach (string r in expressions)
            {
                ret = ret.FromSource(r);
            }
            return ret;
        }

        public From Add(string expression)
        {
            OqlElement node = global::Galdezo.NObject.VectorElement.Create(expression);
            node.Operator = Operators.Comma;
            CurrNode = node;
            ApplyOperator();

            From ret = new From();
            ret.PrevNode = CurrNode;
            return ret;
        }

        public From Add(string expression, params string[] expressions)
        {
            OqlElement node = global::Galdezo.NObject.VectorElement.Create(expression);
            node.Operator = Operators.Comma;
            CurrNode = node;
            ApplyOperator();

            From ret = new From();
            ret.PrevNode = CurrNode;
            foreach (string r in expressions)
            {
                ret = ret.FromSource(r);
            }
            return ret;
        }
		
		/// <summary>
		/// Walks the list's items in order and dispatches each to the matching single-item
		/// overload; anything that isn't an IVectorExpr is cast to string, so a null item goes to
		/// the string overload and an item of any other type throws InvalidCastException.
		/// </summary>
		public From FromSource(VectorList list)
		{
			// Starting from this means an empty list adds no node and returns this builder itself.
			From path = this;
			foreach (object m in list.GetVectorExpressions())
			{
				if (m is IVectorExpr)
				{
					path = path.FromSource(m as IVectorExpr);
				}
				else
				{
					path = path.FromSource((string) m);
				}
			}
			return path;
		}
		
		/// <summary>
		/// The first list is added onto this builder, and each further list continues from the From
		/// the previous list returned; for example, lists of 2, 0 and 1 items give three Comma
		/// nodes.
		/// </summary>
		public From FromSource(VectorList list, params VectorList[] lists)
		{
			From path = FromSource(list);
			foreach (VectorList v in lists)
			{
				path = path.FromSource(v);
			}
			return path;
		}
		
		public From Add(VectorList list)
		{
			// Same walk as FromSource(VectorList); expression items go through Add and strings
			// through FromSource, and the two build the same nodes.
			From path = this;
			foreach (object m in list.GetVectorExpressions())
			{
				if (m is IVectorExpr)
				{
					path = path.Add(m as IVectorExpr);
				}
				else
				{
					path = path.FromSource((string) m);
				}
			}
			return path;
		}

		/// <summary>
		/// Same effect as FromSource(VectorList, VectorList[]), whose body this mirrors.
		/// </summary>
		public From Add(VectorList list, params VectorList[] lists)
		{
			From path = FromSource(list);
			foreach (VectorList v in lists)
			{
				path = path.FromSource(v);
			}
			return path;
		}
		
		/// <summary>
		/// Every join overload records an empty node carrying the join operator before the JoinAs
		/// builder receives the source, so the keyword node comes before the source in the chain.
		/// </summary>
		public JoinAs Join(IVectorExpr expression)
		{
            OqlElement node = EmptyElement.Create();
			node.Operator = Operators.Join;
			CurrNode = node;
			ApplyOperator();
			
			JoinAs elem = new JoinAs();
			elem.PrevNode = CurrNode;
			return elem.Source(expression);
		}
		
		public JoinAs InnerJoin(IVectorExpr expression)
		{
            OqlElement node = EmptyElement.Create();
			node.Operator = Operators.InnerJoin;
			CurrNode = node;
			ApplyOperator();
			
			JoinAs elem = new JoinAs();
			elem.PrevNode = CurrNode;
			return elem.Source(expression);
		}
		
		public JoinAs LeftJoin(IVectorExpr expression)
		{
            OqlElement node = EmptyElement.Create();
			node.Operator = Operators.LeftJoin;
			CurrNode = node;
			ApplyOperator();
			
			JoinAs elem = new JoinAs();
			elem.PrevNode = CurrNode;
			return elem.Source(expression);
		}
		
		public JoinAs RightJoin(IVectorExpr expression)
		{
            OqlElement node = EmptyElement.Create();
			node.Operator = Operators.RightJoin;
			CurrNode = node;
			ApplyOperator();
			
			JoinAs elem = new JoinAs();
			elem.PrevNode = CurrNode;
			return elem.Source(expression);
		}
		
		public JoinAs FullJoin(IVectorExpr expression)
		{
            OqlElement node = EmptyElement.Create();
			node.Operator = Operators.FullJoin;
			CurrNode = node;
			ApplyOperator();
			
			JoinAs elem = new JoinAs();
			elem.PrevNode = CurrNode;
			return elem.Source(expression);
		}
		
		public JoinAs CrossJoin(IVectorExpr expression)
		{
            OqlElement node = EmptyElement.Create();
			node.Operator = Operators.CrossJoin;
			CurrNode = node;
			ApplyOperator();
			
			JoinAs elem = new JoinAs();
			elem.PrevNode = CurrNode;
			return elem.Source(expression);
		}

		/// <summary>
		/// String forms of the joins, identical except that the source text goes to the string
		/// overload of JoinAs.Source.
		/// </summary>
		public JoinAs Join(string expression)
		{
			OqlElement node = EmptyElement.Create();
			node.Operator = Operators.Join;
			CurrNode = node;
			ApplyOperator();

			JoinAs elem = new JoinAs();
			elem.PrevNode = CurrNode;
			return elem.Source(expression);
		}

		public JoinAs InnerJoin(string expression)
		{
			OqlElement node = EmptyElement.Create();
			node.Operator = Operators.InnerJoin;
			CurrNode = node;
			ApplyOperator();

			JoinAs elem = new JoinAs();
			elem.PrevNode = CurrNode;
			return elem.Source(expression);
		}

		public JoinAs LeftJoin(string expression)
		{
			OqlElement node = EmptyElement.Create();
			node.Operator = Operators.LeftJoin;
			CurrNode = node;
			ApplyOperator();

			JoinAs elem = new JoinAs();
			elem.PrevNode = CurrNode;
			return elem.Source(expression);
		}

		public JoinAs RightJoin(string expression)
		{
			OqlElement node = EmptyElement.Create();
			node.Operator = Operators.RightJoin;
			CurrNode = node;
			ApplyOperator();

			JoinAs elem = new JoinAs();
			elem.PrevNode = CurrNode;
			return elem.Source(expression);
		}

		public JoinAs FullJoin(string expression)
		{
			OqlElement node = EmptyElement.Create();
			node.Operator = Operators.FullJoin;
			CurrNode = node;
			ApplyOperator();

			JoinAs elem = new JoinAs();
			elem.PrevNode = CurrNode;
			return elem.Source(expression);
		}

		public JoinAs CrossJoin(string expression)
		{
			OqlElement node = EmptyElement.Create();
			node.Operator = Operators.CrossJoin;
			CurrNode = node;
			ApplyOperator();

			JoinAs elem = new JoinAs();
			elem.PrevNode = CurrNode;
			return elem.Source(expression);
		}

		/// <summary>
		/// The operator is looked up by the JoinType member's name as text, so that name has to be
		/// a key of Operators.Instance; the type is also passed on to Source along with the
		/// expression.
		/// </summary>
		public JoinAs Join(IVectorExpr expression, JoinType type)
		{
            OqlElement node = EmptyElement.Create();
			node.Operator = Operators.Instance[type.ToString()];
			CurrNode = node;
			ApplyOperator();
			
			JoinAs elem = new JoinAs();
			elem.PrevNode = CurrNode;
			return elem.Source(expression, type);
		}

		public JoinAs Join(string expression, JoinType type)
		{
			OqlElement node = EmptyElement.Create();
			node.Operator = Operators.Instance[type.ToString()];
			CurrNode = node;
			ApplyOperator();

			JoinAs elem = new JoinAs();
			elem.PrevNode = CurrNode;
			return elem.Source(expression, type);
		}
		
		/// <summary>
		/// Where records an empty Where node first, and Filter on the linked Where builder then
		/// adds the condition after it.
		/// </summary>
		public Where Where(QueryCondition expression)
		{
            OqlElement node = EmptyElement.Create();
			node.Operator = Operators.Where;
			CurrNode = node;
			ApplyOperator();
			
			Where elem = new Where();
			elem.PrevNode = CurrNode;
			return elem.Filter(expression);
		}

		public Where Where(string expression)
		{
            OqlElement node = EmptyElement.Create();
			node.Operator = Operators.Where;
			CurrNode = node;
			ApplyOperator();
			
			Where elem = new Where();
			elem.PrevNode = CurrNode;
			return elem.Filter(expression);
		}

		/// <summary>
		/// No keys are stored in the GroupBy node; GroupKeys on the new builder adds them after it.
		/// </summary>
		public GroupBy GroupBy(IScalarExpr expression)
		{
			OqlElement node = EmptyElement.Create();
			node.Operator = Operators.GroupBy;
			CurrNode = node;
			ApplyOperator();

			GroupBy elem = new GroupBy();
            elem.PrevNode = CurrNode;
            return elem.GroupKeys(expression);
		}

		public GroupBy GroupBy(IScalarExpr expression, params IScalarExpr[] expressions)
		{
			OqlElement node = EmptyElement.Create();
			node.Operator = Operators.GroupBy;
			CurrNode = node;
			ApplyOperator();

			GroupBy elem = new GroupBy();
			elem.PrevNode = CurrNode;
			return elem.GroupKeys(expression, expressions);
		}

		public GroupBy GroupBy(string expression)
		{
			OqlElement node = EmptyElement.Create();
			node.Operator = Operators.GroupBy;
			CurrNode = node;
			ApplyOperator();

			GroupBy elem = new GroupBy();
			elem.PrevNode = CurrNode;
			return elem.GroupKeys(expression);
		}

		public GroupBy GroupBy(string expression, params string[] expressions)
		{
			OqlElement node = EmptyElement.Create();
			node.Operator = Operators.GroupBy;
			CurrNode = node;
			ApplyOperator();

			GroupBy elem = new GroupBy();
			elem.PrevNode = CurrNode;
			return elem.GroupKeys(expression, expressions);
		}

		/// <summary>
		/// Unlike FromSource(VectorList), this records the keyword node even for an empty list,
		/// because the node is created before GroupKeys walks the list.
		/// </summary>
		public GroupBy GroupBy(ScalarList list)
		{
			OqlElement node = EmptyElement.Create();
			node.Operator = Operators.GroupBy;
			CurrNode = node;
			ApplyOperator();

			GroupBy elem = new GroupBy();
			elem.PrevNode = CurrNode;
			return elem.GroupKeys(list);
		}

		public GroupBy GroupBy(ScalarList list, params ScalarList[] lists)
		{
			OqlElement node = EmptyElement.Create();
			node.Operator = Operators.GroupBy;
			CurrNode = node;
			ApplyOperator();

			GroupBy elem = new GroupBy();
			elem.PrevNode = CurrNode;
            return elem.GroupKeys(list, lists);
		}

		/// <summary>
		/// ORDER BY keeps the keyword-then-argument order, with Order on the linked OrderBy builder
		/// adding the sort keys.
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
		/// The single-key overloads hand back Order's single-key result as an OrderByDesc, while
		/// the multi-key and list overloads return OrderBy.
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

		/// <summary>
		/// String counterpart of OrderBy(IScalarExpr), with the same OrderByDesc result.
		/// </summary>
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
