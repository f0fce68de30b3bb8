/*
 * Lets the integration tests call the running server as the front end does, and read or seed its
 * PostgreSQL database directly. Send builds a request with an optional JSON body. Get, Post, Put
 * and Delete go through Json, which throws on a non-success status and parses the body. The SQL
 * helpers open a new connection for each call and close it before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Dapper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Npgsql;

namespace JALRINEX.Tests
{
    /// <summary>
    /// Calls the started server as the front end does, and reads or seeds its database.
    /// </summary>
    public static class Api
    {
        /// <summary>
        /// Port and database name can be overridden by environment variables; otherwise 8080 and
        /// "jalrinex" are used.
        /// </summary>
        private static readonly string Port = Environment.GetEnvironmentVariable("JALRINEX_PORT") ?? "8080";
        private static readonly string Database = Environment.GetEnvironmentVariable("JALRINEX_DB") ?? "jalrinex";
        /// <summary>
        /// One client is shared by all tests. The three-minute timeout leaves room for slow exports
        /// and imports.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:" + Port + "/"), Timeout = TimeSpan.FromMinutes(3) };

        public static HttpResponseMessage Send(HttpMethod method, string path, object body = null)
        {
            var request = new HttpRequestMessage(method, path);
            if (body != null)
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            }
            // Blocks on the async call so tests stay synchronous.
            return Client.SendAsync(request).Result;
        }

        public static JToken Get(string path)
        {
            return Json(HttpMethod.Get, path, null);
        }

        public static JToken Post(string path, object body = null)
        {
            return Json(HttpMethod.Post, path, body);
        }

        public static JToken Put(string path, object body = null)
        {
            return Json(HttpMethod.Put, path, body);
        }

        public static JToken Delete(string path, object body = null)
        {
            return Json(HttpMethod.Delete, path, body);
        }

        private static JToken Json(HttpMethod method, string path, object body)
        {
            var response = Send(method, path, body);
            var text = response.Content.ReadAsStringAsync().Result;
            if (!response.IsSuccessStatusCode)
            {
                // The exception text carries method, path, numeric status and response body, so a
                // failing test shows the server's error.
                throw new HttpRequestException(method + " " + path + ": " + (int)response.StatusCode + " " + text);
            }
            // An empty body yields null rather than a parse error.
            return text.Length == 0 ? null : JToken.Parse(text);
        }

        private static NpgsqlConnection Open()
        {
            var connection = new NpgsqlConnection("Server=127.0.0.1;Port=5432;Database=" + Database + ";User Id=jalrinex;Password=jalrinex");
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Returns the affected row count from Dapper's Execute.
        /// </summary>
        public static int Sql(string sql, object param = null)
        {
            using (var connection = Open())
            {
                return connection.Execute(sql, param);
            }
        }

        public static T Scalar<T>(string sql, object param = null)
        {
            using (var connection = Open())
            {
                return connection.ExecuteScalar<T>(sql, param);
            }
        }

        public static List<dynamic> Rows(string sql, object param = null)
        {
            using (var connection = Open())
            {
                // ToList materialises the rows before the connection is disposed.
                return connection.Query(sql, param).ToList();
            }
        }
    }
}
