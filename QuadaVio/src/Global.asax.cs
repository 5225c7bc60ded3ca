using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;

namespace QuadaVio
{
    /// <summary>
    /// Sets up logging at application start.
    /// </summary>
    public class Global : System.Web.HttpApplication
    {
        /// <summary>
        /// Logged errors go to the console, which the FastCGI server's log keeps.
        /// </summary>
        protected void Application_Start(object sender, EventArgs e)
        {
            log4net.Config.BasicConfigurator.Configure();
        }
    }
}
