namespace Galdezo.NObject
{
    /// <summary>
    /// Provides various methods to form complete SQL commands that interact with a data source.
    /// </summary>
    public class OQL
    {
        /// <summary>
        /// Null means no override has been set, and the getter then falls back to
        /// CustomSqlBuilder.Default.
        /// </summary>
        private static CustomSqlBuilder DefaultCustomSqlBuilder;

        /// <summary>
        /// Specify the default SQl builder to use.
        /// If DefaultSqlBuilder is not specified, CustomSqlBuilder.Default is used.
        /// </summary>
        public static CustomSqlBuilder DefaultSqlBuilder
        {
            get
            {
                // Assigning null through the setter restores the fallback to
                // CustomSqlBuilder.Default.
                return DefaultCustomSqlBuilder ?? CustomSqlBuilder.Default;
            }
            set
            {
                DefaultCustomSqlBuilder = value;
            }
        }

        /// <summary>
        /// Forms the table section and query section of the Select command.
        /// </summary>
        /// <param name="table">The database table to select.</param>
        /// <returns>A From class.</returns>
        public static From SelectFrom(TableInfo table)
        {
            // The same table supplies both the column list and the FROM part.
            return Select(table).From(table);
        }

        /// <summary>
        /// Forms the table section, query section, where query section of the Select command in a single step.
        /// </summary>
        /// <param name="expression">The where condition expression.</param>
        /// <returns>A Where.</returns>
        public static Where SelectWhere(BoolExpression expression)
        {
            // The target table is read from the expression itself, so the expression must refer to
            // a table GetTableInfo can resolve.
            TableInfo table = BoolExpression.GetTableInfo(expression);
            // The expression is converted to BoolElement first and then to QueryCondition before
            // it is passed to Where.
            return SelectFrom(table).Where((QueryCondition)(BoolElement)expression);
        }

        /// <summary>
        /// Forms the table section, query section, and where query section of the Delete command in a single step.
        /// </summary>
        /// <param name="expression">The where condition expression.</param>
        /// <returns>A DeleteQuery.</returns>
        public static DeleteQuery DeleteWhere(BoolExpression expression)
        {
            // As in SelectWhere, the table comes from the expression instead of a separate
            // argument.
            TableInfo table = BoolExpression.GetTableInfo(expression);
            return DeleteFrom(table).Where((QueryCondition)(BoolElement)expression);
        }

        /// <summary>
        /// Forms the query section of the SQL Select command.
        /// </summary>
        /// <param name="expression">The VectorExpr to select.</param>
        /// <returns>A Select</returns>
        public static Select Select(IVectorExpr expression)
        {
            // Every builder chain starts from its own new empty node tagged with the statement
            // operator, so separate queries never share a root.
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Select;

            return new Select { PrevNode = node }.Columns(expression);
        }

        /// <summary>
        /// Forms the query section of the SQL Select command.
        /// </summary>
        /// <param name="expression">The first VectorExpr to select.</param>
        /// <param name="expressions">The other VectorExprs to select.</param>
        /// <returns>A Select</returns>
        public static Select Select(IVectorExpr expression, params IVectorExpr[] expressions)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Select;

            // The first expression is a separate parameter, so at least one column is always
            // passed.
            return new Select { PrevNode = node }.Columns(expression, expressions);
        }

        /// <summary>
        /// Forms the query section of the SQL Select command.
        /// </summary>
        /// <param name="expression">The ScalarExpr to select.</param>
        /// <returns>A Select</returns>
        public static Select Select(IScalarExpr expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Select;

            return new Select { PrevNode = node }.Columns(expression);
        }

        /// <summary>
        /// Forms the query section of the SQL Select command.
        /// </summary>
        /// <param name="expression">The first ScalarExpr to select.</param>
        /// <param name="expressions">The other ScalarExprs to select.</param>
        /// <returns>A Select</returns>
        public static Select Select(IScalarExpr expression, params IScalarExpr[] expressions)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Select;

