namespace Galdezo.NObject
{
    /// <summary>
    /// Represents the table attribute of the SQL Insert command.
    /// </summary>
    public class InsertInto : OqlMeta
    {
        /// <summary>
        /// Forms the SQL Insert command that forms the query section after a SQL Insert command in one step.
        /// </summary>
        /// <param name="expression">The expression for selecting data from the database.</param>
        /// <returns>A InsertQuery</returns>
        public InsertQuery SelectWhere(BoolExpression expression)
        {
            // The subquery is built first and then passed to Select, so this follows exactly the
            // same path as calling Select with a prebuilt SelectQuery.
            return Select(OQL.SelectWhere(expression));
        }

        /// <summary>
        /// Forms the table section of the SQL Insert command.
        /// </summary>
        /// <param name="table">The database table to insert.</param>
        /// <returns>A InsertInto</returns>
        internal InsertInto IntoTable(TableInfo table)
        {
            // The table node carries the Split operator, which separates it from whatever is
            // chained after it.
            OqlElement node = VectorElement.Create(table);
            node.Operator = Operators.Split;

            // CurrNode must hold the table node before ApplyOperator runs.
            CurrNode = node;
            ApplyOperator();
            // An InsertInto is returned again so that Fields, Values or Select can follow the
            // table section.
            return new InsertInto { PrevNode = CurrNode };
        }

        /// <summary>
        /// Forms the table section of the SQL Insert command.
        /// </summary>
        /// <param name="table">The database table name to insert.</param>
        /// <returns>A InsertInto</returns>
        internal InsertInto IntoTable(string table)
        {
            // Same as the TableInfo overload, but with a bare table name. The two overloads must
            // keep the same operator.
            OqlElement node = VectorElement.Create(table);
            node.Operator = Operators.Split;

            CurrNode = node;
            ApplyOperator();
            return new InsertInto { PrevNode = CurrNode };
        }

        /// <summary>
        /// Forms the field list of the SQL Insert command.
        /// </summary>
        /// <param name="field">The database field to append.</param>
        /// <returns>A InsertField</returns>
        public InsertField Fields(FieldInfoBase field)
        {
            // The Fields marker is an empty node with only the operator. The first field is then
            // added as a separate Comma node by AppendField.
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Fields;

            CurrNode = node;
            ApplyOperator();
            // AppendField runs on the new InsertField, so the first field is chained after the
            // Fields marker, not after the table.
            return new InsertField { PrevNode = CurrNode }.AppendField(field);
        }

        /// <summary>
        /// Forms the field list of the SQL Insert command.
        /// </summary>
        /// <param name="field">The first database field to append.</param>
        /// <param name="fields">The other database fields to append.</param>
        /// <returns>A InsertField</returns>
        public InsertField Fields(FieldInfoBase field, params FieldInfoBase[] fields)
        {
            // The marker is emitted once. All fields, first and rest, follow it through
            // AppendFields in argument order.
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Fields;

            CurrNode = node;
            ApplyOperator();
            return new InsertField { PrevNode = CurrNode }.AppendFields(field, fields);
        }

        /// <summary>
        /// Forms the field list of the SQL Insert command.
        /// </summary>
        /// <param name="field">The field name to append.</param>
        /// <returns>A InsertField</returns>
        public InsertField Fields(string field)
        {
            // This is the string counterpart of Fields(FieldInfoBase). The field name goes through
            // the string AppendField.
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Fields;

            CurrNode = node;
            ApplyOperator();
            return new InsertField { PrevNode = CurrNode }.AppendField(field);
        }

        /// <summary>
        /// Forms the field list of the SQL Insert command.
        /// </summary>
        /// <param name="field">The first field name to append.</param>
        /// <param name="fields">The other field names to append.</param>
        /// <returns>A InsertField</returns>
        public InsertField Fields(string field, params string[] fields)
        {
            // The field names are appended in argument order after one Fields marker.
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Fields;

            CurrNode = node;
            ApplyOperator();
            return new InsertField { PrevNode = CurrNode }.AppendFields(field, fields);
        }

        /// <summary>
        /// Forms the query section of the insert statement.</summary>
        /// <param name="subQuery">The select subquery for bulk data input.</param>
        /// <returns>A InsertQuery</returns>
        public InsertQuery Select(SelectQuery subQuery)
        {
            // This must stay identical to InsertField.Select. Here the subquery follows the table
            // directly, with no field list.
            OqlElement node = VectorElement.Create(subQuery, Operators.NoneBracket);
            node.Operator = Operators.NoneBracket;

            CurrNode = node;
            ApplyOperator();
            return new InsertQuery { PrevNode = CurrNode };
        }

