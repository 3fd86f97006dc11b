/*
 * Starts a delete statement by recording an empty node tagged with the delete-from operator, then
 * returns a new DeleteFrom builder chained to that node, which takes the table.
 */
namespace Galdezo.NObject
{
	public class DeleteQuery: OqlQuery
	{
		internal DeleteFrom DeleteFrom(TableInfo table)
		{
            OqlElement node = EmptyElement.Create();
			node.Operator = Operators.DeleteFrom;
			CurrNode = node;
			ApplyOperator();
			
			DeleteFrom elem = new DeleteFrom();
			elem.PrevNode = CurrNode;
			return elem.SetTable(table);
		}

		/// <summary>
		/// Same steps as the overload above, except the table is given by name.
		/// </summary>
		internal DeleteFrom DeleteFrom(string table)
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
