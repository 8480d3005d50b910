/*
 * Ajax endpoint for managers that locks, unlocks or deletes one mini-blog entry named by the
 * posted id, passing the current UserID to MiniBlog. It replies "1" on success or "0" when parsing
 * or the call throws.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using VelmeRia.Web.UI.Page;
using VelmeRia.Model.Manage.Page;
using  VelmeRia.Manage;

namespace VelmeRia.Web.manage.miniblog{
	public class miniBlogAjax : ManagePage{
		protected HtmlTitle pagetitle;
		protected HtmlForm form1;

		protected void Page_Load(object sender, global::System.EventArgs e){
			if( !IsPostBack ){
				if( Request.Form["Option"] != null && Request.Form["id"] != null ){
					try{
						int id = int.Parse(Request.Form["id"]);
						MiniBlog bll = new MiniBlog();
						switch(Request.Form["Option"]){
							case "Lock":
								bll.ChangeLock(UserID,id,true);
								break;
							case "UnLock":
								bll.ChangeLock(UserID,id,false);
								break;
							case "Delete":
								bll.Delete(UserID,id);
								break;
							default:
								// An unrecognized Option does nothing but still answers "1".
								break;
						}
						Response.Write("1");
					}
					catch{
						Response.Write("0");
					}
				}
				// Ends every first request, so the page markup is never rendered. The reply codes
				// here are the reverse of caratcoperator's, where "0" means success.
				Response.End();
			}
		}
	}
}
