/*
 * Util builds SQL literal text from SqlConditionInfo values so they can be inlined into query
 * strings. GetStr handles the Blur setting, wrapping filtered text in % wildcards for LIKE
 * patterns, and otherwise defers to GetStrByType. GetStrByType quotes strings, chars and dates,
 * maps booleans to 1 or 0, and formats numbers with the invariant culture through TypedLiteral.
 */
using System;
using System.Globalization;
using System.Net.Mail;

using VelmeRia.Common;
using VelmeRia.Model;

namespace VelmeRia.DALSQLServer
{
    internal class Util
    {
        /// <summary>
        /// 通过字段类型得到字符串
        /// </summary>
        /// <param name="info">SQL条件信息元组</param>
        /// <returns>字符串</returns>
        public static string GetStrByType(SqlConditionInfo info)
        {
            string r = "";

            switch (info.ParamType)
            {
                // The ISO 8601 form with a literal T, for example 'yyyy-MM-ddTHH:mm:ss.fff', is
                // read by SQL Server the same way under any language or date-format setting.
                case TypeCode.DateTime: r = "'" + Convert.ToDateTime(info.ParamValue).ToString("yyyy-MM-dd'T'HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'"; break;
                // A String value is cast directly, so ParamValue must really be a string for this
                // case.
                case TypeCode.String: r = "'" + Input.Filter((string)info.ParamValue) + "'"; break;
                case TypeCode.Char: r = "'" + Input.Filter(Convert.ToString(info.ParamValue, CultureInfo.InvariantCulture)) + "'"; break;
                // A Boolean true becomes the bare literal 1, and false becomes 0.
                case TypeCode.Boolean: r = Convert.ToBoolean(info.ParamValue, CultureInfo.InvariantCulture) ? "1" : "0"; break;
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                // Every numeric TypeCode goes through TypedLiteral, which writes the value with no
                // quotes.
                case TypeCode.Decimal: r = TypedLiteral(info.ParamValue, info.ParamType); break;
                // Other types use plain ToString with no quoting, so a null ParamValue throws
                // here.
                default: r = info.ParamValue.ToString(); break;
            }

            return r;
        }

        /// <summary>
        /// Converts value to the declared TypeCode before formatting it. For example, a Double of
        /// 1.5 gives "1.5" even under a culture that writes a decimal comma. An out-of-range value,
        /// such as 300 for Byte, throws OverflowException.
        /// </summary>
        private static string TypedLiteral(object value, TypeCode type)
        {
            object typed = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            return Convert.ToString(typed, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 通过字段类型得到字符串([blur1:左模糊化][blur2:右模糊化][blur3:左右模糊化][其他:按类型匹配])
        /// </summary>
        /// <param name="info">SQL条件信息元组</param>
        /// <returns>字符串</returns>
        public static string GetStr(SqlConditionInfo info)
        {
            string r;

            // Blur 1 yields '%text', 2 yields 'text%', 3 yields '%text%'; any other value falls
            // back to type-based formatting.
            switch (info.Blur)
            {
                // The wildcard cases always produce quoted text through Input.Filter, whatever
                // ParamType says.
                case 1: r = "'%" + Input.Filter(Convert.ToString(info.ParamValue)) + "'"; break;
                case 2: r = "'" + Input.Filter(Convert.ToString(info.ParamValue)) + "%'"; break;
                case 3: r = "'%" + Input.Filter(Convert.ToString(info.ParamValue)) + "%'"; break;
                default: r = GetStrByType(info); break;
            }

            return r;
        }
    }
}
