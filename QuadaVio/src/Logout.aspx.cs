using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace QuadaVio
{
    public partial class Logout : System.Web.UI.Page
    {
        /// <summary>
        /// Abandoning the session removes UserName, so every guarded page sends the user back to
        /// the sign-in page.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Session.Abandon();
            Response.Redirect("PortalHome.aspx");
        }
    }
}
