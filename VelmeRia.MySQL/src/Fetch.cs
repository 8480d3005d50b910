/*
 * Static helpers that work on the HTTP request being handled: session access, path mapping,
 * writing to the response, query-string lookup, URL encoding and the client address. The helpers
 * read HttpContext.Current when called, so they need a live request.
 */
using System.Web;
using MySql.Data.MySqlClient;  // 这是MySql 必须引用的命名空间
using System.Web.SessionState;

namespace VelmeRia.MySQL
{
    class Fetch
    {
        /// <summary>
        /// Read on each access, so it holds the session of the request
        /// current at that moment.
        /// </summary>
        public static HttpSessionState Session
        {
            get { return HttpContext.Current.Session; }
        }
        public static string TablePrefix = "NT_";
       
        public static string MapPath(string url)
        {
            return HttpContext.Current.Server.MapPath(url);
        }

        public static void Trace(string s)
        {
            // Writes the raw text into the response body without HTML encoding.
            HttpContext.Current.Response.Write(s);
        }
    

        public static void GoHost()
        {
            
        }


        /// <summary>
        /// 获取访问者IP地址
        /// </summary>
        public static string UserIp
        {
            // The forwarded-for header is used only when the via header is also present; otherwise
            // REMOTE_ADDR, the direct peer, is returned. The forwarded value is returned as-is,
            // even if it lists several addresses.
            get
            {
                // 代理用户请求此代码
                if (HttpContext.Current.Request.ServerVariables["HTTP_VIA"] != null
                    && HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"] != null)
                    return HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"].ToString();

                else
                    return HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"].ToString(); // 访问者IP
            }

        }

        public static string Get(string key)
        {
            // Returns null when the key is absent; the value comes back already URL-decoded.
            return HttpContext.Current.Request.QueryString[key];
        }

        public static string UrlEncode(string str)
        {
            // Spaces become '+', so "a b" encodes to "a+b".
            return HttpUtility.UrlEncode(str);
        }



    }
}
