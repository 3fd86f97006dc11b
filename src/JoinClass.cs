namespace Galdezo.NObject
{
    /// <summary>
    /// Represents a database table join.
    /// </summary>
    public class JoinClass : SelectQuery
    {
        /// <summary>
        /// Forms the join of tables section of the subquery.
        /// </summary>
        /// <param name="expression">The new table to join.</param>
        /// <returns>A JoinAs</returns>
        public JoinAs Join(IVectorExpr expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Join;

            CurrNode = node;
            ApplyOperator();
            return new JoinAs { PrevNode = CurrNode }.Source(expression);
        }

        /// <summary>
        /// Forms the inner join of tables section of the subquery.
        /// </summary>
        /// <param name="expression">The new table to inner join.</param>
        /// <returns>A JoinAs</returns>
        public JoinAs InnerJoin(IVectorExpr expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.InnerJoin;

            CurrNode = node;
            ApplyOperator();
            return new JoinAs { PrevNode = CurrNode }.Source(expression);
        }

        /// <summary>
        /// Forms the left join of tables section of the subquery.
        /// </summary>
        /// <param name="expression">The new table to left join.</param>
        /// <returns>A JoinAs</returns>
        public JoinAs LeftJoin(IVectorExpr expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.LeftJoin;

            CurrNode = node;
            ApplyOperator();
            return new JoinAs { PrevNode = CurrNode }.Source(expression);
        }

        /// <summary>
        /// Forms the right join of tables section of the subquery.
        /// </summary>
        /// <param name="expression">The new table to right join.</param>
        /// <returns>A JoinAs</returns>
        public JoinAs RightJoin(IVectorExpr expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.RightJoin;

            CurrNode = node;
            ApplyOperator();
            return new JoinAs { PrevNode = CurrNode }.Source(expression);
        }

        /// <summary>
        /// Forms the full join of tables section of the subquery.
        /// </summary>
        /// <param name="expression">The new table to full join.</param>
        /// <returns>A JoinAs</returns>
        public JoinAs FullJoin(IVectorExpr expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.FullJoin;

            CurrNode = node;
            ApplyOperator();
            return new JoinAs { PrevNode = CurrNode }.Source(expression);
        }

        /// <summary>
        /// Forms the cross join of tables section of the subquery.
        /// </summary>
        /// <param name="expression">The new table to cross join.</param>
        /// <returns>A JoinAs</returns>
        public JoinAs CrossJoin(IVectorExpr expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.CrossJoin;

            CurrNode = node;
            ApplyOperator();
            return new JoinAs { PrevNode = CurrNode }.Source(expression);
        }

        /// <summary>
        /// Forms the join section of the subquery.
        /// </summary>
        /// <param name="expression">The table statement to join.</param>
        /// <returns>A JoinAs</returns>
        public JoinAs Join(string expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Join;

            CurrNode = node;
            ApplyOperator();
            return new JoinAs { PrevNode = CurrNode }.Source(expression);
        }

        /// <summary>
        /// Forms the inner join of tables section of the subquery.
        /// </summary>
        /// <param name="expression">The new table to inner join.</param>
        /// <returns>A JoinAs</returns>
        public JoinAs InnerJoin(string expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.InnerJoin;

            CurrNode = node;
            ApplyOperator();
            return new JoinAs { PrevNode = CurrNode }.Source(expression);
        }

        /// <summary>
        /// Forms the left join of tables section of the subquery.
        /// </summary>
        /// <param name="expression">The new table to left join.</param>
        /// <returns>A JoinAs</returns>
        public JoinAs LeftJoin(string expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.LeftJoin;

            CurrNode = node;
            ApplyOperator();
            return new JoinAs { PrevNode = CurrNode }.Source(expression);
        }

        /// <summary>
        /// Forms the right join of tables section of the subquery.
        /// </summary>
        /// <param name="expression">The new table to right join.</param>
        /// <returns>A JoinAs</returns>
        public JoinAs RightJoin(string expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.RightJoin;

            CurrNode = node;
            ApplyOperator();
            return new JoinAs { PrevNode = CurrNode }.Source(expression);
        }

        /// <summary>
        /// Forms the full join of tables section of the subquery.
        /// </summary>
        /// <param name="expression">The new table to full join.</param>
        /// <returns>A JoinAs</returns>
        public JoinAs FullJoin(string expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.FullJoin;

            CurrNode = node;
            ApplyOperator();
            return new JoinAs { PrevNode = CurrNode }.Source(expression);
        }

        /// <summary>
        /// Forms the cross join of tables section of the subquery.
        /// </summary>
        /// <param name="expression">The new table to cross join.</param>
        /// <returns>A JoinAs</returns>
        public JoinAs CrossJoin(string expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.CrossJoin;

            CurrNode = node;
            ApplyOperator();
            return new JoinAs { PrevNode = CurrNode }.Source(expression);
        }

        /// <summary>
        /// Forms the join section of the subquery.
        /// </summary>
        /// <param name="expression">The table statement to join.</param>
        /// <param name="type">Specifies the join type.</param>
        /// <returns>A JoinAs</returns>
        public JoinAs Join(IVectorExpr expression, JoinType type)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Instance[type.ToString()];

            CurrNode = node;
            ApplyOperator();
            return new JoinAs { PrevNode = CurrNode }.Source(expression, type);
        }

        /// <summary>
        /// Forms the join section of the subquery.
        /// </summary>
        /// <param name="expression">The table statement to join.</param>
        /// <param name="type">Specifies the join type.</param>
        /// <returns>A JoinAs</returns>
        public JoinAs Join(string expression, JoinType type)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Instance[type.ToString()];

            CurrNode = node;
            ApplyOperator();
            return new JoinAs { PrevNode = CurrNode }.Source(expression, type);
        }

        /// <summary>
        /// Forms the where section of the subquery.
        /// </summary>
        /// <param name="expression">The select conditions.</param>
        /// <returns>A subquery Where class.</returns>
        public Where Where(QueryCondition expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Where;

            CurrNode = node;
            ApplyOperator();
            return new Where { PrevNode = CurrNode }.Filter(expression);
        }

        /// <summary>
        /// Forms the where section of the subquery.
        /// </summary>
        /// <param name="expression">A string type expression serves as the select conditions.</param>
        /// <returns>A subquery Where class.</returns>
        public Where Where(string expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Where;

            CurrNode = node;
            ApplyOperator();
            return new Where { PrevNode = CurrNode }.Filter(expression);
        }

        /// <summary>
        /// Forms the group by section of the subquery.
        /// </summary>
        /// <param name="expression">The group expression.</param>
        /// <returns>A subquery GroupBy class.</returns>
        public GroupBy GroupBy(IScalarExpr expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.GroupBy;

            CurrNode = node;
            ApplyOperator();
            return new GroupBy { PrevNode = CurrNode }.GroupKeys(expression);
        }

        /// <summary>
        /// Forms the group by section of the subquery.
        /// </summary>
        /// <param name="expression">The first group expression.</param>
        /// <param name="expressions">The other group expressions.</param>
        /// <returns>A subquery GroupBy class.</returns>
        public GroupBy GroupBy(IScalarExpr expression, params IScalarExpr[] expressions)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.GroupBy;

            CurrNode = node;
            ApplyOperator();
            return new GroupBy { PrevNode = CurrNode }.GroupKeys(expression, expressions);
        }

        /// <summary>
        /// Forms the group by section of the subquery.
        /// </summary>
        /// <param name="expression">The group expression.</param>
        /// <returns>A subquery GroupBy class.</returns>
        public GroupBy GroupBy(string expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.GroupBy;

            CurrNode = node;
            ApplyOperator();
            return new GroupBy { PrevNode = CurrNode }.GroupKeys(expression);
        }

        /// <summary>
        /// Forms the group by section of the subquery.
        /// </summary>
        /// <param name="expression">The first group expression.</param>
        /// <param name="expressions">The other group expressions.</param>
        /// <returns>A subquery GroupBy class.</returns>
        public GroupBy GroupBy(string expression, params string[] expressions)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.GroupBy;

            CurrNode = node;
            ApplyOperator();
            return new GroupBy { PrevNode = CurrNode }.GroupKeys(expression, expressions);
        }

        /// <summary>
        /// Forms the group by section of the subquery.
        /// </summary>
        /// <param name="list">The group expression.</param>
        /// <returns>A subquery GroupBy class.</returns>
        public GroupBy GroupBy(ScalarList list)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.GroupBy;

            CurrNode = node;
            ApplyOperator();
            return new GroupBy { PrevNode = CurrNode }.GroupKeys(list);
        }

        /// <summary>
        /// Forms the group by section of the subquery.
        /// </summary>
        /// <param name="list">The first group expression.</param>
        /// <param name="lists">The other group expressions.</param>
        /// <returns>A subquery GroupBy class.</returns>
        public GroupBy GroupBy(ScalarList list, params ScalarList[] lists)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.GroupBy;

            CurrNode = node;
            ApplyOperator();
            return new GroupBy { PrevNode = CurrNode }.GroupKeys(list, lists);
        }

        /// <summary>
        /// Forms the order by section of the subquery.
        /// </summary>
        /// <param name="list">The order expression.</param>
        /// <returns>A subquery OrderBy class.</returns>
        public OrderBy OrderBy(ScalarList list)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.OrderBy;

            CurrNode = node;
            ApplyOperator();
            return new OrderBy { PrevNode = CurrNode }.Order(list);
        }

        /// <summary>
        /// Forms the order by section of the subquery.
        /// </summary>
        /// <param name="list">The first order expression.</param>
        /// <param name="lists">The other order expressions.</param>
        /// <returns>A subquery OrderBy class.</returns>
        public OrderBy OrderBy(ScalarList list, params ScalarList[] lists)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.OrderBy;

            CurrNode = node;
            ApplyOperator();
            return new OrderBy { PrevNode = CurrNode }.Order(list, lists);
        }

        /// <summary>
        /// Forms the order by section of the subquery.
        /// </summary>
        /// <param name="expression">The order expression.</param>
        /// <returns>A subquery OrderBy class.</returns>
        public OrderByDesc OrderBy(IScalarExpr expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.OrderBy;

            CurrNode = node;
            ApplyOperator();
            return new OrderBy { PrevNode = CurrNode }.Order(expression);
        }

        /// <summary>
        /// Forms the order by section of the subquery.
        /// </summary>
        /// <param name="expression">The first order expression.</param>
        /// <param name="expressions">The other order expressions.</param>
        /// <returns>A subquery OrderBy class.</returns>
        public OrderBy OrderBy(IScalarExpr expression, params IScalarExpr[] expressions)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.OrderBy;

            CurrNode = node;
            ApplyOperator();
            return new OrderBy { PrevNode = CurrNode }.Order(expression, expressions);
        }

        /// <summary>
        /// Forms the order by section of the subquery.
        /// </summary>
        /// <param name="expression">The order expression.</param>
        /// <returns>A subquery OrderBy class.</returns>
        public OrderByDesc OrderBy(string expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.OrderBy;

            CurrNode = node;
            ApplyOperator();
            return new OrderBy { PrevNode = CurrNode }.Order(expression);
        }

        /// <summary>
        /// Forms the order by section of the subquery.
        /// </summary>
        /// <param name="expression">The first order expression.</param>
        /// <param name="expressions">The other order expressions.</param>
        /// <returns>A subquery OrderBy class.</returns>
        public OrderBy OrderBy(string expression, params string[] expressions)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.OrderBy;

            CurrNode = node;
            ApplyOperator();
            return new OrderBy { PrevNode = CurrNode }.Order(expression, expressions);
        }
    }
}
