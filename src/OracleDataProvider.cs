namespace Galdezo.NObject
{
    public class OracleDataProvider : DataProvider
    {
        #region Methods

        protected internal override SqlBuilder NewSqlBuilder()
        {
            return new OracleSqlBuilder( getConnection().GetNewQueryParams() );
        }

        #endregion Methods
    }
}
