// Small replacement for the outside library ValteMex.Orion.Common (DatabaseFunctions):
// reads a named column of an IDataReader, DBNull read as the default.
using System;
using System.Data;

namespace ValteMex.Orion.Common
{
    public static class DatabaseFunctions
    {
        private static object GetValue(IDataReader reader, string columnName)
        {
            object value = reader[columnName];
            return value == DBNull.Value ? null : value;
        }

        public static int GetInt32(IDataReader reader, string columnName)
        {
            object value = GetValue(reader, columnName);
            return value == null ? 0 : Convert.ToInt32(value);
        }

        public static long GetLong(IDataReader reader, string columnName)
        {
            object value = GetValue(reader, columnName);
            return value == null ? 0L : Convert.ToInt64(value);
        }

        public static bool GetBoolean(IDataReader reader, string columnName)
        {
            object value = GetValue(reader, columnName);
            return value != null && Convert.ToBoolean(value);
        }

        public static Guid GetGuid(IDataReader reader, string columnName)
        {
            object value = GetValue(reader, columnName);
            if (value == null)
                return Guid.Empty;
            return value is Guid ? (Guid)value : new Guid(value.ToString());
        }

        public static string GetString(IDataReader reader, string columnName)
        {
            return GetString(reader, columnName, string.Empty);
        }

        public static string GetString(IDataReader reader, string columnName, string defaultValue)
        {
            object value = GetValue(reader, columnName);
            return value == null ? defaultValue : value.ToString();
        }
    }
}
