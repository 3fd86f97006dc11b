/*
 * Attaches an alias to a from clause as a scalar node under the as operator, then returns a fresh
 * From.
 */
namespace Galdezo.NObject
{
	public class FromAs: From
	{
		internal From FromAlias(string alias)
		{
            OqlElement node = global::Galdezo.NObject.ScalarElement.Create(alias);
			node.Operator = Operators.As;
			CurrNode = node;
			ApplyOperator();
			
			From elem = new From();
			elem.PrevNode = CurrNode;
			return elem;
		}
	}
}
