/*
 * Keeps the country list and holds the shared helpers that reference tables use to build lookups
 * and to insert or update rows from a column list. Save turns a unique-key violation into an
 * "already exists" message.
 */
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using Npgsql;

namespace JALRINEX.Business
{
    public interface ICountry
    {
        IEnumerable<CountryModel> GetCountryList();
        IEnumerable<BaseLookup> GetCountriesForLookup();
        ResponseModel Save(CountryModel model);
    }

    public class Country : ICountry
    {
        public IEnumerable<CountryModel> GetCountryList()
        {
            return DbHelper.Query<CountryModel>("SELECT * FROM Country ORDER BY Name");
        }

        public IEnumerable<BaseLookup> GetCountriesForLookup()
        {
            return RefTable.Lookup<BaseLookup>("Country", "Name");
        }

        public ResponseModel Save(CountryModel model)
        {
            return RefTable.Save("Country", "Code,Name,IsActive", model.Id, model);
        }
    }

    /// <summary>
    /// Lookups and saves shared by the reference-data classes.
    /// </summary>
    internal static class RefTable
    {
        /// <summary>
        /// Lookup text of code and description. Code X1 with description Main gives 'X1 - Main',
        /// and with no description just 'X1'.
        /// </summary>
        public const string CodeText = "Code || COALESCE(' - ' || Description, '')";
        public const string CodeColumns = "Code,Description,IsActive";

        public static IEnumerable<T> Lookup<T>(string table, string text, string where = "IsActive", object param = null)
        {
            // BaseLookupInt receives the Id as a number; any other lookup type receives it as
            // text.
            var value = typeof(T) == typeof(BaseLookupInt) ? "Id" : "Id::text";
            // table, text and where are pasted into the SQL. ORDER BY 1 sorts by the text column.
            return DbHelper.Query<T>("SELECT " + text + " AS text, " + value + " AS value FROM " + table + " WHERE " + where + " ORDER BY 1", param);
        }

        public static ResponseModel Save(string table, string columns, int id, object model)
        {
            var names = columns.Split(',');
            // For Country, "Code,Name,IsActive" becomes INSERT INTO Country (Code,Name,IsActive)
            // VALUES (@Code, @Name, @IsActive) RETURNING Id. Column names double as parameter
            // names, so the model needs matching properties. The update binds the model's own Id;
            // the id argument only chooses between insert and update.
            var sql = id == 0
                ? "INSERT INTO " + table + " (" + columns + ") VALUES (@" + string.Join(", @", names) + ") RETURNING Id"
                : "UPDATE " + table + " SET " + string.Join(", ", names.Select(n => n + " = @" + n)) + " WHERE Id = @Id RETURNING Id";
            try
            {
                var saved = DbHelper.Scalar<int?>(sql, model);
                // An update that matched no row returns no Id, so the result is null.
                return saved == null
                    ? new ResponseModel { Id = id, Status = (int)Status.Fail, Message = table + " not found." }
                    : new ResponseModel { Id = saved.Value, Status = (int)Status.Success, Message = table + " saved successfully." };
            }
            catch (PostgresException ex)
            {
                // 23505 is PostgreSQL's unique-violation code. Other database errors pass their
                // message through, and non-database exceptions are not caught here.
                return new ResponseModel { Id = id, Status = (int)Status.Fail, Message = ex.SqlState == "23505" ? table + " already exists." : ex.MessageText };
            }
        }
    }
}
