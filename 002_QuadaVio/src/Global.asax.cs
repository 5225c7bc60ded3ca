using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;

namespace QuadaVio
{
    /// <summary>
    /// Nothing runs at application start.
    /// </summary>
    public class Global : System.Web.HttpApplication
    {
        /// <summary>
        /// Nothing is set up at application start.
        /// </summary>
        protected void Application_Start(object sender, EventArgs e)
        {

        }
    }
}
