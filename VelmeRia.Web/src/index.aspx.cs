/*
 * Index page on ManagePage whose load handler is empty.
 */
using System;

using VelmeRia.Web.UI.Page;

/// <summary>
/// index 的摘要说明
/// </summary>
public class manage_index : ManagePage
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;

    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
