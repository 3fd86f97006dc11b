namespace Galdezo.NObject
{
    public class SqlServerDataProvider : DataProvider
    {
        /// <param name="connectionProvider"></param>
        public SqlServerDataProvider(ConnectionProviderBase connectionProvider):base(connectionProvider)
        {}

        /// <param name="connectionProvider"></param>
        /// <param name="useLocalCache"></param>
        public SqlServerDataProvider(ConnectionProviderBase connectionProvider,bool useLocalCache):base(connectionProvider,useLocalCache)
        {}

        #region Methods

        protected internal override SqlBuilder NewSqlBuilder()
        {
            return new SqlServerSqlBuilder( getConnection().GetNewQueryParams() );
        }

        #endregion Methods
    }
}
