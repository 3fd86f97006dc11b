namespace Galdezo.NObject
{
    public class OracleDataProvider : DataProvider
    {
        /// <param name="connectionProvider"></param>
        public OracleDataProvider(ConnectionProviderBase connectionProvider):base(connectionProvider)
        {}

        /// <param name="connectionProvider"></param>
        /// <param name="useLocalCache"></param>
        public OracleDataProvider(ConnectionProviderBase connectionProvider,bool useLocalCache):base(connectionProvider,useLocalCache)
        {}

        #region Methods

        protected internal override SqlBuilder NewSqlBuilder()
        {
            return new OracleSqlBuilder( getConnection().GetNewQueryParams() );
        }

        #endregion Methods
    }
}
