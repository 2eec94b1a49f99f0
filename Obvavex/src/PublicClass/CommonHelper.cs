/*
 * Static helpers that read the current request through HttpContext.Current to build the site's
 * base URL and a relative prefix back to the application root, plus lookups over a DataTable. The
 * URL helpers need an active HTTP request; the table helpers keep no state and report failure
 * through return codes or an exception.
 */
using System;
using System.Web;
using System.Data;
using Support;

namespace PublicClass
{
    internal class CommonHelper
    {
        /// <summary>
        /// 站点的绝对路径
        /// </summary>
        public static string GetApplicationUrl()
        {
            string ApplicationPath = HttpContext.Current.Request.Url.AbsoluteUri.Replace(HttpContext.Current.Request.Url.PathAndQuery, "") + HttpContext.Current.Request.ApplicationPath;
            //如果当前站点在根目录，则去掉末尾多余的字符
            if (ApplicationPath.EndsWith(StringDecoder.DecodeBase64("LwA=")))
            {
                ApplicationPath = ApplicationPath.Substring(0, ApplicationPath.Length - 1);
            }
            return ApplicationPath;
        }


        /// <summary>
        /// 相对Web应用程序的路径，自动返回  ../../../这种格式的路径
        /// </summary>
        public static string GetRelativeRootPath()
        {
            string AppPath = HttpContext.Current.Request.ApplicationPath;
            // Under a virtual directory its path is removed, so slashes are counted from the
            // application root.
            string CurrentFileName = AppPath == "/" ? HttpContext.Current.Request.CurrentExecutionFilePath : HttpContext.Current.Request.CurrentExecutionFilePath.Replace(AppPath, "");
            // Starting at -1 discounts the leading slash; e.g. /a/b/p.aspx has three slashes, so
            // the segment is appended twice.
            int SplitIndex = -1;
            for(int i=0;i<CurrentFileName.Length;i++)
            {
                if(CurrentFileName[i]=='/')
                {
                    SplitIndex++;
                }
            }
            string sPath = "";
            for(int i=0;i<SplitIndex;i++)
            {
                sPath+=StringDecoder.DecodeBase64("LgAuAC8A");
            }
            return sPath;
        }

        /// <summary>
        /// 返回某个字符串在数据行中位置
        /// </summary>
        public static int GetRowIndex(DataTable dtSource, string FieldName, object FieldValue)
        {
            // Returns the first matching row index, or -1 for a null table, -2 for no rows, -3 if
            // reading or comparing throws, and -4 for no match.
            if (dtSource == null)
            {
                return -1;
            }
            if (dtSource.Rows.Count == 0)
            {
                return -2;
            }
            for (int i = 0; i < dtSource.Rows.Count; i++)
            {
                try
                {
                    if (dtSource.Rows[i][FieldName].ToString() == FieldValue.ToString())
                    {
                        return i;
                    }
                }
                catch
                {
                    return -3;
                }
            }
            return -4;
        }


        /// <summary>
        /// 某个DataTable中是否存在某个列名
        /// </summary>
        public static bool ContainsColumn(DataTable dt,string sColName)
        {
            if(dt==null)
            {
                throw new Exception(StringDecoder.DecodeBase64("KmcGXPlbYYwVXyh1votufzBS+VthjIR2nluLTwIw"));
            }
            foreach(DataColumn dc in dt.Columns)
            {
                // Names are compared case-insensitively by lowering both sides.
                if(dc.ColumnName.ToLower()==sColName.ToLower())
                {
                    return true;
                }
            }
            return false;
        }
    }
}
