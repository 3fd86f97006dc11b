/*
 * Runs SQL through connections that a subclass creates, scoping each connection to one command or
 * to one transaction. Outside a transaction each command opens its own connection and EndCommand
 * closes it. Between BeginTransaction and Commit or Rollback, every command reuses the stored
 * connection and transaction. ExecuteReader is the exception: on success it leaves the command
 * open, and outside a transaction the reader closes the connection itself.
 */
using System;
using System.Data;

namespace Galdezo.NObject
{
	/// <summary>
	/// 数据库链接对象的基类: 执行Sql语句和管理事务.
	/// 链接只在执行命令时打开; 事务之外每个命令使用自己的链接, 事务之内所有命令使用事务的链接.
	/// </summary>
	public abstract class ConnectionProviderBase
	{
		/// <summary>
		/// Only BeginTransaction sets this, and CloseConnection clears it once no transaction
		/// remains.
		/// </summary>
		private IDbConnection _connection;
		private IDbTransaction _transaction;

		#region Abstract Members
		// ***************************************

		/// <summary>
		/// 创建一个未打开的链接
		/// </summary>
		protected abstract IDbConnection CreateConnection();

		/// <summary>
		/// 创建一个数据适配器
		/// </summary>
		protected abstract IDbDataAdapter CreateDataAdapter();

		/// <summary>
		/// 创建与本链接匹配的查询参数集
		/// </summary>
		internal abstract QueryParams GetNewQueryParams();
		// ***************************************
		#endregion

		#region Commands
		// ***************************************

		internal int ExecuteNonQuery(string sql, QueryParams queryParams)
		{
			IDbCommand command = CreateCommand(sql, queryParams);
			try
			{
				return command.ExecuteNonQuery();
			}
			finally
			{
				EndCommand(command);
			}
		}

		internal object ExecuteScalar(string sql, QueryParams queryParams)
		{
			IDbCommand command = CreateCommand(sql, queryParams);
			try
			{
				return command.ExecuteScalar();
			}
			finally
			{
				EndCommand(command);
			}
		}

		/// <summary>
		/// 执行查询并返回数据阅读器; 事务之外, 关闭阅读器时同时关闭它的链接
		/// </summary>
		internal IDataReader ExecuteReader(string sql, QueryParams queryParams)
		{
			IDbCommand command = CreateCommand(sql, queryParams);
			try
			{
				if(_transaction != null)
				{
					return command.ExecuteReader();
				}
				// CloseConnection behaviour ties the connection's lifetime to the reader, since
				// EndCommand is not called on success.
				return command.ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch
			{
				// On failure the connection is released here, because there is no reader to close
				// it.
				EndCommand(command);
				throw;
			}
		}

		internal DataSet ExecuteDataSet(string sql, QueryParams queryParams)
		{
			IDbCommand command = CreateCommand(sql, queryParams);
			try
			{
				IDbDataAdapter dataAdapter = CreateDataAdapter();
				dataAdapter.SelectCommand = command;
				DataSet dataSet = new DataSet();
				dataAdapter.Fill(dataSet);
				return dataSet;
			}
			finally
			{
				EndCommand(command);
			}
		}

		private IDbConnection OpenConnection()
		{
			IDbConnection connection = CreateConnection();
			connection.Open();
			return connection;
		}

		private IDbCommand CreateCommand(string sql, QueryParams queryParams)
		{
			// Inside a transaction the command has to run on the transaction's connection, and any
			// other command gets a newly opened one.
			IDbConnection connection = _transaction != null ? _connection : OpenConnection();
			IDbCommand command = connection.CreateCommand();
			command.CommandText = sql;
			command.Transaction = _transaction;
			if(queryParams != null)
			{
				queryParams.BindParameters(command);
			}
			return command;
		}

		private void EndCommand(IDbCommand command)
		{
			IDbConnection connection = command.Connection;
			command.Dispose();
			// Only per-command connections are closed, and the transaction's connection stays open
			// for later commands.
			if(connection != _connection)
			{
				connection.Close();
			}
		}
		// ***************************************
		#endregion

		#region Transaction
		// ***************************************

		internal void BeginTransaction()
		{
			_connection = OpenConnection();
			_transaction = _connection.BeginTransaction();
		}

		/// <summary>
		/// This must follow BeginTransaction, and _transaction has to be cleared before
		/// CloseConnection, which keeps the connection while a transaction is set.
		/// </summary>
		internal void Commit()
		{
			_transaction.Commit();
			_transaction = null;
			CloseConnection();
		}

		internal void Rollback()
		{
			_transaction.Rollback();
			_transaction = null;
			CloseConnection();
		}

		internal bool GetInTransaction()
		{
			return _transaction != null;
		}

		/// <summary>
		/// 关闭链接; 事务进行中时保留事务的链接
		/// </summary>
		internal void CloseConnection()
		{
			if(_transaction == null && _connection != null)
			{
				_connection.Close();
				_connection = null;
			}
		}
		// ***************************************
		#endregion
	}
}
