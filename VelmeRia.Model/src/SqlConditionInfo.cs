/*
 * Bundles one query parameter: the constructor fills name, value and TypeCode, while Blur is not a
 * constructor argument and stays 0 unless a caller sets it afterwards.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 分页查询的 SQL 条件：参数名、值、值的类型，以及模糊匹配方式
    /// </summary>
    public class SqlConditionInfo
    {
        /// <summary>
        /// No argument is checked, so a null name or value is stored exactly as given.
        /// </summary>
        public SqlConditionInfo(string paramName, object paramValue, TypeCode paramType)
        {
            ParamName = paramName;
            ParamValue = paramValue;
            ParamType = paramType;
        }

        /// <summary>
        /// 参数名，如 "@UserID"
        /// </summary>
        public string ParamName { get; set; }
        public object ParamValue { get; set; }
        public TypeCode ParamType { get; set; }
        /// <summary>
        /// 0按类型匹配，1左模糊，2右模糊，3左右模糊 (SqlBlur)
        /// </summary>
        public int Blur { get; set; }
    }
}
