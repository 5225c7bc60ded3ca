/*
 * Fills the admin dashboard with counts in two batches, each with its own AJAX timer and update
 * panel. Page_Load lets only the fixed admin user name stay and sends everyone else to logout or
 * the login page. Each timer tick asks a new CommonHelper for one set of counts and copies them
 * into labels. It then turns its own timer off and hides its loader image, so each batch loads
 * once per page view.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using QuadaVio.BAL;

namespace QuadaVio
{
    public partial class Dashboard : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // With no session there is no login. A session under any other user name is sent
                // to logout, which abandons that session.
                if (Session["UserName"] != null)
                {
                    if (Session["UserName"].ToString() != "admin@portal.example")
                    {
                        // A Redirect with default arguments ends the request, so the code after it
                        // does not run for a non-admin user.
                        Response.Redirect("Logout.aspx");
                    }

                    if (!Page.IsPostBack)
                    {

                    }
                }
                else
                {
                    Response.Redirect("PortalHome.aspx");
                }
            }
            catch (Exception Ex)
            {

            }
        }

        protected void todayStatsTimer_Tick(object sender, EventArgs e)
        {
            CommonHelper objCH = new CommonHelper();

            // Totals per category. A null result leaves the labels unchanged, but the timer is
            // still stopped.
            BAL_TodayStatCounts objBAL_TodayStatCounts = objCH.GetTotalStatCount();

            if (objBAL_TodayStatCounts != null)
            {
                lbl_Patients_Today_Count.Text = objBAL_TodayStatCounts.PatientsCount.ToString();
                lbl_Doctors_Today_Count.Text = objBAL_TodayStatCounts.DoctorsCount.ToString();
                lbl_Herbals_Today_Count.Text = objBAL_TodayStatCounts.HerbalsCount.ToString();
                lbl_Appoints_Today_Count.Text = objBAL_TodayStatCounts.AppointsCount.ToString();
            }

            // Turning the timer off here keeps it from posting back again. If an exception is
            // thrown above, the timer stays on.
            todayStatsTimer.Enabled = false;
            imgLoader1.Visible = false;
        }

        protected void summaryStatsTimer_Tick(object sender, EventArgs e)
        {
            CommonHelper objCH = new CommonHelper();

            // One call returns twelve counts: patients, doctors, herbals and appointments, each
            // for day, week and month.
            BAL_SummaryStatCounts objBAL_SummaryStatCounts = objCH.GetSummaryStatCount();

            if (objBAL_SummaryStatCounts != null)
            {
                lbl_Patients_Day_Count.Text = objBAL_SummaryStatCounts.TodayPatientsCount.ToString();
                lbl_Doctors_Day_Count.Text = objBAL_SummaryStatCounts.TodayDoctorsCount.ToString();
                lbl_Herbals_Day_Count.Text = objBAL_SummaryStatCounts.TodayHerbalsCount.ToString();
                lbl_Appoints_Day_Count.Text = objBAL_SummaryStatCounts.TodayAppointsCount.ToString();

                lbl_Patients_Week_Count.Text = objBAL_SummaryStatCounts.WeekPatientsCount.ToString();
                lbl_Doctors_Week_Count.Text = objBAL_SummaryStatCounts.WeekDoctorsCount.ToString();
                lbl_Herbals_Week_Count.Text = objBAL_SummaryStatCounts.WeekHerbalsCount.ToString();
                lbl_Appoints_Week_Count.Text = objBAL_SummaryStatCounts.WeekAppointsCount.ToString();

                lbl_Patients_Month_Count.Text = objBAL_SummaryStatCounts.MonthPatientsCount.ToString();
                lbl_Doctors_Month_Count.Text = objBAL_SummaryStatCounts.MonthDoctorsCount.ToString();
                lbl_Herbals_Month_Count.Text = objBAL_SummaryStatCounts.MonthHerbalsCount.ToString();
                lbl_Appoints_Month_Count.Text = objBAL_SummaryStatCounts.MonthAppointsCount.ToString();
            }

            summaryStatsTimer.Enabled = false;
            imgLoader2.Visible = false;
        }
    }
}
