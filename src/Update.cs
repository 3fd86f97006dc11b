/*
 * Builds an UPDATE statement as a fluent chain in which each step's return type decides what may
 * follow: Table, then From, then Set, then any number of Assign or Add calls, then an optional
 * Where. Every step repeats one pattern: create an element, tag it with an Operators value, make
 * it CurrNode, call ApplyOperator, and return a new builder whose PrevNode links back to the node
 * just applied, so the statement grows as a linked sequence of nodes.
 */
namespace Galdezo.NObject
{
    public class Update : OqlMeta
    {
        #region internal methods
        internal Update From(TableInfo table)
        {
            OqlElement node = VectorElement.Create(table);
            node.Operator = Operators.Split;
            this.CurrNode = node;
            ApplyOperator();
            Update retVal = new Update();
            // PrevNode is read from CurrNode only after ApplyOperator has run, so the new builder
            // links to whatever node ApplyOperator left current.
            retVal.PrevNode = base.CurrNode;
            return retVal;
        }

        internal Update From(string table)
        {
            OqlElement node = VectorElement.Create(table);
            node.Operator = Operators.Split;
            this.CurrNode = node;
            ApplyOperator();
            Update retVal = new Update();
            retVal.PrevNode = base.CurrNode;
            return retVal;
        }
        #endregion

        /// <summary>
        /// Emits an empty Set marker before the first assignment, so Set(field, value) always
        /// contributes at least one field/value pair through Assign.
        /// </summary>
        public UpdateSet Set(FieldInfoBase field, object value)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Set;
            this.CurrNode = node;
            ApplyOperator();
            UpdateSet retVal = new UpdateSet();
            retVal.PrevNode = base.CurrNode;
            return retVal.Assign(field, value);
        }

        public UpdateSet Set(string field, object value)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Set;
            this.CurrNode = node;
            ApplyOperator();
            UpdateSet retVal = new UpdateSet();
            retVal.PrevNode = base.CurrNode;
            return retVal.Assign(field, value);
        }
    }

    /// <summary>
    /// Start of the chain: Table emits the Update marker node and passes straight on to From, so
    /// the target table follows it as a Split-tagged node.
    /// </summary>
    public class UpdateQuery : OqlQuery
    {
        #region internal impementation
        internal Update Table(TableInfo table)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Update;
            this.CurrNode = node;
            ApplyOperator();
            Update retVal = new Update();
            retVal.PrevNode = base.CurrNode;
            return retVal.From(table);
        }

        internal Update Table(string table)
        {
            OqlElement node = EmptyElement.Create();
            node.Operator = Operators.Update;
            this.CurrNode = node;
            ApplyOperator();
            Update retVal = new Update();
            retVal.PrevNode = base.CurrNode;
            return retVal.From(table);
        }
        #endregion
    }

    public class UpdateSet : UpdateQuery
    {
        /// <summary>
        /// Assign and Add build the same Comma-tagged field/value node and both return a new
        /// UpdateSet so more pairs can follow. Example: Set(a, 1).Add(b, 2) yields Set, a=1, b=2 as
        /// successive nodes.
        /// </summary>
        public UpdateSet Assign(FieldInfoBase field, object value)
        {
            OqlElement node = FieldValueElement.Create(field, value);
            node.Operator = Operators.Comma;
            this.CurrNode = node;
            ApplyOperator();
            UpdateSet retVal = new UpdateSet();
            retVal.PrevNode = base.CurrNode;
            return retVal;
        }

        public UpdateSet Add(FieldInfoBase field, object value)
        {
            OqlElement node = FieldValueElement.Create(field, value);
            node.Operator = Operators.Comma;
            this.CurrNode = node;
            ApplyOperator();
            UpdateSet retVal = new UpdateSet();
            retVal.PrevNode = base.CurrNode;
            return retVal;
        }

        public UpdateSet Assign(string field, object value)
        {
            OqlElement node = FieldValueElement.Create(field, value);
            node.Operator = Operators.Comma;
            this.CurrNode = node;
            ApplyOperator();
            UpdateSet retVal = new UpdateSet();
            retVal.PrevNode = base.CurrNode;
            return retVal;
        }

        public UpdateSet Add(string field, object value)
        {
            OqlElement node = FieldValueElement.Create(field, value);
            node.Operator = Operators.Comma;
            this.CurrNode = node;
            ApplyOperator();
            UpdateSet retVal = new UpdateSet();
            retVal.PrevNode = base.CurrNode;
            return retVal;
        }

        /// <summary>
        /// Ends the assignment list: the returned UpdateQuery offers no public way to add more
        /// pairs, so the condition is the last clause.
        /// </summary>
        public UpdateQuery Where(QueryCondition expression)
        {
            OqlElement node = ConditionElement.Create(expression);
            node.Operator = Operators.Where;
            this.CurrNode = node;
            ApplyOperator();
            UpdateQuery retVal = new UpdateQuery();
            retVal.PrevNode = base.CurrNode;
            return retVal;
        }

        public UpdateQuery Where(string expression)
        {
            OqlElement node = ConditionElement.Create(expression);
            node.Operator = Operators.Where;
            this.CurrNode = node;
            ApplyOperator();
            UpdateQuery retVal = new UpdateQuery();
            retVal.PrevNode = base.CurrNode;
            return retVal;
        }
    }
}
