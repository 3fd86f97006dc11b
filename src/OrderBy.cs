/*
 * Builds the ordering part of a query as a fluent chain. Each call wraps an expression or
 * expression text in an element marked with the comma operator, stores it as CurrNode and runs
 * ApplyOperator. It then hands back a fresh builder whose PrevNode is the resulting CurrNode.
 * OrderBy accepts further terms, while OrderByDesc, returned after a single term, also offers Desc
 * to mark just that term descending before going back to an OrderBy.
 */
namespace Galdezo.NObject
{
	using System;

	public class OrderBy
		: SelectQuery
	{
		#region OrderBy

		/// <summary>
		/// Walks the list's entries in order, treating each IScalarExpr as an expression and
		/// casting anything else to string, so an entry of any other type throws
		/// InvalidCastException. It returns the builder produced by the last entry, or this one
		/// when the list is empty.
		/// </summary>
		public OrderBy
		Order(
			ScalarList					list
		)
		{
			OrderBy						current = this;
			
			foreach(object x in list.GetScalarExpressions())
			{
				if(x is IScalarExpr)
				{
					current = current.Order(x as IScalarExpr);
				}
				else
				{
					current = current.Order((string)x);
				}
			}

			return current;
		}
		/// <summary>
		/// Orders by the first list, then each further list continues from the builder the previous
		/// one returned, so terms keep their argument order.
		/// </summary>
		public OrderBy
		Order(
			ScalarList					list
			,params ScalarList[]		lists
		)
		{
			OrderBy						current = this.Order(list);

			foreach(ScalarList x in lists)
			{
				current = current.Order(x);
			}

			return current;
		}

		public OrderBy
		Add(
			ScalarList					list
		)
		{
			OrderBy						current = this;
			
			foreach(object x in list.GetScalarExpressions())
			{
				if(x is IScalarExpr)
				{
					current = current.Add(x as IScalarExpr);
				}
				else
				{
					current = current.Order((string)x);
				}
			}

			return current;
		}
		public OrderBy
		Add(
			ScalarList					list
			,params ScalarList[]		lists
		)
		{
			OrderBy						current = this.Order(list);

			foreach(ScalarList x in lists)
			{
				current = current.Order(x);
			}

			return current;
		}

		#endregion

		#region OrderBys(not function)
		
		#region Expression OrderBys

		public OrderByDesc
		Order(
			IScalarExpr		expression
		)
		{
			OqlElement		node = global::Galdezo.NObject.ScalarElement.Create(expression);

			node.Operator = Operators.Comma;
			this.CurrNode = node;

			ApplyOperator();

			OrderByDesc		another = new OrderByDesc();
			// The next builder links to whatever CurrNode holds once ApplyOperator has run, which
			// is how successive calls stay in one chain.
			another.PrevNode = base.CurrNode;

			return another;
		}
		/// <summary>
		/// Example: Order(a, b, c) appends comma elements for a, then b, then c; the builder
		/// returned is the one created after c, so anything chained next follows c.
		/// </summary>
		public OrderBy
		Order(
			IScalarExpr		expression
			,params IScalarExpr[]		expressions
		)
		{
			OqlElement		node = global::Galdezo.NObject.ScalarElement.Create(expression);

			node.Operator = Operators.Comma;
			this.CurrNode = node;

			ApplyOperator();

			OrderByDesc		another = new OrderByDesc();
			another.PrevNode = base.CurrNode;

			foreach(IScalarExpr x in expressions)
			{
				another = another.Order(x);
			}

			return another;
		}

		public OrderByDesc
		Add(
			IScalarExpr
			expression
		)
		{
			OqlElement	node = global::Galdezo.NObject.ScalarElement.Create(expression);

			node.Operator = Operators.Comma;
			this.CurrNode = node;

			ApplyOperator();

			OrderByDesc		another = new OrderByDesc();
			another.PrevNode = base.CurrNode;

			return another;
		}
		public OrderBy
		Add(
			IScalarExpr
			expression
			,params IScalarExpr[]
			expressions
		)
		{
			OqlElement	node = global::Galdezo.NObject.ScalarElement.Create(expression);

			node.Operator = Operators.Comma;
			this.CurrNode = node;

			ApplyOperator();

			OrderByDesc		another = new OrderByDesc();
			another.PrevNode = base.CurrNode;

			foreach(IScalarExpr x in expressions)
			{
				another = another.Order(x);
			}

			return another;
		}

		#endregion

		#region String OrderBys
		
		public OrderByDesc
		Order(
			string	expression
		)
		{
			OqlElement	node = global::Galdezo.NObject.ScalarElement.Create(expression);

			node.Operator = Operators.Comma;
			this.CurrNode = node;

			ApplyOperator();

			OrderByDesc		another = new OrderByDesc();
			another.PrevNode = base.CurrNode;

			return another;
		}
		public OrderBy
		Order(
			string		expression
			,params string[]		expressions
		)
		{
			OqlElement	node = global::Galdezo.NObject.ScalarElement.Create(expression);

			node.Operator = Operators.Comma;
			this.CurrNode = node;

			ApplyOperator();

			OrderByDesc	another = new OrderByDesc();
			another.PrevNode = base.CurrNode;

			// Each extra string goes through the single-string Order on the OrderByDesc, so one
			// call yields one comma element per string, in argument order.
			foreach(string x in expressions)
			{
				another = another.Order(x);
			}

			return another;
		}

		public OrderByDesc
		Add(
			string	expression
		)
		{
			OqlElement	node = global::Galdezo.NObject.ScalarElement.Create(expression);

			node.Operator = Operators.Comma;
			this.CurrNode = node;

			ApplyOperator();

			OrderByDesc		another = new OrderByDesc();
			another.PrevNode = base.CurrNode;

			return another;
		}
		public OrderBy
		Add(
			string expression
			,params string[] expressions
		)
		{
			OqlElement	node = global::Galdezo.NObject.ScalarElement.Create(expression);

			node.Operator = Operators.Comma;
			this.CurrNode = node;

			ApplyOperator();

			OrderByDesc		another = new OrderByDesc();
			another.PrevNode = base.CurrNode;

			foreach(string x in expressions)
			{
				another = another.Order(x);
			}

			return another;
		}
		#endregion

		#endregion
	}


	
	public class OrderByDesc
		: OrderBy
	{
		/// <summary>
		/// Appends an operand-less element carrying the descending operator after the last ordered
		/// term. It returns a plain OrderBy, which has no Desc, so the same term cannot be marked
		/// twice in a row.
		/// </summary>
		public OrderBy
		Desc()
		{
			OqlElement		node = EmptyElement.Create();

			node.Operator = Operators.Desc;
			this.CurrNode = node;

			ApplyOperator();

			OrderBy		another = new OrderBy();
			another.PrevNode = base.CurrNode;

			return another;
		}
	}

}
