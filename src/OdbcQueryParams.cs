/*
 * Makes ODBC query parameters positional: each placeholder is written as a question mark, and each
 * parameter gets an empty name.
 */
using System.Data.Odbc;

namespace Galdezo.NObject
{
    /// <summary>
    /// Odbc查询参数
    /// </summary>
    public class OdbcQueryParams:QueryParams
    {
        public OdbcQueryParams()
        {
        }
        internal override string GetParameterName(int index)
        {
            return "";
        }
        internal override string FormatParameterName(int index)
        {
            return "?";
        }
    }
}
