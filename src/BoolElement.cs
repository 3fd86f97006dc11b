/*
 * A boolean query element that converts implicitly into a QueryCondition by nesting itself under
 * an empty criteria node.
 */
namespace Galdezo.NObject
{
    public class BoolElement : OqlElement
    {
        public BoolElement()
            : base("BoolElement")
        {
        }

        public static OqlElement New(OqlElement element)
        {
            // Returns a clone of whatever element is passed, so the result need not be a
            // BoolElement.
            return element.Clone();
        }

        public static implicit operator QueryCondition(BoolElement element)
        {
            QueryCondition condition = new QueryCondition();
            EmptyElement node = new EmptyElement();
            node.Operator = Operators.Criteria;
            // Sets the Operator on the passed element itself, not on a copy.
            element.Operator = Operators.Criteria;
            node.Children.Add(element);
            condition.PrevNode = node;
            return condition;
        }
    }
}
