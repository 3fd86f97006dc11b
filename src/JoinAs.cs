namespace Galdezo.NObject
{
    /// <summary>
    /// Represents a database table join.
    /// </summary>
    public class JoinAs : JoinOn
    {
        /// <summary>
        /// Forms the table section of the subquery.
        /// </summary>
        /// <param name="expression">The table statement.</param>
        /// <returns>A JoinAs</returns>
        internal JoinAs Source(IVectorExpr expression)
        {
            OqlElement node = global::Galdezo.NObject.VectorElement.Create(expression);
            node.Operator = Operators.Split;

            CurrNode = node;
            ApplyOperator();
            return new JoinAs { PrevNode = CurrNode };
        }

        /// <summary>
        /// Forms the table section of the subquery.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <returns>A JoinAs</returns>
        internal JoinAs Source(string expression)
        {
            OqlElement node = global::Galdezo.NObject.VectorElement.Create(expression);
            node.Operator = Operators.Split;

            CurrNode = node;
            ApplyOperator();
            return new JoinAs { PrevNode = CurrNode };
        }

        /// <summary>
        /// Forms the table section of the subquery.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <param name="type">Specifies the join type.</param>
        /// <returns>A JoinAs</returns>
        internal JoinAs Source(IVectorExpr expression, JoinType type)
        {
            OqlElement node = global::Galdezo.NObject.VectorElement.Create(expression, type);
            node.Operator = Operators.Split;

            CurrNode = node;
            ApplyOperator();
            return new JoinAs { PrevNode = CurrNode };
        }

        /// <summary>
        /// Forms the table section of the subquery.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <param name="type">Specifies the join type.</param>
        /// <returns>A JoinAs</returns>
        internal JoinAs Source(string expression, JoinType type)
        {
            OqlElement node = global::Galdezo.NObject.VectorElement.Create(expression, type);
            node.Operator = Operators.Split;

            CurrNode = node;
            ApplyOperator();
            return new JoinAs { PrevNode = CurrNode };
        }

        /// <summary>
        /// Forms the alias section of the join statement.
        /// </summary>
        /// <param name="expression">The table or column alias name.</param>
        /// <returns>A JoinOn</returns>
        internal JoinOn Using(string expression)
        {
            OqlElement node = global::Galdezo.NObject.ScalarElement.Create(expression);
            node.Operator = Operators.As;

            CurrNode = node;
            ApplyOperator();
            return new JoinOn { PrevNode = CurrNode };
        }
    }
}