            return new Select { PrevNode = node }.Columns(expression, expressions);
        }

        /// <summary>
        /// Forms the query section of the SQL Select command.
        /// </summary>
        /// <param name="expression">The ScalarExpr to select.</param>
        /// <returns>A Select</returns>
        public static Select Select(string expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Select;

            return new Select { PrevNode = node }.Columns(expression);
        }

        /// <summary>
        /// Forms the query section of the SQL Select command.
        /// </summary>
        /// <param name="expression">The first ScalarExpr to select.</param>
        /// <param name="expressions">The other ScalarExprs to select.</param>
        /// <returns>A Select</returns>
        public static Select Select(string expression, params string[] expressions)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Select;

            return new Select { PrevNode = node }.Columns(expression, expressions);
        }

        /// <summary>
        /// Forms the query section of the SQL Select command.
        /// </summary>
        /// <param name="list">The ScalarList to select.</param>
        /// <returns>A Select</returns>
        public static Select Select(ScalarList list)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Select;

            return new Select { PrevNode = node }.Columns(list);
        }

        /// <summary>
        /// Forms the query section of the SQL Select command.
        /// </summary>
        /// <param name="list">The first ScalarList to select.</param>
        /// <param name="lists">The other ScalarLists to select.</param>
        /// <returns>A Select</returns>
        public static Select Select(ScalarList list, params ScalarList[] lists)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Select;

            return new Select { PrevNode = node }.Columns(list, lists);
        }

        /// <summary>
        /// Forms the table section of the SQL Delete command.
        /// </summary>
        /// <param name="table">The target table to delete.</param>
        /// <returns>A DeleteFrom.</returns>
        public static DeleteFrom DeleteFrom(TableInfo table)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.DeleteFrom;

            // The node carries the DeleteFrom operator, and the table is set on the returned
            // builder.
            return new DeleteFrom { PrevNode = node }.SetTable(table);
        }

        /// <summary>
        /// Forms the table section of the SQL Delete command.
        /// </summary>
        /// <param name="table">The target table name to delete.</param>
        /// <returns>A DeleteFrom.</returns>
        public static DeleteFrom DeleteFrom(string table)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.DeleteFrom;

            return new DeleteFrom { PrevNode = node }.SetTable(table);
        }

        /// <summary>
        /// Forms the table section of the SQL Update command.
        /// </summary>
        /// <param name="table">The target table to update.</param>
        /// <returns>An Update.</returns>
        public static Update Update(TableInfo table)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Update;

            // Update names its target table through From.
            return new Update { PrevNode = node }.From(table);
        }

        /// <summary>
        /// Forms the table section of the SQL Update command.
        /// </summary>
        /// <param name="table">The target table name to update.</param>
        /// <returns>An Update.</returns>
        public static Update Update(string table)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Update;

            return new Update { PrevNode = node }.From(table);
        }

        /// <summary>
        /// Forms the table section of the SQL Insert command.
        /// </summary>
        /// <param name="table">The database table to insert.</param>
        /// <returns>A InsertInto</returns>
        public static InsertInto InsertInto(TableInfo table)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.InsertInto;

            return new InsertInto { PrevNode = node }.IntoTable(table);
        }

        /// <summary>
        /// Forms the table section of the SQL Insert command.
        /// </summary>
        /// <param name="table">The database table name to insert.</param>
        /// <returns>A InsertInto</returns>
        public static InsertInto InsertInto(string table)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.InsertInto;

            return new InsertInto { PrevNode = node }.IntoTable(table);
        }

        /// <summary>
        /// Forms a simple CASE expression.
        /// </summary>
        /// <param name="expression">The expression to evaluate.</param>
        /// <returns>A SimpleCase class.</returns>
        public static SimpleCase Case(IScalarExpr expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Case;

            // Both simple CASE overloads tag the node with Operators.Case and pass the case value
            // straight on.
            return new SimpleCase { PrevNode = node }.CaseValue(expression);
        }

        /// <summary>
        /// Forms a simple CASE expression.
        /// </summary>
        /// <param name="value">The value to evaluate.</param>
        /// <returns>A SimpleCase class.</returns>
        public static SimpleCase Case(object value)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Case;

            return new SimpleCase { PrevNode = node }.CaseValue(value);
        }

        /// <summary>
        /// Forms a searched CASE expression.
        /// </summary>
        /// <returns>A QueryCase class.</returns>
        public static QueryCase Case()
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Case;

            // The searched form has no case value, so the chain begins directly with NextCase.
            return new QueryCase { PrevNode = node }.NextCase();
        }

        /// <summary>
        /// Forms the condition section of the SQL command.
        /// </summary>
        /// <param name="expression">Specifies the expression to test.</param>
        /// <returns>A ScalarTester.</returns>
        public static ScalarTester Criteria(IScalarExpr expression)
        {
            OqlElement node = EmptyElement.Create();
            // Conditions are rooted at a Split node instead of a statement operator, so they can
            // be built without a surrounding statement.
            node.Operator = Operators.Split;

            return new QueryCondition { PrevNode = node }.Criteria(expression);
        }

        /// <summary>
        /// Forms the condition section of the SQL command.
        /// </summary>
        /// <returns>A ExistsTester.</returns>
        public static ExistsTester Criteria()
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Split;

            // The parameterless form returns an ExistsTester instead of a ScalarTester.
            return new QueryCondition { PrevNode = node }.Criteria();
        }

        /// <summary>
        /// Forms the condition section of the SQL command.
        /// </summary>
        /// <param name="expression">The starting point of a condition.</param>
        /// <returns>A querycondition</returns>
        public static QueryCondition Criteria(QueryCondition expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Split;

            return new QueryCondition { PrevNode = node }.Criteria(expression);
        }

        /// <summary>
        /// Forms the condition section of the SQL command.
        /// </summary>
        /// <param name="expression">The condition expression.</param>
        /// <returns>A querycondition</returns>
        public static QueryCondition Criteria(string expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Split;

            return new QueryCondition { PrevNode = node }.Criteria(expression);
        }

        /// <summary>
        /// Forms the order by section of the subquery.
        /// </summary>
        /// <param name="list">The order expression.</param>
        /// <returns>A subquery OrderBy class.</returns>
        public static OrderBy OrderBy(ScalarList list)
        {
            OqlElement node = EmptyElement.Create();
            // ScalarList overloads return a plain OrderBy.
            node.Operator = Operators.OrderBy;

            return new OrderBy { PrevNode = node }.Order(list);
        }

        /// <summary>
        /// Forms the order by section of the subquery.
        /// </summary>
        /// <param name="list">The first order expression.</param>
        /// <param name="lists">The other order expressions.</param>
        /// <returns>A subquery OrderBy class.</returns>
        public static OrderBy OrderBy(ScalarList list, params ScalarList[] lists)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.OrderBy;

            return new OrderBy { PrevNode = node }.Order(list, lists);
        }

        /// <summary>
        /// Forms the order by section of the subquery.
        /// </summary>
        /// <param name="expression">The order expression.</param>
        /// <returns>A subquery OrderBy class.</returns>
        public static OrderByDesc OrderBy(IScalarExpr expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.OrderBy;

            // Single-expression overloads return OrderByDesc, while the multi-expression overloads
            // return a plain OrderBy.
            return new OrderBy { PrevNode = node }.Order(expression);
        }

        /// <summary>
        /// Forms the order by section of the subquery.
        /// </summary>
        /// <param name="expression">The first order expression.</param>
        /// <param name="expressions">The other order expressions.</param>
        /// <returns>A subquery OrderBy class.</returns>
        public static OrderBy OrderBy(IScalarExpr expression, params IScalarExpr[] expressions)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.OrderBy;

            return new OrderBy { PrevNode = node }.Order(expression, expressions);
        }

        /// <summary>
        /// Forms the order by section of the subquery.
        /// </summary>
        /// <param name="expression">The order expression.</param>
        /// <returns>A subquery OrderBy class.</returns>
        public static OrderByDesc OrderBy(string expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.OrderBy;

            return new OrderBy { PrevNode = node }.Order(expression);
        }

        /// <summary>
        /// Forms the order by section of the subquery.
        /// </summary>
        /// <param name="expression">The first order expression.</param>
        /// <param name="expressions">The other order expressions.</param>
        /// <returns>A subquery OrderBy class.</returns>
        public static OrderBy OrderBy(string expression, params string[] expressions)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.OrderBy;

            return new OrderBy { PrevNode = node }.Order(expression, expressions);
        }
    }
}
