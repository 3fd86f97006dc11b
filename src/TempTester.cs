/*
 * Adds the text operand of In(string) or NotIn(string) as a TesterElement with the Newline
 * operator after the operator element, then returns the chain to QueryCondition.
 */
namespace Galdezo.NObject
{
	public class TempTester
		: OqlMeta
	{
		#region Temps
		#region Temps(Not function)
		internal QueryCondition
		InText(
			string		expression
		)
		{
			OqlElement		node = TesterElement.Create(expression);

			node.Operator = Operators.Newline;

			this.CurrNode = node;

			ApplyOperator();

			QueryCondition		condition = new QueryCondition();
			condition.PrevNode = base.CurrNode;

			return condition;
		}
		#endregion
		#endregion
	
	}
}
