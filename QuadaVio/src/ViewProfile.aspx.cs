/*
 * Limits the profile page to one fixed admin user name in session. Other signed-in users are
 * redirected to Logout.aspx, and requests with no session user go to PortalHome.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace QuadaVio
{
    public partial class ViewProfile : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (Session["UserName"] != null)
                {

                    if (Session["UserName"].ToString() != "admin@portal.example")
                    { Response.Redirect("Logout.aspx"); }
                }
                else
                {
                    Response.Redirect("PortalHome.aspx");
                }
            }
            catch (Exception) { }
        }


    }
}
