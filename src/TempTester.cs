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

			QueryCondition		another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}
		#endregion
		#endregion
	
	}
}
