/*
 * Lets query conditions be combined with C# operators: !, & and | (and their short-circuit forms)
 * wrap their operands as children of a new BoolExpression tagged Not, And or Or, so an operator
 * chain builds a tree instead of computing a value. TableInfo == condition uses GetTableInfo to
 * find which table the condition is about, then turns the relation between the two tables into an
 * IN subquery.
 */
using System;

namespace Galdezo.NObject
{
    public class BoolExpression : BoolElement
    {
        /// <summary>
        /// Both true and false return false, so for a &amp;&amp; b and a || b C# never
        /// short-circuits: it always goes on to call &amp; or |, and the result is the combined
        /// expression.
        /// </summary>
        public static bool operator true(BoolExpression boolExpression1)
        {
            return false;
        }

        public static bool operator false(BoolExpression boolExpression1)
        {
            return false;
        }

        public static BoolExpression operator !(BoolExpression boolExpression1)
        {
            BoolExpression boolExpression = new BoolExpression();
            OqlElement child1 = BoolElement.New(boolExpression1);
            child1.Operator = Operators.Not;
            boolExpression.Children.Add(child1);

            return boolExpression;
        }

        /// <summary>
        /// Null or childless operands are dropped, so a &amp; b with b empty yields a node holding
        /// only a, and two empty operands yield an empty node that a later &amp; or | skips in
        /// turn; casting to object keeps the null test a plain reference comparison.
        /// </summary>
        public static BoolExpression operator &(BoolExpression boolExpression1, BoolExpression boolExpression2)
        {
            BoolExpression boolExpression = new BoolExpression();
            if ((object)boolExpression1 != null && boolExpression1.Children.Count > 0)
            {
                OqlElement child1 = BoolElement.New(boolExpression1);
                child1.Operator = Operators.And;
                boolExpression.Children.Add(child1);
            }

            if ((object)boolExpression2 != null && boolExpression2.Children.Count > 0)
            {
                OqlElement child2 = BoolElement.New(boolExpression2);
                child2.Operator = Operators.And;
                boolExpression.Children.Add(child2);
            }
            return boolExpression;
        }

        /// <summary>
        /// Same shape as &amp;, with each kept child marked Or instead of And.
        /// </summary>
        public static BoolExpression operator |(BoolExpression boolExpression1, BoolExpression boolExpression2)
        {
            BoolExpression boolExpression = new BoolExpression();
            if ((object)boolExpression1 != null && boolExpression1.Children.Count > 0)
            {
                OqlElement child1 = BoolElement.New(boolExpression1);
                child1.Operator = Operators.Or;
                boolExpression.Children.Add(child1);
            }

            if ((object)boolExpression2 != null && boolExpression2.Children.Count > 0)
            {
                OqlElement child2 = BoolElement.New(boolExpression2);
                child2.Operator = Operators.Or;
                boolExpression.Children.Add(child2);
            }
            return boolExpression;
        }

        #region internal impementation
        /// <summary>
        /// Returns the owning table of a FieldInfoElement found among the condition's descendants;
        /// a condition containing no FieldInfoElement throws.
        /// </summary>
        internal static TableInfo GetTableInfo(BoolExpression expression)
        {
            FieldInfoElement fieldElement = expression.FindDescendant(typeof(FieldInfoElement)) as FieldInfoElement;
            if (fieldElement == null)
            {
                throw new Exception(string.Format("No TableInfo in BoolExpression"));
            }

            return fieldElement.FieldInfo.GetOwner();
        }
        #endregion

        /// <summary>
        /// Turns table == condition into key IN (SELECT matching key FROM tableInfo2 WHERE
        /// condition), where the relation between the two tables supplies the key columns. When
        /// tableInfo1 is the relation's parent, its parent-side key is tested against child-side
        /// keys from the subquery; otherwise the child-side key is tested against parent-side keys.
        /// </summary>
        public static BoolExpression operator ==(TableInfo tableInfo1, BoolExpression boolExpression2)
        {
            TableInfo tableInfo2 = BoolExpression.GetTableInfo(boolExpression2);
            RelationInfo relation = tableInfo2.FindRelation(tableInfo1);
            if (relation == null)
            {
                throw new Exception(string.Format("No relation between {0} and {1}", tableInfo1.GetAlias(), tableInfo2.GetAlias()));
            }

            bool isJoinAsParentField = Object.ReferenceEquals(relation.getParentTable(), tableInfo1);
            FieldInfo paField = relation.GetFieldInfoPairs().GetFieldInfoPairAt(0).GetParentField() as FieldInfo;
            FieldInfo chField = relation.GetFieldInfoPairs().GetFieldInfoPairAt(0).GetChildField() as FieldInfo;
            // Composite keys: every pair is joined into one ValueExpression per side with the
            // "{|}" token, e.g. three pairs give p0{|}p1{|}p2; the loop starts at 2 because pairs
            // 0 and 1 already seed both lists.
            if (relation.GetFieldInfoPairs().Count > 1)
            {
                ValueExpression paFields = (relation.GetFieldInfoPairs().GetFieldInfoPairAt(0).GetParentField() as FieldInfo) + "{|}" + (relation.GetFieldInfoPairs().GetFieldInfoPairAt(1).GetParentField() as FieldInfo);
                ValueExpression chFields = (relation.GetFieldInfoPairs().GetFieldInfoPairAt(0).GetChildField() as FieldInfo) + "{|}" + (relation.GetFieldInfoPairs().GetFieldInfoPairAt(1).GetChildField() as FieldInfo);
                for (int i = 2; i < relation.GetFieldInfoPairs().Count; i++)
                {
                    paFields += "{|}" + (relation.GetFieldInfoPairs().GetFieldInfoPairAt(i).GetParentField() as FieldInfo);
                    chFields += "{|}" + (relation.GetFieldInfoPairs().GetFieldInfoPairAt(i).GetChildField() as FieldInfo);
                }

                if (isJoinAsParentField)
                {
                    return paFields.In(OQL.Select(chFields).From(tableInfo2).Where(boolExpression2));
                }
                else
                {
                    return chFields.In(OQL.Select(paFields).From(tableInfo2).Where(boolExpression2));
                }
            }
            else
            {
                if (isJoinAsParentField)
                {
                    return paField.In(OQL.Select(chField).From(tableInfo2).Where(boolExpression2));
                }
                else
                {
                    return chField.In(OQL.Select(paField).From(tableInfo2).Where(boolExpression2));
                }
            }
        }

        /// <summary>
        /// C# requires != alongside ==; this is the Not of the IN expression that == builds.
        /// </summary>
        public static BoolExpression operator !=(TableInfo tableInfo1, BoolExpression boolExpression2)
        {
            return !(tableInfo1 == boolExpression2);
        }
    }
}
