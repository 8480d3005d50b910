/*
 * Serves the form for adding or editing one financial entry, and also answers posts that carry a
 * Type field. On every request it fills the first-level category list (parent 0) and the family
 * list. For ?Type=Edit it then loads the entry named by ?Id into the controls, and finally fills
 * the second-level list from the selected first-level value. A posted Type of Add or Edit saves
 * the posted fields through Submit; LoadType writes the child categories of a posted ID as text.
 * Each of these replies ends the response.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using VelmeRia.Web.UI;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using System.Data;
using VelmeRia.Common;

namespace VelmeRia.Web.user.Financial
{
    public class AddUpdateAccount : VelmeRia.Web.UI.Page.UserPage
    {
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtYear;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtDay;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtID;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlSelect selFType;
        protected System.Web.UI.HtmlControls.HtmlInputText txtTime;
        protected System.Web.UI.HtmlControls.HtmlSelect selType0;
        protected System.Web.UI.HtmlControls.HtmlSelect selType1;
        protected System.Web.UI.HtmlControls.HtmlInputText txtMoney;
        protected System.Web.UI.HtmlControls.HtmlSelect selFamily;
        protected System.Web.UI.HtmlControls.HtmlTextArea txtNote;

        /// <summary>
        /// Heading text, set to the add caption and replaced by the edit caption only after an edit
        /// record has loaded without error.
        /// </summary>
        public string GetDivStr = string.Empty;
        VelmeRia.BLL.User.Financial fc = new VelmeRia.BLL.User.Financial();
        /// <summary>
        /// Entry being edited; it stays 0 for a new entry. Submit copies it into FinancialInfo.ID,
        /// so an Edit post gets its ID from the ?Id query value, not from the form.
        /// </summary>
        public int ID = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                GetDivStr = "添加流水帐";
                // selType0 must be filled before getInfo sets its Value and before selType1 is
                // filled from it; if any step throws, the catch skips every remaining step in this
                // block.
                LoadInfo(0, selType0, false);
                LoadInfo(UserID, selFamily, false);
                if (Request.QueryString["Type"] == "Edit")
                {
                    ID = int.Parse(Request.QueryString["Id"]);
                    getInfo();
                    GetDivStr = "修改流水帐";
                }
                // selType0.Value is either the first bound item or the edited entry's
                // ExpenditureOne; when the list is empty the Value is empty, int.Parse throws, and
                // the catch absorbs it.
                LoadInfo(int.Parse(selType0.Value), selType1,false);
                
            }
            catch
            {
            }
           
            try 
            {
                // Runs after the controls are populated, so a Type=Edit post has already set ID
                // from the query string when Submit reads it.
                string type = Request.Form["Type"];
                if (type == "Add")
                { Submit(true); 
                }
                else if (type == "Edit")
                { Submit(false); }
                else if (type == "LoadType")
                {
                    LoadInfo(int.Parse(Request.Form["ID"]),selType1,true);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Chooses the data source by which control is passed: selFamily gets the families of the
        /// given user ID, and any other select gets the categories under parent ID for this user.
        /// With bl true the rows are written as ID,Name| pairs (two rows give 3,A|7,B|) and the
        /// response ends; otherwise the rows bind to the select and its first item is chosen. A
        /// null or empty table changes nothing.
        /// </summary>
        public void LoadInfo(int ID, System.Web.UI.HtmlControls.HtmlSelect select, bool bl)
        {
            DataTable dt = null;
            if (select == selFamily)
            {
                dt = fc.getFamilyByUserID(ID);
            }
            else
            {
                dt = fc.getFinancialByUserID(ID, UserID);

            }
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    if (bl)
                    {
                        string str="";
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            str += dt.Rows[i]["ID"].ToString() + "," + dt.Rows[i]["Name"].ToString()+"|";
                        }
                        Response.Write(str);
                        Response.End();
                    }
                    else
                    {
                        select.DataSource = dt;
                        select.DataTextField = "Name";
                        select.DataValueField = "ID";
                        select.DataBind();
                        select.SelectedIndex = 0;
                    }
                }
            }
        }
        public void getInfo()
        {
            txtID.Value = ID.ToString();
            using (IDataReader dr = fc.getFinancial(ID))
            while (dr.Read())
            {
                selType0.Value = dr["ExpenditureOne"].ToString();
                selType1.Value = dr["ExpenditureTwo"].ToString();
                txtMoney.Value = dr["Amount"].ToString();
                selFamily.Value = dr["Family"].ToString();
                txtNote.Value = dr["Note"].ToString();
                // A stored Type whose text is True selects option 0 and anything else selects
                // option 1; Submit later reads this choice back as FType.
                if (dr["Type"].ToString() == "True")
                {
                    selFType.Value = "0";
                }
                else
                {
                    selFType.Value = "1";
                }
                // UseTime goes through its string form and is shown as a short date in the current
                // culture.
                txtTime.Value = Convert.ToDateTime(dr["UseTime"].ToString()).ToShortDateString();
            }
        }
        /// <summary>
        /// Builds a FinancialInfo from posted fields whose names differ from the control IDs
        /// (brith, ETypeN, ETypeT, FType, Money, Family, Note). bl is passed on to
        /// InsertUpDateFinancial to choose insert (true) or update (false). An unparsable number or
        /// date throws before the save, so no reply is written, and only a result of 1 is reported
        /// as success.
        /// </summary>
        public void Submit(bool bl)
        {
            FinancialInfo fcInfo = new FinancialInfo();
            fcInfo.ID = ID;
            fcInfo.UserID = UserID;
            fcInfo.UseTime = Convert.ToDateTime(Request.Form["brith"]);
            fcInfo.Note = Request.Form["Note"];
            fcInfo.Family = int.Parse(Request.Form["Family"]);
            fcInfo.ExpenditureOne = int.Parse(Request.Form["ETypeN"]);
            fcInfo.ExpenditureTwo = int.Parse(Request.Form["ETypeT"]);
            fcInfo.Type = int.Parse(Request.Form["FType"]);
            // Amount is stored as the posted string, without parsing.
            fcInfo.Amount = Request.Form["Money"];
            int bll = fc.InsertUpDateFinancial(fcInfo, bl);
            if (bll == 1)
            {
                if (bl)
                {
                    Response.Write("添加成功!");
                }
                else { Response.Write("修改成功！"); }
            }
            else {
                if (bl)
                {
                    Response.Write("添加失败!");
                }
                else { Response.Write("修改失败！"); }
            }
            Response.End();
        }
    } 
}
