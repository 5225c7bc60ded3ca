/*
 * Login page. It focuses the user name box on every load. On a click it compares the entered pair
 * with fixed values, and on a match it stores the user name in session and moves to the dashboard.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace QuadaVio
{
    public partial class PortalHome : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            txtUsername.Focus();
        }

        protected void LoginButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Blank or whitespace-only fields return with no message, and a wrong pair also
                // falls through silently.
                if (txtUsername.Text.Trim().Length == 0 || txtpwd.Text.Trim().Length == 0)
                {
                    return;
                }
                else if (txtUsername.Text == "admin@portal.example" && txtpwd.Text == "<ADMIN_PASSWORD>")
                {
                    Session["UserName"] = "admin@portal.example";
                    // Passing false lets the request finish without ending the response at this
                    // point.
                    Response.Redirect("~/Dashboard.aspx", false);
                }
            }
            catch (Exception ex)
            {
                
            }
        }
    }
}
