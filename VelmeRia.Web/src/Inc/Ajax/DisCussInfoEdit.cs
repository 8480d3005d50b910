/*
 * Serves three AJAX actions, chosen by the Action query parameter, for one group discussion
 * identified by DisID. getContent returns an editable textarea fragment. SaveContent saves new
 * text and returns it with its last edit time, and getReplyContent returns the stored text for
 * display. Page_Load disables caching and calls StartOp, which writes one HTML fragment and ends
 * the response; UserID, used when saving, is inherited rather than declared here.
 */
namespace VelmeRia.Web.Inc.Ajax
{
    using System;

    using VelmeRia.BLL.User;
    using VelmeRia.Common;
    using VelmeRia.Config;
    using VelmeRia.Model;
    using VelmeRia.Web.UI.Page;

    /// <summary>
    /// The dis cuss info edit.
    /// </summary>
    public class DisCussInfoEdit : UserPage
    {
        /// <summary>
        /// The page_ load.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // no-cache stops browsers and proxies from reusing an earlier fragment for the same
            // query string.
            Response.CacheControl = "no-cache";
            this.StartOp();
        }

        /// <summary>
        /// The start op.
        /// </summary>
        protected void StartOp()
        {
            string action = Request.QueryString["Action"];
            string disId = Request.QueryString["DisID"];
            string Content = Request.QueryString["Content"];

            // Convert.ToInt32 returns 0 for a missing DisID (null) and throws FormatException for
            // non-numeric text.
            int DisID = Convert.ToInt32(disId);
            string result = "";

            VelmeRia.BLL.User.GroupDiscuss gd = new BLL.User.GroupDiscuss();
            GroupDiscussInfo gdi = new GroupDiscussInfo();
            // An unknown or missing Action matches no case, so nothing is written and the response
            // body is empty.
            switch (action)
            {
                case "getContent":
                    gdi = gd.Info(DisID);
                    // Stored content passes through Input.HtmlDecode and then Input.HtmlEncode
                    // before going into the textarea; DisID is repeated in the textarea id and
                    // name and in both onclick handlers, tying the buttons to this block.
                    result =
                        "<div><textarea id=\"Content" + DisID
                        + "\" rows=\"6\" cols=\"55\" class=\"f-text\" maxlength=\"4000\" style=\"display: none\" name=\"Content"
                        + DisID + "\">" + Input.HtmlEncode(Input.HtmlDecode(gdi.Content)) + "</textarea>"
                        + "<p class=\"act\"><input type=\"button\" value=\"编辑\" class=\"f-button\" onclick='javascript:SaveEditDis("
                        + DisID + ")'><input type=\"button\" class=\"f-button f-alt\" value=\"取消\"  onclick='HideDis(" + DisID + ");' />"
                        + "<span id=\"spanerr\"></span></p></div>";

                    Response.Write(result);
                    // Response.End stops page processing, so the break after it is not reached in
                    // normal flow.
                    Response.End();
                    break;
                case "SaveContent":

                    // 回应
                    gd.Edit(Input.HtmlEncode(Content), UserID, DisID);
                    // The record is read back only for LastModifyTime; the displayed body comes
                    // from the submitted Content, not the stored copy.
                    gdi = gd.Info(DisID);
                    result = "<div>" + Input.Htmls(Content)
                            + "</div><p class=\"post-mtime\">最后编辑于 <span class=\"time\">"
                            + Public.getTimeSpan(Convert.ToDateTime(gdi.LastModifyTime)) + "</span></p>";

                    Response.Write(result);
                    Response.End();
                    break;
                case "getReplyContent":
                    gdi = gd.Info(DisID);
                    // Stored content is decoded and passed through Input.Htmls for display,
                    // whereas getContent re-encodes it for a textarea.
                    result = Input.Htmls(Input.HtmlDecode(gdi.Content));

                    Response.Write(result);
                    Response.End();
                    break;
            }
        }

      
        /// <summary>
        /// 获得回应
        /// </summary>
        /// <param name="ReplyTack">
        /// The Reply Tack.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        protected string getReplay(string ReplyTack)
        {
            // Returns an empty string for null input; otherwise it wraps the text unchanged, so
            // "ok" becomes <p class="tip">ok</p>.
            string temp = string.Empty;
            if (ReplyTack != null)
                temp = "<p class=\"tip\">" + ReplyTack.ToString() + "</p>";
            return temp;
        }
    }
}
