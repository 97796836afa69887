using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Zaldazo.Utilities.Data
{
    public static class SQLToStringExtensions
    {
        /// <summary>
        /// Transform list of Guids to GUidID,IT like string 
        /// used in In Operator
        /// </summary>
        /// <returns></returns>
        public static string ToSQLString(this ICollection<Guid> ids)
        {
            if (ids == null || (ids != null && !ids.Any()))
                return "NULL";
            return string.Join(", ", ids.Select(id => id.ToSQLString()));
        }

        /// <summary>
        /// Extensions method to make it easy to Convert  IEnumerable to SQL Friendly string
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="selector"></param>
        /// <returns></returns>
        public static string ToSqlString<T>(this IEnumerable<T> collection, Func<T, Guid> selector) where T : class
        {
            var sqlBuilder = new StringBuilder();
            if (collection != null)
            {
                var uniqueGuids = new HashSet<Guid>();
                foreach (var item in collection)
                {
                    var guid = selector.Invoke(item);
                    //if we can add this to the hashset then its unique otherwise it already exists, strings with different spaces can't be compared properly so we will use guids
                    if (uniqueGuids.Add(guid))
                    {
                        if (sqlBuilder.Length > 0)
                            sqlBuilder.Append(',');

                        sqlBuilder.Append(guid.ToSQLString());
                    }

                }
            }
            if (sqlBuilder.Length > 0)
            {
                return sqlBuilder.ToString();
            }
            return "NULL";
        }

        /// <summary>
        /// Transform Guid to Sql compatible Guid
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static string ToSQLString(this Guid guid)
        {
            return String.Format("'{0}'", guid);
        }

        /// <summary>
        /// Transform Guid to Sql compatible Guid
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static string ToSQLString(this Guid? guid)
        {
            if (guid == null)
                return "NULL";
            return guid.Value.ToSQLString();
        }

        public static string ToSQLString(this int? value)
        {
            if (value == null)
                return "NULL";

            return value.Value.ToSQLString();
        }

        public static string ToSQLString(this int value)
        {
            CultureInfo USCulture = new CultureInfo("en-us");

            return String.Format("'{0}'", value.ToString(USCulture));
        }

        /// <summary>
        /// Well escape it !
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string ToSQLString(this string text)
        {
            if (text == null)
                return "NULL";
            return String.Format("N'{0}'", text.ToSqlEncodedString());
        }

        public static string ToSQLString(this Enum enumType)
        {
            if (enumType == null)
                return "NULL";

            return Convert.ChangeType(enumType, enumType.GetTypeCode()).ToString();
        }

        public static string ToSqlDouble(this double value)
        {
            var cult = new CultureInfo("en-us");
            return String.Format("{0}", value.ToString("R", cult));
        }

        public static string ToSqlEncodedString(this string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return value;
            
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Graph data from Chart is a nullable DateTime
        /// this will transform to SQL compatible time or NULL
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static string ToSqlTime(this DateTime? time)
        {
            if (time == null)
                return "NULL";
            return time.Value.ToSqlTime();
        }

        public static string ToSqlTime(this DateTime time)
        {
            if (time.Year < 1753)
                return "NULL";
            return String.Format("'{0}'", time.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Graph data from Chart is a nullable DateTime
        /// this will transform to SQL compatible time or NULL
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static string ToGmtSqlTime(this DateTime? time)
        {
            if (time == null)
                return "NULL";

            return time.Value.ToGmtSqlTime();
        }

        /// <summary>
        /// Compffortable with SQL Server
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static string ToGmtSqlTime(this DateTime time, bool useISO8601Format = true)
        {
            var utcTime = time.ToUniversalTime();
            if (utcTime.Year < 1753)
                return "NULL";
            return String.Format("'{0}'", utcTime.ToString(string.Format("yyyy-MM-dd" + GetDateTimeSeperator(useISO8601Format) + "HH:mm:ss.fff"), CultureInfo.InvariantCulture));
        }

        public static char GetDateTimeSeperator(bool useISO8601Format)
        {
            if (!useISO8601Format)
            {
                return ' ';
            }
            return 'T';
        }

        public static string ToGmtOracleTime(this DateTime time)
        {
            var utcTime = time.ToUniversalTime();
            if (utcTime.Year < 1753)
                return "NULL";
            return String.Format("TO_DATE('{0}', 'yyyy-mm-dd hh24:mi:ss')", utcTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
        }

        public static string ToOracleTime(this DateTime time)
        {
            if (time.Year < 1753)
                return "NULL";
            return String.Format("TO_DATE('{0}', 'yyyy-mm-dd hh24:mi:ss')", time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
        }

        public static string ToGmtDB2Time(this DateTime time)
        {
            var utcTime = time.ToUniversalTime();
            if (utcTime.Year < 1753)
                return "NULL";
            return String.Format("'{0}'", utcTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
        }


        public static int ToSqlBool(this bool value)
        {
            if (value == true)
                return 1;

            return 0; 
        }
    }
}
