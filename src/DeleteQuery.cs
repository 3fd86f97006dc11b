namespace Galdezo.NObject
{
	public class DeleteQuery: OqlQuery
	{
		internal DeleteFrom DeleteFrom3(TableInfo table)
		{
            OqlElement node = EmptyElement.Create();
			node.Operator = Operators.DeleteFrom;
			CurrNode = node;
			ApplyOperator();
			
			DeleteFrom elem = new DeleteFrom();
			elem.PrevNode = CurrNode;
			return elem.SetTable(table);
		}

		internal DeleteFrom DeleteFrom2(string table)
		{
            OqlElement node = EmptyElement.Create();
			node.Operator = Operators.DeleteFrom;
			CurrNode = node;
			ApplyOperator();
			
			DeleteFrom elem = new DeleteFrom();
			elem.PrevNode = CurrNode;
			return elem.SetTable(table);
		}
	}
}
