/*
 * Gives the base data provider a SQL Server SQL builder, constructed around query parameters
 * obtained from the current connection.
 */
namespace Galdezo.NObject
{
    public class SqlServerDataProvider : DataProvider
    {
        /// <param name="connectionProvider"></param>
        public SqlServerDataProvider(ConnectionProviderBase connectionProvider):base(connectionProvider)
        {}


        #region Methods

        protected internal override SqlBuilder NewSqlBuilder()
        {
            // Each call asks getConnection() for a new parameter set and passes it straight into
            // the builder it returns.
            return new SqlServerSqlBuilder( getConnection().GetNewQueryParams() );
        }

        #endregion Methods
    }
}
