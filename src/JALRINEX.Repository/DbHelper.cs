/*
 * Runs SQL through Dapper against PostgreSQL. Each helper opens its own Npgsql connection from the
 * JALRINEX connection string, runs one command and disposes the connection before it returns, so
 * calls share no connection or transaction.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using Dapper;
using Npgsql;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Data access over Dapper and Npgsql with the JALRINEX connection string.
    /// </summary>
    public static class DbHelper
    {
        public static IDbConnection Open()
        {
            // A missing JALRINEX entry makes the indexer return null, so reading ConnectionString
            // throws.
            var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["JALRINEX"].ConnectionString);
            connection.Open();
            return connection;
        }

        public static List<T> Query<T>(string sql, object param = null)
        {
            using (var connection = Open())
            {
                return connection.Query<T>(sql, param).ToList();
            }
        }

        public static T Single<T>(string sql, object param = null)
        {
            using (var connection = Open())
            {
                // Returns default(T), such as null or 0, when the query yields no rows.
                return connection.QueryFirstOrDefault<T>(sql, param);
            }
        }

        public static T Scalar<T>(string sql, object param = null)
        {
            using (var connection = Open())
            {
                return connection.ExecuteScalar<T>(sql, param);
            }
        }

        public static int Execute(string sql, object param = null)
        {
            using (var connection = Open())
            {
                return connection.Execute(sql, param);
            }
        }

        public static DataTable Table(string sql, object param = null)
        {
            using (var connection = Open())
            {
                var table = new DataTable();
                // Load reads the whole result before the using block disposes the connection.
                table.Load(connection.ExecuteReader(sql, param));
                return table;
            }
        }

        public static T Transaction<T>(Func<IDbConnection, IDbTransaction, T> work)
        {
            using (var connection = Open())
            using (var transaction = connection.BeginTransaction())
            {
                // Commands in work must be given this transaction. If work throws, Commit is
                // skipped and disposing the transaction rolls it back.
                var result = work(connection, transaction);
                transaction.Commit();
                return result;
            }
        }
    }
}
