/*
 * Makes OLE DB query parameters positional, like the ODBC variant: every placeholder is a question
 * mark, whatever its index.
 */
using System.Data .OleDb;

namespace Galdezo.NObject
{
    /// <summary>
    /// 参数化查询中的查询参数类
    /// </summary>
    public class OleDbQueryParams:QueryParams
    {      
        #region 构造函数
        public OleDbQueryParams()
        {
        }
  
        #endregion

        #region 方法
        /// <summary>
        /// 转换为查询参数名称
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        internal override string GetParameterName(int index)
        {
            // The index is ignored, so parameters can only be matched by their position.
            return "";
        }
        internal override string FormatParameterName(int index)
        {
            return "?";
        }
        #endregion
    }
}
