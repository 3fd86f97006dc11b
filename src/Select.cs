/*
 * Builds the select list and FROM part of a query as a fluent chain. Each column method appends a
 * Comma-tagged ScalarElement, sets it as CurrNode, calls ApplyOperator and returns a new Select
 * whose PrevNode is the resulting base.CurrNode, so each call extends the chain and the caller
 * continues with the returned builder. Overloads with several items add the first directly and
 * chain the rest one at a time, and ScalarList overloads unpack their items first. From places an
 * empty From node and passes the sources to a new From builder.
 */
namespace Galdezo.NObject
{
	using System;

	public class Select
		: OqlMeta
	{
		#region Selects
		#region Selects(Not function)
		#region Expression selects
		/// <summary>
		/// Columns and Add with a single expression build identical nodes; every column, the first
		/// included, is tagged Comma.
		/// </summary>
		public Select
		Columns(
			IVectorExpr	expression
		)
		{
			OqlElement	node = ScalarElement.Create(expression);

			node.Operator = Operators.Comma;
			this.CurrNode = node;

			ApplyOperator();

			Select		another = new Select();
			another.PrevNode = base.CurrNode;

			return another;
		}
		public Select
		Columns(
			IVectorExpr			expression
			,params IVectorExpr[]		expressions
		)
		{
			OqlElement		node = ScalarElement.Create(expression);

			node.Operator = Operators.Comma;
			this.CurrNode = node;

			ApplyOperator();

			Select		another = new Select();
			another.PrevNode = base.CurrNode;

			// Each further expression goes through the single-argument Columns on the builder from
			// the previous step: with one expression and two in params, three Comma nodes are
			// added and the builder from the last is returned; an empty params array returns the
			// builder for the first.
			foreach(IVectorExpr x in expressions)
			{
				another = another.Columns(x);
			}

			return another;
		}

		public Select
		Add(
			IVectorExpr	expression
		)
		{
			OqlElement	node = ScalarElement.Create(expression);

			node.Operator = Operators.Comma;
			this.CurrNode = node;

			ApplyOperator();

			Select		another = new Select();
			another.PrevNode = base.CurrNode;

			return another;
		}
		public Select
		Add(
			IVectorExpr			expression
			,params IVectorExpr[]		expressions
		)
		{
			OqlElement		node = ScalarElement.Create(expression);

			node.Operator = Operators.Comma;
			this.CurrNode = node;

			ApplyOperator();

			Select		another = new Select();
			another.PrevNode = base.CurrNode;

			foreach(IVectorExpr x in expressions)
			{
				// The remaining expressions are appended through Columns, which adds the same
				// Comma node as Add.
				another = another.Columns(x);
			}

			return another;
		}

		public Select
		Columns(
			IScalarExpr	expression
		)
		{
			OqlElement	node = ScalarElement.Create(expression);

			node.Operator = Operators.Comma;
			this.CurrNode = node;

			ApplyOperator();

			Select		another = new Select();
			another.PrevNode = base.CurrNode;

			return another;
		}
		public Select
		Columns(
			IScalarExpr			expression
			,params IScalarExpr[]		expressions
		)
		{
			OqlElement		node = ScalarElement.Create(expression);

			node.Operator = Operators.Comma;
			this.CurrNode = node;

			ApplyOperator();

			Select		another = new Select();
			another.PrevNode = base.CurrNode;

			foreach(IScalarExpr x in expressions)
			{
				another = another.Columns(x);
			}

			return another;
		}

		public Select
		Add(
			IScalarExpr	expression
		)
		{
			OqlElement	node = ScalarElement.Create(expression);

			node.Operator = Operators.Comma;
			this.CurrNode = node;

			ApplyOperator();

			Select		another = new Select();
			another.PrevNode = base.CurrNode;

			return another;
		}
		public Select
		Add(
			IScalarExpr			expression
			,params IScalarExpr[]		expressions
		)
		{
			OqlElement		node = ScalarElement.Create(expression);

			node.Operator = Operators.Comma;
			this.CurrNode = node;

			ApplyOperator();

			Select		another = new Select();
			another.PrevNode = base.CurrNode;

			foreach(IScalarExpr x in expressions)
			{
				another = another.Columns(x);
			}

			return another;
		}
		#endregion

		#region String selects
		public Select
		Columns(
			string		expression
		)
		{
			// String columns take the same path as expressions; only the ScalarElement.Create
			// overload differs.
			OqlElement	node = ScalarElement.Create(expression);

			node.Operator = Operators.Comma;
			this.CurrNode = node;

			ApplyOperator();

			Select		another = new Select();
			another.PrevNode = base.CurrNode;

			return another;
		}

		public Select
		Columns(
			string				expression
			,params string[]		expressions
		)
		{
			OqlElement		node = ScalarElement.Create(expression);

			node.Operator = Operators.Comma;
			this.CurrNode = node;

			ApplyOperator();

			Select		another = new Select();
			another.PrevNode = base.CurrNode;

			foreach(string x in expressions)
			{
				another = another.Columns(x);
			}

			return another;
		}
		public Select
		Add(
			string expression
		)
		{
			OqlElement	node = ScalarElement.Create(expression);

			node.Operator = Operators.Comma;
			this.CurrNode = node;

			ApplyOperator();

			Select		another = new Select();
			another.PrevNode = base.CurrNode;

			return another;
		}

		public Select
		Add(
			string				expression
			,params string[]		expressions
		)
		{
			OqlElement		node = ScalarElement.Create(expression);

			node.Operator = Operators.Comma;
			this.CurrNode = node;

			ApplyOperator();

			Select		another = new Select();
			another.PrevNode = base.CurrNode;

			foreach(string x in expressions)
			{
				another = another.Columns(x);
			}

			return another;
		}
		#endregion
		
		public Select
		Columns(
			ScalarList		list
		)
		{
			// Starts from this builder, so an empty list adds no node and returns this same
			// object.
			Select			current = this;
			
			foreach(object x in list.GetScalarExpressions())
			{
				// Items that are not IScalarExpr are cast to string; a null item passes the cast,
				// while any other type throws InvalidCastException.
				if(x is IScalarExpr)
				{
					current = current.Columns(x as IScalarExpr);
				}
				else
				{
					current = current.Columns((string)x);
				}
			}

			return current;
		}
		public Select
		Columns(
			ScalarList					list
			,params ScalarList[]		lists
		)
		{
			// The first list is unpacked before the others, so columns appear in argument order:
			// list, then each entry of lists.
			Select						current = this.Columns(list);

			foreach(ScalarList x in lists)
			{
				current = current.Columns(x);
			}

			return current;
		}

		public Select
		Add(
			ScalarList					list
		)
		{
			Select			current = this;
			
			foreach(object x in list.GetScalarExpressions())
			{
				// IScalarExpr items go through Add and string items through Columns; both add the
				// same Comma node.
				if(x is IScalarExpr)
				{
					current = current.Add(x as IScalarExpr);
				}
				else
				{
					current = current.Columns((string)x);
				}
			}

			return current;
		}
		public Select
		Add(
			ScalarList					list
			,params ScalarList[]		lists
		)
		{
			// Every list here is unpacked through Columns, giving the same nodes as the Columns
			// overload called with the same arguments.
			Select						current = this.Columns(list);

			foreach(ScalarList x in lists)
			{
				current = current.Columns(x);
			}

			return current;
		}

		#endregion
		#endregion

		#region Froms

		public From
		From(
			IVectorExpr		expression
		)
		{
			// The From node carries no operand; the sources are added afterwards by FromSource on
			// a new From builder linked to this node, and its result is what the caller receives.
			OqlElement		node = EmptyElement.Create();
			node.Operator = Operators.From;
			this.CurrNode = node;

			ApplyOperator();

			From			another = new From();
			another.PrevNode = base.CurrNode;

			return another.FromSource(expression);
		}

		public From
		From(
			IVectorExpr				expression
			,params IVectorExpr[]		expressions
		)
		{
			OqlElement		node = EmptyElement.Create();
			node.Operator = Operators.From;
			this.CurrNode = node;

			ApplyOperator();

			From			another = new From();
			another.PrevNode = base.CurrNode;

			// The first source and the params array go to FromSource in one call, instead of being
			// looped over here as the column overloads do.
			return another.FromSource(expression,expressions);
		}

		public From
		From(
			string		expression
		)
		{
			OqlElement		node = EmptyElement.Create();
			node.Operator = Operators.From;
			this.CurrNode = node;

			ApplyOperator();

			From			another = new From();
			another.PrevNode = base.CurrNode;

			return another.FromSource(expression);
		}

		public From
		From(
			string				expression
			,params string[]		expressions
		)
		{
			OqlElement		node = EmptyElement.Create();
			node.Operator = Operators.From;
			this.CurrNode = node;

			ApplyOperator();

			From			another = new From();
			another.PrevNode = base.CurrNode;

			return another.FromSource(expression,expressions);
		}

		public From
		From(
			VectorList		list
		)
		{
			OqlElement		node = EmptyElement.Create();
			node.Operator = Operators.From;
			this.CurrNode = node;

			ApplyOperator();

			From			another = new From();
			another.PrevNode = base.CurrNode;

			// A VectorList is handed whole to FromSource rather than unpacked the way ScalarList
			// columns are.
			return another.FromSource(list);
		}

		public From
		From(
			VectorList					list
			,params VectorList[]		lists
		)
		{
			OqlElement				node = EmptyElement.Create();
			node.Operator = Operators.From;
			this.CurrNode = node;

			ApplyOperator();

			From					another = new From();
			another.PrevNode = base.CurrNode;

			return another.FromSource(list,lists);
		}
		#endregion
	}
	
	/// <summary>
	/// SelectAs extends Select, so it has the column and From methods as well as Alias.
	/// </summary>
	public class SelectAs
		: Select
	{
		internal
		Select
		Alias(
			string		alias
		)
		{
			// The alias string becomes the operand of an As node; Alias returns a plain Select, so
			// the chain continues with column or From calls but not a second Alias.
			OqlElement		node = ScalarElement.Create(alias);
		
			node.Operator = Operators.As;
		
			this.CurrNode = node;
		
			ApplyOperator();
		
			Select			another = new Select();
		
			another.PrevNode = base.CurrNode;
		
			return another;
		}
	}
	
}
