/*
 * Saves an uploaded file for the logged-in user through a DatouUpload built from UserID, then
 * writes a fixed relative URL as the whole response body, sent with a no-cache header.
 */
using System;
using VelmeRia.BLL;
using VelmeRia.Common;
using VelmeRia.BLL.User;
using VelmeRia.BLL.User.PicService;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web
{
    public class SaveDtt : UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.CacheControl = "no-cache";
         

                Save();
        }


 
        protected void Save()
        {

            PicUpload pu = new DatouUpload(UserID);
            string FilePath = pu.SaveFile();
            Response.Write("/user/Space/camerahead.aspx?fileurl=拍照成功。");
        }
    }
}
