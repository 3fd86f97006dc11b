namespace Galdezo.NObject
{
    public class SqlServerDataProvider : DataProvider
    {
        #region Methods

        protected internal override SqlBuilder NewSqlBuilder()
        {
            return new SqlServerSqlBuilder( getConnection().GetNewQueryParams() );
        }

        #endregion Methods
    }
}
