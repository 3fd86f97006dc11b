namespace Galdezo.NObject
{
    /// <summary>
    /// Represents the query section of the SQL Insert command.
    /// </summary>
    public class InsertQuery : OqlQuery
    {
        /// <summary>
        /// Forms the table section of the SQL Insert command.
        /// </summary>
        /// <param name="table">The database table to insert.</param>
        /// <returns>A InsertInto</returns>
        internal InsertInto IntoTable(TableInfo table)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.InsertInto;

            CurrNode = node;
            ApplyOperator();
            return new InsertInto { PrevNode = CurrNode }.IntoTable(table);
        }

        /// <summary>
        /// Forms the table section of the SQL Insert command.
        /// </summary>
        /// <param name="table">The database table name to insert.</param>
        /// <returns>A InsertInto</returns>
        internal InsertInto IntoTable(string table)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.InsertInto;

            CurrNode = node;
            ApplyOperator();
            return new InsertInto { PrevNode = CurrNode }.IntoTable(table);
        }
    }
}
