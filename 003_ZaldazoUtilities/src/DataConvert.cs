/*
 * Turns loosely typed values, typically cells read from a DataRow, into int, long, double, string,
 * Guid, DateTime, bool and enum values with forgiving defaults. Most DataRow overloads look up the
 * named column and pass the cell to the object overload, which maps DBNull to a default (0, empty
 * string, Guid.Empty, DateTime.MinValue, false) and treats strings and other types separately.
 * Numeric strings are first filtered by OnlyIntChars or OnlyFloatChars and then parsed with
 * TryParse, so stray characters give 0 instead of an exception; non-string values go through
 * System.Convert and can still throw. ToBoolean reuses ToInt, and the enum helpers log mismatches
 * through AppLog and fall back to default(T). HexToBinary separately renders a hex string as a bit
 * string.
 */
using System;
using System.Data;
using System.Text;
using System.Numerics;

using Zaldazo.Utilities.Logging;
using System.Globalization;

namespace Zaldazo.Utilities
{
    public class DataConvert
    {
        /// <summary>
        /// Just returns 0 if parse fails
        /// </summary>
        public static int ToInt(DataRow row, string fieldName)
        {
            return DataConvert.ToInt(row[fieldName]);
        }
        /// <summary>
        /// DBNull gives 0. A string is reduced by OnlyIntChars and parsed; TryParse leaves 0 when
        /// the filtered text is not a valid Int32, such as "1-2" or a number past Int32.MaxValue.
        /// Example: "$1,234.99" keeps "1234" and returns 1234.
        /// </summary>
        public static int ToInt(object value)
        {
            if (Convert.IsDBNull(value))
            {
                return 0;
            }
            else 
            {
                if (value is string)
                {
                    string s = DataConvert.OnlyIntChars((string)value);
                    if (s.Length >= 1)
                    {
                        int i = 0;
                        int.TryParse(s, out i);
                        return i;
                    }
                    else
                    {
                        return 0;
                    }

                }
                else
                {
                    // Other types go through Convert.ToInt32: a null reference gives 0, a double
                    // is rounded to the nearest integer with ties to even, and out-of-range or
                    // unconvertible values throw.
                    return Convert.ToInt32(value);
                }
            }

        }
        /// <summary>
        /// Both ToInt32 overloads behave exactly like the matching ToInt overload.
        /// </summary>
        public static Int32 ToInt32(DataRow row, string fieldName)
        {
            return ToInt(row, fieldName);
        }
        public static Int32 ToInt32(object value)
        {
            return ToInt(value);
        }
        public static long ToLong(DataRow row, string fieldName)
        {
            if (Convert.IsDBNull(row[fieldName]))
            {
                return 0;
            }
            else
            {
                return DataConvert.ToLong(row[fieldName]);
            }
        }
        /// <summary>
        /// Same rules as ToInt(object) over the Int64 range, so "-9,000,000,000" is filtered to
        /// "-9000000000" and parsed without overflow.
        /// </summary>
        public static long ToLong(object value)
        {

            if (Convert.IsDBNull(value))
            {
                return 0;
            }
            else 
            {

                if (value is string)
                {
                    string s = DataConvert.OnlyIntChars((string)value);
                    if (s.Length >= 1)
                    {
                        long i = 0;
                        long.TryParse(s, out i);
                        return i;
                    }
                    else
                    {
                        return 0;
                    }

                }
                else
                {
                    return Convert.ToInt64(value);
                }
            }

        }


        /// <summary>
        /// A non-blank string goes to the Guid constructor, which throws FormatException when the
        /// text is not a valid GUID; a boxed Guid is unboxed; null, blank strings and every other
        /// type give Guid.Empty.
        /// </summary>
        public static Guid ToGuid(object value)
        {
            if (value is string && !String.IsNullOrWhiteSpace((string)value))
                return new Guid((string)value);            
            if (value is Guid)
                return (Guid)value;

            return Guid.Empty;
        }

        public static Guid ToGuid(DataRow row, string fieldName)
        {
            if (Convert.IsDBNull(row[fieldName])) 
            { 
                return Guid.Empty;
            }
            return DataConvert.ToGuid(row[fieldName]);
        }



