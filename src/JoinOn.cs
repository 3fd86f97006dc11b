namespace Galdezo.NObject
{
    /// <summary>
    /// Represents a database table join.
    /// </summary>
    public class JoinOn : JoinClass
    {
        /// <summary>
        /// Forms the join condition section of the subquery.
        /// </summary>
        /// <param name="expression">The join condition expression.</param>
        /// <returns>A JoinClass</returns>
        public JoinClass On(QueryCondition expression)
        {
            OqlElement node = ConditionElement.Create(expression);
            node.Operator = Operators.On;

            CurrNode = node;
            ApplyOperator();
            return new JoinClass { PrevNode = CurrNode };
        }

        /// <summary>
        /// Forms the join condition section of the subquery.
        /// </summary>
        /// <param name="expression">The join condition expression.</param>
        /// <returns>A JoinClass</returns>
        public JoinClass On(string expression)
        {
            OqlElement node = ConditionElement.Create(expression);
            node.Operator = Operators.On;

            CurrNode = node;
            ApplyOperator();
            return new JoinClass { PrevNode = CurrNode };
        }
    }
}
