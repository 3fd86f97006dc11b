/*
 * Supplies the ADO.NET connection, data adapter and query parameter set for one of four provider
 * families, picked by the connection type given at construction. ConnectionProviderBase calls
 * these factories when it runs commands. All three switches cover the same four types, and any
 * other type raises NotSupportedException.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using Oracle.ManagedDataAccess.Client;

namespace Galdezo.NObject
{
	/// <summary>
	/// 数据库链接对象: 按链接类型使用 Odbc, OleDb, SqlClient 或 Oracle 的 ADO.NET 链接.
	/// </summary>
	public class ConnectionProvider : ConnectionProviderBase
	{
		private ConnectionType _connectionType;
		private string _connectionString;

		/// <param name="connectionType">链接类型</param>
		/// <param name="connectionString">链接字符串</param>
		public ConnectionProvider(ConnectionType connectionType, string connectionString)
		{
			_connectionType = connectionType;
			_connectionString = connectionString;
		}

		/// <summary>
		/// The connection is returned unopened, and the base class opens it.
		/// </summary>
		protected override IDbConnection CreateConnection()
		{
			switch(_connectionType)
			{
				case ConnectionType.Odbc:
					return new OdbcConnection(_connectionString);
				case ConnectionType.OleDb:
					return new OleDbConnection(_connectionString);
				case ConnectionType.Sql:
					return new SqlConnection(_connectionString);
				case ConnectionType.Oracle:
					return new OracleConnection(_connectionString);
				default:
					throw NotSupported();
			}
		}

		protected override IDbDataAdapter CreateDataAdapter()
		{
			switch(_connectionType)
			{
				case ConnectionType.Odbc:
					return new OdbcDataAdapter();
				case ConnectionType.OleDb:
					return new OleDbDataAdapter();
				case ConnectionType.Sql:
					return new SqlDataAdapter();
				case ConnectionType.Oracle:
					return new OracleDataAdapter();
				default:
					throw NotSupported();
			}
		}

		/// <summary>
		/// The parameter set follows the same type as the connection, so its bound parameters fit
		/// the command it creates.
		/// </summary>
		internal override QueryParams GetNewQueryParams()
		{
			switch(_connectionType)
			{
				case ConnectionType.Odbc:
					return new OdbcQueryParams();
				case ConnectionType.OleDb:
					return new OleDbQueryParams();
				case ConnectionType.Sql:
					return new SqlQueryParams();
				case ConnectionType.Oracle:
					return new OracleQueryParams();
				default:
					throw NotSupported();
			}
		}

		/// <summary>
		/// This returns the exception rather than throwing it, so each switch's default can use
		/// throw and every path either returns or throws.
		/// </summary>
		private Exception NotSupported()
		{
			return new NotSupportedException("Connection type " + _connectionType.ToString() + " has no ADO.NET connection.");
		}
	}
}