        /// <summary>
        /// Keeps only digits and the signs + and - in their original order and drops everything
        /// else, stopping at the first '.' once something has been kept; a '.' before any kept
        /// character is skipped. Examples: "-12.7" gives "-12", and "abc" gives an empty string,
        /// which the callers turn into 0.
        /// </summary>
        private static string OnlyIntChars(System.String value)
        {
            string output = "";
            string match = "0123456789+-";
            int len = value.Length;
            for (int i=0; i<len ;i++)
            {
                // The digits after a decimal point are no part of the whole number.
                if (value[i] == '.' && output.Length > 0)
                {
                    break;
                }
                if (match.IndexOf(value[i]) >= 0)
                {
                    output = output + value[i];                   
                }
            }
            return output;
        }
        public static double ToDouble(DataRow row, string fieldName)
        {
            return DataConvert.ToDouble(row[fieldName]);
        }
        public static double ToDouble(object value)
        {
            if (Convert.IsDBNull(value))
            {
                return 0.0;
            }
            else
            {

                if (value is string)
                {
                    string s = DataConvert.OnlyFloatChars((string)value);
                    if (s.Length >= 1)
                    {
                        double i;
                        // NumberStyles.Any with InvariantCulture reads ',' as a thousands
                        // separator and '.' as the decimal point whatever the machine's culture,
                        // and TryParse leaves 0 on failure. Example: "$1,234.50" is filtered to
                        // "1,234.50" and parses to 1234.5.
                        double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out i);
                        return i;
                    }
                    else
                    {
                        return 0.0;
                    }

                }
                else
                {
                    return Convert.ToDouble(value);
                }
            }

        }
        /// <summary>
        /// Keeps digits, '.', both signs, ',' and the exponent letters e and E from anywhere in the
        /// string; unlike OnlyIntChars it does not stop at a '.'. Example: "1.5e3 m" becomes
        /// "1.5e3", which parses to 1500.
        /// </summary>
        private static string OnlyFloatChars(System.String value)
        {
            string output = "";
            string match = "0123456789.+-,eE";
            int len = value.Length;
            for (int i = 0; i < len; i++)
            {
                if (match.IndexOf(value[i]) >= 0)
                {
                    output = output + value[i];
                }
            }
            return output;
        }

        /// <summary>
        /// Checks DBNull on the cell itself instead of delegating, with the same result as
        /// ToString(object).
        /// </summary>
        public static string ToString(DataRow row, string fieldName)
        {
            if (Convert.IsDBNull(row[fieldName]))
            {
                return "";
            }
            else
            {
                return Convert.ToString(row[fieldName]);
            }
        }
        public static string ToString(object value)
        {
            if (Convert.IsDBNull(value))
            {
                return "";
            }
            else
            {
                // Convert.ToString returns an empty string for a null reference and otherwise
                // formats the value under the current culture.
                return Convert.ToString(value);
            }
        }
        /// <summary>
        /// Returns true with the bit string of a hexadecimal value, or false with binary left empty
        /// when the input is null, empty or cannot be parsed; any exception from the conversion is
        /// swallowed.
        /// </summary>
        public static bool HexToBinary(string value, out string binary)
        {
            binary = "";
            if (!string.IsNullOrEmpty(value))
            {
                try
                {
                    // BigInteger.Parse with HexNumber reads a leading digit from 8 to F as a sign
                    // bit, so a '0' is prefixed to keep the value non-negative; "F" alone would
                    // parse as -1.
                    if (value[0] != '0')
                        value = value.Insert(0, "0");

                    BigInteger b = BigInteger.Parse(value, NumberStyles.HexNumber);
                    // ToByteArray is little-endian, so the loop below walks from the last, most
                    // significant byte down to the first.
                    Byte[] bb = b.ToByteArray();

                    int i = bb.Length - 1;
                    StringBuilder sb = new StringBuilder(bb.Length * 8);
                    // The top byte is written without padding and every lower byte is padded to 8
                    // bits. Example: "1A" becomes "01A" = 26, bytes {0x1A}, output "11010"; "FF"
                    // gives bytes {0xFF, 0x00} because of the sign byte, so the output is "0" then
                    // "11111111".
                    sb.Append(Convert.ToString(bb[i], 2));
                    i--;
                    for (; i >= 0; i--)
                    {
                        sb.Append(Convert.ToString(bb[i], 2).PadLeft(8, '0'));
                    }
                    binary = sb.ToString();
                    return true;
                }
                catch
                {
                }
            }

            return false;
        }
        public static DateTime ToDateTime(object value)
        {
            if (Convert.IsDBNull(value))
            {
                // DBNull yields DateTime.MinValue; strings passed to Convert.ToDateTime are parsed
                // with the current culture and throw FormatException when unreadable.
                return new DateTime();
            }
            else
            {
                return Convert.ToDateTime(value);
            }
        }
        public static DateTime ToDateTime(DataRow row, string fieldName)
        {
            return DataConvert.ToDateTime(row[fieldName]);
        }

