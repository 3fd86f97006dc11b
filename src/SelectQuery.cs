/*
 * Lets a built query stand in as a source or as a scalar value, and starts the SELECT clause. The
 * explicit interface methods wrap the query's Node in a vector or scalar element. The private
 * VectorExpr and ScalarExpr properties return this typed as the interface, so internal code can
 * reach those explicit implementations. Each SelectColumns overload records an empty Select node,
 * applies it, and passes its columns to the linked Select builder.
 */
namespace Galdezo.NObject
{
	public class SelectQuery: SelectQueryBase, IOqlVectorExpr, IVectorExpr, IScalarExpr
	{
		/// <summary>
		/// An explicit interface member can only be called through the interface type, which is why
		/// this self-cast is needed.
		/// </summary>
		private IVectorExpr VectorExpr
		{
			get
            {
                return this;
            }
		}

		/// <summary>
		/// Internal entry to IVectorExpr.GetVectorElement, which has no public name on the class.
		/// </summary>
		internal OqlElement VectorElement()
		{
			return VectorExpr.GetVectorElement();
		}

		OqlElement IVectorExpr.GetVectorElement()
		{
			return global::Galdezo.NObject.VectorElement.Create(Node);
		}

		/// <summary>
		/// Same wrapping as the parameterless form, but the given operator is also passed to
		/// VectorElement.Create.
		/// </summary>
		OqlElement IOqlVectorExpr.GetVectorElement(OqlOperator op)
		{
			return global::Galdezo.NObject.VectorElement.Create(Node, op);
		}

		private IScalarExpr ScalarExpr
		{
			get
			{
				return this;
			}
		}

		internal OqlElement ScalarElement()
		{
			return ScalarExpr.GetScalarElement();
		}

		/// <summary>
		/// Wraps the same Node as the vector forms, but as a scalar element, so the query can be
		/// passed wherever an IScalarExpr is accepted, such as a GROUP BY key.
		/// </summary>
		OqlElement IScalarExpr.GetScalarElement()
		{
			return global::Galdezo.NObject.ScalarElement.Create(Node);
		}

		/// <summary>
		/// The Select keyword node is recorded before any column, and Columns on the linked builder
		/// then adds the columns.
		/// </summary>
		internal Select SelectColumns(IVectorExpr expression)
		{
            OqlElement node = EmptyElement.Create();
			node.Operator = Operators.Select;
			CurrNode = node;
			ApplyOperator();
			
			Select elem = new Select();
			elem.PrevNode = CurrNode;
			return elem.Columns(expression);
		}

		internal Select SelectColumns(IVectorExpr expression, params IVectorExpr[] expressions)
		{
            OqlElement node = EmptyElement.Create();
			node.Operator = Operators.Select;
			CurrNode = node;
			ApplyOperator();
			
			Select elem = new Select();
			elem.PrevNode = CurrNode;
			return elem.Columns(expression, expressions);
		}
		
		internal Select SelectColumns(IScalarExpr expression)
		{
            OqlElement node = EmptyElement.Create();
			node.Operator = Operators.Select;
			CurrNode = node;
			ApplyOperator();

			Select elem = new Select();
			elem.PrevNode = CurrNode;
			return elem.Columns(expression);
		}
		
		internal Select SelectColumns(IScalarExpr expression, params IScalarExpr[] expressions)
		{
			OqlElement node = EmptyElement.Create();
			node.Operator = Operators.Select;
			CurrNode = node;
			ApplyOperator();

			Select elem = new Select();
			elem.PrevNode = CurrNode;
			return elem.Columns(expression, expressions);
		}

        internal Select SelectColumns(string expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Select;
            CurrNode = node;
            ApplyOperator();

            Select elem = new Select();
            elem.PrevNode = CurrNode;
            return elem.Columns(expression);
        }

        internal Select SelectColumns(string expression, params string[] expressions)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Select;
            CurrNode = node;
            ApplyOperator();

            Select elem = new Select();
            elem.PrevNode = CurrNode;
            return elem.Columns(expression, expressions);
        }

        /// <summary>
        /// The Select node is applied before Columns runs, whatever the list holds.
        /// </summary>
        internal Select SelectColumns(ScalarList list)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Select;
            CurrNode = node;
            ApplyOperator();

            Select elem = new Select();
            elem.PrevNode = CurrNode;
            return elem.Columns(list);
        }

        internal Select SelectColumns(ScalarList list, params ScalarList[] lists)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Select;
            CurrNode = node;
            ApplyOperator();

            Select elem = new Select();
            elem.PrevNode = CurrNode;
            return elem.Columns(list, lists);
        }
	}
}
