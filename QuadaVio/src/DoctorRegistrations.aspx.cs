/*
 * Lists pending doctor registrations for the admin and lets each one be approved. A timer tick
 * loads the pending list into the grid once, and the row hook turns the file path column into a
 * link. Approving a row sends that row's doctor id to the helper. Only a result of 1 leads to the
 * approval mail, an alert and a reload of the pending list.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using QuadaVio.BAL;

namespace QuadaVio
{
    public partial class DoctorRegistrations : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (Session["UserName"] != null)
                {
                    if (Session["UserName"].ToString() != "admin@portal.example")
                    {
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

        protected void regStatsTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                regStatsTimer.Enabled = false;

                CommonHelper objCH = new CommonHelper();

                List<BAL_DoctorRegInfo> objBAL_DoctorRegInfo = objCH.Doctor_GetPendingRegistrations();

                gvRegistrationSummary.DataSource = objBAL_DoctorRegInfo;
                gvRegistrationSummary.DataBind();

                regStatsTimer.Enabled = false;
                imgLoader.Visible = false;
            }
            catch (Exception Ex)
            {
                imgLoader.Visible = false;
                ShowAlertMessage("Pending registrations could not be loaded.");
            }
        }

        protected void lnkApprove_Click(object sender, EventArgs e)
        {
            // The LinkButton carries the doctor id in CommandArgument, and a non-numeric value
            // throws here.
            Int64 doctorId = Convert.ToInt64((sender as LinkButton).CommandArgument);

            CommonHelper objCH = new CommonHelper();

            int res = objCH.Doctor_ApproveDoctorRegistration(doctorId, "Admin");

            // Any result other than 1 leaves the grid as it was and shows no message.
            if (res == 1)
            {
                objCH.SendApprovedMail(doctorId);

                ShowAlertMessage("Doctor registration approved successfully.");

                // The grid is rebound with a fresh pending list after the approval.
                List<BAL_DoctorRegInfo> objBAL_DoctorRegInfo = objCH.Doctor_GetPendingRegistrations();

                gvRegistrationSummary.DataSource = objBAL_DoctorRegInfo;
                gvRegistrationSummary.DataBind();
            }
        }

        public void ShowAlertMessage(string pError)
        {
            Page page = HttpContext.Current.Handler as Page;

            if (page != null)
            {
                // Escaping single quotes keeps the text inside the single-quoted JavaScript
                // string.
                pError = pError.Replace("'", "\\'");
                ScriptManager.RegisterStartupScript(page, page.GetType(), "err_msg", "alert('" + pError + "');", true);
            }
        }

        protected void gvRegistrationSummary_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    // Column 13 holds the file path, so reordering the grid's columns moves this
                    // index. GridView shows an empty cell as &nbsp;, which is why there are two
                    // checks.
                    if (e.Row.Cells[13].Text != "" && e.Row.Cells[13].Text != "&nbsp;")
                    {
                        // Bound cell text is HTML-encoded, so it is decoded before the fixed host
                        // prefix is added and the result is re-encoded for the attribute.
                        string filePath = HttpUtility.HtmlDecode(e.Row.Cells[13].Text);
                        // The target "blank" names a window, so later links open in that same
                        // window.
                        e.Row.Cells[13].Text = "<a target=\"blank\" href=\"" + HttpUtility.HtmlAttributeEncode("http://doctorfiles.example" + filePath) + "\">View File</a><br />";
                    }
                    else
                    {
                        e.Row.Cells[13].Text = "";
                    }
                }
            }
            catch (Exception Ex)
            {

            }
        }
    }
}
