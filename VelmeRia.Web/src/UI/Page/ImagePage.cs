/*
 * Serves a numeric check-code image. It generates random digits and stores them in
 * Session["CheckCode"] for a later form to compare. It then draws the digits over light noise
 * lines on a bitmap sized to the code length, writes the result as a PNG and ends the response.
 */
namespace VelmeRia.Web.UI.Page
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;

    /// <summary>
    /// 验证码图片页基类
    /// </summary>
    public class ImagePage : System.Web.UI.Page
    {
        /// <summary>
        /// 生成数字验证码存入 Session["CheckCode"], 并输出其 PNG 图片.
        /// 只用数字: 登录页与找回密码页比较时大小写处理不同
        /// </summary>
        /// <param name="codeLength">验证码位数</param>
        public void DrawImage(int codeLength)
        {
            Random rnd = new Random();
            string code = string.Empty;
            for (int i = 0; i < codeLength; i++)
                code += rnd.Next(10).ToString();
            // Each call replaces the stored code, so only the most recently served image matches.
            Session["CheckCode"] = code;

            // The width is 15 pixels per digit plus a 10-pixel margin, so four digits give a 70×24
            // image.
            using (Bitmap bmp = new Bitmap(codeLength * 15 + 10, 24))
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font(FontFamily.GenericSansSerif, 13, FontStyle.Bold))
            using (MemoryStream ms = new MemoryStream())
            {
                g.Clear(Color.White);
                for (int i = 0; i < 6; i++)
                {
                    // The noise lines use channel values of 150–229, keeping them lighter than the
                    // digits drawn later (red and green below 100, blue below 150).
                    using (Pen pen = new Pen(Color.FromArgb(rnd.Next(150, 230), rnd.Next(150, 230), rnd.Next(150, 230))))
                        g.DrawLine(pen, rnd.Next(bmp.Width), rnd.Next(bmp.Height), rnd.Next(bmp.Width), rnd.Next(bmp.Height));
                }
                for (int i = 0; i < code.Length; i++)
                {
                    using (Brush brush = new SolidBrush(Color.FromArgb(rnd.Next(100), rnd.Next(100), rnd.Next(150))))
                        g.DrawString(code.Substring(i, 1), font, brush, 5 + i * 15, rnd.Next(0, 4));
                }
                g.DrawRectangle(Pens.Silver, 0, 0, bmp.Width - 1, bmp.Height - 1);
                bmp.Save(ms, ImageFormat.Png);

                Response.Clear();
                Response.ContentType = "image/png";
                // No-cache makes each request fetch a new image whose digits match the freshly
                // stored session code.
                Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
                Response.BinaryWrite(ms.ToArray());
            }
            Response.End();
        }
    }
}
