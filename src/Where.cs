/*
 * Continues a SELECT chain after its condition, offering GROUP BY and ORDER BY as next clauses.
 * Filter adds the condition itself as a ConditionElement, while each GroupBy or OrderBy overload
 * first applies an empty marker node tagged with its clause operator and then hands the keys to
 * the next builder (GroupKeys or Order), so the clause marker always precedes its keys. Overloads
 * differ only in how keys are given: a single expression or string, a first key plus params, or
 * ScalarList groups.
 */
namespace Galdezo.NObject
{
    public class Where : SelectQuery
    {
        #region internal methods
        /// <summary>
        /// The condition node carries Operators.Split, as the table node does in Update.From, and a
        /// new Where builder linked to it is returned.
        /// </summary>
        internal Where Filter(QueryCondition expression)
        {
            OqlElement node = ConditionElement.Create(expression);
            node.Operator = Operators.Split;
            this.CurrNode = node;
            ApplyOperator();
            Where retVal = new Where();
            retVal.PrevNode = base.CurrNode;
            return retVal;
        }

        internal Where Filter(string expression)
        {
            OqlElement node = ConditionElement.Create(expression);
            node.Operator = Operators.Split;
            this.CurrNode = node;
            ApplyOperator();
            Where retVal = new Where();
            retVal.PrevNode = base.CurrNode;
            return retVal;
        }
        #endregion

        /// <summary>
        /// Emits the GroupBy marker on this builder, then lets the new GroupBy builder add the key,
        /// so the caller gets back a builder already holding one key.
        /// </summary>
        public GroupBy GroupBy(IScalarExpr expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.GroupBy;
            this.CurrNode = node;
            ApplyOperator();
            GroupBy retVal = new GroupBy();
            retVal.PrevNode = base.CurrNode;
            return retVal.GroupKeys(expression);
        }

        /// <summary>
        /// The separate first parameter guarantees at least one key even when the params array is
        /// empty; both are passed on to GroupKeys in that order.
        /// </summary>
        public GroupBy GroupBy(IScalarExpr expression, params IScalarExpr[] expressions)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.GroupBy;
            this.CurrNode = node;
            ApplyOperator();
            GroupBy retVal = new GroupBy();
            retVal.PrevNode = base.CurrNode;
            return retVal.GroupKeys(expression, expressions);
        }

        public GroupBy GroupBy(string expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.GroupBy;
            this.CurrNode = node;
            ApplyOperator();
            GroupBy retVal = new GroupBy();
            retVal.PrevNode = base.CurrNode;
            return retVal.GroupKeys(expression);
        }

        public GroupBy GroupBy(string expression, params string[] expressions)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.GroupBy;
            this.CurrNode = node;
            ApplyOperator();
            GroupBy retVal = new GroupBy();
            retVal.PrevNode = base.CurrNode;
            return retVal.GroupKeys(expression, expressions);
        }

        /// <summary>
        /// ScalarList overloads pass whole lists, so keys gathered elsewhere, raw strings included,
        /// can be grouped in one call.
        /// </summary>
        public GroupBy GroupBy(ScalarList list)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.GroupBy;
            this.CurrNode = node;
            ApplyOperator();
            GroupBy retVal = new GroupBy();
            retVal.PrevNode = base.CurrNode;
            return retVal.GroupKeys(list);
        }

        public GroupBy GroupBy(ScalarList list, params ScalarList[] lists)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.GroupBy;
            this.CurrNode = node;
            ApplyOperator();
            GroupBy retVal = new GroupBy();
            retVal.PrevNode = base.CurrNode;
            return retVal.GroupKeys(list, lists);
        }

        /// <summary>
        /// Ordering keys come from a ScalarList; the params form passes the first list and the rest
        /// to Order together.
        /// </summary>
        public OrderBy OrderBy(ScalarList list)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.OrderBy;
            this.CurrNode = node;
            ApplyOperator();
            OrderBy retVal = new OrderBy();
            retVal.PrevNode = base.CurrNode;
            return retVal.Order(list);
        }

        public OrderBy OrderBy(ScalarList list, params ScalarList[] lists)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.OrderBy;
            this.CurrNode = node;
            ApplyOperator();
            OrderBy retVal = new OrderBy();
            retVal.PrevNode = base.CurrNode;
            return retVal.Order(list, lists);
        }

        /// <summary>
        /// A single key returns OrderByDesc, the type Order gives for one expression, while the
        /// multi-key and ScalarList forms return OrderBy.
        /// </summary>
        public OrderByDesc OrderBy(IScalarExpr expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.OrderBy;
            this.CurrNode = node;
            ApplyOperator();
            OrderBy retVal = new OrderBy();
            retVal.PrevNode = base.CurrNode;
            return retVal.Order(expression);
        }

        public OrderBy OrderBy(IScalarExpr expression, params IScalarExpr[] expressions)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.OrderBy;
            this.CurrNode = node;
            ApplyOperator();
            OrderBy retVal = new OrderBy();
            retVal.PrevNode = base.CurrNode;
            return retVal.Order(expression, expressions);
        }

        /// <summary>
        /// Same as the IScalarExpr single-key form, with the key given as raw text.
        /// </summary>
        public OrderByDesc OrderBy(string expression)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.OrderBy;
            this.CurrNode = node;
            ApplyOperator();
            OrderBy retVal = new OrderBy();
            retVal.PrevNode = base.CurrNode;
            return retVal.Order(expression);
        }

        public OrderBy OrderBy(string expression, params string[] expressions)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.OrderBy;
            this.CurrNode = node;
            ApplyOperator();
            OrderBy retVal = new OrderBy();
            retVal.PrevNode = base.CurrNode;
            return retVal.Order(expression, expressions);
        }
    }
}
