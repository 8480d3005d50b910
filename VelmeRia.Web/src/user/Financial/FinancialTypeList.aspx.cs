/*
 * Acts as a small message endpoint and as a list page. When the posted field Type is "Lock" or
 * "del", it checks that the posted id belongs to the current user, calls LockDelFinancial, writes
 * a plain result message and ends the response. Otherwise, on the first request, LoadList fills
 * the repeater with one page of financial types and builds pager HTML. LoadList reads Page, Type
 * and ID from the query string. For each row owned by a user, it adds an Oper column of action
 * links that post back to this page through del(id) and Lock(id,flag).
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.BLL.User;
using VelmeRia.Model;

namespace VelmeRia.Web.user.Financial
{
    public partial class FinancialTypeList : VelmeRia.Web.UI.Page.UserPage
    {
        /// <summary>
        /// Page_Load and IsMyType both go through this shared business object.
        /// </summary>
        private VelmeRia.BLL.User.Financial fc = new VelmeRia.BLL.User.Financial();
       public string type = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
          try
          {
              // The value is null on a plain GET, so neither action branch runs and the list path
              // is taken.
              type = Request.Form["Type"];
              int Result = 0;
              //只能锁定或删除自己添加的类型
              if ((type == "Lock" || type == "del") && !IsMyType(int.Parse(Request.Form["id"])))
              {
                  // IsMyType returned false, so the response ends here before LockDelFinancial is
                  // called.
                  Response.Write("操作失败!");
                  Response.End();
              }

              if (type == "Lock")
              {
                  // The posted value is the flag from the list links: 1 from the lock link and 0
                  // from the unlock link. The third argument is 1 here and 0 in the delete branch.
                  // Only a return of 1 counts as success.
                  Result = fc.LockDelFinancial(int.Parse(Request.Form["id"]), int.Parse(Request.Form["value"]), 1);
                  if (Result == 1)
                  {
                      Response.Write("操作成功!");
                  }
                  else
                  {
                      Response.Write("操作失败!");
                  }
                  Response.End();
              }

              else if (type == "del")
              {
                  // From the messages below, result 2 means members already use the type and it
                  // cannot be deleted, and 3 means its child types must be deleted first. Any
                  // other value other than 1 is a general failure.
                  Result = fc.LockDelFinancial(int.Parse(Request.Form["id"]), 0, 0);
                  if (Result == 1)
                  {
                      Response.Write("删除成功!");
                  }
                  else if (Result == 2)
                  {
                      Response.Write("该类型已经在前台被会员被使用，不能删除!");
                  }
                  else if (Result == 3)
                  {
                      Response.Write("删除失败，必须删除子类后才能删除此类型!");
                  }
                  else
                  {
                      Response.Write("删除失败!");
                  }
                  Response.End();

              }
              else
              {
                 
                 
                  // The list loads only on the first request. Postbacks reload it through
                  // Button1_Click after validation.
                  if (!IsPostBack)
                  {
                      LoadList();
                  }
              }
          }
          catch { }
        }




        protected void LoadList()
        {
            int _totalnum, _totalpages;
            int page = 0;
            // Convert.ToInt32(null) is 0, so a missing Page parameter passes page 0 to GetPage.
            page = System.Convert.ToInt32(Request.QueryString["Page"]);
            System.Data.DataTable dt = null;
            SqlConditionInfo cond = null;

            // Type=Child lists the children of the given ID. Any other request lists top-level
            // types with parent 0. When called from Page_Load, a missing or non-numeric ID throws
            // inside that method's catch.
            if (Request.QueryString["Type"] == "Child")
            {
                cond = new SqlConditionInfo("@ParentID", int.Parse(Request.QueryString["ID"]), TypeCode.Int32);
            }
            else
            {
                cond = new SqlConditionInfo("@ParentID", 0, TypeCode.Int32);
            }
       // Runs the named paged query with 20 rows per page and returns the total row and page
       // counts through the out arguments.
       dt = BLL.User.UtilPage.GetPage("FinancialList_aspx", page , 20, out _totalnum, out _totalpages, cond);
       if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    dt.Columns.Add("Oper", typeof(System.String));
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string oper = string.Empty;
                     // Rows whose UserID is "0" keep an empty Oper cell, so only rows owned by a
                     // user get the edit, delete, lock and unlock links.
                     if (dt.Rows[i]["UserID"].ToString() != "0")
                        {
                            oper += "<a href=\"/user/Financial/EditFinancialType.aspx?Id=" + dt.Rows[i]["ID"].ToString() + "&Type=Edit\"><img src=\"/images/xiugai_Icon.gif\" width=\"14\" height=\"14\" alt=\"修改\" /></a> ";
                            oper += "<a href=\"javascript:del(" + dt.Rows[i]["ID"].ToString() + ");\"><img src=\"/images/shanchu_Icon.gif\" width=\"14\" height=\"14\" alt=\"删除\" /></a> ";
                            oper += "<a href=\"javascript:Lock(" + dt.Rows[i]["ID"].ToString() + ",1);\"><img src=\"/images/suoding_Icon.gif\" width=\"14\" height=\"14\" alt=\"锁定\" /></a> ";
                            oper += "<a href=\"javascript:Lock(" + dt.Rows[i]["ID"].ToString() + ",0);\"><img src=\"/images/jiesuo_Icon.gif\" width=\"14\" height=\"14\" alt=\"解锁\" /></a>";
                        }
                     dt.Rows[i]["Oper"] = oper;
                    }
                    this.Rpt_UserList.DataSource = dt;
                    this.Rpt_UserList.DataBind();
                }
            }
            if (_totalnum > 20)
            {
                // The pager appears only when there are more than 20 rows, that is, more than one
                // page. Its links target the bare page name.
                this.DivPage.InnerHtml = VelmeRia.Web.UI.Control.PageNavigator.Pagination(page, _totalpages, "FinancialTypeList.aspx");

            }
            else
            {
                this.DivPage.InnerHtml = "";
            }
        }

        private bool IsMyType(int id)
        {
            using (IDataReader dr = fc.getFinancialByID(id))
            {
                // Returns false when no row exists for the id or when its owner is not the current
                // user. The using block disposes the reader in both cases.
                return dr.Read() && Convert.ToInt32(dr["UserID"]) == UserID;
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Reloads the list only when the page validators pass.
            if (this.Page.IsValid) LoadList();
        }
    }
}