        /// <summary>
        /// Unlike ToDateTime, both null and DBNull give null rather than MinValue; other values
        /// still go through Convert.ToDateTime and can throw.
        /// </summary>
        public static DateTime? ToNullableDateTime(object value)
        {
            if (Convert.IsDBNull(value) || value == null)
            {
                return null;
            }
            else
            {
                return Convert.ToDateTime(value);
            }
        }
        public static DateTime? ToNullableDateTime(DataRow row, string fieldName)
        {
            return DataConvert.ToNullableDateTime(row[fieldName]);
        }
        public static bool ToBoolean(object value)
        {
            if (Convert.IsDBNull(value))
            {
                return false;
            }
            else if(value is string)
            {
                string str = (string)value;
                // Any string holding a non-zero integer reads as true, so "2", "-1" and "Yes1" are
                // all true; "0" and "No" reach the word checks below and give false.
                int i = DataConvert.ToInt(str);

                // After the number check, only True, Yes, Y and T in any letter case count as
                // true; surrounding whitespace is not trimmed, so " Yes" is false.
                if (i != 0) return true;
                else if (string.Compare(str, "True", true) == 0) return true;
                else if (string.Compare(str, "Yes", true) == 0) return true;
                else if (string.Compare(str, "Y", true) == 0) return true;
                else if (string.Compare(str, "T", true) == 0) return true;

                return false;
            }
            else
            {
                // Non-strings use Convert.ToBoolean: non-zero numbers are true, null is false, and
                // types without a boolean conversion throw.
                return Convert.ToBoolean(value);
            }
            
        }
        public static bool ToBoolean(DataRow row, string fieldName)
        {
            return DataConvert.ToBoolean(row[fieldName]);
        }
        /// <summary>
        /// Parses value to an enum of the given type, returns null if parsing fails.
        /// </summary>
        public static object ParseEnum(Type type, string value)
        {
            object retVal = null;
            try
            {
                // Matching ignores case and also accepts a numeric string, which Enum.Parse turns
                // into that value even when no member defines it.
                retVal = Enum.Parse(type, value, true);
            }
            catch 
            {
                return null;
            }
            return retVal;
        }
        /// <summary>
        /// Nothing is caught here, so a string naming no member makes Enum.Parse throw to the
        /// caller, and names are matched case-sensitively. A numeric cell is used only when its CLR
        /// type name equals the enum's underlying type name: an Int32 cell works for an int-backed
        /// enum, while an Int64 cell is logged and default(T) is returned.
        /// </summary>
        public static T ToEnum<T>(DataRow row, string columnName) where T: struct, IConvertible
        {
            T val = default(T);
            Type type = typeof(T);

            if (type.IsEnum)
            {
                object value = row[columnName];
                if (!Convert.IsDBNull(value))
                {
                    if (value is String)
                    {
                        val = (T)Enum.Parse(type, value as string);
                    }
                    else if (Enum.GetUnderlyingType(type).Name == value.GetType().Name)
                    {
                        // Unboxing a boxed integer straight to an enum with that same underlying
                        // type is allowed by the runtime, so no Enum.ToObject call is needed.
                        val = (T)value;
                    }
                    else
                    {
                        AppLog.Error(string.Format("ToEnum<>: Mismatched DataTypes.  Attempting to Convert Type:{0} to an EnumType:{1}", 
                            value.GetType().Name, type.Name));
                    }
                }
            }
            else
            {
                AppLog.Error(string.Format("ToEnum<>: Invalid Generic Type.  Attempting to convert Type:{0} to an Enum Type.  Returning Default Value:{1}",
                    typeof(T).FullName,
                    val));
            }
            return val;
        }
        /// <summary>
        /// Also accepts a value already of type T, matched by type name, and quietly returns
        /// default(T) for null or DBNull. An unknown name (ArgumentException) or a number outside
        /// the underlying range (OverflowException) is logged and default(T) returned instead of
        /// being thrown.
        /// </summary>
        public static T ToEnum<T>(object value) where T : struct, IConvertible
        {
            T val = default(T);

            try
            {
                Type type = typeof(T);
                if (type.IsEnum)
                {
                    if (!Convert.IsDBNull(value))
                    {
                        if (value is String)
                        {
                            val = (T)Enum.Parse(type, value as string);
                        }
                        else if (value != null)
                        {
                            if (Enum.GetUnderlyingType(type).Name == value.GetType().Name || type.Name == value.GetType().Name)
                            {
                                val = (T)value;
                            }
                            else
                            {
                                AppLog.Error(string.Format("ToEnum<>: Mismatched DataTypes.  Attempting to Convert Type:{0} to an EnumType:{1}",
                                    value.GetType().Name, type.Name));
                            }
                        }
                    }
                }
                else
                {
                    AppLog.Error(string.Format("ToEnum<>: Invalid Generic Type.  Attempting to convert Type:{0} to an Enum Type.  Returning Default Value:{1}",
                        typeof(T).FullName,
                        val));
                }
            }
            catch(ArgumentNullException exc)
            {
                AppLog.Error(exc);
                
            }
            catch(ArgumentException exc)
            {
                AppLog.Error(exc);
                
            }
            catch(OverflowException exc)
            {
                AppLog.Error(exc);
                
            }
            return val;
        }

    }
}
