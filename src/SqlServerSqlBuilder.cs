/*
 * Adapts SqlBuilder to SQL Server. Identifiers are wrapped in square brackets, auto-increment is
 * reported as supported, and inserts into tables with an auto-increment field get a trailing
 * SELECT SCOPE_IDENTITY() aliased to that field's quoted name.
 */
namespace Galdezo.NObject
{
	/// <summary>
	/// SqlServer的Sql生成器
	/// </summary>
	public class SqlServerSqlBuilder : SqlBuilder
	{
		protected internal SqlServerSqlBuilder(QueryParams queryParams) : base(queryParams)
		{
		}

		protected internal override string QuoteIdentifier(string value)
		{
			return "[" + value + "]";
		}

		protected override bool getIsAutoIncrementFieldSupported()
		{
			return true;
		}

		protected internal override string GetAutoIncrementValueString(IDataObject dataObject)
		{
			if(dataObject.GetDataObject().INFO.GetAutoIncrementField() != null)
			{
				return ";" + CRLF() + "SELECT SCOPE_IDENTITY() AS " + QuoteIdentifier(dataObject.GetDataObject().INFO.GetAutoIncrementField().GetName()) + ";";
			}
			// Tables without an auto-increment field get nothing appended.
			return string.Empty;
		}
	}
}
