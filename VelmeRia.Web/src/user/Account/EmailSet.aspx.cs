/*
 * Shows and saves the user's e-mail notification choices, one yes/no radio pair per item. On the
 * first request getInfo reads the user's rows from Account.getEmail and checks radYesN or radNoN
 * for each row, where N is the row's ItemID minus one. ItemIDs 1 to 20 therefore map to pairs 0 to
 * 19. Saving arrives as a form post with Type set to Save and the fields ItemId and Announce.
 * Page_Load passes these, with the user's id and client IP, to Account.UpdateEmailSet and answers
 * with a short text when it returns 1.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common;


namespace VelmeRia.Web.user.Account
{
    public class EmailSet : VelmeRia.Web.UI.Page.UserPage
    {
        #region 声明

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;

        /// <summary>
        /// radYes0 and radNo0 form the pair for ItemID 1. Every later pair N serves ItemID N+1, and
        /// getInfo's switch keeps to that offset.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radYes0;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radNo0;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radYes1;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radNo1;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radYes2;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radNo2;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radYes3;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radNo3;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radYes4;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radNo4;

        /// <summary>
        /// Pair 5 serves ItemID 6.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radYes5;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radNo5;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radYes6;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radNo6;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radYes7;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radNo7;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radYes8;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radNo8;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radYes9;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radNo9;

        /// <summary>
        /// Pair 10 serves ItemID 11.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radYes10;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radNo10;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radYes11;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radNo11;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radYes12;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radNo12;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radYes13;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radNo13;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radYes14;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radNo14;

        /// <summary>
        /// Pair 15 serves ItemID 16.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radYes15;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radNo15;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radYes16;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radNo16;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radYes17;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radNo17;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radYes18;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radNo18;

        /// <summary>
        /// Pair 19 is the last one and serves ItemID 20; getInfo ignores ItemIDs above 20.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radYes19;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radNo19;
        #endregion

        VelmeRia.BLL.User.Space sp = new VelmeRia.BLL.User.Space();

        /// <summary>
        /// The single Account instance used both to read the settings in getInfo and to save them
        /// in Page_Load.
        /// </summary>
        VelmeRia.BLL.User.Account ac = new VelmeRia.BLL.User.Account();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The radios are filled only on the first request, so a postback keeps the choices the
            // browser sent.
            if (!IsPostBack)
            {
                getInfo();
            }

            // The save branch is checked on every request, the first one included, whenever the
            // form carries Type=Save. Any exception in it is caught and ignored, and the page then
            // renders normally.
            try
            {
                string Type = Request.Form["Type"];

                if (Type == "Save")
                {
                    // The item id and the announce value are passed through as the raw posted
                    // strings; what they must look like is decided by UpdateEmailSet. Only a
                    // return value of 1 produces the reply text.
                    if (ac.UpdateEmailSet(Request.Form["ItemId"], Request.Form["Announce"], UserID, Public.GetClientIP(), 0) == 1)
                    { 
                        Response.Write("设置成功!"); 
                        // Ending the response here makes the short text the whole reply, without
                        // the page markup.
                        Response.End(); 
                    }
                }
            }
            catch { }
        }

        public void getInfo()
        {
            // Returns the user's stored choices, one row per item, with ItemID and Announce
            // columns.
            DataTable Dt = ac.getEmail(UserID, 1);

            // A null table or a table with no rows leaves every radio as the markup sets it.
            if (Dt != null)
            {
                if (Dt.Rows.Count > 0)
                {
                    for (int i = 0; i < Dt.Rows.Count; i++)
                    {
                        string vla = Dt.Rows[i]["Announce"].ToString();

                        // Announce is compared through its string form. A boolean column prints
                        // "True" or "False", and any other text leaves that item's pair untouched.
                        if (Dt.Rows[i]["Announce"].ToString() == "True")
                        {
                            // int.Parse throws on a non-numeric ItemID, and an ItemID outside 1 to
                            // 20 matches no case. Checked is only ever set to true, so a second
                            // row for the same item checks its radio without clearing the one
                            // checked before.
                            switch (int.Parse(Dt.Rows[i]["ItemID"].ToString()))
                            {
                                // ItemID 1 selects radYes0. Each case below shifts down by one,
                                // ending with ItemID 20 selecting radYes19.
                                case 1:
                                    radYes0.Checked = true;
                                    break;
                                case 2:
                                    radYes1.Checked = true;
                                    break;
                                case 3:
                                    radYes2.Checked = true;
                                    break;
                                case 4:
                                    radYes3.Checked = true;
                                    break;
                                case 5:
                                    radYes4.Checked = true;
                                    break;
                                case 6:
                                    radYes5.Checked = true;
                                    break;
                                case 7:
                                    radYes6.Checked = true;
                                    break;
                                case 8:
                                    radYes7.Checked = true;
                                    break;
                                case 9:
                                    radYes8.Checked = true;
                                    break;
                                case 10:
                                    // ItemID 10 maps to pair 9, following the same minus-one
                                    // offset.
                                    radYes9.Checked = true;
                                    break;
                                case 11:
                                    radYes10.Checked = true;
                                    break;
                                case 12:
                                    radYes11.Checked = true;
                                    break;
                                case 13:
                                    radYes12.Checked = true;
                                    break;
                                case 14:
                                    radYes13.Checked = true;
                                    break;
                                case 15:
                                    radYes14.Checked = true;
                                    break;
                                case 16:
                                    radYes15.Checked = true;
                                    break;
                                case 17:
                                    radYes16.Checked = true;
                                    break;
                                case 18:
                                    radYes17.Checked = true;
                                    break;
                                case 19:
                                    radYes18.Checked = true;
                                    break;
                                // The final case; ItemID 21 or higher selects no radio.
                                case 20:
                                    radYes19.Checked = true;
                                    break;
                            }

                        }
                        else if (Dt.Rows[i]["Announce"].ToString() == "False")
                        {
                            // A "False" row checks the No radio of the same pair, with the same
                            // offset: ItemID 1 checks radNo0.
                            switch (int.Parse(Dt.Rows[i]["ItemID"].ToString()))
                            {
                                case 1:
                                    radNo0.Checked = true;
                                    break;
                                case 2:
                                    radNo1.Checked = true;
                                    break;
                                case 3:
                                    radNo2.Checked = true;
                                    break;
                                case 4:
                                    radNo3.Checked = true;
                                    break;
                                case 5:
                                    radNo4.Checked = true;
                                    break;
                                case 6:
                                    radNo5.Checked = true;
                                    break;
                                case 7:
                                    radNo6.Checked = true;
                                    break;
                                case 8:
                                    radNo7.Checked = true;
                                    break;
                                case 9:
                                    radNo8.Checked = true;
                                    break;
                                case 10:
                                    // ItemID 10 checks radNo9.
                                    radNo9.Checked = true;
                                    break;
                                case 11:
                                    radNo10.Checked = true;
                                    break;
                                case 12:
                                    radNo11.Checked = true;
                                    break;
                                case 13:
                                    radNo12.Checked = true;
                                    break;
                                case 14:
                                    radNo13.Checked = true;
                                    break;
                                case 15:
                                    radNo14.Checked = true;
                                    break;
                                case 16:
                                    radNo15.Checked = true;
                                    break;
                                case 17:
                                    radNo16.Checked = true;
                                    break;
                                case 18:
                                    radNo17.Checked = true;
                                    break;
                                case 19:
                                    radNo18.Checked = true;
                                    break;
                                // ItemID 20 checks radNo19, the last pair.
                                case 20:
                                    radNo19.Checked = true;
                                    break;
                            }
                        }
                    }
                }
            }
        }
    }
}
