/*
 * Gives the base data provider an Oracle SQL builder, constructed around query parameters obtained
 * from the current connection.
 */
namespace Galdezo.NObject
{
    public class OracleDataProvider : DataProvider
    {
        /// <param name="connectionProvider"></param>
        public OracleDataProvider(ConnectionProviderBase connectionProvider):base(connectionProvider)
        {}


        #region Methods

        protected internal override SqlBuilder NewSqlBuilder()
        {
            // Each call asks getConnection() for a new parameter set and passes it straight into
            // the builder it returns.
            return new OracleSqlBuilder( getConnection().GetNewQueryParams() );
        }

        #endregion Methods
    }
}
