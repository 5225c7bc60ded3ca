/*
 * Lets one fixed admin user list appointments of a chosen status over a recent day range. The
 * search button only enables a timer and shows a loader image. On the timer's next tick the timer
 * turns itself off, works out the start date from the day option, fetches matching appointments
 * through CommonHelper and binds them to the grid. Any other signed-in user is sent to
 * Logout.aspx, and a request with no session user goes to PortalHome.aspx.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using QuadaVio.BAL;
namespace QuadaVio
{
    public partial class SearchAppointments : System.Web.UI.Page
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
       
        protected void regStatsTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Turning the timer off first makes each search load once, rather than on every
                // timer interval.
                regStatsTimer.Enabled = false;
                GetAppointmentSummary(cbDaySelect.SelectedValue, cbStatusSelect.SelectedValue);
                regStatsTimer.Enabled = false;
                imgLoader.Visible = false;
            }
            catch (Exception)
            {
                imgLoader.Visible = false;
                // If the load fails, the loader is hidden and a browser alert is shown instead.
                ScriptManager.RegisterStartupScript(this, GetType(), "err_msg", "alert('The appointments could not be loaded.');", true);
            }
        }

        protected void btnDaySearch_Click(object sender, EventArgs e)
        {
            try
            {
                // The query runs on the timer's next tick, so this postback only shows the loader.
                regStatsTimer.Enabled = true;
                imgLoader.Visible = true;
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Maps the day option to a start date as yyyy-MM-dd, with today counted as the first day.
        /// For example, "Three days" subtracts 2, covering today and the two days before it, while
        /// "One week" subtracts 7, covering eight calendar days. Any unmatched option falls back to
        /// today.
        /// </summary>
        private string GetFinalDate(string strOption)
        {
            string result;
            DateTime todayTime = DateTime.Now;
            result = todayTime.ToString("yyyy-MM-dd");
            try
            {
                if (strOption == "Two days")
                {
                    todayTime = DateTime.Now;
                    todayTime = todayTime.AddDays(-1);
                    result = todayTime.ToString("yyyy-MM-dd");
                }
                else if (strOption == "Three days")
                {
                    todayTime = DateTime.Now;
                    todayTime = todayTime.AddDays(-2);
                    result = todayTime.ToString("yyyy-MM-dd");
                }
                else if (strOption == "One week")
                {
                    todayTime = DateTime.Now;
                    todayTime = todayTime.AddDays(-7);
                    result = todayTime.ToString("yyyy-MM-dd");
                }
                else if (strOption == "One Month")
                {
                    todayTime = DateTime.Now;
                    todayTime = todayTime.AddDays(-30);
                    result = todayTime.ToString("yyyy-MM-dd");
                }
            }
            catch (Exception) { todayTime = DateTime.Now; result = todayTime.ToString("yyyy-MM-dd"); }
            return result;
        }
        /// <summary>
        /// The range runs from midnight of the start date to 23:59:59 today. Both ends are built as
        /// strings and parsed back with Convert.ToDateTime. A null result leaves whatever the grid
        /// was last bound to.
        /// </summary>
        private void GetAppointmentSummary(string pSelectedDate, string pStatus)
        {
            CommonHelper objCommon = new CommonHelper();
            string strToDate = DateTime.Now.ToString("yyyy-MM-dd");
            List<BAL_AppointmentInfo> items = objCommon.GetAppointmentSummary(Convert.ToDateTime(GetFinalDate(pSelectedDate) + " 00:00:00"), Convert.ToDateTime(strToDate + " 23:59:59"), pStatus);
            if (items != null)
            {
                gvAppointmentSummary.DataSource = items;
                gvAppointmentSummary.DataBind();
            }
            imgLoader.Visible = false;
        }

    }
}
