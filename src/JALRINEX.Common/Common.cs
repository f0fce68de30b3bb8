/*
 * Holds the shared status enums, a random password generator and a conversion from a list of
 * objects to a DataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;

namespace JALRINEX.Common
{
    public enum Status
    {
        Fail = 0,
        Success = 1
    }

    public enum ResponseCode
    {
        Error = 0,
        Success = 1
    }

    public static class PasswordGenerator
    {
        /// <summary>
        /// The 61 characters leave out I, O, l, o, 0 and 1.
        /// </summary>
        private const string Characters = "ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnpqrstuvwxyz23456789!@#$%";

        public static string GetRandomPassword(int length)
        {
            var bytes = new byte[length];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }
            // Each random byte picks a character by remainder: byte 200 gives 200 % 61 = 17, which
            // is the letter T. A length of 0 yields an empty string.
            return new string(bytes.Select(b => Characters[b % Characters.Length]).ToArray());
        }
    }
}

namespace JALRINEX.Extensions
{
    public static class ListExtensions
    {
        public static DataTable ToDataTable<T>(this IEnumerable<T> rows)
        {
            var table = new DataTable(typeof(T).Name);
            var properties = typeof(T).GetProperties();
            foreach (var property in properties)
            {
                // A nullable property gets its underlying type as the column type, for example int
                // for int?, because DataColumn does not accept Nullable<T>.
                table.Columns.Add(property.Name, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);
            }
            foreach (var row in rows)
            {
                // Values are read in the same properties order as the columns, so they line up,
                // and null values become DBNull.Value.
                table.Rows.Add(properties.Select(p => p.GetValue(row) ?? DBNull.Value).ToArray());
            }
            return table;
        }
    }
}
