/*
 * Base class for site pages. Before page initialisation it reads the member login-token cookie and
 * sets UserID, then offers message pages, picture URLs and privacy checks. A token is a
 * DES-encrypted string of ID, password hash and client IP joined by a configured separator.
 * ReadToken accepts it only if it decrypts, has exactly three parts and a positive ID, and its IP
 * equals the current request's IP. The admin ID is looked up lazily once per page instance.
 */
namespace VelmeRia.Web.UI.Page
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.UI.HtmlControls;
    using VelmeRia.BLL.User;
    using VelmeRia.Common;
    using VelmeRia.Config;
    using VelmeRia.Manage;
    using VelmeRia.Model;

    /// <summary>
    /// 页面基类: 当前会员, 提示页, 头像与照片地址, 隐私判断
    /// </summary>
    public class BasePage : System.Web.UI.Page
    {
        /// <summary>
        /// 会员登录令牌 Cookie 名
        /// </summary>
        public const string UserCookieName = "SnsUserToken";

        /// <summary>
        /// 管理员登录令牌 Cookie 名
        /// </summary>
        public const string AdminCookieName = "SnsAdminToken";

        /// <summary>
        /// -1 means not yet looked up and 0 means not an admin. IsAdmin fills this on first use.
        /// </summary>
        private int adminId = -1;

        /// <summary>
        /// 当前会员ID, 0 为游客 (管理页中为管理员ID)
        /// </summary>
        public int UserID { get; set; }

        /// <summary>
        /// 页面开始时取出当前会员
        /// </summary>
        protected override void OnPreInit(EventArgs e)
        {
            // UserID is set before the base call, so PreInit handlers and every later stage such
            // as Page_Load already see it.
            UserID = GetUserID();
            base.OnPreInit(e);
        }

        #region 登录令牌

        /// <summary>
        /// 令牌: DES(ID 分隔符 密码MD5 分隔符 客户端IP), 密钥 SecretConfig.UserKey/UserIV
        /// </summary>
        internal static string MakeToken(int id, string md5Password)
        {
            // Including the client IP binds the token to that address. A cookie presented from
            // another IP fails the check in ReadToken.
            string plain = id.ToString() + SecretConfig.UserSeparator + md5Password + SecretConfig.UserSeparator + Public.GetClientIP();
            return DES.Encrypt(plain, SecretConfig.UserKey, SecretConfig.UserIV);
        }

        /// <summary>
        /// 解开令牌 Cookie, 得到 { ID, 密码MD5, IP }; 没有、解不开或 IP 与本次请求不符时返回 null
        /// </summary>
        internal static string[] ReadToken(string cookieName)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[cookieName];
            if (cookie == null || string.IsNullOrEmpty(cookie["token"]))
                return null;
            string[] strs;
            try
            {
                strs = DES.Decrypt(cookie["token"], SecretConfig.UserKey, SecretConfig.UserIV).Split(SecretConfig.UserSeparator);
            }
            catch (Exception)
            {
                // 伪造或旧密钥的令牌视为未登录
                return null;
            }
            int id;
            if (strs.Length != 3 || !int.TryParse(strs[0], out id) || id <= 0 || strs[2] != Public.GetClientIP())
                return null;
            return strs;
        }

        /// <summary>
        /// 当前会员ID (读 SnsUserToken), 0 为游客
        /// </summary>
        public int GetUserID()
        {
            return GetCurrentUserID();
        }

        /// <summary>
        /// 当前请求的会员ID, 0 为游客
        /// </summary>
        public static int GetCurrentUserID()
        {
            string[] token = ReadToken(UserCookieName);
            // ReadToken has already checked that token[0] parses to a positive int, so int.Parse
            // cannot fail here.
            return token == null ? 0 : int.Parse(token[0]);
        }

        /// <summary>
        /// 当前请求的管理员ID (读 SnsAdminToken 并核对密码), 0 为未登录
        /// </summary>
        internal static int GetCurrentAdminID()
        {
            string[] token = ReadToken(AdminCookieName);
            if (token == null)
                return 0;
            int id = int.Parse(token[0]);
            // An admin token must also pass Manager.CheckLogin with its stored password hash.
            // Member tokens get no such check.
            return new Manager().CheckLogin(id, token[1]) == EnumLoginState.OK ? id : 0;
        }

        /// <summary>
        /// 会员登录已失效 (或未登录)
        /// </summary>
        public bool Expired()
        {
            return GetUserID() == 0;
        }

        /// <summary>
        /// 当前访问者是否同时以管理员身份登录
        /// </summary>
        public bool IsAdmin()
        {
            if (adminId < 0)
                adminId = GetCurrentAdminID();
            return adminId > 0;
        }

        #endregion

        #region 提示

        /// <summary>
        /// 输出错误提示页并结束请求
        /// </summary>
        /// <param name="message">提示信息</param>
        /// <param name="returnUrl">返回地址, 空则返回上一页</param>
        public void PageError(string message, string returnUrl)
        {
            ShowMessage("错误提示", message, returnUrl);
        }

        /// <summary>
        /// 输出操作成功提示页并结束请求
        /// </summary>
        public void PageRight(string message, string returnUrl)
        {
            ShowMessage("操作成功", message, returnUrl);
        }

        private void ShowMessage(string title, string message, string returnUrl)
        {
            // An empty return address becomes a script link back to the previous page.
            if (string.IsNullOrEmpty(returnUrl))
                returnUrl = "javascript:history.back();";
            // Clear drops any output already buffered, so the message page replaces the whole
            // response. Response.End stops the request, so no code after a PageError or PageRight
            // call runs.
            Response.Clear();
            Response.ContentType = "text/html";
            // Only title is inserted unencoded. It comes from the two fixed labels passed by
            // PageError and PageRight.
            Response.Write("<!DOCTYPE html>\r\n<html><head><meta charset=\"utf-8\" /><title>" + title + "</title>"
                + "<link href=\"/css/base.css\" rel=\"stylesheet\" type=\"text/css\" /></head><body>"
                + "<div class=\"pagemsg\" style=\"margin:60px auto;width:420px;border:1px solid #ccc;padding:16px;\"><h3>" + title + "</h3>"
                + "<p>" + HttpUtility.HtmlEncode(message) + "</p>"
                + "<p><a href=\"" + HttpUtility.HtmlAttributeEncode(returnUrl) + "\">返回</a></p></div></body></html>");
            Response.End();
        }

        /// <summary>
        /// 在提示框中显示错误信息
        /// </summary>
        public void ShowErr(string message, HtmlGenericControl box)
        {
            // The message is HTML-encoded, so it shows as plain text. ShowSuc behaves the same
            // way.
            box.InnerHtml = HttpUtility.HtmlEncode(message);
            box.Visible = true;
        }

        /// <summary>
        /// 在提示框中显示成功信息
        /// </summary>
        public void ShowSuc(string message, HtmlGenericControl box)
        {
            box.InnerHtml = HttpUtility.HtmlEncode(message);
            box.Visible = true;
        }

        #endregion

        #region 图片地址

        /// <summary>
        /// 目录 + 文件名 组成地址; 本站图片以 / 开头, 否则加上图片服务器地址
        /// </summary>
        private static string PicUrl(string server, string directory, string file)
        {
            // Example: directory "upload/s" and file "a.jpg" give "upload/s/a.jpg". A server of
            // "~" or "" yields "/upload/s/a.jpg", and any other server is prefixed with a slash.
            // Paths already starting with "http" or "/" are returned as they are.
            string pic = directory.EndsWith("/") ? directory + file : directory + "/" + file;
            if (pic.StartsWith("http") || pic.StartsWith("/"))
                return pic;
            if (server != "~" && server != "")
                return server + "/" + pic;
            return "/" + pic;
        }

        /// <summary>
        /// 头像某尺寸的地址; 没有头像时为该尺寸的 default.jpg.
        /// userId 只为调用方便, 地址只由文件名和尺寸决定
        /// </summary>
        /// <param name="portraitPath">头像文件名</param>
        /// <param name="size">PicConfig.Portrait 的尺寸编号</param>
        /// <param name="userId">头像所属会员</param>
        public string GetSmallHeadPic(object portraitPath, int size, int userId)
        {
            // Null, DBNull and whitespace-only names all fall back to default.jpg in that size's
            // directory.
            string file = portraitPath == null || portraitPath == DBNull.Value ? "" : portraitPath.ToString().Trim();
            if (file == "")
                file = "default.jpg";
            // The size number is looked up by its string form, so it must be a key configured in
            // PicConfig.Portrait.
            return PicUrl(PicConfig.ProtraitServer, PicConfig.Portrait[size.ToString()].Directory, file);
        }

        /// <summary>
        /// 小头像 (尺寸 1)
        /// </summary>
        public string GetSmallHeadPic(object portraitPath)
        {
            return GetSmallHeadPic(portraitPath, 1, 0);
        }

        /// <summary>
        /// 相册照片某尺寸的地址; 没有照片 (如空相册的封面) 时为 /PhotoImage/none.jpg
        /// </summary>
        /// <param name="photoFilePath">照片文件名</param>
        /// <param name="size">PicConfig.Photo 的尺寸编号</param>
        public string GetSmallPic(string photoFilePath, int size)
        {
            if (string.IsNullOrEmpty(photoFilePath))
                return "/PhotoImage/none.jpg";
            return PicUrl(PicConfig.PhotoServer, PicConfig.Photo[size.ToString()].Directory, photoFilePath);
        }

        /// <summary>
        /// 相册照片原图地址
        /// </summary>
        public string GetOrgPic(object filePath)
        {
            return PicUrl(PicConfig.PhotoServer, PicConfig.PhotoRoot, Convert.ToString(filePath));
        }

        /// <summary>
        /// 头像原图地址
        /// </summary>
        public string GetOrgHeadPic(object filePath)
        {
            return PicUrl(PicConfig.ProtraitServer, PicConfig.ProtraitRoot, Convert.ToString(filePath));
        }

        /// <summary>
        /// 会员头像文件名 (未设头像时为空串)
        /// </summary>
        public string GetHeadPath(int userId)
        {
            UserInfo info = new VelmeRia.BLL.User.User().GetUserInfo(userId);
            // Portrait holds a photo ID, and 0 means no portrait. A null FilePath becomes "",
            // which GetSmallHeadPic turns into default.jpg.
            if (info == null || info.Portrait == 0)
                return "";
            return new Photo().Info(info.Portrait).FilePath ?? "";
        }

        /// <summary>
        /// 会员头像地址 (尺寸 1)
        /// </summary>
        public string GetHeadImage(int userId)
        {
            return GetHeadImage(userId, 1);
        }

        /// <summary>
        /// 会员头像某尺寸的地址
        /// </summary>
        public string GetHeadImage(int userId, int size)
        {
            return GetSmallHeadPic(GetHeadPath(userId), size, userId);
        }

        /// <summary>
        /// 当前会员的大头像 (尺寸 3)
        /// </summary>
        public string GetHeadImage()
        {
            return GetHeadImage(UserID, 3);
        }

        /// <summary>
        /// 群组头像地址 (库中存的即地址), 没有时用默认图
        /// </summary>
        public string GetGroupHead(string portrait)
        {
            return string.IsNullOrEmpty(portrait) ? "/images/grouppic.jpg" : portrait;
        }

        #endregion

        /// <summary>
        /// 当前会员能否查看 ownerUserId 按 privacy 设置的内容 (同 DbBase.CheckPrivacy)
        /// </summary>
        public bool PrivacyAvailable(EnumPrivacy privacy, int ownerUserId)
        {
            // Owners always see their own content, whatever the privacy setting.
            if (UserID == ownerUserId)
                return true;
            Friend friend = new Friend();
            switch (privacy)
            {
                case EnumPrivacy.show_all:
                    return true;
                case EnumPrivacy.show_friendto:
                    // A guest has UserID 0 and never passes the friend or network checks.
                    return UserID != 0 && friend.IsFriends(ownerUserId, UserID);
                case EnumPrivacy.show_netfriendto:
                    return UserID != 0 && (friend.IsInSameNetwork(ownerUserId, UserID) || friend.IsFriends(ownerUserId, UserID));
                // Any other privacy value hides the content from everyone but the owner.
                default:
                    return false;
            }
        }
    }
}
