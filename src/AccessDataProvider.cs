/*
 * Makes DataProvider write its SQL with AccessSqlBuilder. Only NewSqlBuilder is overridden, so the
 * inherited builder-based delete, update, save and query methods all produce SQL through that
 * builder.
 */
namespace Galdezo.NObject
{
	/// <summary>
	/// 数据提供对象,用于实现Sql访问模式.
	/// </summary>
	public class AccessDataProvider : DataProvider
	{
		/// <param name="connectionProvider"></param>
		public AccessDataProvider(ConnectionProviderBase connectionProvider):base(connectionProvider)
		{}


		#region Create SqlBuilder
		// ***************************************

		/// <summary>
		/// 创建一个SqlBuilder对象
		/// </summary>
		/// <returns>一个SqlBuilder对象</returns>
		protected internal override SqlBuilder NewSqlBuilder()
		{
			return new AccessSqlBuilder(this.getConnection().GetNewQueryParams());
		}
		// ***************************************
		#endregion
	}
}
