namespace Galdezo.NObject
{
    /// <summary>
    /// Represents the value list of the SQL Insert command.
    /// </summary>
    public class InsertValue : InsertQuery
    {
        /// <summary>
        /// Appends a value to the value list.
        /// </summary>
        /// <param name="value">The value to append.</param>
        /// <returns>A InsertValue</returns>
        public InsertValue AppendValue(object value)
        {
            OqlElement node = ScalarElement.Create(value);
            node.Operator = Operators.Comma;

            CurrNode = node;
            ApplyOperator();
            return new InsertValue { PrevNode = CurrNode };
        }

        /// <summary>
        /// Appends a variable number of values to the value list.
        /// </summary>
        /// <param name="value">The first valule to append.</param>
        /// <param name="values">The other values to append.</param>
        /// <returns>A InsertValue</returns>
        public InsertValue AppendValues(object value, params object[] values)
        {
            OqlElement node = ScalarElement.Create(value);
            node.Operator = Operators.Comma;

            CurrNode = node;
            ApplyOperator();
            var resultobj = new InsertValue { PrevNode = CurrNode };

            foreach (var value2 in values)
                resultobj = resultobj.AppendValue(value2);

            return resultobj;
        }

        /// <summary>
        /// Appends a value to the value list.
        /// </summary>
        /// <param name="value">The value to append.</param>
        /// <returns>A InsertValue</returns>
        public InsertValue Add(object value)
        {
            OqlElement node = ScalarElement.Create(value);
            node.Operator = Operators.Comma;

            CurrNode = node;
            ApplyOperator();
            return new InsertValue { PrevNode = CurrNode };
        }

        /// <summary>
        /// Appends a variable number of values to the value list.
        /// </summary>
        /// <param name="value">The first valule to append.</param>
        /// <param name="values">The other values to append.</param>
        /// <returns>A InsertValue</returns>
        public InsertValue Add(object value, params object[] values)
        {
            OqlElement node = ScalarElement.Create(value);
            node.Operator = Operators.Comma;

            CurrNode = node;
            ApplyOperator();
            var resultobj = new InsertValue { PrevNode = CurrNode };

            foreach (var value2 in values)
                resultobj = resultobj.AppendValue(value2);

            return resultobj;
        }
    }
}