        /// <summary>
        /// Forms the query section of the SQL Select command.
        /// </summary>
        /// <param name="expression">The VectorExpr to select.</param>
        /// <returns>A Select</returns>
        internal Select SelectColumns(IVectorExpr expression)
        {
            // These SelectColumns overloads mirror those in InsertField. An empty node carrying
            // the Select operator precedes the columns.
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Select;

            CurrNode = node;
            ApplyOperator();
            return new Select { PrevNode = CurrNode }.Columns(expression);
        }

        /// <summary>
        /// Forms the query section of the SQL Select command.
        /// </summary>
        /// <param name="expression">The first VectorExpr to select.</param>
        /// <param name="expressions">The other VectorExprs to select.</param>
        /// <returns>A Select</returns>
        internal Select SelectColumns(IVectorExpr expression, params IVectorExpr[] expressions)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Select;

            CurrNode = node;
            ApplyOperator();
            return new Select { PrevNode = CurrNode }.Columns(expression, expressions);
        }

        /// <summary>
        /// Forms the query section of the SQL Select command.
        /// </summary>
        /// <param name="expression">The ScalarExpr to select.</param>
        /// <returns>A Select</returns>
        internal Select SelectColumns(IScalarExpr expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Select;

            CurrNode = node;
            ApplyOperator();
            return new Select { PrevNode = CurrNode }.Columns(expression);
        }

        /// <summary>
        /// Forms the query section of the SQL Select command.
        /// </summary>
        /// <param name="expression">The first ScalarExpr to select.</param>
        /// <param name="expressions">The other ScalarExprs to select.</param>
        /// <returns>A Select</returns>
        internal Select SelectColumns(IScalarExpr expression, params IScalarExpr[] expressions)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Select;

            CurrNode = node;
            ApplyOperator();
            return new Select { PrevNode = CurrNode }.Columns(expression, expressions);
        }

        /// <summary>
        /// Forms the query section of the SQL Select command.
        /// </summary>
        /// <param name="expression">The ScalarExpr to select.</param>
        /// <returns>A Select</returns>
        internal Select SelectColumns(string expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Select;

            CurrNode = node;
            ApplyOperator();
            return new Select { PrevNode = CurrNode }.Columns(expression);
        }

        /// <summary>
        /// Forms the query section of the SQL Select command.
        /// </summary>
        /// <param name="expression">The first ScalarExpr to select.</param>
        /// <param name="expressions">The other ScalarExprs to select.</param>
        /// <returns>A Select</returns>
        internal Select SelectColumns(string expression, params string[] expressions)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Select;

            CurrNode = node;
            ApplyOperator();
            return new Select { PrevNode = CurrNode }.Columns(expression, expressions);
        }

        /// <summary>
        /// Forms the query section of the SQL Select command.
        /// </summary>
        /// <param name="list">The ScalarList to select.</param>
        /// <returns>A Select</returns>
        internal Select SelectColumns(ScalarList list)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Select;

            CurrNode = node;
            ApplyOperator();
            return new Select { PrevNode = CurrNode }.Columns(list);
        }

        /// <summary>
        /// Forms the query section of the SQL Select command.
        /// </summary>
        /// <param name="list">The first ScalarList to select.</param>
        /// <param name="lists">The other ScalarLists to select.</param>
        /// <returns>A Select</returns>
        internal Select SelectColumns(ScalarList list, params ScalarList[] lists)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Select;

            CurrNode = node;
            ApplyOperator();
            return new Select { PrevNode = CurrNode }.Columns(list, lists);
        }

        /// <summary>
        /// Specifies the value for a field of the record to insert.
        /// </summary>
        /// <param name="value">The value to insert.</param>
        /// <returns>A InsertValue</returns>
        public InsertValue Values(object value)
        {
            // Values may follow the table directly with no Fields section. The values then go in
            // natural field order.
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Values;

            CurrNode = node;
            ApplyOperator();
            return new InsertValue { PrevNode = CurrNode }.AppendValue(value);
        }

        /// <summary>
        /// Specifies a list of values for a complete record to insert.
        /// </summary>
        /// <param name="value">The first value to insert to the first field.</param>
        /// <param name="values">The other values to insert to the fields in natural order.</param>
        /// <returns>A InsertValue</returns>
        public InsertValue Values(object value, params object[] values)
        {
            // The params form appends all values after a single Values marker, in argument order.
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Values;

            CurrNode = node;
            ApplyOperator();
            return new InsertValue { PrevNode = CurrNode }.AppendValues(value, values);
        }
    }
}
